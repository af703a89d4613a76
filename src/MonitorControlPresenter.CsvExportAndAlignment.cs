/*
 * Exports the visible part of the circular display buffer as a semicolon-separated text file and
 * drives the signal-alignment dialog. WriteCSVFile maps the chart's left and right edges to times
 * and writes a header through WriteHeader. It then walks the buffer from the oldest visible sample
 * to the newest, writing one row per sample whose time lies within minTime and maxTime. The
 * toolbar handler starts alignment by setting the model flag and zeroing both positions;
 * SelectAlignmentPosition1 and 2 copy the left cursor's time into model and dialog, and
 * AlignCancelled clears the flag and hides the dialog.
 */
using System;
using System.Globalization;
using System.IO;
using System.Runtime.CompilerServices;
using System.Windows;

using Core.Lib.UserControls.MessageWindowServices;

using MonCtrlLib.Properties;

namespace MonCtrlLib;

public partial class MonitorControlPresenter : IMonitorControlPresenter, IDisposable
{
    /// <summary>
    /// Returns false when there is no control or when writing throws, after logging and showing an
    /// error dialog; returns true otherwise.
    /// </summary>
    private bool WriteCSVFile(string fileName, double minTime, double maxTime, string header)
    {
        if (monitorControl == null)
            return false;

        // The times at the chart's left edge and at its full width bound the export; negative
        // times are clamped to zero.
        double alignStart = TimeAtPosition(0d);
        double alignEnd = TimeAtPosition(monitorControl.ChartCtrl.Width);
        if (alignStart < 0)
            alignStart = 0;
        if (alignEnd < 0)
            alignEnd = 0;

        try
        { 
            using (StreamWriter file = File.CreateText(fileName))
            {
                WriteHeader(file, header);

                // the samples from alignStart to alignEnd, both included: the newest one, at alignEnd, is at DisplayBufferFillIndex
                int sampleCount = (int)(1e6 * (alignEnd - alignStart) / _model.MonitorSettings.SampleInterval) + 1;
                // Steps back from the newest sample to the oldest visible one, wrapping once if
                // needed. Example: with alignStart 2.0, alignEnd 2.5 and SampleInterval 1000,
                // sampleCount is 0.5e6/1000+1 = 501, so index is DisplayBufferFillIndex-500, plus
                // DisplayBufferLen if that is negative.
                int index = _model.DisplayBufferFillIndex - sampleCount + 1;
                if (index < 0)
                    index += _model.DisplayBufferLen;

                int sampleOffset = 0;
                while (sampleCount > 0)
                {
                    // Sample times are computed from alignStart and the running offset, so every
                    // row time is a whole multiple of the interval after alignStart.
                    double t = alignStart + _model.MonitorSettings.SampleInterval * (double)sampleOffset / 1e6;
                    sampleOffset++;
                    // Samples outside the time range produce no row, but the buffer index still
                    // advances below.
                    if ((t >= minTime) && (t <= maxTime))
                    {
                        string line;
                        // Decimal places follow the interval's trailing zeros; for example
                        // SampleInterval 1000 fails the 1e6, 1e5 and 1e4 tests and gets F6.
                        if (_model.MonitorSettings.SampleInterval % 1000000 == 0)
                            line = t.ToString("G8", CultureInfo.CurrentCulture);
                        else if (_model.MonitorSettings.SampleInterval % 100000 == 0)
                            line = t.ToString("F4", CultureInfo.CurrentCulture);
                        else if (_model.MonitorSettings.SampleInterval % 10000 == 0)
                            line = t.ToString("F5", CultureInfo.CurrentCulture);
                        else if (_model.MonitorSettings.SampleInterval % 1000 == 0)
                            line = t.ToString("F6", CultureInfo.CurrentCulture);
                        else if (_model.MonitorSettings.SampleInterval % 100 == 0)
                            line = t.ToString("F6", CultureInfo.CurrentCulture);
                        else if (_model.MonitorSettings.SampleInterval % 10 == 0)
                            line = t.ToString("F7", CultureInfo.CurrentCulture);
                        else
                            line = t.ToString("F8", CultureInfo.CurrentCulture);
                        file.Write(line);

                        // Stops at whichever is smaller, the signal list or the buffer's first
                        // dimension.
                        for (int signalIndex = 0; signalIndex < _model.Signals.Count && signalIndex <= _model.DisplayBuffer.GetUpperBound(0); signalIndex++) 
                        {
                            // An index outside the buffer's second dimension writes no field for
                            // that signal.
                            if (index < 0 || index > _model.DisplayBuffer.GetUpperBound(1))
                                continue;

                            double value = _model.DisplayBuffer[signalIndex, index];
                            string text;
                            // Both NO_DATA and DATA_MISSING become an empty field, which keeps the
                            // column position.
                            if (value == MonitorControlModel.NO_DATA)
                                text = "";
                            else if (value == MonitorControlModel.DATA_MISSING)
                                text = "";
                            else
                                text = _model.Signals[signalIndex].GetValueAsString(value);
                            file.Write(";" + text);
                        }
                        file.WriteLine();
                    }

                    // Wraps to zero at DisplayBufferLen, as a circular buffer.
                    index++;
                    if (index >= _model.DisplayBufferLen)
                        index = 0;
                    sampleCount--;
                }
            }
        }
        catch (Exception excp)
        {
            _logger.Error(Resources.ExportError + ": Error in WriteCSVFile : " + excp.ToString());
            _messageWindowService.ShowDialog(DialogType.Error, 
                new DialogConfiguration(Resources.ExportError + Resources.IoException + Resources.FileNotLocked + ": " + excp.ToString(), "MonitorControl", new Guid("00000000-0000-0000-0000-000000000000"), MessageBoxButton.OK, null, null, ContentDisplayMethod.ListItem, null, null), null, null);
            return false;
        }
        return true;
    }

