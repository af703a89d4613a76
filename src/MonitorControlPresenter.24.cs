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
            if (VnowwtT27x == null)
                return;

            if (hG8wK8s3FD)
                return;

            if (M5kwR2JPqD.IsBusy)
                return;

            if (!VnowwtT27x.ToolboxButtonShowMeasuringPoints.Enabled)
                return;

            if (M5kwR2JPqD.ShowMeasuringPoints)
            {
                M5kwR2JPqD.ShowMeasuringPoints = false;
            }
            else
            {
                M5kwR2JPqD.ShowMeasuringPoints = true;
            }

            VnowwtT27x.ChartCtrl.Refresh();
        }

        private void ResolveVecortList()
        {
            if (M5kwR2JPqD.Signals.Count > 0)
            {
                string[] vector = new string[M5kwR2JPqD.Signals.Count];

                for (int count = 0; count < M5kwR2JPqD.Signals.Count; count++)
                {
                    if (GetMonitoringItemName(M5kwR2JPqD.Signals[count]) != null)
                    {
                        vector[count] = GetMonitoringItemName(M5kwR2JPqD.Signals[count]);
                    }
                }

                OPCServer.StopMonitoring(vector);
            }

            OPCServer.Refresh();
        }

        /// <summary>
        /// User requested monitoring.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void toolboxButtonStartMonitor_Click(object sender, EventArgs e)
        {
            if (hG8wK8s3FD)
                return;

            if (M5kwR2JPqD.IsBusy)
                return;

            ConfirmSaveBeforeMonitoring();
        }

        private void ConfirmSaveBeforeMonitoring()
        {
            if (VnowwtT27x != null)
            {
                if (VnowwtT27x.ToolboxButtonStartMonitor.Enabled)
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
            if (VnowwtT27x == null)
                return;

            uJOwir2dvd.PublishFormData(MonitorControlFormName, null);

            if (M5kwR2JPqD.MonitorState == MonitorState.paused)
            {
                OPCServer.ResumePollingItems();
                FetchDataIntoDisplayBuffer(-1);
                M5kwR2JPqD.MonitorState = MonitorState.running;
                UpdateToolbarStates();
                return;
            }

            Point cursorPosition = Cursor.Position;

            if (AskToSaveMonitorData(true) == MessageBoxResult.Cancel)
                return;

            M5kwR2JPqD.MonitorMode = MonitorMode.OnLineData;


            M5kwR2JPqD.MonitorState = MonitorState.idle;

            VnowwtT27x.Cursor = Cursors.WaitCursor;
            Cursor.Position = cursorPosition;
            Application.DoEvents();

            if (hG8wK8s3FD)
                return;

            if (M5kwR2JPqD.IsBusy)
            {
                VnowwtT27x.Cursor = Cursors.Default;
                return;
            }

            ZoomDialog.ResetZoom();

            M5kwR2JPqD.FilesOnMonitor.Clear();

            PrepareTemporaryFolder();
            InitializeSaveItemList();
            ResetTraceBuffers();





            FetchDataIntoDisplayBuffer(-1);

            SaveDefaultConfiguration(true);



            VnowwtT27x.ChartCtrl.Refresh();

            if (M5kwR2JPqD.MonitorState == MonitorState.idle && M5kwR2JPqD.Signals.Count > 0)
            {
                List<string> duplicateFilteredSignals = new List<string>();

                string signalToBeMonitored = "";

                string[] monitoredSignals;

                int index;

                foreach (ISignal signal in M5kwR2JPqD.Signals)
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

                if (OPCServer.StartMonitoring(monitoredSignals, (uint)M5kwR2JPqD.MonitorSettings.SampleInterval / 1000u, ref errorText))
                {
                    if (VnowwtT27x.CheckBoxDisablePolling.Checked)
                        OPCServer.StopPollingItems();
                    else
                        OPCServer.Refresh();
                }
                else
                {
                    M5kwR2JPqD.MonitorState = MonitorState.idle;

                    string message = GetLangString("StartMonitoringFailed") + ": " + errorText;

                    GdSwGeEhmU.Error(message);

                    wj1wIKuZ2c.ShowDialog(DialogType.Error, new DialogConfiguration(message, "", new Guid("00000000-0000-0000-0000-000000000000"), MessageBoxButton.OK, null, null, ContentDisplayMethod.Text, null, null), null, null);

                    ResolveVecortList();

                    VnowwtT27x.Cursor = Cursors.Default;
                    return;
                }
            }

            M5kwR2JPqD.StartTime = DateTime.Now;

            M5kwR2JPqD.MonitorState = MonitorState.running;
            UpdateToolbarStates();

            VnowwtT27x.Cursor = Cursors.Default;
        }
    }
}
