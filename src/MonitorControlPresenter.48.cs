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

            if (VnowwtT27x == null)
                return;

            Cursor.Current = (Cursor)GetWaitCursor();

            // calculate number of samples
            numSamples = (int)(1e+06 * (M5kwR2JPqD.AlignmentPosition2 - M5kwR2JPqD.AlignmentPosition1) / M5kwR2JPqD.MonitorSettings.SampleInterval);

            firstSample = 0;
            lastSample = -1;

            // find the file holding the cursor sample
            for (i = 0; i < M5kwR2JPqD.FilesOnMonitor.Count; i++)
            {
                fileSamples = GetSampleCount(M5kwR2JPqD.FilesOnMonitor[i]);

                if (fileSamples > 0)
                {
                    firstSample = lastSample + 1;
                    lastSample = firstSample + fileSamples - 1;
                }

                if (GetCursorSample() >= firstSample && GetCursorSample() <= lastSample)
                    break;
            }

            // a recording not yet in a file: all its signals
            if (M5kwR2JPqD.FilesOnMonitor.Count == 0)
                lastSample = M5kwR2JPqD.Signals.Count - 1;

            // save filenames
            oldFileList = new List<string>(M5kwR2JPqD.FilesOnMonitor);

            tempFile = c43wBlxPJP.Path.GetTempFileName();
            P0eVDWeQiH(tempFile, firstSample, lastSample, numSamples);

            M5kwR2JPqD.FreezeMonitor = true;
            CloseFiles();
            TKFVcf59kF(tempFile);
            c43wBlxPJP.File.Delete(tempFile);

            M5kwR2JPqD.FilesOnMonitor = oldFileList;
            UpdateSignalLists();
            M5kwR2JPqD.FreezeMonitor = false;

            FetchDataIntoDisplayBuffer(-1);
            VnowwtT27x.ListViewLegend.Invalidate();

            rVEVJSnvAE();
            dF5Os0bAk2();
            InitLegend();
            OpenLegend(true);
            eAwOrwFvVY();

            if (VnowwtT27x.ScrollBar.Enabled)
            {
                step = 1000;
                time = 0.0;

                while (step > 1)
                {
                    step /= 10;

                    time = zrMV3oKqRp(DcVOSxvlrZ());

                    while (time > M5kwR2JPqD.AlignmentPosition1 && VnowwtT27x.ScrollBar.Value < VnowwtT27x.ScrollBar.Maximum)
                    {
                        if (VnowwtT27x.ScrollBar.Value + step <= VnowwtT27x.ScrollBar.Maximum)
                            VnowwtT27x.ScrollBar.Value = VnowwtT27x.ScrollBar.Value + step;
                        else
                            VnowwtT27x.ScrollBar.Value = VnowwtT27x.ScrollBar.Maximum;

                        time = zrMV3oKqRp(DcVOSxvlrZ());
                    }

                    time = zrMV3oKqRp(DcVOSxvlrZ());

                    while (time < M5kwR2JPqD.AlignmentPosition1 && VnowwtT27x.ScrollBar.Value > 0)
                    {
                        if (VnowwtT27x.ScrollBar.Value - step >= 0)
                            VnowwtT27x.ScrollBar.Value = VnowwtT27x.ScrollBar.Value - step;
                        else
                            VnowwtT27x.ScrollBar.Value = 0;

                        time = zrMV3oKqRp(DcVOSxvlrZ());
                    }
                }
            }

            // move the cursor onto the matching sample
            pos = DcVOSxvlrZ();

            while (zrMV3oKqRp(pos) > M5kwR2JPqD.AlignmentPosition1 && pos > 0)
                pos--;

            while (zrMV3oKqRp(pos) < M5kwR2JPqD.AlignmentPosition1 && pos < VnowwtT27x.ChartCtrl.Width)
                pos++;

            CeGO3o0y2M(pos);
            VnowwtT27x.ChartCtrl.Invalidate();

        }

        #region ReadFilesStatic

        [MethodImpl(MethodImplOptions.NoInlining)]
        private int GetSampleCount(string c)
        {
            int size = 0;

            try
            {
                System.IO.BinaryReader mon = new System.IO.BinaryReader(File.Open(c, FileMode.Open, FileAccess.Read));
                try
                {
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
                        GdSwGeEhmU.Info(SanitizeResultFiles(14380) ?? "");
                        _ = wj1wIKuZ2c.ShowDialog(DialogType.Information, new DialogConfiguration(SanitizeResultFiles(14380),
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
                GdSwGeEhmU.Info(string.Format(SanitizeResultFiles(23548), c, SanitizeResultFiles(10138), x.Message));
                size = 0;
            }

            return size;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool ShowDataloggerData(uint sampleInterval_us, ref DataloggerConfiguration conf, ref DataloggerSampleSets samplesets, DateTime startTime)
        {
            DataLoggerData data;

            // If there has no data been loaded
            if (M5kwR2JPqD.DataLoggerData == null)
            {
                M5kwR2JPqD.StartTime = startTime;

                data = new DataLoggerData(sampleInterval_us, conf, samplesets);
                M5kwR2JPqD.DataLoggerData = data;
                return true;
            }

            return false;
        }

        #endregion
    }
}
