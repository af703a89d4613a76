/*
 * Turns scroll-bar changes, chart resizing and mouse drags on the monitor chart into model state
 * changes and redraws. Every handler first returns if there is no control, the presenter is
 * disposed or the model is locked. Horizontal scrolling switches between running and paused and
 * refetches the display buffer. A left-button drag tracks a zoom rectangle, and a right-button
 * drag pans both scroll bars. MouseDown must set the start points first, because MouseMove acts
 * only while they differ from the "no zooming" and "no moving" sentinel points.
 */
using System;
using System.Windows;
using System.Windows.Forms;
using Core.Lib.UserControls.MessageWindowServices;

namespace MonCtrlLib
{
    public partial class MonitorControlPresenter : IMonitorControlPresenter, IDisposable
    {
        /// <summary>
        /// This handler can only resume a paused monitor, when the bar is back at 0; pausing is
        /// done by hScrollBar_ValueChanged.
        /// </summary>
        public void hScrollBar_Scroll(object sender, ScrollEventArgs e)
        {
            if (this.monitorControl == null)
            {
                return;
            }

            if (this._disposed || this._model.IsLocked)
            {
                return;
            }

            if (this.monitorControl.HScrollBar.Value == 0 && this._model.MonitorState == MonitorState.paused)
            {
                this._model.MonitorState = MonitorState.running;
            }

            this.FetchDataIntoDisplayBuffer(-1);
            this.monitorControl.ChartCtrl.Refresh();
            this.monitorControl.VertScaleLeft.Refresh();
        }

        public void hScrollBar_ValueChanged(object sender, EventArgs e)
        {
            if (this.monitorControl == null)
            {
                return;
            }

            if (this._disposed || this._model.IsLocked)
            {
                return;
            }

            // At position 0 the leftover pixel drag (MouseDragX) is cleared and a paused monitor
            // resumes; any other position pauses a running monitor.
            if (this.monitorControl.HScrollBar.Value == 0)
            {
                this._model.MouseDragX = 0.0;
                if (this._model.MonitorState == MonitorState.paused)
                {
                    this._model.MonitorState = MonitorState.running;
                }
            }
            else if (this._model.MonitorState == MonitorState.running)
            {
                this._model.MonitorState = MonitorState.paused;
            }

            this.FetchDataIntoDisplayBuffer(-1);
            this.monitorControl.ChartCtrl.Refresh();
            this.monitorControl.HorzScale.Refresh();
        }

        /// <summary>
        /// Vertical scrolling only redraws the chart and both scales; no data is refetched.
        /// </summary>
        public void vScrollBar_ValueChanged(object sender, EventArgs e)
        {
            if (this.monitorControl == null)
            {
                return;
            }

            if (this._disposed || this._model.IsLocked)
            {
                return;
            }

            this.monitorControl.ChartCtrl.Refresh();
            this.monitorControl.VertScaleLeft.Refresh();
            this.monitorControl.VertScaleRight.Refresh();
        }

        public void chartCtrl_SizeChanged(object sender, EventArgs e)
        {
            if (this.monitorControl == null)
            {
                return;
            }

            if (this._disposed || this._model.IsLocked)
            {
                return;
            }

            var chart = this.monitorControl.ChartCtrl;
            var vScrollBar = this.monitorControl.VScrollBar;

            // The first call only records the height, so it returns at the equality check below,
            // and the later divisions never divide by zero.
            if (this._model.OldHeight == 0)
            {
                this._model.OldHeight = chart.Height;
            }

            if (this._model.OldHeight == chart.Height)
            {
                return;
            }

            // Maximum and Value are scaled by new height over old height, truncating. For example,
            // going from 200 to 300 pixels with Maximum 400 and Value 100 gives Maximum 600 and
            // Value 150.
            int maximum = chart.Height * vScrollBar.Maximum / this._model.OldHeight;
            int value = chart.Height * vScrollBar.Value / this._model.OldHeight;
            // Value is zeroed first so it stays in range while Maximum changes, then it is set to
            // the scaled value.
            vScrollBar.Value = 0;
            vScrollBar.Maximum = maximum;
            vScrollBar.Value = value;
            chart.Refresh();
            this._model.OldHeight = chart.Height;
        }

        public void chartCtrl_MouseDown(object sender, MouseEventArgs e)
        {
            if (this.monitorControl == null)
            {
                return;
            }

            if (this._disposed || this._model.IsLocked)
            {
                return;
            }

            if (e == null)
            {
                return;
            }

            // A zoom starts only when at least one signal exists; the current and end points are
            // reset to the sentinel until the mouse moves.
            if (e.Button == MouseButtons.Left && this._model.Signals.Count > 0)
            {
                this._model.PointZoomStart = e.Location;
                this._model.PointZooming = this._model.PointNoZooming;
                this._model.PointZoomEnd = this._model.PointNoZooming;
            }

            // Panning starts only when the horizontal bar is enabled. The fractional carry-overs
            // are cleared so earlier drags don't leak into this one.
            if (e.Button == MouseButtons.Right && this.monitorControl.HScrollBar.Enabled)
            {
                this._model.PointMovingStart = e.Location;
                this._model.PointMovingEnd = this._model.PointNoMoving;
                this._model.MovePositionX = 0.0;
                this._model.MovePositionY = 0.0;
                this.monitorControl.ChartCtrl.Cursor = this._model.PanCursor;
            }

            this.monitorControl.ChartCtrl.Focus();
        }

