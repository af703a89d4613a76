/*
 * Handles the in-place text boxes on the monitor chart that edit the selected signal's low alarm
 * limit, high alarm limit and maximum value. Each box has a KeyPress handler: Enter commits by
 * calling the matching Leave handler, and Escape cancels by hiding the box and refilling the
 * parameter boxes from the model. The Leave handlers parse the text through the selected signal,
 * check it, and write it to the model. They then refresh the parameter boxes and redraw the chart.
 * When a value is rejected, they log it, show an error dialog and return without refreshing. Every
 * handler does nothing while the chart is being changed or the monitor is running.
 */
namespace MonCtrlLib
{
    using System;
    using System.Windows;
    using Core.Lib.Interface;
    using Core.Lib.UserControls;
    using Core.Lib.UserControls.MessageWindowServices;

    /// <summary>
    /// Defines the <see cref="MonitorControlPresenter" />
    /// </summary>
    public partial class MonitorControlPresenter : IMonitorControlPresenter
    {
        /// <summary>
        /// Identifies the dialog shown for invalid alarm limits
        /// </summary>
        private const string AlarmLimitsDialogGuid = "00000000-0000-0000-0000-000000000001";

        /// <summary>
        /// Identifies the dialog shown for an invalid maximum value
        /// </summary>
        private const string MaxValueDialogGuid = "00000000-0000-0000-0000-000000000002";

        /// <summary>
        /// The textBoxAlarmLow_KeyPress
        /// </summary>
        /// <param name="sender">The sender<see cref="object"/></param>
        /// <param name="e">The e<see cref="KeyPressEventArgs"/></param>
        public void textBoxAlarmLow_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            // Without a monitor control there are no boxes or chart to work on, so the key press
            // is dropped.
            if (this.monitorControl != null)
            {
                // Edits are ignored while the chart is being switched or while the monitor is
                // running. A null event argument is also skipped, because KeyChar is read from it.
                if (!this.isChangingChart && this._model.MonitorState != MonitorState.running && e != null)
                {
                    if (e.KeyChar == (char)System.Windows.Forms.Keys.Enter)
                    {
                        // Enter commits by running the same validation and write as losing focus.
                        // The key event args are passed on as plain EventArgs, which the Leave
                        // handler does not read.
                        this.textBoxAlarmLow_Leave(sender, e);
                    }

                    if (e.KeyChar == (char)System.Windows.Forms.Keys.Escape)
                    {
                        // Escape throws away the typed text: the box is hidden and
                        // FillParametersBoxes rewrites the boxes from the values still stored in
                        // the model. The chart is then redrawn.
                        this.monitorControl.TextBoxAlarmLow.Visible = false;
                        this.FillParametersBoxes();
                        this.monitorControl.ChartCtrl.Invalidate();
                    }
                }
            }
        }

