/*
 * Align reloads a window of samples and then moves the view so that the left cursor sits at
 * AlignmentPosition1. It adds up the sample counts read from each file header (GetSampleCount) to
 * find the sample range of the file that holds the cursor sample. It writes that range to a
 * temporary file and reloads it with the monitor frozen, then puts back the original file list and
 * rebuilds the buffers and legend. It then scrolls from coarse to fine steps and nudges the cursor
 * pixel by pixel. ShowDataloggerData stores datalogger data and a start time in the model only
 * while none is loaded yet.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.IO.Abstractions;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Core.Lib.BaseClass;
using Core.Lib.Interface;
using Core.Lib.UserControls.MessageWindowServices;

namespace MonCtrlLib
{
    public partial class MonitorControlPresenter : IMonitorControlPresenter, IDisposable
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Align()
        {
            int numSamples;
            int firstSample;
            int lastSample;
            List<string> oldFileList;
            string tempFile;
            int i;
            int fileSamples;
            int pos;
            int step;
            double time;

            if (monitorControl == null)
                return;

            // The wait cursor is set before the long reload. numSamples below multiplies the gap
            // between the two alignment positions by 1e6 and divides by SampleInterval, so a gap
            // of 0.5 with an interval of 1000 gives 500.
            Cursor.Current = (Cursor)GetWaitCursor();

            // calculate number of samples
            numSamples = (int)(1e+06 * (_model.AlignmentPosition2 - _model.AlignmentPosition1) / _model.MonitorSettings.SampleInterval);

            // Starting at 0 and -1 makes the first file with samples cover 0..count-1, so files of
            // 100 and 50 samples give the ranges 0–99 and then 100–149.
            firstSample = 0;
            lastSample = -1;

            // find the file holding the cursor sample
            for (i = 0; i < _model.FilesOnMonitor.Count; i++)
            {
                // A file that reports 0 samples leaves the range unchanged. The cursor test then
                // repeats a range that already failed, so the loop moves on.
                fileSamples = GetSampleCount(_model.FilesOnMonitor[i]);

                if (fileSamples > 0)
                {
                    firstSample = lastSample + 1;
                    lastSample = firstSample + fileSamples - 1;
                }

                // If no file holds the cursor sample, the loop ends with the range of the last
                // file that had samples.
                if (GetCursorSample() >= firstSample && GetCursorSample() <= lastSample)
                    break;
            }

            // a recording not yet in a file: all its signals
            if (_model.FilesOnMonitor.Count == 0)
                lastSample = _model.Signals.Count - 1;

            // save filenames
            oldFileList = new List<string>(_model.FilesOnMonitor);

            // The chosen range is written to a temporary file, which is loaded back and then
            // deleted once loading returns.
            tempFile = _fileSystem.Path.GetTempFileName();
            SaveFile(tempFile, firstSample, lastSample, numSamples);

            // FreezeMonitor stays true across closing, loading and restoring the lists, and is
            // cleared only after UpdateSignalLists.
            _model.FreezeMonitor = true;
            CloseFiles();
            LoadFile(tempFile);
            _fileSystem.File.Delete(tempFile);

            // The copy taken before CloseFiles puts the original file names back in place of
            // whatever loading the temporary file set.
            _model.FilesOnMonitor = oldFileList;
            UpdateSignalLists();
            _model.FreezeMonitor = false;

            FetchDataIntoDisplayBuffer(-1);
            monitorControl.ListViewLegend.Invalidate();

            ResetTraceBuffers();
            ReadyForDisplay();
            InitLegend();
            OpenLegend(true);
            SetSignalColor();

            // step starts at 1000 and is divided by ten before each pass, so the passes use 100,
            // 10 and 1. Each pass scrolls right while the left cursor's time is above
            // AlignmentPosition1, then left while it is below, kept within 0..Maximum.
            if (monitorControl.HScrollBar.Enabled)
            {
                step = 1000;
                time = 0.0;

                while (step > 1)
                {
                    step /= 10;

                    time = TimeAtPosition(GetLeftCursorPosition());

                    while (time > _model.AlignmentPosition1 && monitorControl.HScrollBar.Value < monitorControl.HScrollBar.Maximum)
                    {
                        if (monitorControl.HScrollBar.Value + step <= monitorControl.HScrollBar.Maximum)
                            monitorControl.HScrollBar.Value = monitorControl.HScrollBar.Value + step;
                        else
                            monitorControl.HScrollBar.Value = monitorControl.HScrollBar.Maximum;

                        time = TimeAtPosition(GetLeftCursorPosition());
                    }

                    time = TimeAtPosition(GetLeftCursorPosition());

                    while (time < _model.AlignmentPosition1 && monitorControl.HScrollBar.Value > 0)
                    {
                        if (monitorControl.HScrollBar.Value - step >= 0)
                            monitorControl.HScrollBar.Value = monitorControl.HScrollBar.Value - step;
                        else
                            monitorControl.HScrollBar.Value = 0;

                        time = TimeAtPosition(GetLeftCursorPosition());
                    }
                }
            }

            // move the cursor onto the matching sample
            pos = GetLeftCursorPosition();

            // The cursor moves left while its time is above the target, stopping at 0, then right
            // while its time is below, stopping at the chart width.
            while (TimeAtPosition(pos) > _model.AlignmentPosition1 && pos > 0)
                pos--;

            while (TimeAtPosition(pos) < _model.AlignmentPosition1 && pos < monitorControl.ChartCtrl.Width)
                pos++;

            SetLeftCursorPosition(pos);
            monitorControl.ChartCtrl.Invalidate();

        }

        #region ReadFilesStatic

        [MethodImpl(MethodImplOptions.NoInlining)]
        private int GetSampleCount(string fileName)
        {
            // size stays 0 for an unrecognized header or for any exception while opening or
            // reading the file.
            int size = 0;

            try
            {
                System.IO.BinaryReader mon = new System.IO.BinaryReader(File.Open(fileName, FileMode.Open, FileAccess.Read));
                try
                {
                    // The header is a tag string, then an Int32 and an Int64 date that are read
                    // and discarded, then the Int32 sample count. The count is read only for the
                    // accepted tags.
                    string what = mon.ReadString();

                    if (what == SanitizeResultFiles(13654)
                        || what == "XYZ0" || what == "XYZ1"
                        || what == SanitizeResultFiles(13194)
                        || what == SanitizeResultFiles(13562)
                        || what == SanitizeResultFiles(13382)
                        || what == SanitizeResultFiles(13290)
                        || what == SanitizeResultFiles(13750)
                        || what == SanitizeResultFiles(13466))
                    {
                        mon.ReadInt32();
                        DateTime.FromBinary(mon.ReadInt64());
                        size = mon.ReadInt32();
                    }
                    else
                    {
                        // For an unknown tag the method logs, shows an information dialog with an
                        // OK button and returns 0.
                        _logger.Info(SanitizeResultFiles(14380) ?? "");
                        _ = _messageWindowService.ShowDialog(DialogType.Information, new DialogConfiguration(SanitizeResultFiles(14380),
                                SanitizeResultFiles(770),
                                new Guid(SanitizeResultFiles(14432)),
                                System.Windows.MessageBoxButton.OK));
                    }
                }
                finally
                {
                    if (mon != null)
                        mon.Close();
                }
            }
            catch (Exception x)
            {
                _logger.Info(string.Format(SanitizeResultFiles(23548), fileName, SanitizeResultFiles(10138), x.Message));
                size = 0;
            }

            return size;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool ShowDataloggerData(uint sampleInterval_us, ref DataloggerConfiguration conf, ref DataloggerSampleSets samplesets, DateTime startTime)
        {
            DataLoggerData data;

            // If there has no data been loaded
            if (_model.DataLoggerData == null)
            {
                // Only the first call stores anything; later calls return false and keep the
                // existing data and StartTime.
                _model.StartTime = startTime;

                data = new DataLoggerData(sampleInterval_us, conf, samplesets);
                _model.DataLoggerData = data;
                return true;
            }

            return false;
        }

        #endregion
    }
}
