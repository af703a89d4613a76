using System;
using System.Drawing;
using System.Windows;
using Core.Lib.Interface;
using Core.Lib.UserControls.MessageWindowServices;

namespace MonCtrlLib
{
    /// <summary>
    /// Presenter for the monitor control. Handles the plumbing between the user interface
    /// and the data model for the monitor control.
    /// </summary>
    public partial class MonitorControlPresenter : IMonitorControlPresenter, IDisposable
    {
        /// <summary>
        /// Gets or sets the monitor state.
        /// </summary>
        public MonitorState MonitorState
        {
            get
            {
                return M5kwR2JPqD.MonitorState;
            }

            set
            {
                M5kwR2JPqD.MonitorState = value;
            }
        }

        /// <summary>
        /// Gets or sets the mode.
        /// </summary>
        /// <value>
        /// The mode.
        /// </value>
        public MonitorMode MonitorMode
        {
            get
            {
                return M5kwR2JPqD.MonitorMode;
            }
            set
            {
                M5kwR2JPqD.MonitorMode = value;
            }
        }

        /// <summary>
        /// Searches the next peak/dip from the entered search level.
        /// </summary>
        /// <param name="direction">The direction.</param>
        private void SearchFromLevel(bool direction)
        {
            if (VnowwtT27x == null)
            {
                return;
            }

            VnowwtT27x.ButtonSearchNext.Enabled = false;
            VnowwtT27x.ButtonSearchPrevious.Enabled = false;

            double searchMin = 0;
            try
            {
                searchMin = double.Parse(VnowwtT27x.textBoxLevel.Text);
            }
            catch (Exception ex)
            {
                GdSwGeEhmU.Error(string.Format(GetLangString("Error_Search"), "Timeline Index", ex.Message));
                wj1wIKuZ2c.ShowDialog(DialogType.Error, new DialogConfiguration(GetLangString("Error_Search"), GetLangString("Error_Title"), new Guid(ErrorCodes.IdSignalSearchFailed), MessageBoxButton.OK));
                VnowwtT27x.ButtonSearchNext.Enabled = true;
                VnowwtT27x.ButtonSearchPrevious.Enabled = true;
                return;
            }

            if (VnowwtT27x.ComboSearchMode.Visible && VnowwtT27x.ComboSearchMode.SelectedIndex == 0)
            {
                if (M5kwR2JPqD.MonitorState == MonitorState.running)
                {
                    M5kwR2JPqD.MonitorState = MonitorState.paused;
                }

                System.Windows.Forms.Application.DoEvents();
                if (hG8wK8s3FD)
                {
                    return;
                }
            }

            SetTimeScrollRange();
            SearchDataDialog.Show();
            SearchData(direction, M5kwR2JPqD.ActiveSignal, searchMin, VnowwtT27x.ComboSearchMode.SelectedIndex);
            SearchDataDialog.Hide();
            VnowwtT27x.ChartCtrl.Invalidate();
            UpdateCursorLabels();
            if (DcVOSxvlrZ() < 0 && !M5kwR2JPqD.AbortSearching)
            {
                wj1wIKuZ2c.ShowDialog(DialogType.Error, new DialogConfiguration(GetLangString("Error_Search"), GetLangString("Error_Title"), new Guid(ErrorCodes.IdSignalSearchFailed), MessageBoxButton.OK));
            }

            VnowwtT27x.ButtonSearchNext.Enabled = true;
            VnowwtT27x.ButtonSearchPrevious.Enabled = true;
        }

        /// <summary>
        /// Handles the Click event of the toolboxButtonCopyToClipboard control.
        /// Copies the sketch to the clipboard.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        public void toolboxButtonCopyToClipboard_Click(object sender, EventArgs e)
        {
            if (VnowwtT27x == null || hG8wK8s3FD)
            {
                return;
            }

            if (!VnowwtT27x.chartCtrl.Visible)
            {
                return;
            }

            Bitmap bitmap = new Bitmap(VnowwtT27x.Width, VnowwtT27x.Height);
            using (System.Drawing.Graphics screen = System.Drawing.Graphics.FromImage(bitmap))
            {
                screen.CopyFromScreen(VnowwtT27x.PointToScreen(new System.Drawing.Point(0, 0)), new System.Drawing.Point(0, 0), new System.Drawing.Size(VnowwtT27x.Width, VnowwtT27x.Height));
            }
            if (CopyBitmapToClipboard(bitmap))
            {
                return;
            }

            GdSwGeEhmU.Error(GetLangString("Error_Copy"));
            wj1wIKuZ2c.ShowDialog(DialogType.Error, new DialogConfiguration(GetLangString("Error_Copy"), GetLangString("Error_Title"), new Guid(ErrorCodes.CopyToClipboardFailure), MessageBoxButton.OK));
        }