        /// <summary>
        /// The textBoxAlarmLow_Leave
        /// </summary>
        /// <param name="sender">The sender<see cref="object"/></param>
        /// <param name="e">The e<see cref="EventArgs"/></param>
        public void textBoxAlarmLow_Leave(object sender, EventArgs e)
        {
            // Leave also fires when focus moves during a chart change, so this guard keeps a
            // half-built chart from being written to.
            if (!this.isChangingChart)
            {
                // A running monitor keeps its limits: the text is left unread and the box stays as
                // it is.
                if (this.monitorControl != null && this._model.MonitorState != MonitorState.running)
                {
                    // Receives the parsed value from GetStringAsValue through its out parameter.
                    double minLimit = 0;
                    // The box is hidden before the text is parsed, so it is also hidden when the
                    // value is rejected below.
                    this.monitorControl.TextBoxAlarmLow.Visible = false;

                    // SelectedSignal indexes one combined list. Values below Signals.Count pick a
                    // measured signal, and higher values pick ArithmeticSignals at SelectedSignal
                    // minus Signals.Count. For example, with 3 signals, index 4 picks
                    // ArithmeticSignals[1].
                    if (this._model.SelectedSignal < this._model.Signals.Count)
                    {
                        // A return of 0 from GetStringAsValue is taken as a successful parse. The
                        // limit must also lie within the signal's MinValue to MaxValue, both ends
                        // included. For example, with a range of 0 to 100, 100 is accepted and
                        // 100.1 is not.
                        if (this._model.Signals[this._model.SelectedSignal].GetStringAsValue(this.monitorControl.TextBoxAlarmLow.Text, out minLimit) == 0 && minLimit >= this._model.Signals[this._model.SelectedSignal].MinValue && minLimit <= this._model.Signals[this._model.SelectedSignal].MaxValue)
                        {
                            // The new low limit is stored on the measured signal itself; the boxes
                            // and chart pick it up in the refresh at the end.
                            this._model.Signals[this._model.SelectedSignal].AlarmLimitLow = minLimit;
                        }
                        else
                        {
                            // The ?? gives the logger an empty string if the resource lookup
                            // returns null. The dialog gets the raw lookup result.
                            this._logger.Error(Localization.GetString("MSG_ERR_ALARM_LIMITS") ?? "");
                            // A modal OK dialog identified by AlarmLimitsDialogGuid; the same
                            // dialog id is used by every alarm-limit rejection in this class.
                            this._messageWindowService.ShowDialog(
                                DialogType.Message,
                                new DialogConfiguration(
                                    Localization.GetString("MSG_ERR_ALARM_LIMITS"),
                                    Localization.GetString("MSG_TITLE_ERROR"),
                                    new Guid(AlarmLimitsDialogGuid),
                                    MessageBoxButton.OK,
                                    null,
                                    null,
                                    default(ContentDisplayMethod),
                                    null,
                                    null),
                                null,
                                null);
                            // Returning here skips the refresh, so the chart keeps drawing the
                            // previous limit.
                            return;
                        }
                    }
                    else if (this._model.ArithmeticSignals[this._model.SelectedSignal - this._model.Signals.Count].GetStringAsValue(this.monitorControl.TextBoxAlarmLow.Text, out minLimit) == 0)
                    {
                        // For an arithmetic signal the value is written once the text parses. The
                        // MinValue and MaxValue range test above is applied only to measured
                        // signals.
                        this._model.ArithmeticSignals[this._model.SelectedSignal - this._model.Signals.Count].AlarmLow = minLimit;
                    }
                    else
                    {
                        // The same message and dialog id as the measured-signal branch, so the
                        // user sees one error however the signal is stored.
                        this._logger.Error(Localization.GetString("MSG_ERR_ALARM_LIMITS") ?? "");
                        this._messageWindowService.ShowDialog(
                            DialogType.Message,
                            new DialogConfiguration(
                                Localization.GetString("MSG_ERR_ALARM_LIMITS"),
                                Localization.GetString("MSG_TITLE_ERROR"),
                                new Guid(AlarmLimitsDialogGuid),
                                MessageBoxButton.OK,
                                null,
                                null,
                                default(ContentDisplayMethod),
                                null,
                                null),
                            null,
                            null);
                        return;
                    }

                    // FillParametersBoxes reformats the boxes from the stored values, and
                    // Invalidate makes the chart repaint with the new limit.
                    this.FillParametersBoxes();
                    this.monitorControl.ChartCtrl.Invalidate();
                }
            }
        }