    /// <summary>
    /// The column line lists "Time" then each signal name in model order, matching the field order
    /// of each row.
    /// </summary>
    private void WriteHeader(StreamWriter file, string header)
    {
        file.WriteLine("Monitor data export");
        file.WriteLine(Resources.Comment + ": " + header);
        file.WriteLine();
        file.WriteLine(Resources.AcquisitionPeriod + ";" + _model.MonitorSettings.SampleInterval.ToString());
        file.WriteLine();

        string line = Resources.Time;
        for (int signalIndex = 0; signalIndex < _model.Signals.Count; signalIndex++)
            line = line + ";" + _model.Signals[signalIndex].Name;
        file.WriteLine(line);
        file.WriteLine();
    }

    // Tool Bar Event Handlers
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void toolboxAlignSignals_Click(object sender, EventArgs e)
    {
        // Alignment is refused while the monitor runs or an alignment is already open.
        if (monitorControl == null)
            return;
        if (_disposed)
            return;
        if (_model.MonitorState == MonitorState.running)
            return;
        if (_model.AlignmentRunning)
            return;

        _model.AlignmentRunning = true;
        _model.AlignmentPosition1 = 0.0;
        _model.AlignmentPosition2 = 0.0;
        AlignSignalsDialog.Position1 = _model.AlignmentPosition1;
        AlignSignalsDialog.Position2 = _model.AlignmentPosition2;
        AlignSignalsDialog.Show();
    }

    /// <summary>
    /// Clears the flag so the toolbar handler can start a new alignment.
    /// </summary>
    public void AlignCancelled()
    {
        _model.AlignmentRunning = false;
        AlignSignalsDialog.Hide();
    }

    /// <summary>
    /// Takes the time under the left cursor, not the right one.
    /// </summary>
    public void SelectAlignmentPosition1()
    {
        _model.AlignmentPosition1 = TimeAtPosition(GetLeftCursorPosition());
        AlignSignalsDialog.Position1 = _model.AlignmentPosition1;
    }

    /// <summary>
    /// Also reads the left cursor, so the user moves it before each selection.
    /// </summary>
    public void SelectAlignmentPosition2()
    {
        _model.AlignmentPosition2 = TimeAtPosition(GetLeftCursorPosition());
        AlignSignalsDialog.Position2 = _model.AlignmentPosition2;
    }
}
