/*
 * Exposes the model's signal drive, handles the arithmetic-signals toolbox click, and redraws the
 * two stacked label pairs that annotate the chart's left and right cursors. The click handler
 * refreshes and shows a modal dialog, applies the selection and refetches display data only on OK,
 * then always repaints the chart and rebuilds the legend. UpdateDisplay converts each cursor
 * position to a time, rewrites label text only when a position or time changed or a refresh is
 * forced, then places the labels. It saves the positions and times in the model so the next call
 * can compare against them.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Diagnostics.CodeAnalysis;
using Core.Lib;
using Core.Lib.Interface;
using System.IO.Abstractions;

namespace MonCtrlLib
{
    public partial class MonitorControlPresenter : IMonitorControlPresenter, IDisposable
    {
        #region Class Variables & Properties
        /// <summary>
        /// Pure pass-through to the model; the presenter keeps no copy of the drive.
        /// </summary>
        public IDeviceDrive DriveOfSignals
        {
            get { return _model.DriveOfSignals; }
            set { _model.DriveOfSignals = value; }
        }
        #endregion

        /// <summary>
        /// Primary form event thrown when user clicks on arithmetic signals button
        /// allows the user to add/remove signals to/from chart display.
        /// </summary>
        /// <param name="sender">Tool button object</param>
        /// <param name="e">Arguements associated with the tool button clicked event</param>
        public void toolboxButtonArithmeticSignals_Click(object sender, EventArgs e)
        {
            // These guards return silently, without a dialog, when there is no control, the
            // presenter is disposed, monitoring is running, or the button is disabled.
            if (monitorControl == null)
                return;

            if (_disposed || _model.MonitorState == MonitorState.running)
                return;

            if (!monitorControl.ToolboxButtonArithmeticSignals.Enabled)
                return;

            // Refreshed before showing so the dialog lists the current signals.
            ArithmeticSignalsDialog.UpdateSignals();
            if (ArithmeticSignalsDialog.ShowDialog() == DialogResult.OK)
            {
                // Apply and refetch happen only on OK; after Cancel the chart is still invalidated
                // and the legend rebuilt below.
                ApplyOperatorSelection();
                this.FetchDataIntoDisplayBuffer(-1);
            }

            monitorControl.ChartCtrl.Invalidate();
            InitLegend();
        }

        #region Displays
        /// <summary>
        /// With forceRefresh false, label text is left alone when nothing moved, but label
        /// positions are recomputed on every call.
        /// </summary>
        private void UpdateDisplay(bool forceRefresh)
        {
            double cursorTime, needleTime;
            int left, labelWidth, resolution;
            string buf;
            DateTime time;

            if (monitorControl == null)
                return;

            monitorControl.LabelLeftCursor.Font = monitorControl.Font;
            monitorControl.LabelLeftCursor2.Font = monitorControl.Font;
            monitorControl.LabelRightCursor.Font = monitorControl.Font;
            monitorControl.LabelRightCursor2.Font = monitorControl.Font;

            // first cursor
            cursorTime = TimeAtPosition(GetLeftCursorPosition());
            // A negative position hides both left labels; cursorTime is still saved into the model
            // at the end.
            if (GetLeftCursorPosition() < 0)
            {
                monitorControl.LabelLeftCursor.Visible = false;
                monitorControl.LabelLeftCursor2.Visible = false;
            }
            else
            {
                // Compared against the values saved at the end of the previous call.
                if (forceRefresh || cursorTime != _model.OldSecondsLeft || GetLeftCursorPosition() != _model.OldCursorLeft)
                {
                    buf = "";
                    // With no signals, the first label's text is empty.
                    if (_model.Signals.Count > 0)
                    {
                        // SelectedSignal indexes plain signals first and arithmetic signals after
                        // them; with 3 signals, SelectedSignal 4 picks ArithmeticSignals[1].
                        if (_model.SelectedSignal < _model.Signals.Count)
                            buf = _model.Signals[_model.SelectedSignal].Name;
                        else
                            buf = _model.ArithmeticSignals[_model.SelectedSignal - _model.Signals.Count].Name;
                        time = _model.StartTime.AddSeconds(cursorTime);
                        buf = buf + " " + time.ToShortDateString() + " " + time.ToLongTimeString();
                    }
                    monitorControl.LabelLeftCursor.Text = buf;
                    monitorControl.LabelLeftCursor.Top = 0;
                    monitorControl.LabelLeftCursor.Visible = true;
                    monitorControl.LabelLeftCursor.BackColor = SystemColors.Info;
                    monitorControl.LabelLeftCursor.BorderStyle = BorderStyle.None;

                    // The second label sits directly under the first, so the pair reads as one
                    // box.
                    monitorControl.LabelLeftCursor2.Top = monitorControl.LabelLeftCursor.Height;
                    monitorControl.LabelLeftCursor2.Visible = true;
                    monitorControl.LabelLeftCursor2.BackColor = SystemColors.Info;
                    monitorControl.LabelLeftCursor2.BorderStyle = BorderStyle.None;

                    resolution = Convert.ToInt32(_model.MonitorSettings.SampleInterval);
                    buf = "t1 = ";
                    // The decimal places follow the trailing zeros of SampleInterval; for 250000,
                    // the checks for 1000000 and 100000 fail and the one for 10000 matches, giving
                    // "0.00".
                    if (resolution % 1000000 == 0)
                        buf += cursorTime.ToString();
                    else if (resolution % 100000 == 0)
                        buf += cursorTime.ToString("0.0");
                    else if (resolution % 10000 == 0)
                        buf += cursorTime.ToString("0.00");
                    else if (resolution % 1000 == 0)
                        buf += cursorTime.ToString("0.000");
                    else if (resolution % 100 == 0)
                        buf += cursorTime.ToString("0.0000");
                    else if (resolution % 10 == 0)
                        buf += cursorTime.ToString("0.00000");
                    else
                        buf += cursorTime.ToString("0.000000");
                    buf = buf + " : " + _model.LabelY1[_model.SelectedSignal].Text;
                    monitorControl.LabelLeftCursor2.Text = buf;
                }

                // The wider label decides the placement, so the right edges of both labels end 10
                // px left of the cursor, shifted by CurWidthOnLeft; with CurWidthOnLeft 40, cursor
                // 100 and width 150, left is -20.
                if (monitorControl.LabelLeftCursor.Width > monitorControl.LabelLeftCursor2.Width)
                    left = _model.CurWidthOnLeft + GetLeftCursorPosition() - 10 - monitorControl.LabelLeftCursor.Width;
                else
                    left = _model.CurWidthOnLeft + GetLeftCursorPosition() - 10 - monitorControl.LabelLeftCursor2.Width;
                // Clamps to the control's edge, so -20 becomes 0.
                if (left < 0)
                    left = 0;
                monitorControl.LabelLeftCursor.Left = left;
                monitorControl.LabelLeftCursor2.Left = left;
            }

            // second cursor
            needleTime = TimeAtPosition(GetRightCursorPosition());
            // A position at or beyond the chart width hides both right labels.
            if (GetRightCursorPosition() >= monitorControl.ChartCtrl.Width)
            {
                monitorControl.LabelRightCursor.Visible = false;
                monitorControl.LabelRightCursor2.Visible = false;
            }
            else
            {
                // The right text is also rebuilt when only the left cursor or its time changed.
                if (forceRefresh || needleTime != _model.OldSecondsRight || cursorTime != _model.OldSecondsLeft
                    || GetLeftCursorPosition() != _model.OldCursorLeft || GetRightCursorPosition() != _model.OldCursorRight)
                {
                    buf = "";
                    if (_model.Signals.Count > 0)
                    {
                        if (_model.SelectedSignal < _model.Signals.Count)
                            buf = _model.Signals[_model.SelectedSignal].Name;
                        else
                            buf = _model.ArithmeticSignals[_model.SelectedSignal - _model.Signals.Count].Name;
                        time = _model.StartTime.AddSeconds(needleTime);
                        buf = buf + " " + time.ToShortDateString() + " " + time.ToLongTimeString();
                    }
                    monitorControl.LabelRightCursor.Text = buf;
                    monitorControl.LabelRightCursor.Top = 0;
                    monitorControl.LabelRightCursor.Visible = true;
                    monitorControl.LabelRightCursor.BackColor = SystemColors.Info;
                    monitorControl.LabelRightCursor.BorderStyle = BorderStyle.None;

                    monitorControl.LabelRightCursor2.Top = monitorControl.LabelRightCursor.Height;
                    monitorControl.LabelRightCursor2.Visible = true;
                    monitorControl.LabelRightCursor2.BackColor = SystemColors.Info;
                    monitorControl.LabelRightCursor2.BorderStyle = BorderStyle.None;

                    resolution = Convert.ToInt32(_model.MonitorSettings.SampleInterval);
                    buf = "t2 = ";
                    if (resolution % 1000000 == 0)
                        buf += needleTime.ToString();
                    else if (resolution % 100000 == 0)
                        buf += needleTime.ToString("0.0");
                    else if (resolution % 10000 == 0)
                        buf += needleTime.ToString("0.00");
                    else if (resolution % 1000 == 0)
                        buf += needleTime.ToString("0.000");
                    else if (resolution % 100 == 0)
                        buf += needleTime.ToString("0.0000");
                    else if (resolution % 10 == 0)
                        buf += needleTime.ToString("0.00000");
                    else
                        buf += needleTime.ToString("0.000000");
                    buf = buf + " : " + _model.LabelY2[_model.SelectedSignal].Text;
                    monitorControl.LabelRightCursor2.Text = buf;
                }

                // labelWidth becomes the wider of the two right labels.
                labelWidth = monitorControl.LabelRightCursor2.Width;
                if (monitorControl.LabelRightCursor.Width > monitorControl.LabelRightCursor2.Width)
                    labelWidth = monitorControl.LabelRightCursor.Width;

                // The labels go right of the cursor if they fit before the chart edge, else left
                // of it if the gap to the left cursor fits, else right anyway. With
                // CurWidthOnRight 0, chart 500, cursor 400, width 100, the room is 80, so they go
                // left when the left cursor is at 200 (a gap of 180).
                if (_model.CurWidthOnRight + monitorControl.ChartCtrl.Width - GetRightCursorPosition() - 20 >= labelWidth)
                    monitorControl.LabelRightCursor.Left = _model.CurWidthOnLeft + GetRightCursorPosition() + 10;
                else if (GetRightCursorPosition() - GetLeftCursorPosition() - 20 >= labelWidth)
                    monitorControl.LabelRightCursor.Left = _model.CurWidthOnLeft + GetRightCursorPosition() - 10 - labelWidth;
                else
                    monitorControl.LabelRightCursor.Left = _model.CurWidthOnLeft + GetRightCursorPosition() + 10;
                // Both right labels share one left edge, matching the stacked left pair.
                monitorControl.LabelRightCursor2.Left = monitorControl.LabelRightCursor.Left;
            }

            // Saved even when the labels are hidden, so change detection on the next call compares
            // against this call's state.
            _model.OldSecondsLeft = cursorTime;
            _model.OldSecondsRight = needleTime;
            _model.OldCursorLeft = GetLeftCursorPosition();
            _model.OldCursorRight = GetRightCursorPosition();
        }
        #endregion
    }
}