        /// <summary>
        /// The textBoxAlarmHigh_KeyPress
        /// </summary>
        /// <param name="sender">The sender<see cref="object"/></param>
        /// <param name="e">The e<see cref="KeyPressEventArgs"/></param>
        public void textBoxAlarmHigh_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            if (this.monitorControl != null)
            {
                // The same guards as the low-limit box, so both boxes ignore input in the same
                // states.
                if (!this.isChangingChart && this._model.MonitorState != MonitorState.running && e != null)
                {
                    if (e.KeyChar == (char)System.Windows.Forms.Keys.Enter)
                    {
                        // Enter reuses the full commit path of the Leave handler.
                        this.textBoxAlarmHigh_Leave(sender, e);
                    }

                    if (e.KeyChar == (char)System.Windows.Forms.Keys.Escape)
                    {
                        // Escape restores the boxes from the model without writing the typed text.
                        this.monitorControl.TextBoxAlarmHigh.Visible = false;
                        this.FillParametersBoxes();
                        this.monitorControl.ChartCtrl.Invalidate();
                    }
                }
            }
        }

        /// <summary>
        /// The textBoxAlarmHigh_Leave
        /// </summary>
        /// <param name="sender">The sender<see cref="object"/></param>
        /// <param name="e">The e<see cref="EventArgs"/></param>
        public void textBoxAlarmHigh_Leave(object sender, EventArgs e)
        {
            // Skips any write while the chart is being changed, as the low-limit handler does.
            if (!this.isChangingChart)
            {
                if (this.monitorControl != null && this._model.MonitorState != MonitorState.running)
                {
                    // The box is not hidden here, unlike in the low-limit handler.
                    double maxLimit = 0;

                    // Uses the same combined index as the low-limit handler: measured signals
                    // first, then arithmetic signals offset by Signals.Count.
                    if (this._model.SelectedSignal < this._model.Signals.Count)
                    {
                        // The high limit must parse and fall inside the signal's MinValue to
                        // MaxValue range, both ends included. It is not compared with the low
                        // limit.
                        if (this._model.Signals[this._model.SelectedSignal].GetStringAsValue(this.monitorControl.TextBoxAlarmHigh.Text, out maxLimit) == 0 && maxLimit >= this._model.Signals[this._model.SelectedSignal].MinValue && maxLimit <= this._model.Signals[this._model.SelectedSignal].MaxValue)
                        {
                            this._model.Signals[this._model.SelectedSignal].AlarmLimitHigh = maxLimit;
                        }
                        else
                        {
                            // A parse failure and an out-of-range value both end here with the
                            // same message.
                            this._logger.Error(Localization.GetString("MSG_ERR_ALARM_LIMITS") ?? "");
                            this._messageWindowService.ShowDialog(
                                DialogType.Message,
                                new DialogConfiguration(
                                    Localization.GetString("MSG_ERR_ALARM_LIMITS"),
                                    Localization.GetString("MSG_TITLE_ERROR"),
                                    new Guid(AlarmLimitsDialogGuid),
                                    MessageBoxButton.OK,
                                    null,
                                    null,
                                    default(ContentDisplayMethod),
                                    null,
                                    null),
                                null,
                                null);
                            // Returns before the box is hidden, so after a rejected entry the box
                            // stays visible with the typed text.
                            return;
                        }
                    }
                    else if (this._model.ArithmeticSignals[this._model.SelectedSignal - this._model.Signals.Count].GetStringAsValue(this.monitorControl.TextBoxAlarmHigh.Text, out maxLimit) == 0)
                    {
                        // An arithmetic signal's high limit is checked only for a successful
                        // parse.
                        this._model.ArithmeticSignals[this._model.SelectedSignal - this._model.Signals.Count].AlarmHigh = maxLimit;
                    }
                    else
                    {
                        // A text that does not parse for an arithmetic signal is logged and shown
                        // with the alarm-limit dialog.
                        this._logger.Error(Localization.GetString("MSG_ERR_ALARM_LIMITS") ?? "");
                        this._messageWindowService.ShowDialog(
                            DialogType.Message,
                            new DialogConfiguration(
                                Localization.GetString("MSG_ERR_ALARM_LIMITS"),
                                Localization.GetString("MSG_TITLE_ERROR"),
                                new Guid(AlarmLimitsDialogGuid),
                                MessageBoxButton.OK,
                                null,
                                null,
                                default(ContentDisplayMethod),
                                null,
                                null),
                            null,
                            null);
                        return;
                    }

                    // Reached only after a value has been accepted, so only then does the edit box
                    // close.
                    this.monitorControl.TextBoxAlarmHigh.Visible = false;
                    this.FillParametersBoxes();
                    this.monitorControl.ChartCtrl.Invalidate();
                }
            }
        }

        /// <summary>
        /// The textBoxMaxValue_KeyPress
        /// </summary>
        /// <param name="sender">The sender<see cref="object"/></param>
        /// <param name="e">The e<see cref="KeyPressEventArgs"/></param>
        public void textBoxMaxValue_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            if (this.monitorControl != null)
            {
                // Guards match the alarm boxes: no edits during a chart change or while running.
                if (!this.isChangingChart && this._model.MonitorState != MonitorState.running && e != null)
                {
                    if (e.KeyChar == (char)System.Windows.Forms.Keys.Enter)
                    {
                        // Enter commits through the Leave handler, which also adjusts the vertical
                        // scale.
                        this.textBoxMaxValue_Leave(sender, e);
                    }

                    if (e.KeyChar == (char)System.Windows.Forms.Keys.Escape)
                    {
                        // Escape hides the box and restores the displayed maximum from the model.
                        this.monitorControl.TextBoxMaxValue.Visible = false;
                        this.FillParametersBoxes();
                        this.monitorControl.ChartCtrl.Invalidate();
                    }
                }
            }
        }

        /// <summary>
        /// The textBoxMaxValue_Leave
        /// </summary>
        /// <param name="sender">The sender<see cref="object"/></param>
        /// <param name="e">The e<see cref="EventArgs"/></param>
        public void textBoxMaxValue_Leave(object sender, EventArgs e)
        {
            // All three guards are combined into one test here; the effect matches the nested
            // tests in the alarm handlers.
            if (this.monitorControl != null && !this.isChangingChart && this._model.MonitorState != MonitorState.running)
            {
                // Holds the parsed maximum. It is still read after the branches to update
                // ActualMax, which is why it is declared outside them.
                double maxValue = default;

                // The index split is the same as in the alarm handlers: measured signals first,
                // then arithmetic ones.
                if (this._model.SelectedSignal < this._model.Signals.Count)
                {
                    // Only a successful parse, a return of 0, goes on to the comparison with the
                    // low alarm limit.
                    if (this._model.Signals[this._model.SelectedSignal].GetStringAsValue(this.monitorControl.TextBoxMaxValue.Text, out maxValue) == 0)
                    {
                        // A new maximum must be strictly above the low alarm limit. For example,
                        // with AlarmLimitLow at 20, entering 20 is rejected and 20.5 is accepted.
                        if (maxValue <= this._model.Signals[this._model.SelectedSignal].AlarmLimitLow)
                        {
                            // A maximum at or below the low limit is logged and shown with its own
                            // message and MaxValueDialogGuid.
                            this._logger.Error(Localization.GetString("MSG_ERR_MAX_VALUE") ?? "");
                            this._messageWindowService.ShowDialog(
                                DialogType.Message,
                                new DialogConfiguration(
                                    Localization.GetString("MSG_ERR_MAX_VALUE"),
                                    Localization.GetString("MSG_TITLE_ERROR"),
                                    new Guid(MaxValueDialogGuid),
                                    MessageBoxButton.OK,
                                    null,
                                    null,
                                    default(ContentDisplayMethod),
                                    null,
                                    null),
                                null,
                                null);
                            return;
                        }
                        else
                        {
                            // The measured signal's MaxValue changes only after the comparison
                            // passes.
                            this._model.Signals[this._model.SelectedSignal].MaxValue = maxValue;
                        }
                    }
                    else
                    {
                        // A text that does not parse is reported with the alarm-limit message and
                        // dialog id.
                        this._logger.Error(Localization.GetString("MSG_ERR_ALARM_LIMITS") ?? "");
                        this._messageWindowService.ShowDialog(
                            DialogType.Message,
                            new DialogConfiguration(
                                Localization.GetString("MSG_ERR_ALARM_LIMITS"),
                                Localization.GetString("MSG_TITLE_ERROR"),
                                new Guid(AlarmLimitsDialogGuid),
                                MessageBoxButton.OK,
                                null,
                                null,
                                default(ContentDisplayMethod),
                                null,
                                null),
                            null,
                            null);
                        // Returns with the box still visible and the model unchanged.
                        return;
                    }
                }
                else
                {
                    // For an arithmetic signal the same parse-then-compare sequence runs against
                    // its AlarmLow.
                    if (this._model.ArithmeticSignals[this._model.SelectedSignal - this._model.Signals.Count].GetStringAsValue(this.monitorControl.TextBoxMaxValue.Text, out maxValue) == 0)
                    {
                        // The same strict rule applies: the maximum must exceed the arithmetic
                        // signal's low alarm.
                        if (maxValue <= this._model.ArithmeticSignals[this._model.SelectedSignal - this._model.Signals.Count].AlarmLow)
                        {
                            this._logger.Error(Localization.GetString("MSG_ERR_MAX_VALUE") ?? "");
                            this._messageWindowService.ShowDialog(
                                DialogType.Message,
                                new DialogConfiguration(
                                    Localization.GetString("MSG_ERR_MAX_VALUE"),
                                    Localization.GetString("MSG_TITLE_ERROR"),
                                    new Guid(MaxValueDialogGuid),
                                    MessageBoxButton.OK,
                                    null,
                                    null,
                                    default(ContentDisplayMethod),
                                    null,
                                    null),
                                null,
                                null);
                            return;
                        }

                        // The arithmetic signal's maximum is written only after both checks pass.
                        this._model.ArithmeticSignals[this._model.SelectedSignal - this._model.Signals.Count].MaxValue = maxValue;
                    }
                    else
                    {
                        // The parse failure for an arithmetic signal uses the alarm-limit message,
                        // as the measured branch does.
                        this._logger.Error(Localization.GetString("MSG_ERR_ALARM_LIMITS") ?? "");
                        this._messageWindowService.ShowDialog(
                            DialogType.Message,
                            new DialogConfiguration(
                                Localization.GetString("MSG_ERR_ALARM_LIMITS"),
                                Localization.GetString("MSG_TITLE_ERROR"),
                                new Guid(AlarmLimitsDialogGuid),
                                MessageBoxButton.OK,
                                null,
                                null,
                                default(ContentDisplayMethod),
                                null,
                                null),
                            null,
                            null);
                        return;
                    }
                }

                // With auto scaling on, ActualMax is left alone. With it off, the ActualMax entry
                // for the selected index takes the new maximum at once.
                if (!this._model.AutoScale)
                {
                    // ActualMax is indexed by SelectedSignal directly, over the combined range of
                    // measured and arithmetic signals.
                    this._model.ActualMax[this._model.SelectedSignal] = maxValue;
                }

                // The box closes only on success, so rejected input stays open for correction.
                this.monitorControl.TextBoxMaxValue.Visible = false;
                this.FillParametersBoxes();
                this.monitorControl.ChartCtrl.Invalidate();
                // Besides the chart, the left vertical scale is also invalidated. This handler is
                // the only one of the three that does so.
                this.monitorControl.VertScaleLeft.Invalidate();
            }
        }
    }
}
