/*
 * Loads a signal list into the monitor model and view, checks the signal limit, and handles
 * editing of the horizontal time-scale text box. KeyDown decides whether a keystroke is rejected
 * and stores that in a model flag, which KeyPress then reads to suppress the character; Return
 * applies the typed value. Applying the value clamps it to 1..120, rebuilds ranges, buffers and
 * legend, then moves the horizontal scroll bar so the time at the scale's center stays near where
 * it was.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Forms;
using Core.Lib.Interface;
using Core.Lib.UserControls.MessageWindowServices;

namespace MonCtrlLib
{
    public partial class MonitorControlPresenter : IMonitorControlPresenter, IDisposable
    {
        /// <summary>
        /// Replaces the model's signals with the given list and refreshes the view; a null list or
        /// a missing view leaves everything unchanged.
        /// </summary>
        public void SetSignals(List<ISignal> signalList)
        {
            if (_view == null || signalList == null)
            {
                return;
            }

            // Empties the existing model signal list one entry at a time before the new signals
            // are added.
            while (_model.Signals.Count > 0)
            {
                _model.Signals.RemoveAt(0);
            }

            foreach (var item in signalList)
            {
                _model.Signals.Add(item);
                // Count - 1 is the index of the signal just added, so the third signal stores its
                // limits at index 2.
                _model.ActualMin[_model.Signals.Count - 1] = item.MinValue;
                _model.ActualMax[_model.Signals.Count - 1] = item.MaxValue;
                
                // The combo entry's key is the index as text and its label prefixes that index,
                // e.g. key "2" with label "(2) Name".
                _view.ComboActiveSignal.Items.Add(new KeyValuePair<string, string>(string.Format("{0:d}", _model.Signals.Count - 1), string.Format("({0:d}) {1}", _model.Signals.Count - 1, item.FaceName)));

                // Only the first signal added selects itself as the active one, in both the combo
                // and the model.
                if (_model.Signals.Count == 1)
                {
                    _view.ComboActiveSignal.SelectedIndex = 0;
                    _model.ActiveSignal = 0;
                }
            }
            AdjustFont();
            // Arithmetic signals are cleared because the signal set they were built from has been
            // replaced.
            _model.ArithmeticSignals.Clear();
            _view.PanelActiveSignal.Invalidate();
            ResetTraceBuffers();
            ReadyForDisplay();
            InitLegend();
            OpenLegend(true);
            SetSignalColor();
            UpdateToolbarStates();
        }

        /// <summary>
        /// Returns true, after logging and showing an information dialog, when the signal count has
        /// already reached MaxNumberOfSignals; otherwise returns false with no side effects.
        /// </summary>
        protected bool CheckAndDisplayExcessSignalsAddition()
        {
            bool tooManySignals = false;
            if (_model.Signals.Count >= _model.MaxNumberOfSignals)
            {
                _logger.Debug(Core.Lib.Properties.Resources.MonCtrl_AdditionOfMoreSignals);
                _messageWindowService.ShowDialog(DialogType.INFORMATION,
                    new DialogConfiguration(Core.Lib.Properties.Resources.MonCtrl_DisplayHorizontalSignalsCaption,
                        Core.Lib.Properties.Resources.MonCtrl_DisplayHorizontalSignalsMessage,
                        new Guid("D363AE4B-73C7-46EC-A952-7DCF72653FD9"), MessageBoxButton.OK));
                tooManySignals = true;
            }
            return tooManySignals;
        }

        public void textBoxScaleX_KeyDown(object sender, KeyEventArgs e)
        {
            if (_view == null || _lastTextBoxIsFine || _model.IsLocked) return;
            if (e == null) return;

            _model.NonNumberEntered = false;
            // Backspace leaves the flag false, so deleting is always allowed.
            if (e.KeyCode != Keys.Back)
            {
                bool isDigit = (e.KeyCode >= Keys.D0 && e.KeyCode <= Keys.D9) ||
                    (e.KeyCode >= Keys.NumPad0 && e.KeyCode <= Keys.NumPad9);
                // Rejects any non-digit key, and also a digit once the text has more than two
                // characters unless a selection would be replaced; with "120" and nothing
                // selected, a fourth digit is blocked.
                if ((_view.TextBoxScaleX.Text.Length > 2 && _view.TextBoxScaleX.SelectionLength <= 0) || !isDigit)
                {
                    _model.NonNumberEntered = true;
                }
            }
            // Return is not a digit, so it is also flagged and its character swallowed in KeyPress
            // while the value is applied.
            if (e.KeyCode == Keys.Return)
            {
                UpdateSignalDisplayRangeFromTextBoxValue();
            }
        }

        public void textBoxScaleX_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (_lastTextBoxIsFine) return;
            if (_model.IsLocked) return;
            if (e == null) return;
            // KeyPress follows KeyDown for the same key; setting Handled keeps the character out
            // of the text box.
            if (_model.NonNumberEntered) e.Handled = true;
        }

        private void UpdateSignalDisplayRangeFromTextBoxValue()
        {
            if (_view == null)
            {
                return;
            }
            int timeScaleLength = 0;
            bool corrected = false;
            try
            {
                // Non-numeric or empty text makes Convert.ToInt32 throw, which is logged and
                // reported instead of applied.
                timeScaleLength = Convert.ToInt32(_view.TextBoxScaleX.Text);
            }
            catch (Exception ex)
            {
                _logger.Debug(Core.Lib.Properties.Resources.Common_ExceptionTryingToAccessUIElement + Environment.NewLine + ex.ToString());
                this._messageWindowService.ShowDialog(DialogType.INFORMATION, new DialogConfiguration(Core.Lib.Properties.Resources.Common_ExceptionTryingToAccessUIElement,
                                        Core.Lib.Properties.Resources.MonCtrl_DisplayHorizontalSignalsMessage,
                                        new Guid("832FCA5E-3555-46D0-8498-5C28FB6E46A9"), MessageBoxButton.OK));
                return;
            }
            // Out-of-range input is clamped, e.g. 0 becomes 1 and 150 becomes 120, and corrected
            // forces the update even when the clamped value equals the current scale.
            if (timeScaleLength < 1 || timeScaleLength > 120)
            {
                _logger.Debug(Core.Lib.Properties.Resources.MonCtrl_FontSizeOutOfRange);
                this._messageWindowService.ShowDialog(DialogType.INFORMATION, new DialogConfiguration(Core.Lib.Properties.Resources.MonCtrl_FontSizeOutOfRange,
                                        Core.Lib.Properties.Resources.MonCtrl_DisplayHorizontalSignalsMessage,
                                        new Guid("E0F147B7-9BD8-424B-A15F-32D88B667557"), MessageBoxButton.OK));
                if (timeScaleLength < 1) timeScaleLength = 1;
                if (timeScaleLength > 120) timeScaleLength = 120;
                corrected = true;
            }
            if (MonCtrlStyle.TimeScaleLength == timeScaleLength && !corrected)
            {
                return;
            }

            // The center time is captured before the scale changes so the view can be re-centered
            // on it afterwards.
            double centerValue = TimeAtPosition(_view.HorzScale.Width / 2);
            MonCtrlStyle.TimeScaleLength = timeScaleLength;
            // Writes the possibly clamped value back into the text box.
            _view.TextBoxScaleX.Text = MonCtrlStyle.TimeScaleLength.ToString();
            UpdateActualRanges();
            FetchDataIntoDisplayBuffer(-1);
            _view.ChartCtrl.Invalidate();
            ResetTraceBuffers();
            ReadyForDisplay();
            InitLegend();
            OpenLegend(true);
            SetSignalColor();

            var scrollBar = _view.HScrollBar;
            if (!scrollBar.Visible)
            {
                return;
            }
            // In online mode with the scroll bar at 0, no re-centering is done.
            if (_model.MonitorMode == MonitorMode.OnLineData && scrollBar.Value == 0)
            {
                return;
            }

            //Move the scroll bar in coarse to fine steps until the center shows the same value as before.
            double currentValue = 0d;
            // Steps shrink to 100, 10 and then 1; each pass raises Value while the center time is
            // above the saved one and lowers it while below, narrowing any overshoot.
            int step = 1000;
            while (step > 1)
            {
                step /= 10;
                currentValue = TimeAtPosition(_view.HorzScale.Width / 2);
                while (currentValue > centerValue && scrollBar.Value < scrollBar.Maximum)
                {
                    scrollBar.Value = Math.Min(scrollBar.Value + step, scrollBar.Maximum);
                    currentValue = TimeAtPosition(_view.HorzScale.Width / 2);
                }
                currentValue = TimeAtPosition(_view.HorzScale.Width / 2);
                while (currentValue < centerValue && scrollBar.Value > 0)
                {
                    scrollBar.Value = Math.Max(scrollBar.Value - step, 0);
                    currentValue = TimeAtPosition(_view.HorzScale.Width / 2);
                }
            }

            // Finally steps back one unit at a time while the left edge shows a negative time,
            // stopping at Value 0.
            currentValue = TimeAtPosition(0d);
            while (currentValue < 0d && scrollBar.Value > 0)
            {
                scrollBar.Value = scrollBar.Value - 1;
                currentValue = TimeAtPosition(0d);
            }
        }
    }
}
