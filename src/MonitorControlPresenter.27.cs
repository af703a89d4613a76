using System;
using System.IO.Abstractions;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;
using Core.Lib.Interface;
using Core.Lib.UserControls.MessageWindowServices;

namespace MonCtrlLib
{
    public partial class MonitorControlPresenter : IMonitorControlPresenter, IDisposable
    {
        public void toolboxButtonResetZoom_Click(object sender, System.EventArgs e)
        {
            if (hG8wK8s3FD) return;

            if (!M5kwR2JPqD.IsBusy) RefreshMonitorData();
        }

        private void RefreshMonitorData()
        {
            if (VnowwtT27x == null) return;
            if (!VnowwtT27x.ResetZoomButton.Enabled) return;

            MonitorState oldMonitorState = M5kwR2JPqD.MonitorState;

            if (GetChartZoom().ScaleX == 1d && GetChartZoom().ScaleY == 1d) return;
            GetChartZoom().Reset();

            if ((M5kwR2JPqD.MonitorMode == MonitorMode.OnLineData) && (oldMonitorState == MonitorState.running)
                 && (M5kwR2JPqD.MonitorState != MonitorState.running))
            {
                OnMonitorStopped();
            }

            if (GetMeasurementTimeInSeconds() <= M5kwR2JPqD.MaxTime) VnowwtT27x.TimeScrollBar.Value = 0;

            FetchDataIntoDisplayBuffer(-1);
            VnowwtT27x.Chart.Invalidate();
        }

        public void toolboxButtonShowValues_Click(object sender, System.EventArgs e)
        {
            if (VnowwtT27x == null) return;
            if (hG8wK8s3FD) return;
            if (M5kwR2JPqD.IsBusy) return;
            if (!VnowwtT27x.ShowValuesButton.Enabled) return;

            M5kwR2JPqD.DisplayTimer = !M5kwR2JPqD.DisplayTimer;

            if (!M5kwR2JPqD.DisplayTimer)
            {
                M5kwR2JPqD.ToolTip.SetToolTip(VnowwtT27x.ShowValuesButton, Localize(GetResourceText(16718)));
            }
            else
            {
                M5kwR2JPqD.ToolTip.SetToolTip(VnowwtT27x.ShowValuesButton, Localize(GetResourceText(20202)));
            }

            VnowwtT27x.Chart.Invalidate();
        }

        public void toolboxButtonChartConfiguration_Click(object sender, System.EventArgs e)
        { 
            if (VnowwtT27x == null) return;
            if (hG8wK8s3FD) return;
            if (M5kwR2JPqD.IsBusy) return;
            if (!VnowwtT27x.ChartConfigurationButton.Enabled) return;

            var dlgChartSettings = CreateDialogChartSettings();
            try
            {
                dlgChartSettings.MonCtrlStyle = MonCtrlStyle;
                dlgChartSettings.SetupDialog(VnowwtT27x);
                dlgChartSettings.ShowDialog();
            }
            finally
            {
                if (dlgChartSettings != null) ((IDisposable)dlgChartSettings).Dispose();
            }
        }

        private bool IsMonitorChartSignalsAvailabliInOPCServer(ISignal signal)
        {
            var authOpcServer = OPCServer as IAuthenticatedServer;
            
            return signal == null ? false : authOpcServer == null ? true : authOpcServer.IsAvailable(signal.HouseNb, signal.Index);
        }

        public void toolboxButtonMonitorConfiguration_Click(object sender, EventArgs e)
        {
            if (VnowwtT27x == null) return;
            if (hG8wK8s3FD) return;
            if (M5kwR2JPqD.IsBusy) return;
            if (!VnowwtT27x.MonitorConfigurationButton.Enabled) return;

            if (AskToStopMonitoring() != System.Windows.MessageBoxResult.Yes) return;
            if (AskToSaveData(true) == System.Windows.MessageBoxResult.Cancel) return;

            GetChartZoom().Reset();
            StopMonitoring();

            M5kwR2JPqD.MonitorState = MonitorState.idle;
            MonitorMode monitorMode = M5kwR2JPqD.MonitorMode;
            M5kwR2JPqD.MonitorMode = MonitorMode.OnLineData;
            if (M5kwR2JPqD.MonitorMode != monitorMode) OnMonitorModeChanged();

            M5kwR2JPqD.TimeOffset = 0d;

            var dlgMonitorSettings = CreateDialogMonitorSettings.Invoke(wj1wIKuZ2c);
            try
            {
                dlgMonitorSettings.SetupDialog(VnowwtT27x);
                dlgMonitorSettings.ShowDialog();
            }
            finally
            {
                if (dlgMonitorSettings != null) ((IDisposable)dlgMonitorSettings).Dispose();
            }

            SaveDefaultConfiguration(true);
        }