        public void chartCtrl_MouseMove(object sender, MouseEventArgs e)
        {
            if (this.monitorControl == null)
            {
                return;
            }

            if (this._disposed || this._model.IsLocked)
            {
                return;
            }

            if (e == null)
            {
                return;
            }

            // The zoom point is updated only after MouseDown has replaced the sentinel start.
            if (e.Button == MouseButtons.Left && this._model.PointZoomStart != this._model.PointNoZooming)
            {
                this._model.PointZooming = e.Location;
                this.monitorControl.ChartCtrl.Refresh();
                this.monitorControl.VertScaleLeft.Refresh();
            }

            if (e.Button == MouseButtons.Right && this._model.PointMovingStart != this._model.PointNoMoving)
            {
                var chart = this.monitorControl.ChartCtrl;
                var hScrollBar = this.monitorControl.HScrollBar;
                var vScrollBar = this.monitorControl.VScrollBar;

                this._model.PointMovingEnd = e.Location;
                double unitsPerPixel = this.StepSize();

                // The current value plus the scaled pixel delta is added to the carried fraction.
                // The integer part becomes the new value and the fraction is kept. For example,
                // 0.2 + 10 + 0.5 × 3 = 11.7 gives a value of 11 and carries 0.7.
                this._model.MovePositionX = this._model.MovePositionX + hScrollBar.Value + unitsPerPixel * (this._model.PointMovingEnd.X - this._model.PointMovingStart.X);
                int newHorizontalValue = (int)this._model.MovePositionX;
                this._model.MovePositionX -= newHorizontalValue;
                if (newHorizontalValue < 0)
                {
                    newHorizontalValue = 0;
                }

                // Past the upper limit the value is set to Maximum − LargeChange + SmallChange,
                // the same limit the loops below use.
                if (newHorizontalValue > hScrollBar.Maximum - hScrollBar.LargeChange)
                {
                    newHorizontalValue = hScrollBar.Maximum - hScrollBar.LargeChange + hScrollBar.SmallChange;
                }

                int oldHorizontalValue = hScrollBar.Value;
                hScrollBar.Value = newHorizontalValue;
                // MouseDragX collects the pixel delta with the opposite sign. The loops then
                // offset each scroll step already applied by 1/unitsPerPixel pixels, which is 2
                // pixels per step when unitsPerPixel is 0.5.
                this._model.MouseDragX = this._model.MouseDragX + this._model.PointMovingStart.X - this._model.PointMovingEnd.X;

                while (oldHorizontalValue > newHorizontalValue)
                {
                    this._model.MouseDragX -= 1.0 / unitsPerPixel;
                    --oldHorizontalValue;
                }

                while (oldHorizontalValue < newHorizontalValue)
                {
                    this._model.MouseDragX += 1.0 / unitsPerPixel;
                    ++oldHorizontalValue;
                }

                // Each whole step of remaining pixels is traded for one scroll step: a positive
                // remainder scrolls down and a negative one scrolls up. The remainder is used up
                // even when the bar is already at its limit and does not move.
                while (this._model.MouseDragX > 1.0 / unitsPerPixel)
                {
                    this._model.MouseDragX -= 1.0 / unitsPerPixel;
                    if (hScrollBar.Value > 0)
                    {
                        hScrollBar.Value = hScrollBar.Value - 1;
                    }
                }

                while (this._model.MouseDragX < -1.0 / unitsPerPixel)
                {
                    this._model.MouseDragX += 1.0 / unitsPerPixel;
                    if (hScrollBar.Value < hScrollBar.Maximum - hScrollBar.LargeChange + hScrollBar.SmallChange)
                    {
                        hScrollBar.Value = hScrollBar.Value + 1;
                    }
                }

                // At the upper limit a negative remainder is dropped so it cannot build up against
                // the end of the bar.
                if (hScrollBar.Value >= hScrollBar.Maximum - hScrollBar.LargeChange + hScrollBar.SmallChange && this._model.MouseDragX < 0.0)
                {
                    this._model.MouseDragX = 0.0;
                }

                // Vertical panning uses one scroll unit per pixel, and moving the mouse up raises
                // the value. The result is clamped between 0 and Maximum minus the chart height.
                this._model.MovePositionY = this._model.MovePositionY + vScrollBar.Value + (this._model.PointMovingStart.Y - this._model.PointMovingEnd.Y);
                int newVerticalValue = (int)this._model.MovePositionY;
                this._model.MovePositionY -= newVerticalValue;
                if (newVerticalValue < 0)
                {
                    newVerticalValue = 0;
                }

                if (newVerticalValue > vScrollBar.Maximum - chart.Height)
                {
                    newVerticalValue = vScrollBar.Maximum - chart.Height;
                }

                vScrollBar.Value = newVerticalValue;
                // The end point becomes the new start, so the next move adds only the new delta.
                this._model.PointMovingStart = this._model.PointMovingEnd;
                chart.Refresh();
                this.monitorControl.VertScaleLeft.Refresh();
            }
        }
    }
}