        /// <summary>
        /// Moves the start trigger level one step down and back up again.
        /// </summary>
        private void OnNextTriggerLevel()
        {
            if (VnowwtT27x == null)
            {
                return;
            }

            var settings = M5kwR2JPqD.MonitorSettings;
            settings.TriggerLevelStart = settings.TriggerLevelStart - 1;
            System.Windows.Forms.Application.DoEvents();

            if (hG8wK8s3FD)
            {
                return;
            }

            if (!hG8wK8s3FD)
            {
                var settingsAgain = M5kwR2JPqD.MonitorSettings;
                settingsAgain.TriggerLevelStart = settingsAgain.TriggerLevelStart + 1;
            }
        }

        /// <summary>
        /// Saves the configuration.
        /// </summary>
        /// <param name="saveWhenNoSignals">Do not present a configuration form to the user if there are no signals)</param>
        public bool SaveConfiguration(string fileName, bool saveWhenNoSignals)
        {
            return y2CwUeJoYw.SaveConfiguration(fileName, M5kwR2JPqD, saveWhenNoSignals);
        }

        /// <summary>
        /// Processes the configuration.
        /// </summary>
        /// <param name="serializedConfiguration">The serialized configuration.</param>
        public void ProcessConfiguration(string serializedConfiguration)
        {
            if (VnowwtT27x == null)
            {
                return;
            }

            if (MonitorState == MonitorState.running || MonitorState == MonitorState.paused)
            {
                GdSwGeEhmU.Error(string.Format(GetLangString("Error_Configuration_Title"), "Configuration", GetLangString("Error_Configuration_MonitorActive")));
                wj1wIKuZ2c.ShowDialog(DialogType.Error, new DialogConfiguration(GetLangString("Error_Configuration_MonitorActive"), GetLangString("Error_Configuration_Title"), new Guid(ErrorCodes.ConfigurationWhileMonitoring), MessageBoxButton.OK));
                return;
            }

            IDialogWait AWit = CreateWaitDialog(wj1wIKuZ2c);
            AWit.InfoMessage = GetLangString("Wait_LoadingConfiguration");
            AWit.Show();

            try
            {
                IMonitorConfiguration monitorConfiguration = y2CwUeJoYw.ProcessConfiguration(serializedConfiguration, M5kwR2JPqD);
                if (monitorConfiguration == null)
                {
                    return;
                }

                int retValue = UpdateMonitorControl(monitorConfiguration);
                if (retValue != 0)
                {
                    return;
                }
            }
            catch (Exception ex)
            {
                M5kwR2JPqD.ArithmeticSignals.Clear();
                M5kwR2JPqD.Signals.Clear();
                wj1wIKuZ2c.ShowDialog(DialogType.OK, new DialogConfiguration(MonitorControl.GetLangString("828") + ": " + ex.Message, MonitorControl.GetLangString("2520"), new Guid("C3349E66-68D0-450E-B21F-A88903255156"), MessageBoxButton.OK));
            }
            finally
            {
                AWit.Close();
            }

            UpdateSignalLists();
            UpdateAxes();
            VnowwtT27x.listViewLegend.Focus();
            RedrawSignals();
            ShowCurrentControl();
            InitLegend();
            OpenLegend(true);
        }

        /// <summary>
        /// Reads the configuration.
        /// </summary>
        /// <param name="sFileName">Name of the s file.</param>
        /// <param name="reportErrorToUser">true to report error to user. (The calling function may have a better place to report)</param>
        /// <returns>0 on success, otherwise an error code.</returns>
        public int ReadConfiguration(string sFileName, bool reportErrorToUser)
        {
            if (VnowwtT27x == null)
            {
                return -1;
            }

            if (MonitorState == MonitorState.running || MonitorState == MonitorState.paused)
            {
                GdSwGeEhmU.Error(string.Format(GetLangString("Error_Configuration_Title"), "Configuration", GetLangString("Error_Configuration_MonitorActive")));
                wj1wIKuZ2c.ShowDialog(DialogType.Error, new DialogConfiguration(GetLangString("Error_Configuration_MonitorActive"), GetLangString("Error_Configuration_Title"), new Guid(ErrorCodes.ConfigurationWhileMonitoring), MessageBoxButton.OK));
                return -1;
            }

            IDialogWait AWit = CreateWaitDialog(wj1wIKuZ2c);
            AWit.InfoMessage = GetLangString("Wait_LoadingConfiguration");
            AWit.Show();

            try
            {
                IMonitorConfiguration monitorConfiguration = y2CwUeJoYw.ReadConfiguration(sFileName, reportErrorToUser, M5kwR2JPqD);
                if (monitorConfiguration == null)
                {
                    return -1;
                }

                int retValue = UpdateMonitorControl(monitorConfiguration);
                if (retValue != 0)
                {
                    return retValue;
                }
            }
            catch (Exception)
            {
                M5kwR2JPqD.ArithmeticSignals.Clear();
                M5kwR2JPqD.Signals.Clear();
                return -1;
            }
            finally
            {
                AWit.Close();
                UpdateSignalLists();
                UpdateAxes();
                VnowwtT27x.listViewLegend.Focus();
                RedrawSignals();
                ShowCurrentControl();
                InitLegend();
                OpenLegend(true);
            }

            return 0;

        }
    }
}
