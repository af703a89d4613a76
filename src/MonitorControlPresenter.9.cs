using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows;
using Core.Lib.Interface;
using Core.Lib.UserControls.MessageWindowServices;
using MonCtrlLib;

namespace MonCtrlLib
{
    public partial class MonitorControlPresenter : IMonitorControlPresenter, IDisposable
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool ProcessAndPreloadData(String fn)
        {
            if (VnowwtT27x == null)
                return false;

            FileInfo fi = new FileInfo(fn);
            if (!fi.Exists)
            {
                GdSwGeEhmU.Error(string.Concat(Instrument.Configs.Configuration.CurrentConfiguration?.ResString(15112), Instrument.Configs.Configuration.CurrentConfiguration?.ResString(10138), fn));
                wj1wIKuZ2c.ShowDialog(DialogType.OK, new DialogConfiguration(string.Concat(Instrument.Configs.Configuration.CurrentConfiguration?.ResString(15112), Instrument.Configs.Configuration.CurrentConfiguration?.ResString(10138), fn), Instrument.Configs.Configuration.CurrentConfiguration?.ResString(770), Guid.Empty, MessageBoxButton.OK));
                return false;
            }

            var fileSizeMB = fi.Length / 1048576.0;
            if (M5kwR2JPqD.MonitorSettings.GetFreeDiskSpaceForTemporaryFilesMB() - fileSizeMB < M5kwR2JPqD.MonitorSettings.MinimumFreeDiskSpace)
            {
                GdSwGeEhmU.Error(string.Concat(Instrument.Configs.Configuration.CurrentConfiguration?.ResString(12458), Instrument.Configs.Configuration.CurrentConfiguration?.ResString(11142), Instrument.Configs.Configuration.CurrentConfiguration?.ResString(12522)));
                wj1wIKuZ2c.ShowDialog(DialogType.OK, new DialogConfiguration(Instrument.Configs.Configuration.CurrentConfiguration?.ResString(12458), Instrument.Configs.Configuration.CurrentConfiguration?.ResString(12522), Guid.Empty, MessageBoxButton.OK));
                return false;
            }

            M5kwR2JPqD.ComposerVersion = ComposerVersion;
            M5kwR2JPqD.NameOfFileToRead = fn;

            GetLoadingProgress().IsIndeterminate = true;
            GetLoadingProgress().Message = Instrument.Configs.Configuration.CurrentConfiguration?.ResString(15228);
            GetLoadingProgress().Run(new ThreadStart(FileReadingThread));
            if (GetLoadingProgress().IsCancelled)
                M5kwR2JPqD.MonitorMode = MonitorMode.FileData;

            if (M5kwR2JPqD.FileReadingError != 0)
            {
                GdSwGeEhmU.Error(Instrument.Configs.Configuration.CurrentConfiguration?.ResString(15280) ?? "");
                wj1wIKuZ2c.ShowDialog(DialogType.OK, new DialogConfiguration(Instrument.Configs.Configuration.CurrentConfiguration?.ResString(15280), Instrument.Configs.Configuration.CurrentConfiguration?.ResString(770), Guid.Empty, MessageBoxButton.OK));
            }

            if (GetLoadingProgress().IsCancelled)
            {
                GdSwGeEhmU.Error(Instrument.Configs.Configuration.CurrentConfiguration?.ResString(14380) ?? "");
                wj1wIKuZ2c.ShowDialog(DialogType.OK, new DialogConfiguration(Instrument.Configs.Configuration.CurrentConfiguration?.ResString(14380), Instrument.Configs.Configuration.CurrentConfiguration?.ResString(770), Guid.Empty, MessageBoxButton.OK));
            }

            if (M5kwR2JPqD.ReadException != null)
            {
                GdSwGeEhmU.Error(string.Concat(Instrument.Configs.Configuration.CurrentConfiguration?.ResString(10088), Instrument.Configs.Configuration.CurrentConfiguration?.ResString(10138), fn));
                wj1wIKuZ2c.ShowDialog(DialogType.OK, new DialogConfiguration(string.Concat(new[]
                {
                    Instrument.Configs.Configuration.CurrentConfiguration?.ResString(10088),
                    Instrument.Configs.Configuration.CurrentConfiguration?.ResString(92),
                    fn,
                    Instrument.Configs.Configuration.CurrentConfiguration?.ResString(12028),
                    Instrument.Configs.Configuration.CurrentConfiguration?.ResString(10222),
                    Instrument.Configs.Configuration.CurrentConfiguration?.ResString(10138),
                    M5kwR2JPqD.ReadException.Message
                }), Instrument.Configs.Configuration.CurrentConfiguration?.ResString(770), Guid.Empty, MessageBoxButton.OK));

                M5kwR2JPqD.Signals.Clear();
                M5kwR2JPqD.ArithmeticSignals.Clear();
                ResetTraceBuffers();
                VnowwtT27x.Invalidate(true);
            }

            var measurementSeconds = GetMeasurementTimeInSeconds();
            if (measurementSeconds < 100d)
            {
                M5kwR2JPqD.DisplayTimeSpan = (int) measurementSeconds + 1;
                if (M5kwR2JPqD.DisplayTimeSpan > 100)
                    M5kwR2JPqD.DisplayTimeSpan = 100;

                MonCtrlStyle.TimeScaleLength = M5kwR2JPqD.DisplayTimeSpan;
                VnowwtT27x.TextBoxScaleX.Text = M5kwR2JPqD.DisplayTimeSpan.ToString();
            }

            VnowwtT27x.HScrollBar.Value = 0;
            ZoomDialog.ZoomFactorX = 1d;
            ZoomDialog.ZoomFactorY = 1d;
            M5kwR2JPqD.HScrollChart = 0;
            VnowwtT27x.Invalidate(true);
            FetchDataIntoDisplayBuffer(-1);

            if (GetLoadingProgress().IsCancelled || M5kwR2JPqD.ReadException != null)
            {
                M5kwR2JPqD.Signals.Clear();
                return false;
            }

            M5kwR2JPqD.FilesOnMonitor.Clear();
            M5kwR2JPqD.FilesOnMonitor.Add(fn);
            M5kwR2JPqD.MonitorMode = MonitorMode.FileData;
            return true;
        }
    }
}
