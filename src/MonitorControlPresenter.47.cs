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
    private bool WriteCSVFile(string fileName, double minTime, double maxTime, string header)
    {
        if (VnowwtT27x == null)
            return false;

        double alignStart = PositionToTime(0d);
        double alignEnd = PositionToTime(VnowwtT27x.ChartCtrl.Width);
        if (alignStart < 0)
            alignStart = 0;
        if (alignEnd < 0)
            alignEnd = 0;

        try
        { 
            using (StreamWriter file = (StreamWriter)File.CreateText(fileName))
            {
                WriteHeader(file, header);

                // the samples from alignStart to alignEnd, both included: the newest one, at alignEnd, is at DisplayBufferFillIndex
                int sampleCount = (int)(1e6 * (alignEnd - alignStart) / M5kwR2JPqD.MonitorSettings.SampleInterval) + 1;
                int index = M5kwR2JPqD.DisplayBufferFillIndex - sampleCount + 1;
                if (index < 0)
                    index += M5kwR2JPqD.DisplayBufferLen;

                int sampleOffset = 0;
                while (sampleCount > 0)
                {
                    double t = alignStart + M5kwR2JPqD.MonitorSettings.SampleInterval * (double)sampleOffset / 1e6;
                    sampleOffset++;
                    if ((t >= minTime) && (t <= maxTime))
                    {
                        string line;
                        if (M5kwR2JPqD.MonitorSettings.SampleInterval % 1000000 == 0)
                            line = t.ToString("G8", CultureInfo.CurrentCulture);
                        else if (M5kwR2JPqD.MonitorSettings.SampleInterval % 100000 == 0)
                            line = t.ToString("F4", CultureInfo.CurrentCulture);
                        else if (M5kwR2JPqD.MonitorSettings.SampleInterval % 10000 == 0)
                            line = t.ToString("F5", CultureInfo.CurrentCulture);
                        else if (M5kwR2JPqD.MonitorSettings.SampleInterval % 1000 == 0)
                            line = t.ToString("F6", CultureInfo.CurrentCulture);
                        else if (M5kwR2JPqD.MonitorSettings.SampleInterval % 100 == 0)
                            line = t.ToString("F6", CultureInfo.CurrentCulture);
                        else if (M5kwR2JPqD.MonitorSettings.SampleInterval % 10 == 0)
                            line = t.ToString("F7", CultureInfo.CurrentCulture);
                        else
                            line = t.ToString("F8", CultureInfo.CurrentCulture);
                        file.Write(line);

                        for (int signalIndex = 0; signalIndex < M5kwR2JPqD.Signals.Count && signalIndex <= M5kwR2JPqD.SignalTimeValues.GetUpperBound(0); signalIndex++) 
                        {
                            if (index < 0 || index > M5kwR2JPqD.SignalTimeValues.GetUpperBound(1))
                                continue;

                            double value = M5kwR2JPqD.SignalTimeValues[signalIndex, index];
                            string text;
                            if (value == 9.87654321E+9)
                                text = "";
                            else if (value == 1.122334455667789E+17)
                                text = "";
                            else
                                text = M5kwR2JPqD.Signals[signalIndex].GetValueAsString(value);
                            file.Write(";" + text);
                        }
                        file.WriteLine();
                    }

                    index++;
                    if (index >= M5kwR2JPqD.DisplayBufferLen)
                        index = 0;
                    sampleCount--;
                }
            }
        }
        catch (Exception excp)
        {
            GdSwGeEhmU.Error(Resources.ExportError + ": Error in WriteCSVFile : " + excp.ToString());
            wj1wIKuZ2c.ShowDialog(DialogType.Error, 
                new DialogConfiguration(Resources.ExportError + Resources.IoException + Resources.FileNotLocked + ": " + excp.ToString(), "MonitorControl", new Guid("00000000-0000-0000-0000-000000000000"), MessageBoxButton.OK, null, null, ContentDisplayMethod.ListItem, null, null), null, null);
            return false;
        }
        return true;
    }

    private void WriteHeader(StreamWriter file, string header)
    {
        file.WriteLine("Monitor data export");
        file.WriteLine(Resources.Comment + ": " + header);
        file.WriteLine();
        file.WriteLine(Resources.AcquisitionPeriod + ";" + M5kwR2JPqD.MonitorSettings.SampleInterval.ToString());
        file.WriteLine();

        string line = Resources.Time;
        for (int signalIndex = 0; signalIndex < M5kwR2JPqD.Signals.Count; signalIndex++)
            line = line + ";" + M5kwR2JPqD.Signals[signalIndex].Name;
        file.WriteLine(line);
        file.WriteLine();
    }

    // Tool Bar Event Handlers
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void toolboxAlignSignals_Click(object sender, EventArgs e)
    {
        if (VnowwtT27x == null)
            return;
        if (hG8wK8s3FD)
            return;
        if (M5kwR2JPqD.MonitorState == MonitorState.running)
            return;
        if (M5kwR2JPqD.bSignalAligned)
            return;

        M5kwR2JPqD.bSignalAligned = true;
        M5kwR2JPqD.AlignmentTime1 = 0.0;
        M5kwR2JPqD.AlignmentTime2 = 0.0;
        GetAlignmentWindow().Position1 = M5kwR2JPqD.AlignmentTime1;
        GetAlignmentWindow().Position2 = M5kwR2JPqD.AlignmentTime2;
        GetAlignmentWindow().Show();
    }

    public void AlignCancelled()
    {
        M5kwR2JPqD.bSignalAligned = false;
        GetAlignmentWindow().Hide();
    }

    public void SelectAlignmentPosition1()
    {
        M5kwR2JPqD.AlignmentTime1 = PositionToTime(DcVOSxvlrZ());
        GetAlignmentWindow().Position1 = M5kwR2JPqD.AlignmentTime1;
    }

    public void SelectAlignmentPosition2()
    {
        M5kwR2JPqD.AlignmentTime2 = PositionToTime(DcVOSxvlrZ());
        GetAlignmentWindow().Position2 = M5kwR2JPqD.AlignmentTime2;
    }
}
