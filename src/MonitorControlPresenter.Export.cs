/*
 * Exports a monitor's recorded data after the operator confirms an export dialog and picks a
 * target path. toolboxButtonExport_Click pauses a running monitor and finds or creates a binary
 * source file. It then asks for a destination and hands off to ExportFile for a comma-separated
 * dump of the source, or to ExportDiagram for a time range of the graph. ExportFile skips the
 * binary header and signal descriptors, splits the sample block into one temporary file per
 * signal, and writes rows that take one value from each file. The early exits for a failed
 * temporary save, an empty path or an undeletable target, and the normal end, set the monitor back
 * to running when it was paused here.
 */
using Core.Lib;
using Core.Lib.Extensions;
using Core.Lib.Interface;
using Core.Lib.UserControls.MessageWindowServices;
using System;
using System.IO;
using System.IO.Abstractions;
using System.Linq;
using System.Windows;
using System.Windows.Forms;
using SaveFileDialog = System.Windows.Forms.SaveFileDialog;

namespace MonCtrlLib
{
    public partial class MonitorControlPresenter : IMonitorControlPresenter, IDisposable
    {
        #region IMonitorControl Events

        /// <summary>
        /// Handles the export toolbar button and coordinates pausing, choosing the source, the save
        /// dialog, the export itself and resuming.
        /// </summary>
        public void toolboxButtonExport_Click(object sender, EventArgs e)
        {
            if (monitorControl == null || IsDemoOrOffline || _model.IfApplicationIsShuttingDown)
                return;

            // allowAllSamples is true only when the monitor is neither running nor paused, for example
            // when it is stopped; it is the only argument passed to the dialog factory.
            bool allowAllSamples = _model.MonitorState != MonitorState.running && _model.MonitorState != MonitorState.paused;
            IDialogExportGraph dialogExportGraph = CreateDialogExportGraph.Invoke(allowAllSamples);

            try
            {
                // Everything below runs only when the export dialog returns OK; the outer finally
                // disposes that dialog on every path, including the early returns.
                if (DialogResult.OK == dialogExportGraph.ShowDialog())
                {
                    // restart records that this method paused a running monitor, so the exit paths
                    // below can set it back to running and update the toolbar again.
                    bool restart = false;

                    if (_model.MonitorState == MonitorState.running)
                    {
                        _model.MonitorState = MonitorState.paused;

                        restart = true;

                        UpdateToolbarStates();

                        // DoEvents processes pending window messages so the paused state takes
                        // effect before data is read; those messages can run other handlers, so
                        // simulated and closing are tested again afterwards.
                        System.Windows.Forms.Application.DoEvents();

                        if (IsDemoOrOffline || _model.IfApplicationIsShuttingDown)
                            return;
                    }

                    // The first file on the monitor is the export source; with no files the path
                    // stays empty.
                    string sourceFile = string.Empty;

                    if (_model.FilesOnMonitor.Count > 0)
                        sourceFile = _model.FilesOnMonitor[0];

                    bool deleteSourceFile = false;

                    // For a source export with no file on the monitor, a stopped or simulated
                    // monitor, or datalogger data, have the current data saved to a new temporary
                    // file, which is marked for deletion once the export ends.
                    if (dialogExportGraph.RadioButtonAllSamples.Checked && string.IsNullOrEmpty(sourceFile))
                    {
                        if (_model.MonitorState == MonitorState.stopped || _model.MonitorMode == MonitorMode.LoggerData || IsDemoOrOffline && string.IsNullOrEmpty(sourceFile))
                        {
                            sourceFile = _fileSystem.Path.GetTempFileName();

                            deleteSourceFile = true;

                            // When SaveMonitorData reports failure, the temporary file is removed,
                            // a monitor paused above is resumed and the export ends before any
                            // save dialog opens.
                            if (!SaveFile(sourceFile, 0, 0, 0))
                            {
                                try
                                {
                                    _fileSystem.File.Delete(sourceFile);
                                }
                                catch (Exception ex)
                                {
                                    _logger.Log(ex.ToString() + " " + sourceFile);
                                }

                                if (restart)
                                {
                                    _model.MonitorState = MonitorState.running;

                                    UpdateToolbarStates();
                                }

                                return;
                            }
                        }
                    }

                    // The save dialog is created here and disposed in the finally block below,
                    // while the dialog from the factory is disposed by the outer finally.
                    SaveFileDialog saveFileDialog = new SaveFileDialog();

                    try
                    {
                        saveFileDialog.Title = "Save File";
                        saveFileDialog.Filter = "csv files (*.csv)|*.csv";

                        // FileDirectory is used as the starting folder only when EnglishCompare
                        // finds it different from the empty string.
                        if (_model.FileDirectory.EnglishCompare(string.Empty) != 0)
                            saveFileDialog.InitialDirectory = _model.FileDirectory;

                        if (saveFileDialog.ShowDialog() == DialogResult.OK)
                        {
                            // An OK with an empty file name ends the export and resumes a monitor
                            // paused above.
                            if (saveFileDialog.FileName.EnglishCompare(string.Empty) == 0)
                            {
                                if (deleteSourceFile)
                                    _fileSystem.File.Delete(sourceFile);
                                if (restart)
                                {
                                    _model.MonitorState = MonitorState.running;

                                    UpdateToolbarStates();
                                }

                                return;
                            }
                            // An existing target is deleted first; if that fails, the error is
                            // logged and shown, the monitor is resumed and nothing is written.
                            if (_fileSystem.File.Exists(saveFileDialog.FileName))
                            {
                                try
                                {
                                    _fileSystem.File.Delete(saveFileDialog.FileName);
                                }
                                catch (Exception ex)
                                {
                                    _logger.Log(ex.ToString() + " " + saveFileDialog.FileName);
                                    _messageWindowService.ShowDialog(
                                        DialogType.OK,
                                        new DialogConfiguration(
                                            "Error in saving file",
                                            "OK",
                                            new Guid("33D7E241-9E93-49CF-8D28-4DF14E48E292"),
                                            MessageBoxButton.OK
                                        )
                                    );
                                    if (deleteSourceFile)
                                        _fileSystem.File.Delete(sourceFile);
                                    if (restart)
                                    {
                                        _model.MonitorState = MonitorState.running;

                                        UpdateToolbarStates();
                                    }

                                    return;
                                }
                            }

                            // The dialog's source choice exports the binary source as text;
                            // otherwise a time range of the displayed graph is exported.
                            bool exported;
                            if (dialogExportGraph.RadioButtonAllSamples.Checked)
                            {
                                exported = ExportFile(sourceFile, saveFileDialog.FileName, dialogExportGraph.TextBoxComment.Text.Trim());
                            }
                            else
                            {
                                double x0;
                                double x1;
                                // Visible samples cover the whole graph, from zero to the measurement
                                // time (WriteCSVFile keeps to the part on the chart); between cursors
                                // the times at the left and right cursors are used.
                                if (dialogExportGraph.RadioButtonVisibleSamples.Checked)
                                {
                                    x0 = 0;
                                    x1 = monitorControl.GetMeasurementTimeInSeconds();
                                }
                                else
                                {
                                    x0 = TimeAtPosition(GetLeftCursorPosition());
                                    x1 = TimeAtPosition(GetRightCursorPosition());
                                }

                                // Negative bounds are clamped to zero, so From -2 and To 5 export
                                // the range 0 to 5; To is not compared with From here.
                                if (x0 < 0.0)
                                    x0 = 0.0;
                                if (x1 < 0.0)
                                    x1 = 0.0;

                                exported = WriteCSVFile(saveFileDialog.FileName, x0, x1, dialogExportGraph.TextBoxComment.Text.Trim());
                            }

                            // The destination path is logged and shown after an export that
                            // succeeded; ExportFile and WriteCSVFile show their own failures and
                            // return false.
                            if (exported)
                            {
                                _logger.Log(Localization.MonitorExportGraphTo + " " + saveFileDialog.FileName);

                                var _ = _messageWindowService.ShowDialog(
                                            DialogType.None,
                                            new DialogConfiguration(
                                                saveFileDialog.FileName,
                                                Localization.MonitorExportGraphTo,
                                                new Guid("95BC25B4-0463-4595-8FAA-C32825487DD3"),
                                                MessageBoxButton.OK
                                            )
                                        );
                            }
                        }
                    }
                    finally
                    {
                        saveFileDialog?.Dispose();
                    }

                    // The temporary source is deleted only when this method created it, and only
                    // after the save dialog has been disposed or on an early exit above.
                    if (deleteSourceFile)
                        _fileSystem.File.Delete(sourceFile);

                    // The normal end resumes a monitor that was running when the export began.
                    if (restart)
                    {
                        _model.MonitorState = MonitorState.running;

                        UpdateToolbarStates();
                    }
                }
            }
            finally
            {
                dialogExportGraph?.Dispose();
            }
        }

