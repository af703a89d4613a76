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
            if (!VnowwtT27x.ToolboxButtonResetZoom.Enabled) return;

            MonitorState oldMonitorState = M5kwR2JPqD.MonitorState;

            if (GetChartZoom().ZoomFactorX == 1d && GetChartZoom().ZoomFactorY == 1d) return;
            GetChartZoom().ResetZoom();

            if ((M5kwR2JPqD.MonitorMode == MonitorMode.OnLineData) && (oldMonitorState == MonitorState.running)
                 && (M5kwR2JPqD.MonitorState != MonitorState.running))
            {
                UpdateToolbarStates();
            }

            if (GetMeasurementTimeInSeconds() <= M5kwR2JPqD.MonCtrlStyle.TimeScaleLength) VnowwtT27x.HScrollBar.Value = 0;

            FetchDataIntoDisplayBuffer(-1);
            VnowwtT27x.ChartCtrl.Invalidate();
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
                M5kwR2JPqD.ToolTip.SetToolTip(VnowwtT27x.ShowValuesButton, GetLangString(GetResourceText(16718)));
            }
            else
            {
                M5kwR2JPqD.ToolTip.SetToolTip(VnowwtT27x.ShowValuesButton, GetLangString(GetResourceText(20202)));
            }

            VnowwtT27x.ChartCtrl.Invalidate();
        }

        public void toolboxButtonChartConfiguration_Click(object sender, System.EventArgs e)
        { 
            if (VnowwtT27x == null) return;
            if (hG8wK8s3FD) return;
            if (M5kwR2JPqD.IsBusy) return;
            if (!VnowwtT27x.ToolboxButtonChartConfiguration.Enabled) return;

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
            
            return signal == null ? false : authOpcServer == null ? true : authOpcServer.IsAvailable(signal.DriveNode, signal.Index);
        }

        public void toolboxButtonMonitorConfiguration_Click(object sender, EventArgs e)
        {
            if (VnowwtT27x == null) return;
            if (hG8wK8s3FD) return;
            if (M5kwR2JPqD.IsBusy) return;
            if (!VnowwtT27x.MonitorConfigurationButton.Enabled) return;

            if (AskToStopMonitoring() != System.Windows.MessageBoxResult.Yes) return;
            if (AskToSaveMonitorData(true) == System.Windows.MessageBoxResult.Cancel) return;

            GetChartZoom().ResetZoom();
            StopMonitor();

            M5kwR2JPqD.MonitorState = MonitorState.idle;
            MonitorMode monitorMode = M5kwR2JPqD.MonitorMode;
            M5kwR2JPqD.MonitorMode = MonitorMode.OnLineData;
            if (M5kwR2JPqD.MonitorMode != monitorMode) OnMonitorModeChanged();


            var dlgMonitorSettings = CreateDialogMonitorSettings.Invoke(wj1wIKuZ2c);
            try
            {
                dlgMonitorSettings.SetMonitorControl(VnowwtT27x);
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
                VnowwtT27x.ToolboxButtonOpenFile.Enabled = false;
            }
            else
            {
                VnowwtT27x.ToolboxButtonOpenFile.Enabled = true;
            }


            if (IsDemoOrOffline || M5kwR2JPqD.IsLocked)
            {
                VnowwtT27x.PauseButton.Enabled = false;
                VnowwtT27x.StartButton.Enabled = false;
                VnowwtT27x.StopButton.Enabled = false;
            }
            else
            {
                bool flag = M5kwR2JPqD.Signals.Count() > 0;

                VnowwtT27x.PauseButton.Enabled = M5kwR2JPqD.MonitorState == MonitorState.running;
                VnowwtT27x.StartButton.Enabled = ComposerVersion != ComposerVersion.Entry
                    && (flag && M5kwR2JPqD.MonitorMode == MonitorMode.OnLineData
                    && (M5kwR2JPqD.MonitorState == MonitorState.paused
                    || M5kwR2JPqD.MonitorState == MonitorState.idle || M5kwR2JPqD.MonitorState == MonitorState.stopped)
                    || M5kwR2JPqD.MonitorMode == MonitorMode.FileData);
                VnowwtT27x.StopButton.Enabled = M5kwR2JPqD.MonitorState == MonitorState.paused || M5kwR2JPqD.MonitorState == MonitorState.running;
            }

            VnowwtT27x.MiniToolboxButtonStartMonitor.Enabled = VnowwtT27x.StartButton.Enabled;
            VnowwtT27x.MiniToolboxButtonPauseMonitor.Enabled = VnowwtT27x.PauseButton.Enabled;
            VnowwtT27x.MiniToolboxButtonStopMonitor.Enabled = VnowwtT27x.StopButton.Enabled;
            VnowwtT27x.ToolboxButtonSaveFile.Enabled = M5kwR2JPqD.MonitorMode != MonitorMode.OnLineData && M5kwR2JPqD.NumberOfFiles > 0
                || M5kwR2JPqD.MonitorState == MonitorState.stopped && M5kwR2JPqD.FilesOnMonitor.Count() == 0
                || M5kwR2JPqD.MonitorMode == MonitorMode.LoggerData && !M5kwR2JPqD.LoggerDataSaved;
            VnowwtT27x.MonitorConfigurationButton.Enabled = (M5kwR2JPqD.MonitorState == MonitorState.idle || M5kwR2JPqD.MonitorState == MonitorState.stopped)
                && ComposerVersion != ComposerVersion.Entry;

            if (GetSampleIntervalInSeconds() < 0.033)
            {
                VnowwtT27x.ShowValuesButton.Enabled = true;
            }
            else
            {
                VnowwtT27x.ShowValuesButton.Enabled = false;
                M5kwR2JPqD.DisplayTimer = false;
            }

            string strSignal = VnowwtT27x.ComboSignal.Text ?? "";
            GdSwGeEhmU.Info(strSignal);

            bool canAddSignal = strSignal.Length != 0 && VnowwtT27x.HScrollBar.Enabled;
            if (VnowwtT27x.AddSignalButton.Enabled != canAddSignal)
            {
                VnowwtT27x.AddSignalButton.Enabled = canAddSignal;
            }

            if (M5kwR2JPqD.Signals.Count() != 0)
            {
                VnowwtT27x.ToolboxButtonSignalList.Enabled = true;
                VnowwtT27x.ToolboxButtonExport.Enabled = true;
                VnowwtT27x.ToolboxButtonCopyToClipboard.Enabled = true;
            }
            else
            {
                VnowwtT27x.ToolboxButtonSignalList.Enabled = false;
                VnowwtT27x.ToolboxButtonExport.Enabled = false;
                VnowwtT27x.ToolboxButtonCopyToClipboard.Enabled = false;
            }

            VnowwtT27x.ToolboxButtonChangeDrive.Enabled = ComposerVersion == ComposerVersion.Pro
                && M5kwR2JPqD.MonitorMode == MonitorMode.OnLineData
                && M5kwR2JPqD.MonitorState != MonitorState.paused
                && M5kwR2JPqD.MonitorState != MonitorState.running && OPCServer != null
                && OPCServer.GetDrives() != null && OPCServer.GetDrives().Count() > 1
                && M5kwR2JPqD.Signals.Count() > 0;
        }
    }
}
