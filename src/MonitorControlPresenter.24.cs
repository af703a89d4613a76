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

            if (!VnowwtT27x.GetMonitorDataGridView().Enabled)
                return;

            if (M5kwR2JPqD.IsOfflineMode)
            {
                M5kwR2JPqD.IgnoreQualityCode = false;
                M5kwR2JPqD.LabelService.ShowLabelOnLineDataCollectionInProgress(VnowwtT27x.GetMonitorDataGridView(), UserMessages.ShowingOfflineMeasurementPoints.ToLocal());
            }
            else
            {
                M5kwR2JPqD.IgnoreQualityCode = true;
                M5kwR2JPqD.LabelService.ShowLabelOnLineDataCollectionInProgress(VnowwtT27x.GetMonitorDataGridView(), UserMessages.RetrievingMeasurementPoints.ToLocal());
            }

            VnowwtT27x.MonitorView.Refresh();
        }

        private void ResolveVecortList()
        {
            if (M5kwR2JPqD.HasSignals)
            {
                string[] vector = new string[M5kwR2JPqD.Signals.Count];

                for (int count = 0; count < M5kwR2JPqD.Signals.Count; count++)
                {
                    if (M5kwR2JPqD.Signals[count].VectorAddress != null)
                    {
                        vector[count] = $@"{M5kwR2JPqD.Signals[count].VectorAddress.SignalAddress}{M5kwR2JPqD.Signals[count].VectorAddress.ArrayIndex}";
                    }
                }

                OPCServer.ResolveVector(vector);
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
                if (VnowwtT27x.StartMonitorButton.Enabled)
                {
                    if (AskToSaveBeforeMonitoring() == MessageBoxResult.Yes)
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
                VnowwtT27x.MonitorProgressBar.Value = 0;
                FetchDataIntoDisplayBuffer(-1);
                M5kwR2JPqD.MonitorState = MonitorState.running;
                return;
            }

            Point cursorPosition = Cursor.Position;

            if (AskToSaveChanges(true) == MessageBoxResult.Cancel)
                return;

            M5kwR2JPqD.MonitorMode = MonitorMode.OnLineData;

            PauseAndTaggingMonitoring();

            M5kwR2JPqD.MonitorState = MonitorState.idle;

            VnowwtT27x.Cursor = Cursors.WaitCursor;
            Cursor.Position = cursorPosition;
            Application.DoEvents();

            if (hG8wK8s3FD)
                return;

            if (M5kwR2JPqD.IsBusy)
                return;

            ResetOpcErrorCount();

            M5kwR2JPqD.FilesOnMonitor.Clear();

            AddSignalsToMonitorFile();

            ClearMonitorDataTable();

            ChangeColourForOffline();

            VnowwtT27x.MonitorProgressBar.Value = 0;

            M5kwR2JPqD.ErrorCount = 0;

            FetchDataIntoDisplayBuffer(-1);

            SaveDefaultConfiguration(true);

            UsageAnalyticsCollector.PageUsage(GetUsageStatisticsLogger());

            VnowwtT27x.MonitorProgressBar.Value = 0;

            VnowwtT27x.MonitorView.Refresh();

            if (M5kwR2JPqD.MonitorState == MonitorState.idle && M5kwR2JPqD.HasSignals)
            {
                List<string> duplicateFilteredSignals = new List<string>();

                string signalToBeMonitored = "";

                string[] monitoredSignals;

                int index;

                foreach (ISignal signal in M5kwR2JPqD.Signals)
                {
                    signalToBeMonitored = string.Empty;

                    if (signal.VectorAddress != null)
                        signalToBeMonitored = $"{signal.VectorAddress.SignalAddress}{signal.VectorAddress.ArrayIndex}";
                    else if (signal.ScalarAddress != null)
                        signalToBeMonitored = $"{signal.ScalarAddress.SignalAddress}{signal.ScalarAddress.ArrayIndex}";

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

                if (OPCServer.StartMonitoring(monitoredSignals, (uint)M5kwR2JPqD.MonitorCycle.TotalMilliseconds / 1000u, ref errorText))
                {
                    if (VnowwtT27x.ForceWriteCheckBox.Checked)
                        OPCServer.ForceWriteToLines();
                    else
                        OPCServer.Refresh();
                }
                else
                {
                    M5kwR2JPqD.MonitorState = MonitorState.idle;

                    string message = string.Format(UserMessages.StartMonitoringFailed.ToLocal(), DialogErrorPrefix, errorText);

                    GdSwGeEhmU.Error(string.Format(UserMessages.StartMonitoringFailed.ToLocal(), LogErrorPrefix, errorText));

                    wj1wIKuZ2c.ShowDialog(DialogType.Error, new DialogConfiguration(message, "", new Guid(StartMonitoringFailedDialogId), MessageBoxButton.OK, null, null, ContentDisplayMethod.Text, null, null), null, null);

                    ResolveVecortList();
                }
            }

            M5kwR2JPqD.MonitorStartTime = DateTime.Now;

            M5kwR2JPqD.MonitorState = MonitorState.running;

            VnowwtT27x.Cursor = Cursors.Default;
        }
    }
}