        #endregion IMonitorControl Events

        /// <summary>
        /// Writes the comment as the first line, then one comma-separated row per sample: a time in
        /// seconds followed by one field for each signal in _model.Signals. Any exception is logged
        /// and reported in a dialog that includes the exception text, and the method then returns
        /// false.
        /// A line after the comment names the columns: the time and each signal.
        /// </summary>
        public bool ExportFile(string sourceFile, string destFile, string comment)
        {
            string[] tempFile = null;
            BinaryReader[] signalsFile = null;
            try
            {
                using (StreamWriter file = _fileSystem.File.CreateText(destFile))
                {
                    file.WriteLine(comment);
                    file.WriteLine(Properties.Resources.Time + string.Concat(_model.Signals.Select(s => "," + s.Name)));

                    int count;
                    int nOfSignals;
                    int nOfExtSignals;
                    string applicationName;

                    // The source is read sequentially, so every header and descriptor field must
                    // be read in the order it was stored, even when its value is discarded; one
                    // skipped read misaligns every later value.
                    using (BinaryReader binReader = new BinaryReader(_fileSystem.File.Open(sourceFile, FileMode.Open, FileAccess.Read)))
                    {
                        applicationName = binReader.ReadString();
                        // Only the listed application names are accepted as headers; any other
                        // string logs and shows a wrong-format message and stops the export.
                        switch (applicationName)
                        {
                            case ApplicationName.MonCtrl38:
                            case ApplicationName.MonCtrl30:
                            case ApplicationName.MonCtrl16:
                            case ApplicationName.MonCtrl12:
                            case ApplicationName.MonCtrl10:
                            case ApplicationName.MonCtrl08:
                            case ApplicationName.MonCtrl07:
                                break;
                            default:
                                _logger.Log(Localization.ExportWrongFileFormat ?? "");
                                var _ = _messageWindowService.ShowDialog(
                                            DialogType.OK,
                                            new DialogConfiguration(
                                                Localization.ExportWrongFileFormat,
                                                "OK",
                                                new Guid("BB8F0E87-8FF0-4460-A8E4-F24918DA720A"),
                                                MessageBoxButton.OK
                                            )
                                        );
                                return false;
                        }

                        // count is the number of doubles stored for each signal in the sample
                        // block.
                        count = binReader.ReadInt32();

                        // This Int64 and the Double after the two signal counts are read only to
                        // advance the stream.
                        binReader.ReadInt64();

                        nOfSignals = binReader.ReadInt32();

                        nOfExtSignals = binReader.ReadInt32();

                        binReader.ReadDouble();

                        // Each signal descriptor is read and thrown away; only its length matters
                        // for reaching the sample block.
                        for (int n = 0; n < nOfSignals; n++)
                        {
                            binReader.ReadString(); // name
                            binReader.ReadInt32(); // type
                            binReader.ReadInt32(); // digits

                            binReader.ReadString(); // description
                            binReader.ReadInt32(); // nOfbits
                            binReader.ReadSingle(); // line width
                            binReader.ReadBoolean(); // shown
                            binReader.ReadBoolean(); // scaled
                            binReader.ReadDouble(); // gain
                            binReader.ReadDouble(); // offset
                            binReader.ReadBoolean(); // auto scale
                            binReader.ReadString(); // units

                            // Headers from MonCtrl12 and MonCtrl10 carry an extra list per signal:
                            // an Int32 count followed by that many strings; a count of zero or
                            // less adds nothing.
                            if (applicationName == ApplicationName.MonCtrl12 || applicationName == ApplicationName.MonCtrl10)
                            {
                                int n2 = binReader.ReadInt32();

                                if (n2 > 0)
                                {
                                    for (int n3 = 0; n3 < n2; n3++)
                                    {
                                        binReader.ReadString();
                                    }
                                }
                            }
                        }

                        // External-signal descriptors use a different layout: units come before
                        // the bit count, and there is no conversion function name or paired device
                        // field.
                        for (int n = 0; n < nOfExtSignals; n++)
                        {
                            binReader.ReadString(); // name
                            binReader.ReadInt32(); // type
                            binReader.ReadInt32(); // digits
                            binReader.ReadString(); // description
                            binReader.ReadString(); // units
                            binReader.ReadInt32(); // NOfbits
                            binReader.ReadSingle(); // line width
                            binReader.ReadBoolean(); // shown
                            binReader.ReadBoolean(); // scaled
                        }

                        // The sample block holds count values for one signal and then count values
                        // for the next, so each run is copied into its own temporary file and rows
                        // are built by reading one value from every file in turn. For example,
                        // with count 3 and two signals, a1 a2 a3 b1 b2 b3 become the rows a1,b1
                        // then a2,b2 then a3,b3.
                        tempFile = new string[_model.Signals.Count];

                        for (int n = 0; n < _model.Signals.Count; n++)
                        {
                            tempFile[n] = _fileSystem.Path.GetTempFileName();
                            using (BinaryWriter signalWriter = new BinaryWriter(new FileStream(tempFile[n], FileMode.Create)))
                            {
                                for (int p = 0; p < count; p++)
                                {
                                    signalWriter.Write(binReader.ReadDouble());
                                }
                                signalWriter.Flush();
                            }
                        }
                    }

                    // One reader per temporary file stays open for the whole row loop, and each
                    // reader advances one double per row.
                    signalsFile = new BinaryReader[tempFile.Length];
                    for (int n = 0; n < _model.Signals.Count; n++)
                    {
                        signalsFile[n] = new BinaryReader(_fileSystem.File.Open(tempFile[n], FileMode.Open, FileAccess.Read));
                    }

                    string timeStampValue;
                    // The number of rows is the count from the header, and each row reads one
                    // double from every signal file.
                    for (long i = 0; i < count; i++)
                    {
                        // Time is the sample index times the interval, converted from microseconds
                        // to seconds.
                        double time = (double)_model.MonitorSettings.SampleInterval * (double)i / 1000000.0;
                        // The number of decimal places follows the finest non-zero digit of the
                        // interval in seconds. With 250000 microseconds, 250000 % 100000 is 50000
                        // but 250000 % 10000 is 0, so F2 is used and sample 3 prints 0.75. An
                        // interval of 1000000 uses F0, and an interval such as 1234 falls through
                        // to F6.
                        if ((double)_model.MonitorSettings.SampleInterval % (double)1000000 == 0)
                            timeStampValue = time.ToString("F0", this.GetCultureInfo());
                        else if ((double)_model.MonitorSettings.SampleInterval % (double)100000 == 0)
                            timeStampValue = time.ToString("F1", this.GetCultureInfo());
                        else if ((double)_model.MonitorSettings.SampleInterval % (double)10000 == 0)
                            timeStampValue = time.ToString("F2", this.GetCultureInfo());
                        else if ((double)_model.MonitorSettings.SampleInterval % (double)1000 == 0)
                            timeStampValue = time.ToString("F3", this.GetCultureInfo());
                        else if ((double)_model.MonitorSettings.SampleInterval % (double)100 == 0)
                            timeStampValue = time.ToString("F4", this.GetCultureInfo());
                        else if ((double)_model.MonitorSettings.SampleInterval % (double)10 == 0)
                            timeStampValue = time.ToString("F5", this.GetCultureInfo());
                        else
                            timeStampValue = time.ToString("F6", this.GetCultureInfo());

                        file.Write(timeStampValue);

                        for (int n = 0; n < _model.Signals.Count; n++)
                        {
                            // timeStampValue is reused here to hold the text of each signal field.
                            double doubleValue = signalsFile[n].ReadDouble();
                            // A value exactly equal to either of these two constants is written as
                            // an empty field, leaving only its comma.
                            if (doubleValue == MonitorControlModel.NO_DATA || doubleValue == MonitorControlModel.DATA_MISSING)
                                timeStampValue = "";
                            else
                            {
                                // The format gets as many zeros after the point as the signal's
                                // Digits. Digits 3 gives 0.000, so 2.5 prints 2.500; Digits 0 or
                                // less gives 0, so 2.46 prints 2.
                                string format = "0";
                                if (_model.Signals[n].NumberOfDecimals > 0)
                                {
                                    format += ".";
                                    for (int n2 = 0; n2 < _model.Signals[n].NumberOfDecimals; n2++)
                                        format += "0";
                                }
                                timeStampValue = doubleValue.ToString(format, this.GetCultureInfo());
                            }
                            // Each field is preceded by a comma, so none follows the last field,
                            // and the row then ends with a line break.
                            file.Write(',' + timeStampValue);
                        }
                        file.WriteLine();
                    }

                    // Each reader is disposed before its temporary file is deleted, so the file
                    // handle is released first.
                    for (int n = 0; n < _model.Signals.Count; n++)
                    {
                        signalsFile[n].Dispose();
                        _fileSystem.File.Delete(tempFile[n]);
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors anywhere in the export end here, including a source that cannot be opened
                // or a stream that ends before all expected values are read.
                // The readers and temporary files made so far are released.
                for (int n = 0; tempFile != null && n < tempFile.Length; n++)
                {
                    signalsFile?[n]?.Dispose();
                    if (tempFile[n] != null)
                        _fileSystem.File.Delete(tempFile[n]);
                }
                _logger.Log(Localization.ExportError + " " + ex.ToString());
                var _ = _messageWindowService.ShowDialog(
                        DialogType.OK,
                        new DialogConfiguration(
                            Localization.ExportError + " " + Localization.ExportErrorDetails + " " + ex.ToString(),
                            "OK",
                            new Guid("33D7E241-9E93-49CF-8D28-4DF14E48E292"),
                            MessageBoxButton.OK
                        )
                    );
                return false;
            }
            return true;
        }
    }
}
