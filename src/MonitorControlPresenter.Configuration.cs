/*
 * Forwards the monitor state and mode to the model and drives a level-based signal search, a
 * screen capture to the clipboard, a one-step trigger nudge, and configuration save and load. Most
 * methods return early when monitorControl is null. Where Application.DoEvents pumps messages,
 * _disposed is checked afterwards because the presenter can be disposed while those messages run.
 * Configuration loading is refused while the monitor is running or paused. Parsing goes to
 * _configurationProvider, the result goes through Load, and afterwards the signal lists, axes,
 * legend and toolbar are refreshed.
 */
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
            // Reads go straight to the model; the presenter keeps no copy of the state.
            get
            {
                return _model.MonitorState;
            }

            set
            {
                _model.MonitorState = value;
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
            // Reads and writes pass straight through to the model's mode.
            get
            {
                return _model.MonitorMode;
            }
            set
            {
                _model.MonitorMode = value;
            }
        }

        /// <summary>
        /// Searches the next peak/dip from the entered search level.
        /// </summary>
        /// <param name="backwards">Whether to search backwards.</param>
        private void SearchFromLevel(bool backwards)
        {
            if (monitorControl == null)
            {
                return;
            }

            // Both search buttons are disabled while the search runs, and every later path
            // re-enables them except the return after disposal.
            monitorControl.ToolboxButtonSearchForwards.Enabled = false;
            monitorControl.ToolboxButtonSearchBackwards.Enabled = false;

            double searchLevel = 0;
            try
            {
                // Parsing uses the current culture, so empty or non-numeric text throws and lands
                // in the handler below.
                searchLevel = double.Parse(monitorControl.textBoxLevel.Text);
            }
            catch (Exception ex)
            {
                // A bad level is logged and shown as a search error, and the buttons are
                // re-enabled before leaving.
                _logger.Error(string.Format(GetLangString("Error_Search"), "Timeline Index", ex.Message));
                _messageWindowService.ShowDialog(DialogType.Error, new DialogConfiguration(GetLangString("Error_Search"), GetLangString("Error_Title"), new Guid(ErrorCodes.IdSignalSearchFailed), MessageBoxButton.OK));
                monitorControl.ToolboxButtonSearchForwards.Enabled = true;
                monitorControl.ToolboxButtonSearchBackwards.Enabled = true;
                return;
            }

            // When the search combo is visible with index 0 selected, a running monitor is
            // switched to paused before searching; stopped or already paused states are left
            // unchanged.
            if (monitorControl.ComboBoxSearch.Visible && monitorControl.ComboBoxSearch.SelectedIndex == 0)
            {
                if (_model.MonitorState == MonitorState.running)
                {
                    _model.MonitorState = MonitorState.paused;
                }

                // DoEvents lets the state change be processed. Because it pumps messages, the
                // presenter may be disposed meanwhile, so the search stops there.
                System.Windows.Forms.Application.DoEvents();
                if (_disposed)
                {
                    return;
                }
            }

            // The search runs synchronously between showing and hiding the search dialog, using
            // the active signal, the parsed level and the combo index.
            SetTimeScrollRange();
            SearchDataDialog.Show();
            SearchData(backwards, _model.ActiveSignal, searchLevel, monitorControl.ComboBoxSearch.SelectedIndex);
            SearchDataDialog.Hide();
            monitorControl.ChartCtrl.Invalidate();
            UpdateCursorLabels();
            // A negative left cursor position after the search counts as no match. The error
            // dialog is skipped when the model's abort flag is set.
            if (GetLeftCursorPosition() < 0 && !_model.AbortSearching)
            {
                _messageWindowService.ShowDialog(DialogType.Error, new DialogConfiguration(GetLangString("Error_Search"), GetLangString("Error_Title"), new Guid(ErrorCodes.IdSignalSearchFailed), MessageBoxButton.OK));
            }

            monitorControl.ToolboxButtonSearchForwards.Enabled = true;
            monitorControl.ToolboxButtonSearchBackwards.Enabled = true;
        }

        /// <summary>
        /// Handles the Click event of the toolboxButtonCopyToClipboard control.
        /// Copies the sketch to the clipboard.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        public void toolboxButtonCopyToClipboard_Click(object sender, EventArgs e)
        {
            if (monitorControl == null || _disposed)
            {
                return;
            }

            // Nothing is captured while the chart is hidden.
            if (!monitorControl.chartCtrl.Visible)
            {
                return;
            }

            Bitmap bitmap = new Bitmap(monitorControl.Width, monitorControl.Height);
            using (System.Drawing.Graphics screen = System.Drawing.Graphics.FromImage(bitmap))
            {
                // CopyFromScreen takes the on-screen pixels at the control's top-left corner, so
                // any window lying over the control ends up in the image too.
                screen.CopyFromScreen(monitorControl.PointToScreen(new System.Drawing.Point(0, 0)), new System.Drawing.Point(0, 0), new System.Drawing.Size(monitorControl.Width, monitorControl.Height));
            }
            // Success returns silently; only a failed copy is logged and shown to the user.
            if (CopyBitmapToClipboard(bitmap))
            {
                return;
            }

            _logger.Error(GetLangString("Error_Copy"));
            _messageWindowService.ShowDialog(DialogType.Error, new DialogConfiguration(GetLangString("Error_Copy"), GetLangString("Error_Title"), new Guid(ErrorCodes.CopyToClipboardFailure), MessageBoxButton.OK));
        }

        /// <summary>
        /// Moves the start trigger level one step down and back up again.
        /// </summary>
        private void OnNextTriggerLevel()
        {
            if (monitorControl == null)
            {
                return;
            }

            var settings = _model.MonitorSettings;
            // The start trigger level is lowered by one and, after pending messages run, raised by
            // one again, e.g. 10 becomes 9 and then 10.
            settings.TriggerLevelStart = settings.TriggerLevelStart - 1;
            System.Windows.Forms.Application.DoEvents();

            // If disposal happens during DoEvents, the second step never runs and the level stays
            // one lower.
            if (_disposed)
            {
                return;
            }

            if (!_disposed)
            {
                var settingsAgain = _model.MonitorSettings;
                settingsAgain.TriggerLevelStart = settingsAgain.TriggerLevelStart + 1;
            }
        }

        /// <summary>
        /// Saves the configuration.
        /// </summary>
        /// <param name="saveWhenNoSignals">Do not present a configuration form to the user if there are no signals)</param>
        public bool SaveConfiguration(string fileName, bool saveWhenNoSignals)
        {
            // The result and the saveWhenNoSignals flag pass straight through the provider.
            return _configurationProvider.SaveConfiguration(fileName, _model, saveWhenNoSignals);
        }

        /// <summary>
        /// Processes the configuration.
        /// </summary>
        /// <param name="serializedConfiguration">The serialized configuration.</param>
        public void ProcessConfiguration(string serializedConfiguration)
        {
            if (monitorControl == null)
            {
                return;
            }

            // Loading is blocked in the running and paused states; the attempt is logged and
            // reported, and nothing changes.
            if (MonitorState == MonitorState.running || MonitorState == MonitorState.paused)
            {
                _logger.Error(string.Format(GetLangString("Error_Configuration_Title"), "Configuration", GetLangString("Error_Configuration_MonitorActive")));
                _messageWindowService.ShowDialog(DialogType.Error, new DialogConfiguration(GetLangString("Error_Configuration_MonitorActive"), GetLangString("Error_Configuration_Title"), new Guid(ErrorCodes.ConfigurationWhileMonitoring), MessageBoxButton.OK));
                return;
            }

            // The wait dialog is closed in the finally block on every path, including the early
            // returns inside the try.
            IDialogWait waitDialog = CreateWaitDialog(_messageWindowService);
            waitDialog.InfoMessage = GetLangString("Wait_LoadingConfiguration");
            waitDialog.Show();

            try
            {
                IMonitorConfiguration monitorConfiguration = _configurationProvider.ProcessConfiguration(serializedConfiguration, _model);
                // A null configuration or a nonzero Load result returns before the refresh below,
                // so the UI is not redrawn on those paths.
                if (monitorConfiguration == null)
                {
                    return;
                }

                int retValue = Load(monitorConfiguration);
                if (retValue != 0)
                {
                    return;
                }
            }
            catch (Exception ex)
            {
                // After an exception, both signal collections are emptied so no partly loaded
                // signals remain. Execution then continues to the refresh, which shows empty
                // lists.
                _model.ArithmeticSignals.Clear();
                _model.Signals.Clear();
                _messageWindowService.ShowDialog(DialogType.OK, new DialogConfiguration(MonitorControl.GetLangString("828") + ": " + ex.Message, MonitorControl.GetLangString("2520"), new Guid("C3349E66-68D0-450E-B21F-A88903255156"), MessageBoxButton.OK));
            }
            finally
            {
                waitDialog.Close();
            }

            // The refresh runs after a successful load or after an exception, but not after the
            // early returns above.
            UpdateSignalLists();
            UpdateAxes();
            monitorControl.listViewLegend.Focus();
            RedrawSignals();
            UpdateToolbarStates();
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
            // -1 is returned for a missing control, an active monitor, a null configuration or an
            // exception. A nonzero Load code is passed back unchanged.
            if (monitorControl == null)
            {
                return -1;
            }

            if (MonitorState == MonitorState.running || MonitorState == MonitorState.paused)
            {
                _logger.Error(string.Format(GetLangString("Error_Configuration_Title"), "Configuration", GetLangString("Error_Configuration_MonitorActive")));
                _messageWindowService.ShowDialog(DialogType.Error, new DialogConfiguration(GetLangString("Error_Configuration_MonitorActive"), GetLangString("Error_Configuration_Title"), new Guid(ErrorCodes.ConfigurationWhileMonitoring), MessageBoxButton.OK));
                return -1;
            }

            IDialogWait waitDialog = CreateWaitDialog(_messageWindowService);
            waitDialog.InfoMessage = GetLangString("Wait_LoadingConfiguration");
            waitDialog.Show();

            try
            {
                // reportErrorToUser goes to the provider; this method itself shows no dialog when
                // an exception occurs.
                IMonitorConfiguration monitorConfiguration = _configurationProvider.ReadConfiguration(sFileName, reportErrorToUser, _model);
                if (monitorConfiguration == null)
                {
                    return -1;
                }

                int retValue = Load(monitorConfiguration);
                if (retValue != 0)
                {
                    return retValue;
                }
            }
            catch (Exception)
            {
                // On an exception, both signal collections are cleared and -1 is returned
                // silently.
                _model.ArithmeticSignals.Clear();
                _model.Signals.Clear();
                return -1;
            }
            finally
            {
                // Unlike in ProcessConfiguration, the refresh sits in finally, so it runs on every
                // path once the wait dialog is shown, including failures. The UI then reflects
                // whatever the model holds.
                waitDialog.Close();
                UpdateSignalLists();
                UpdateAxes();
                monitorControl.listViewLegend.Focus();
                RedrawSignals();
                UpdateToolbarStates();
                InitLegend();
                OpenLegend(true);
            }

            // 0 is reached only when the provider returned a configuration and Load returned 0.
            return 0;

        }
    }
}