        private void UpdateToolbarStates()
        {
            if (VnowwtT27x == null) return;

            if (M5kwR2JPqD.MonitorState == MonitorState.paused || M5kwR2JPqD.MonitorState == MonitorState.running)
            {
                VnowwtT27x.FileOpenButton.Enabled = false;
                VnowwtT27x.OnlineSettingsButton.Enabled = false;
            }
            else
            {
                VnowwtT27x.FileOpenButton.Enabled = true;
                VnowwtT27x.OnlineSettingsButton.Enabled = M5kwR2JPqD.MonitorMode == MonitorMode.OnLineData && ComposerVersion != ComposerVersion.Entry;
            }

            VnowwtT27x.RemoveSignalButton.Enabled = GetSelectedSignalCount() != 0;

            if (IsDemoOrOffline || M5kwR2JPqD.IsLocked)
            {
                VnowwtT27x.PauseButton.Enabled = false;
                VnowwtT27x.StartButton.Enabled = false;
                VnowwtT27x.StopButton.Enabled = false;
            }
            else
            {
                bool flag = M5kwR2JPqD.Signals.Count() > 0 && M5kwR2JPqD.Signals.Any(IsSignalActive);

                VnowwtT27x.PauseButton.Enabled = M5kwR2JPqD.MonitorState == MonitorState.running;
                VnowwtT27x.StartButton.Enabled = ComposerVersion != ComposerVersion.Entry
                    && (flag && M5kwR2JPqD.MonitorMode == MonitorMode.OnLineData
                    && (M5kwR2JPqD.MonitorState == MonitorState.paused
                    || M5kwR2JPqD.MonitorState == MonitorState.idle || M5kwR2JPqD.MonitorState == MonitorState.stopped)
                    || M5kwR2JPqD.MonitorMode == MonitorMode.FileData);
                VnowwtT27x.StopButton.Enabled = M5kwR2JPqD.MonitorState == MonitorState.paused || M5kwR2JPqD.MonitorState == MonitorState.running;
            }

            VnowwtT27x.StartMenuButton.Enabled = VnowwtT27x.StartButton.Enabled;
            VnowwtT27x.PauseMenuButton.Enabled = VnowwtT27x.PauseButton.Enabled;
            VnowwtT27x.StopMenuButton.Enabled = VnowwtT27x.StopButton.Enabled;
            VnowwtT27x.SaveDataButton.Enabled = M5kwR2JPqD.MonitorMode != MonitorMode.OnLineData && M5kwR2JPqD.FileCount > 0
                || M5kwR2JPqD.MonitorState == MonitorState.stopped && M5kwR2JPqD.FilesOnMonitor.Count() == 0;
            VnowwtT27x.MonitorConfigurationButton.Enabled = (M5kwR2JPqD.MonitorState == MonitorState.idle || M5kwR2JPqD.MonitorState == MonitorState.stopped)
                && ComposerVersion != ComposerVersion.Entry;
            VnowwtT27x.MonitorConfigurationMenuButton.Enabled = VnowwtT27x.MonitorConfigurationButton.Enabled;
            VnowwtT27x.DownloadButton.Enabled = M5kwR2JPqD.downloadCount != 0;

            if (GetSampleIntervalInSeconds() < 0.1)
            {
                VnowwtT27x.HighResolutionButton.Enabled = true;
            }
            else
            {
                VnowwtT27x.HighResolutionButton.Enabled = false;
                M5kwR2JPqD.HighResolution = false;
            }

            VnowwtT27x.AdvancedSettingsButton.Enabled = !(ComposerVersion == ComposerVersion.Entry);

            if (M5kwR2JPqD.CanShowValues && GetSampleIntervalInSeconds() < 0.033)
            {
                VnowwtT27x.ShowValuesButton.Enabled = true;
            }
            else
            {
                VnowwtT27x.ShowValuesButton.Enabled = false;
                M5kwR2JPqD.DisplayTimer = false;
            }

            string strSignal = (string)VnowwtT27x.SignalComboBox.SelectedItem;
            ExceptionLogging.Info(strSignal);

            bool canAddSignal = strSignal.Length != 0 && VnowwtT27x.TimeScrollBar.Enabled && VnowwtT27x.DriveComboBox.SelectedIndex != -1;
            if (VnowwtT27x.AddSignalButton.Enabled != canAddSignal)
            {
                VnowwtT27x.AddSignalButton.Enabled = canAddSignal;
                VnowwtT27x.AddSignalMenuButton.Enabled = VnowwtT27x.AddSignalButton.Enabled;
            }

            VnowwtT27x.CompareFilesButton.Enabled = !M5kwR2JPqD.IsLoading
                && M5kwR2JPqD.MonitorMode == MonitorMode.FileData
                && M5kwR2JPqD.FilesOnMonitor.Count() >= 2;

            if (M5kwR2JPqD.Signals.Count() != 0)
            {
                VnowwtT27x.ClearSignalsButton.Enabled = true;
                VnowwtT27x.SaveSignalsButton.Enabled = true;
            }
            else
            {
                VnowwtT27x.ClearSignalsButton.Enabled = false;
                VnowwtT27x.SaveSignalsButton.Enabled = false;
            }

            VnowwtT27x.HardwareMenuButton.Enabled = ComposerVersion == ComposerVersion.Pro
                && M5kwR2JPqD.MonitorMode == MonitorMode.OnLineData
                && M5kwR2JPqD.MonitorState != MonitorState.paused
                && M5kwR2JPqD.MonitorState != MonitorState.running && OPCServer != null
                && OPCServer.GetDrives() != null && OPCServer.GetDrives().Count() > 1
                && M5kwR2JPqD.Signals.Count() > 0;
        }
    }
}
