/*
 * Runs the cursor strip above the chart, which draws two triangular handles at the left and right
 * cursor positions and lets the user drag them. The handlers share _model.CursorSelected (0 none,
 * 1 left, 2 right): MouseMove sets it on hover, Paint reads it to highlight a handle, MouseDown
 * reads it to capture the mouse, and MouseUp and MouseLeave clear it. Cursor positions are in
 * chart client coordinates, so drawing shifts them by CurWidthOnLeft. Every handler does nothing
 * while monitorControl is null, the presenter is disposed or the model is locked.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace MonCtrlLib
{
    public partial class MonitorControlPresenter : IMonitorControlPresenter, IDisposable
    {
        /// <summary>
        /// Clicking the right vertical scale moves keyboard focus to it.
        /// </summary>
        public void vertScaleRight_MouseDown(object sender, MouseEventArgs e)
        {
            if (monitorControl == null)
            {
                return;
            }

            if (_disposed)
            {
                return;
            }

            if (_model.IsLocked)
            {
                return;
            }

            monitorControl.VertScaleRight.Focus();
        }

        public void cursorCtrl_Paint(object sender, PaintEventArgs e)
        {
            if (monitorControl == null)
            {
                return;
            }

            if (_disposed)
            {
                return;
            }

            if (_model.IsLocked)
            {
                return;
            }

            if (e == null)
            {
                return;
            }

            // The strip overhangs the chart by CurWidthOnLeft and CurWidthOnRight, so chart x=0
            // falls at strip x=CurWidthOnLeft; e.g. a chart at Left 50, Width 400 with margins 10
            // and 10 gives a strip at Left 40, Width 420.
            monitorControl.CursorCtrl.Width = monitorControl.ChartCtrl.Width + _model.CurWidthOnLeft + _model.CurWidthOnRight;
            monitorControl.CursorCtrl.Left = monitorControl.ChartCtrl.Left - _model.CurWidthOnLeft;

            // The height is three pixels more than the two stacked cursor labels, and it is
            // assigned only when it differs.
            if (monitorControl.CursorCtrl.Height != 3 + monitorControl.labelLeftCursor.Height + monitorControl.labelLeftCursor2.Height)
            {
                monitorControl.CursorCtrl.Height = 3 + monitorControl.labelLeftCursor.Height + monitorControl.labelLeftCursor2.Height;
            }

            // Change the background colour
            monitorControl.CursorCtrl.BackColor = this.MonCtrlStyle.CursorControlBackgroundColor;

            Pen borderPen = new Pen(this.MonCtrlStyle.CursorControlRectColor);
            // The size is reduced by one because DrawRectangle covers width+1 by height+1 pixels,
            // and this keeps the right and bottom edges visible.
            e.Graphics.DrawRectangle(borderPen, 0, 0, monitorControl.CursorCtrl.Width - 1, monitorControl.CursorCtrl.Height - 1);
            borderPen.Dispose();

            // Each handle is a triangle whose tip touches the strip bottom at the cursor x and
            // whose base is 10 px wide, 12 px higher; e.g. margin 10, cursor 100, height 30 gives
            // (110,30), (105,18), (115,18).
            Point[] arrow = new Point[3];
            Pen pen = new Pen(Color.Black);

            // Draw the cursor itself
            arrow[0] = new Point(_model.CurWidthOnLeft + GetLeftCursorPosition(), monitorControl.CursorCtrl.Height);
            arrow[1] = new Point(_model.CurWidthOnLeft + GetLeftCursorPosition() - 5, monitorControl.CursorCtrl.Height - 12);
            arrow[2] = new Point(_model.CurWidthOnLeft + GetLeftCursorPosition() + 5, monitorControl.CursorCtrl.Height - 12);
            e.Graphics.DrawPolygon(pen, arrow);
            // Only the handle picked by hovering gets the active colour, and the other keeps the
            // normal handle colour.
            if (_model.CursorSelected == 1)
            {
                Brush highlightBrush = new SolidBrush(this.MonCtrlStyle.CursorActiveHandleColor);
                e.Graphics.FillPolygon(highlightBrush, arrow);
                highlightBrush.Dispose();
            }
            else
            {
                Brush brush = new SolidBrush(this.MonCtrlStyle.CursorHandleColor);
                e.Graphics.FillPolygon(brush, arrow);
                brush.Dispose();
            }

            // The same array is refilled for the right handle, and the black pen is released once
            // both outlines are drawn.
            arrow[0] = new Point(_model.CurWidthOnLeft + GetRightCursorPosition(), monitorControl.CursorCtrl.Height);
            arrow[1] = new Point(_model.CurWidthOnLeft + GetRightCursorPosition() - 5, monitorControl.CursorCtrl.Height - 12);
            arrow[2] = new Point(_model.CurWidthOnLeft + GetRightCursorPosition() + 5, monitorControl.CursorCtrl.Height - 12);
            e.Graphics.DrawPolygon(pen, arrow);
            pen.Dispose();
            if (_model.CursorSelected == 2)
            {
                Brush highlightBrush = new SolidBrush(this.MonCtrlStyle.CursorActiveHandleColor);
                e.Graphics.FillPolygon(highlightBrush, arrow);
                highlightBrush.Dispose();
                // Returning here keeps the normal fill from painting over the highlight.
                return;
            }

            Brush brush2 = new SolidBrush(this.MonCtrlStyle.CursorHandleColor);
            e.Graphics.FillPolygon(brush2, arrow);
            brush2.Dispose();
        }

        public void cursorCtrl_MouseDown(object sender, MouseEventArgs e)
        {
            if (monitorControl == null)
            {
                return;
            }

            if (_disposed)
            {
                return;
            }

            if (_model.IsLocked)
            {
                return;
            }

            // The mouse is captured only when hovering has already picked a handle, so the drag
            // keeps receiving moves after the pointer leaves the strip.
            if (_model.CursorSelected > 0)
            {
                monitorControl.CursorCtrl.Capture = true;
            }

            monitorControl.CursorCtrl.Invalidate();
        }

        public void cursorCtrl_MouseLeave(object sender, EventArgs e)
        {
            if (monitorControl == null)
            {
                return;
            }

            if (_disposed)
            {
                return;
            }

            if (_model.IsLocked)
            {
                return;
            }

            // Leaving the strip drops the selection so no handle stays highlighted.
            _model.CursorSelected = 0;
            monitorControl.CursorCtrl.Invalidate();
        }

        public void cursorCtrl_MouseMove(object sender, MouseEventArgs e)
        {
            if (monitorControl == null)
            {
                return;
            }

            if (_disposed)
            {
                return;
            }

            if (_model.IsLocked)
            {
                return;
            }

            if (e == null)
            {
                return;
            }

            // The point is mapped from strip to chart client coordinates through screen space, so
            // it compares directly with the cursor positions; with a 10 px left margin, strip x
            // 110 becomes chart x 100.
            Point mousePosition = monitorControl.ChartCtrl.PointToClient(monitorControl.CursorCtrl.PointToScreen(e.Location));

            // Without the left button the code picks a handle within 5 px of the pointer. The
            // right handle is tested first, so it wins when both handles are in reach.
            if (e.Button != MouseButtons.Left)
            {
                if (Math.Abs(mousePosition.X - GetRightCursorPosition()) < 6)
                {
                    _model.CursorSelected = 2;
                    monitorControl.CursorCtrl.Cursor = Cursors.SizeWE;
                }
                else if (Math.Abs(mousePosition.X - GetLeftCursorPosition()) < 6)
                {
                    _model.CursorSelected = 1;
                    monitorControl.CursorCtrl.Cursor = Cursors.SizeWE;
                }
                else
                {
                    _model.CursorSelected = 0;
                    monitorControl.CursorCtrl.Cursor = Cursors.Arrow;
                }
            }

            // While the left button is held, only the handle chosen during hovering follows the
            // pointer.
            if (e.Button == MouseButtons.Left && _model.CursorSelected != 0)
            {
                if (_model.CursorSelected == 1)
                {
                    SetLeftCursorPosition(mousePosition.X);
                    // If the left cursor is dragged off the chart, it parks at -1. It is then kept
                    // at or before the right one; e.g. with right 200, a drag to 250 leaves left
                    // at 199.
                    if (GetLeftCursorPosition() < 0 || GetLeftCursorPosition() >= monitorControl.ChartCtrl.Width)
                    {
                        SetLeftCursorPosition(-1);
                    }

                    if (GetLeftCursorPosition() > GetRightCursorPosition())
                    {
                        SetLeftCursorPosition(GetRightCursorPosition() - 1);
                    }
                }

                if (_model.CursorSelected == 2)
                {
                    SetRightCursorPosition(mousePosition.X);
                    // If the right cursor is dragged off the chart, it parks at the chart width,
                    // one past the last pixel. If it falls before the left cursor, it is pushed to
                    // left+1.
                    if (GetRightCursorPosition() < 0 || GetRightCursorPosition() >= monitorControl.ChartCtrl.Width)
                    {
                        SetRightCursorPosition(monitorControl.ChartCtrl.Width);
                    }

                    if (GetLeftCursorPosition() > GetRightCursorPosition())
                    {
                        SetRightCursorPosition(GetLeftCursorPosition() + 1);
                    }
                }

                // The cursor labels are refreshed after either position changes.
                UpdateCursorLabels();
            }

            // When no handle is selected, this replaces the Arrow set above with the default
            // pointer.
            if (_model.CursorSelected == 0)
            {
                monitorControl.CursorCtrl.Cursor = Cursors.Default;
            }

            // Both controls are repainted on every move, plain hovering included, so the highlight
            // and the chart track the pointer.
            monitorControl.CursorCtrl.Invalidate();
            monitorControl.ChartCtrl.Invalidate();
        }

        public void cursorCtrl_MouseUp(object sender, MouseEventArgs e)
        {
            if (monitorControl == null)
            {
                return;
            }

            if (_disposed)
            {
                return;
            }

            if (_model.IsLocked)
            {
                return;
            }

            // Releasing the button ends the drag by freeing the capture and clearing the
            // selection, and both handles are repainted with the normal colour.
            monitorControl.CursorCtrl.Cursor = Cursors.Default;
            monitorControl.CursorCtrl.Capture = false;
            _model.CursorSelected = 0;
            monitorControl.CursorCtrl.Invalidate();
        }
    }
}
