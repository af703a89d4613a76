/*
 * Handles the toolbar requests to toggle measuring points and to start monitoring, and stops
 * monitoring the model's signals on the OPC server. A start request passes guard checks and a save
 * prompt. It then either resumes a paused session or starts a fresh one: reset zoom, temp folder,
 * save list and trace buffers, then register the de-duplicated item names with the OPC server.
 * State is shared through _model (IsLocked, MonitorState, Signals) and monitorControl. If the
 * server rejects the start, an error dialog is shown and the signals are stopped again.
 */
using Core.Lib.Interface;
using Core.Lib.UserControls.MessageWindowServices;
using Core.Lib.UsageAnalytics;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Forms;
using Application = System.Windows.Forms.Application;
using Point = System.Drawing.Point;

namespace MonCtrlLib
{
    public partial class MonitorControlPresenter : IMonitorControlPresenter, IDisposable
    {
        /// <summary>
        /// User requested measuring point selection.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void toolboxButtonShowMeasuringPoints_Click(object sender, EventArgs e)
        {
            if (monitorControl == null)
                return;

            if (_disposed)
                return;

            if (_model.IsLocked)
                return;

            // The toggle is ignored while the toolbar button is disabled, so clicks on a disabled
            // button change nothing.
            if (!monitorControl.ToolboxButtonShowMeasuringPoints.Enabled)
                return;

            if (_model.ShowMeasuringPoints)
            {
                _model.ShowMeasuringPoints = false;
            }
            else
            {
                _model.ShowMeasuringPoints = true;
            }

            // Repaint the chart so the changed ShowMeasuringPoints flag becomes visible at once.
            monitorControl.ChartCtrl.Refresh();
        }

        private void StopMonitoringSignals()
        {
            if (_model.Signals.Count > 0)
            {
                // The array has one slot per signal and unnamed signals leave their slot null, so
                // three signals with the second unnamed give {a, null, c}.
                string[] vector = new string[_model.Signals.Count];

                for (int count = 0; count < _model.Signals.Count; count++)
                {
                    if (GetMonitoringItemName(_model.Signals[count]) != null)
                    {
                        vector[count] = GetMonitoringItemName(_model.Signals[count]);
                    }
                }

                OPCServer.StopMonitoring(vector);
            }

            // The server is refreshed even when there are no signals to stop.
            OPCServer.Refresh();
        }

        /// <summary>
        /// User requested monitoring.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void toolboxButtonStartMonitor_Click(object sender, EventArgs e)
        {
            if (_disposed)
                return;

            if (_model.IsLocked)
                return;

            ConfirmSaveBeforeMonitoring();
        }

        private void ConfirmSaveBeforeMonitoring()
        {
            // Starting needs the control, an enabled start button and a save prompt that was not
            // cancelled.
            if (monitorControl != null)
            {
                if (monitorControl.ToolboxButtonStartMonitor.Enabled)
                {
                    if (AskToSaveMonitorData(true) != MessageBoxResult.Cancel)
                    {
                        StartMonitoring();
                    }
                }
            }
        }

        private void StartMonitoring()
        {
            if (monitorControl == null)
                return;

            _usageAnalyticsCollector.PublishFormData(MonitorControlFormName, null);

            // A paused session is resumed without a save prompt and without resetting buffers,
            // then switched straight to running.
            if (_model.MonitorState == MonitorState.paused)
            {
                OPCServer.ResumePollingItems();
                FetchDataIntoDisplayBuffer(-1);
                _model.MonitorState = MonitorState.running;
                UpdateToolbarStates();
                return;
            }

            // The mouse position is remembered so it can be put back after the wait cursor is set.
            Point cursorPosition = Cursor.Position;

            if (AskToSaveMonitorData(true) == MessageBoxResult.Cancel)
                return;

            _model.MonitorMode = MonitorMode.OnLineData;


            // The registration block further down only runs while the state is still idle.
            _model.MonitorState = MonitorState.idle;

            monitorControl.Cursor = Cursors.WaitCursor;
            Cursor.Position = cursorPosition;
            // DoEvents processes pending messages, and the presenter may be disposed or locked
            // meanwhile; the checks that follow catch that.
            Application.DoEvents();

            if (_disposed)
                return;

            if (_model.IsLocked)
            {
                monitorControl.Cursor = Cursors.Default;
                return;
            }

            ZoomDialog.ResetZoom();

            _model.FilesOnMonitor.Clear();

            PrepareTemporaryFolder();
            InitializeSaveItemList();
            ResetTraceBuffers();





            FetchDataIntoDisplayBuffer(-1);

            SaveDefaultConfiguration(true);



            monitorControl.ChartCtrl.Refresh();

            if (_model.MonitorState == MonitorState.idle && _model.Signals.Count > 0)
            {
                // Signals without an item name are skipped and repeated names kept once, so A, B,
                // A and an unnamed signal give [A, B].
                List<string> duplicateFilteredSignals = new List<string>();

                string signalToBeMonitored = "";

                string[] monitoredSignals;

                int index;

                foreach (ISignal signal in _model.Signals)
                {
                    signalToBeMonitored = string.Empty;

                    signalToBeMonitored = GetMonitoringItemName(signal) ?? string.Empty;

                    if (string.IsNullOrEmpty(signalToBeMonitored))
                        continue;

                    if (duplicateFilteredSignals.Contains(signalToBeMonitored))
                        continue;

                    duplicateFilteredSignals.Add(signalToBeMonitored);
                }

                monitoredSignals = new string[duplicateFilteredSignals.Count];

                for (index = 0; index < duplicateFilteredSignals.Count; index++)
                    monitoredSignals[index] = duplicateFilteredSignals[index];

                string errorText = "";

                // The cast happens before the unsigned division, so a SampleInterval of 2500 gives
                // 2 and anything below 1000 gives 0.
                if (OPCServer.StartMonitoring(monitoredSignals, (uint)_model.MonitorSettings.SampleInterval / 1000u, ref errorText))
                {
                    // When polling is disabled in the UI, polling stops right after a successful
                    // start; otherwise the server is refreshed.
                    if (monitorControl.CheckBoxDisablePolling.Checked)
                        OPCServer.StopPollingItems();
                    else
                        OPCServer.Refresh();
                }
                else
                {
                    // The state stays idle and the method returns early, so StartTime is not set
                    // and the toolbar state is not switched to running.
                    _model.MonitorState = MonitorState.idle;

                    string message = GetLangString("StartMonitoringFailed") + ": " + errorText;

                    _logger.Error(message);

                    _messageWindowService.ShowDialog(DialogType.Error, new DialogConfiguration(message, "", new Guid("00000000-0000-0000-0000-000000000000"), MessageBoxButton.OK, null, null, ContentDisplayMethod.Text, null, null), null, null);

                    StopMonitoringSignals();

                    monitorControl.Cursor = Cursors.Default;
                    return;
                }
            }

            // This is reached after a successful server start, or directly when there were no
            // signals to register.
            _model.StartTime = DateTime.Now;

            _model.MonitorState = MonitorState.running;
            UpdateToolbarStates();

            monitorControl.Cursor = Cursors.Default;
        }
    }
}
