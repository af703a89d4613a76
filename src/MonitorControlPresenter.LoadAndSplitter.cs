/*
 * Loads a saved monitor configuration into the presenter's model and drives the splitter that sits
 * below the signal legend list. Load copies settings, style, start time and legend check boxes,
 * then adds each non-null signal in turn, forcing online mode and registering the signal in the
 * active-signal combo box. The splitter handlers share the model's SplitCtrlActive flag and the
 * legend list's height: dragging resizes the list and moves the splitter to its bottom edge, and
 * painting draws the bar in a colour chosen by that flag.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Core.Lib.UserControls.MessageWindowServices;
// ReSharper disable CommentTypo

namespace MonCtrlLib
{
    /// <summary>
    /// Presenter of the monitor control.
    /// </summary>
    // ReSharper disable once ClassTooBig
    public partial class MonitorControlPresenter : IMonitorControlPresenter, IDisposable
    {
        #region Private Methods
        /// <summary>
        /// Loads the specified configuration.
        /// </summary>
        /// <param name="c">The monitor configuration to be loaded.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        // ReSharper disable once CognitiveComplexity
        private int Load(IMonitorConfiguration c)
        {
            // Returns -1 without touching the model when there is no control; 0 means every signal
            // was processed, and -1 from later exits leaves any signals added so far in place.
            if (monitorControl == null)
            {
                return -1;
            }

            _model.Signals.Clear();
            _model.ArithmeticSignals.Clear();

            // Settings, style and start time
            _model.MonitorSettings = c.MonitorSettings;
            _model.MonCtrlStyle.Restore(c.MonCtrlStyle);
            _model.StartTime = c.StartTime;

            // Check boxes of the legend
            for (int i = 0; i < _model.MaxNumberOfSignals; i++)
            {
                // Both arrays are indexed up to MaxNumberOfSignals, so the configuration must hold
                // at least that many legend check boxes.
                _model.CheckBoxShowSignal[i].Checked = c.CheckBoxShowSignal[i].Checked;
                _model.CheckBoxScaleValue[i].Checked = c.CheckBoxScaleValue[i].Checked;
            }

            // The model now holds the configuration's own collection rather than the one cleared
            // above.
            _model.ArithmeticSignals = c.ArithmeticSignals;

            // Signals
            foreach (ISignal s in c.Signals)
            {
                if (s == null)
                {
                    continue;
                }

                // Cancelling the save prompt aborts the load after settings and earlier signals
                // are already applied.
                if (AskToSaveMonitorData(true) == System.Windows.MessageBoxResult.Cancel)
                {
                    return -1;
                }

                // Only the first signal can reach this branch, because the mode is switched to
                // OnLineData below and stays that way for the rest of the loop.
                if (_model.MonitorMode == MonitorMode.FileData)
                {
                    _messageWindowService.ShowDialog
                    (
                        DialogType.Question
                        , new DialogConfiguration
                        (
                            string.Concat
                            (
                                "Continue to other signals: "
                                , Environment.NewLine + Environment.NewLine
                                , "?"
                            )
                            , "Load configuration"
                            , new Guid("00000000-0000-0000-0000-000000000001")
                            , System.Windows.MessageBoxButton.YesNo
                            , null
                            , null
                            , ContentDisplayMethod.Text
                            , null
                            , null
                        )
                        , null
                        , null
                    );

                    // Result is read from the service after the modal dialog closes; answering No
                    // stops the load before any signal is added.
                    if (_messageWindowService.Result == System.Windows.MessageBoxResult.No)
                    {
                        return -1;
                    }

                    // Clears the model's signals and arithmetic signals when leaving file mode, so
                    // file data does not mix with the loaded online signals.
                    _model.Signals.Clear();
                    _model.ArithmeticSignals.Clear();

                    _model.MonitorMode = MonitorMode.OnLineData;
                    UpdateMonitorMode();
                }

                _model.MonitorSettings.StartCondition = StartStopCondition.byHand;
                _model.MonitorState = MonitorState.idle;

                // Remembers the previous mode so UpdateMonitorMode runs only when the forced
                // switch to OnLineData actually changes it.
                MonitorMode monitorMode = _model.MonitorMode;
                _model.MonitorMode = MonitorMode.OnLineData;

                if (monitorMode != _model.MonitorMode)
                {
                    UpdateMonitorMode();
                }

                // Stops loading once the signal limit would be exceeded.
                if (CheckAndDisplayExcessSignalsAddition())
                {
                    return -1;
                }

                _model.Signals.Add(s);
                // Signals.Count - 1 is the index of the signal just added, so its configured range
                // seeds the per-signal min and max slots at that index.
                _model.ActualMin[_model.Signals.Count - 1] = s.MinValue;
                _model.ActualMax[_model.Signals.Count - 1] = s.MaxValue;

                // Key and display text share the same index; for the third signal named Temp the
                // entry is ("Signal2", "2: Temp").
                monitorControl.comboActiveSignal.Items.Add
                (
                    new KeyValuePair<string, string>
                    (
                        $"Signal{_model.Signals.Count - 1}"
                        , $"{_model.Signals.Count - 1}: {s.Name}"
                    )
                );

                // The first signal added becomes the selected and active one; later signals leave
                // the selection alone.
                if (_model.Signals.Count == 1)
                {
                    monitorControl.comboActiveSignal.SelectedIndex = 0;
                    _model.ActiveSignal = 0;
                }

                _model.MonitorSettings.StartCondition = StartStopCondition.byHand;
                _model.MonitorSettings.StopCondition = StartStopCondition.byHand;
                _model.MonitorState = MonitorState.idle;
            }

            return 0;
        }
        #endregion

        /// <summary>
        /// Splits the control mouse move.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="MouseEventArgs"/> instance containing the event data.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        // ReSharper disable once CognitiveComplexity
        public void splitCtrl_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e) //MonitorControl
        {
            if (monitorControl == null || _disposed || e == null)
            {
                return;
            }

            // e.X and e.Y are relative to the splitter, so p.Y is the drag offset from its top
            // edge and is used as the height change.
            Point p = new Point(e.X, e.Y);

            // Without the left button held, only the resize cursor is shown and nothing moves.
            if (e.Button != System.Windows.Forms.MouseButtons.Left)
            {
                monitorControl.SplitCtrl.Cursor = Cursors.HSplit;
                return;
            }

            ListView signalListView = monitorControl.listViewLegend;

            if (p.Y > 0)
            {
                if (signalListView.Items.Count > 0)
                {
                    Size s = signalListView.Size;

                    // Stops growing once the list is taller than its rows plus a header-sized row
                    // and 5 pixels; with 3 items of height 17 that limit is 5 + 4 * 17 = 73.
                    if (s.Height > 5 + (signalListView.Items.Count + 1) * signalListView.Items[0].Bounds.Height)
                    {
                        p.Y = 0;
                    }
                }
                else if (signalListView.Height > 30)
                {
                    // An empty list may not grow beyond 30 pixels.
                    p.Y = 0;
                }
            }
            else if (signalListView.Height < 19)
            {
                // Dragging upward on a list shorter than 19 pixels does not shrink it further and
                // calls OpenLegend(false) instead.
                p.Y = 0;
                OpenLegend(false);
            }

            int k = signalListView.Height + p.Y;

            // Caps the list at 192 pixels; a height of 180 dragged down by 20 gives 200, clamped
            // to 192.
            if (k > 192)
            {
                k = 192;
            }

            signalListView.Height = k;

            // Skips moving and repainting when the splitter already sits on the list's bottom
            // edge.
            if (monitorControl.SplitCtrl.Top == signalListView.Bottom)
            {
                return;
            }

            monitorControl.SplitCtrl.Top = signalListView.Bottom;
            signalListView.Invalidate();
            monitorControl.SplitCtrl.Invalidate();
        }

        /// <summary>
        /// Splits the control paint.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="PaintEventArgs"/> instance containing the event data.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        // ReSharper disable once CognitiveComplexity
        public void splitCtrl_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            if (monitorControl == null || _disposed || e == null)
            {
                return;
            }

            Control splitter = monitorControl.SplitCtrl;
            // The splitter can only be dragged while at least one signal is loaded.
            splitter.Enabled = _model.Signals.Count != 0;

            Pen pen = new Pen(Color.DarkGray);
            Pen linePen;

            // The highlight colour follows the flag set on mouse enter.
            if (_model.SplitCtrlActive)
            {
                linePen = new Pen(Color.YellowGreen);
            }
            else
            {
                linePen = new Pen(Color.Black);
            }

            // Draws a 4-pixel band centred vertically; for a height of 8 the rows are y = 3 to 6.
            for (int n = 0; n < 4; n++)
            {
                e.Graphics.DrawLine
                (
                    linePen
                    , 0
                    , splitter.Height / 2 - 1 + n
                    , splitter.Width
                    , splitter.Height / 2 - 1 + n
                );
            }

            // Grip circles in the center of the splitter
            e.Graphics.DrawEllipse(pen, splitter.Width / 2, 0, splitter.Height - 1, splitter.Height - 1);
            // Three circles of diameter Height - 1, spaced Height apart, form the grip; the first
            // sits at the horizontal centre and the others one step to its left and right.
            e.Graphics.DrawEllipse(pen, splitter.Width / 2 - splitter.Height, 0, splitter.Height - 1, splitter.Height - 1);
            e.Graphics.DrawEllipse(pen, splitter.Width / 2 + splitter.Height, 0, splitter.Height - 1, splitter.Height - 1);

            // Both pens are created on every paint and released here.
            pen.Dispose();
            linePen.Dispose();
        }

        /// <summary>
        /// Splits the control mouse enter.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void splitCtrl_MouseEnter(object sender, EventArgs e)
        {
            if (monitorControl == null || _disposed)
            {
                return;
            }

            // Setting the flag and invalidating makes the next paint draw the bar in the highlight
            // colour.
            _model.SplitCtrlActive = true;
            monitorControl.SplitCtrl.Invalidate();
        }
    }
}
