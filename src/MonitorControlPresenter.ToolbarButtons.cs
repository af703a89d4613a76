/*
 * Handles the monitor chart's toolbar: resetting zoom, toggling the display of measuring-point
 * values, opening the chart and monitor settings dialogs, and working out which toolbar buttons
 * are enabled. Each click handler returns early when the presenter is disposed, the model is
 * locked or the button is disabled, so the enabled states set by UpdateToolbarStates also gate the
 * handlers. The handlers share the model's MonitorState, MonitorMode, IsLocked and
 * ShowMeasuringPointValues. Opening monitor settings stops monitoring first, forces online mode,
 * and saves the default configuration afterwards.
 */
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
            if (_disposed) return;

            // The null check on monitorControl is done inside RefreshMonitorData, not here.
            if (!_model.IsLocked) RefreshMonitorData();
        }

        private void RefreshMonitorData()
        {
            if (monitorControl == null) return;
            if (!monitorControl.ToolboxButtonResetZoom.Enabled) return;

            // The state is read before the zoom reset so that a change caused by the reset can be
            // detected below.
            MonitorState oldMonitorState = _model.MonitorState;

            // A reset only happens when some zoom is active: X=2 and Y=1 goes on, but X=1 and Y=1
            // returns without refetching or redrawing.
            if (GetChartZoom().ZoomFactorX == 1d && GetChartZoom().ZoomFactorY == 1d) return;
            GetChartZoom().ResetZoom();

            // The toolbar is refreshed only in online mode when the reset took the monitor out of
            // running, so Start, Pause and Stop match the new state.
            if ((_model.MonitorMode == MonitorMode.OnLineData) && (oldMonitorState == MonitorState.running)
                 && (_model.MonitorState != MonitorState.running))
            {
                UpdateToolbarStates();
            }

            // When the whole measurement fits in the visible time scale (for example 8 s measured
            // against a 10 s scale), the scroll bar is moved back to the start.
            if (GetMeasurementTimeInSeconds() <= _model.MonCtrlStyle.TimeScaleLength) monitorControl.HScrollBar.Value = 0;

            FetchDataIntoDisplayBuffer(-1);
            // Invalidate makes the chart repaint from the buffer just filled.
            monitorControl.ChartCtrl.Invalidate();
        }

        public void toolboxButtonShowValues_Click(object sender, System.EventArgs e)
        {
            if (monitorControl == null) return;
            if (_disposed) return;
            if (_model.IsLocked) return;
            if (!monitorControl.ToolboxButtonShowValues.Enabled) return;

            _model.ShowMeasuringPointValues = !_model.ShowMeasuringPointValues;

            // The tooltip follows the new state, with one resource text when values are now hidden
            // and another when they are shown.
            if (!_model.ShowMeasuringPointValues)
            {
                _model.ToolTip.SetToolTip(monitorControl.ToolboxButtonShowValues, GetLangString(GetResourceText(16718)));
            }
            else
            {
                _model.ToolTip.SetToolTip(monitorControl.ToolboxButtonShowValues, GetLangString(GetResourceText(20202)));
            }

            monitorControl.ChartCtrl.Invalidate();
        }

        public void toolboxButtonChartConfiguration_Click(object sender, System.EventArgs e)
        { 
            if (monitorControl == null) return;
            if (_disposed) return;
            if (_model.IsLocked) return;
            if (!monitorControl.ToolboxButtonChartConfiguration.Enabled) return;

            var dlgChartSettings = CreateDialogChartSettings();
            // The finally block disposes the dialog even if setup or ShowDialog throws.
            try
            {
                dlgChartSettings.MonCtrlStyle = MonCtrlStyle;
                dlgChartSettings.SetupDialog(monitorControl);
                dlgChartSettings.ShowDialog();
            }
            finally
            {
                if (dlgChartSettings != null) dlgChartSettings.Dispose();
            }
        }

        private bool IsSignalAvailableInOPCServer(ISignal signal)
        {
            var authOpcServer = OPCServer as IAuthenticatedServer;
            
            // A null signal gives false. A server that does not implement IAuthenticatedServer
            // gives true, since there is nothing to check. Otherwise the server is asked by drive
            // node and index.
            return signal == null ? false : authOpcServer == null ? true : authOpcServer.IsAvailable(signal.DriveNode, signal.Index);
        }

        public void toolboxButtonMonitorConfiguration_Click(object sender, EventArgs e)
        {
            if (monitorControl == null) return;
            if (_disposed) return;
            if (_model.IsLocked) return;
            if (!monitorControl.ToolboxButtonMonitorConfiguration.Enabled) return;

            // Only an explicit Yes lets configuration go on. In the save prompt only Cancel
            // aborts, and any other answer continues.
            if (AskToStopMonitoring() != System.Windows.MessageBoxResult.Yes) return;
            if (AskToSaveMonitorData(true) == System.Windows.MessageBoxResult.Cancel) return;

            GetChartZoom().ResetZoom();
            ButtonStopMonitor();

            // Monitoring is stopped and the state set to idle before the dialog opens, so the
            // settings are never edited while running.
            _model.MonitorState = MonitorState.idle;
            MonitorMode monitorMode = _model.MonitorMode;
            _model.MonitorMode = MonitorMode.OnLineData;
            // The mode-change handler runs only if the mode really changed, for example from
            // FileData to OnLineData.
            if (_model.MonitorMode != monitorMode) OnMonitorModeChanged();


            var dlgMonitorSettings = CreateDialogMonitorSettings.Invoke(_messageWindowService);
            try
            {
                dlgMonitorSettings.SetMonitorControl(monitorControl);
                dlgMonitorSettings.ShowDialog();
            }
            finally
            {
                if (dlgMonitorSettings != null) ((IDisposable)dlgMonitorSettings).Dispose();
            }

            // The default configuration is saved after the dialog closes, whatever the dialog
            // returned.
            SaveDefaultConfiguration(true);
        }

        private void UpdateToolbarStates()
        {
            if (monitorControl == null) return;

            // Opening a file is blocked while monitoring is paused or running.
            if (_model.MonitorState == MonitorState.paused || _model.MonitorState == MonitorState.running)
            {
                monitorControl.ToolboxButtonOpenFile.Enabled = false;
            }
            else
            {
                monitorControl.ToolboxButtonOpenFile.Enabled = true;
            }


            if (IsDemoOrOffline || _model.IsLocked)
            {
                monitorControl.ToolboxButtonPauseMonitor.Enabled = false;
                monitorControl.ToolboxButtonStartMonitor.Enabled = false;
                monitorControl.ToolboxButtonStopMonitor.Enabled = false;
            }
            else
            {
                bool hasSignals = _model.Signals.Count() > 0;

                monitorControl.ToolboxButtonPauseMonitor.Enabled = _model.MonitorState == MonitorState.running;
                // Because && binds tighter than ||, Start is enabled on any non-Entry version
                // either in FileData mode (even with no signals) or in online mode with signals
                // while paused, idle or stopped.
                monitorControl.ToolboxButtonStartMonitor.Enabled = ComposerVersion != ComposerVersion.Entry
                    && (hasSignals && _model.MonitorMode == MonitorMode.OnLineData
                    && (_model.MonitorState == MonitorState.paused
                    || _model.MonitorState == MonitorState.idle || _model.MonitorState == MonitorState.stopped)
                    || _model.MonitorMode == MonitorMode.FileData);
                monitorControl.ToolboxButtonStopMonitor.Enabled = _model.MonitorState == MonitorState.paused || _model.MonitorState == MonitorState.running;
            }

            // The mini buttons copy the main buttons, so these lines must come after the three
            // main states are set.
            monitorControl.MiniToolboxButtonStartMonitor.Enabled = monitorControl.ToolboxButtonStartMonitor.Enabled;
            monitorControl.MiniToolboxButtonPauseMonitor.Enabled = monitorControl.ToolboxButtonPauseMonitor.Enabled;
            monitorControl.MiniToolboxButtonStopMonitor.Enabled = monitorControl.ToolboxButtonStopMonitor.Enabled;
            // Save is enabled in any of three cases: a non-online mode with loaded files, stopped
            // with no files on the monitor, or logger mode with unsaved logger data.
            monitorControl.ToolboxButtonSaveFile.Enabled = _model.MonitorMode != MonitorMode.OnLineData && _model.NumberOfFiles > 0
                || _model.MonitorState == MonitorState.stopped && _model.FilesOnMonitor.Count() == 0
                || _model.MonitorMode == MonitorMode.LoggerData && !_model.LoggerDataSaved;
            monitorControl.ToolboxButtonMonitorConfiguration.Enabled = (_model.MonitorState == MonitorState.idle || _model.MonitorState == MonitorState.stopped)
                && ComposerVersion != ComposerVersion.Entry;

            // Below a sample interval of 0.033 s the values button can be used. Otherwise the
            // button is disabled and the flag is cleared, so values are not left on with no way to
            // turn them off.
            if (GetSampleIntervalInSeconds() < 0.033)
            {
                monitorControl.ToolboxButtonShowValues.Enabled = true;
            }
            else
            {
                monitorControl.ToolboxButtonShowValues.Enabled = false;
                _model.ShowMeasuringPointValues = false;
            }

            string strSignal = monitorControl.ComboSignal.Text ?? "";
            _logger.Info(strSignal);

            // Adding a signal needs non-empty combo text and an enabled scroll bar. The property
            // is written only when its value changes.
            bool canAddSignal = strSignal.Length != 0 && monitorControl.HScrollBar.Enabled;
            if (monitorControl.AddSignalButton.Enabled != canAddSignal)
            {
                monitorControl.AddSignalButton.Enabled = canAddSignal;
            }

            if (_model.Signals.Count() != 0)
            {
                monitorControl.ToolboxButtonSignalList.Enabled = true;
                monitorControl.ToolboxButtonExport.Enabled = true;
                monitorControl.ToolboxButtonCopyToClipboard.Enabled = true;
            }
            else
            {
                monitorControl.ToolboxButtonSignalList.Enabled = false;
                monitorControl.ToolboxButtonExport.Enabled = false;
                monitorControl.ToolboxButtonCopyToClipboard.Enabled = false;
            }

            // Changing the drive needs the Pro version, online mode, a state other than paused or
            // running, an OPC server reporting more than one drive, and at least one signal.
            monitorControl.ToolboxButtonChangeDrive.Enabled = ComposerVersion == ComposerVersion.Pro
                && _model.MonitorMode == MonitorMode.OnLineData
                && _model.MonitorState != MonitorState.paused
                && _model.MonitorState != MonitorState.running && OPCServer != null
                && OPCServer.GetDrives() != null && OPCServer.GetDrives().Count() > 1
                && _model.Signals.Count() > 0;
        }
    }
}
