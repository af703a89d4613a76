using System;
using System.Windows;
using System.Windows.Forms;
using Core.Lib.UserControls.MessageWindowServices;

namespace MonCtrlLib
{
    public partial class MonitorControlPresenter : IMonitorControlPresenter, IDisposable
    {
        public void hScrollBar_Scroll(object sender, ScrollEventArgs e)
        {
            if (this.VnowwtT27x == null)
            {
                return;
            }

            if (this.hG8wK8s3FD || this.M5kwR2JPqD.IsBusy)
            {
                return;
            }

            if (this.VnowwtT27x.HScrollBar.Value == 0 && this.M5kwR2JPqD.MonitorState == MonitorState.paused)
            {
                this.M5kwR2JPqD.MonitorState = MonitorState.running;
            }

            this.FetchDataIntoDisplayBuffer(-1);
            this.VnowwtT27x.ChartControl.Refresh();
            this.VnowwtT27x.ScaleControl.Refresh();
        }

        public void hScrollBar_ValueChanged(object sender, EventArgs e)
        {
            if (this.VnowwtT27x == null)
            {
                return;
            }

            if (this.hG8wK8s3FD || this.M5kwR2JPqD.IsBusy)
            {
                return;
            }

            if (this.VnowwtT27x.HScrollBar.Value == 0)
            {
                this.M5kwR2JPqD.FineScrollX = 0.0;
                if (this.M5kwR2JPqD.MonitorState == MonitorState.paused)
                {
                    this.M5kwR2JPqD.MonitorState = MonitorState.running;
                }
            }
            else if (this.M5kwR2JPqD.MonitorState == MonitorState.running)
            {
                this.M5kwR2JPqD.MonitorState = MonitorState.paused;
            }

            this.FetchDataIntoDisplayBuffer(-1);
            this.VnowwtT27x.ChartControl.Refresh();
            this.VnowwtT27x.HorzScale.Refresh();
        }

        public void vScrollBar_ValueChanged(object sender, EventArgs e)
        {
            if (this.VnowwtT27x == null)
            {
                return;
            }

            if (this.hG8wK8s3FD || this.M5kwR2JPqD.IsBusy)
            {
                return;
            }

            this.VnowwtT27x.ChartControl.Refresh();
            this.VnowwtT27x.ScaleControl.Refresh();
            this.VnowwtT27x.VertScaleRight.Refresh();
        }

        public void chartCtrl_SizeChanged(object sender, EventArgs e)
        {
            if (this.VnowwtT27x == null)
            {
                return;
            }

            if (this.hG8wK8s3FD || this.M5kwR2JPqD.IsBusy)
            {
                return;
            }

            var chart = this.VnowwtT27x.ChartControl;
            var vScrollBar = this.VnowwtT27x.VScrollBar;

            if (this.M5kwR2JPqD.LastChartHeight == 0)
            {
                this.M5kwR2JPqD.LastChartHeight = chart.Height;
            }

            if (this.M5kwR2JPqD.LastChartHeight == chart.Height)
            {
                return;
            }

            int maximum = chart.Height * vScrollBar.Maximum / this.M5kwR2JPqD.LastChartHeight;
            int value = chart.Height * vScrollBar.Value / this.M5kwR2JPqD.LastChartHeight;
            vScrollBar.Value = 0;
            vScrollBar.Maximum = maximum;
            vScrollBar.Value = value;
            chart.Refresh();
            this.M5kwR2JPqD.LastChartHeight = chart.Height;
        }

        public void chartCtrl_MouseDown(object sender, MouseEventArgs e)
        {
            if (this.VnowwtT27x == null)
            {
                return;
            }

            if (this.hG8wK8s3FD || this.M5kwR2JPqD.IsBusy)
            {
                return;
            }

            if (e == null)
            {
                return;
            }

            if (e.Button == MouseButtons.Left && this.M5kwR2JPqD.Signals.Count > 0)
            {
                this.M5kwR2JPqD.SelectionStart = e.Location;
                this.M5kwR2JPqD.SelectionEnd = this.M5kwR2JPqD.NoSelectionPoint;
                this.M5kwR2JPqD.LastSelectionEnd = this.M5kwR2JPqD.NoSelectionPoint;
            }

            if (e.Button == MouseButtons.Right && this.VnowwtT27x.HScrollBar.Enabled)
            {
                this.M5kwR2JPqD.DragStart = e.Location;
                this.M5kwR2JPqD.DragCurrent = this.M5kwR2JPqD.NoDragPoint;
                this.M5kwR2JPqD.DragOffsetX = 0.0;
                this.M5kwR2JPqD.DragOffsetY = 0.0;
                this.VnowwtT27x.ChartControl.Cursor = this.M5kwR2JPqD.PanCursor;
            }

            this.VnowwtT27x.ChartControl.Focus();
        }

        public void chartCtrl_MouseMove(object sender, MouseEventArgs e)
        {
            if (this.VnowwtT27x == null)
            {
                return;
            }

            if (this.hG8wK8s3FD || this.M5kwR2JPqD.IsBusy)
            {
                return;
            }

            if (e == null)
            {
                return;
            }

            if (e.Button == MouseButtons.Left && this.M5kwR2JPqD.SelectionStart != this.M5kwR2JPqD.NoSelectionPoint)
            {
                this.M5kwR2JPqD.SelectionEnd = e.Location;
                this.VnowwtT27x.ChartControl.Refresh();
                this.VnowwtT27x.ScaleControl.Refresh();
            }

            if (e.Button == MouseButtons.Right && this.M5kwR2JPqD.DragStart != this.M5kwR2JPqD.NoDragPoint)
            {
                var chart = this.VnowwtT27x.ChartControl;
                var hScrollBar = this.VnowwtT27x.HScrollBar;
                var vScrollBar = this.VnowwtT27x.VScrollBar;

                this.M5kwR2JPqD.DragCurrent = e.Location;
                double unitsPerPixel = this.GetScrollUnitsPerPixel();

                this.M5kwR2JPqD.DragOffsetX = this.M5kwR2JPqD.DragOffsetX + hScrollBar.Value + unitsPerPixel * (this.M5kwR2JPqD.DragCurrent.X - this.M5kwR2JPqD.DragStart.X);
                int newHorizontalValue = (int)this.M5kwR2JPqD.DragOffsetX;
                this.M5kwR2JPqD.DragOffsetX -= newHorizontalValue;
                if (newHorizontalValue < 0)
                {
                    newHorizontalValue = 0;
                }

                if (newHorizontalValue > hScrollBar.Maximum - hScrollBar.LargeChange)
                {
                    newHorizontalValue = hScrollBar.Maximum - hScrollBar.LargeChange + hScrollBar.SmallChange;
                }

                int oldHorizontalValue = hScrollBar.Value;
                hScrollBar.Value = newHorizontalValue;
                this.M5kwR2JPqD.FineScrollX = this.M5kwR2JPqD.FineScrollX + this.M5kwR2JPqD.DragStart.X - this.M5kwR2JPqD.DragCurrent.X;

                while (oldHorizontalValue > newHorizontalValue)
                {
                    this.M5kwR2JPqD.FineScrollX -= 1.0 / unitsPerPixel;
                    --oldHorizontalValue;
                }

                while (oldHorizontalValue < newHorizontalValue)
                {
                    this.M5kwR2JPqD.FineScrollX += 1.0 / unitsPerPixel;
                    ++oldHorizontalValue;
                }

                while (this.M5kwR2JPqD.FineScrollX > 1.0 / unitsPerPixel)
                {
                    this.M5kwR2JPqD.FineScrollX -= 1.0 / unitsPerPixel;
                    if (hScrollBar.Value > 0)
                    {
                        hScrollBar.Value = hScrollBar.Value - 1;
                    }
                }

                while (this.M5kwR2JPqD.FineScrollX < -1.0 / unitsPerPixel)
                {
                    this.M5kwR2JPqD.FineScrollX += 1.0 / unitsPerPixel;
                    if (hScrollBar.Value < hScrollBar.Maximum - hScrollBar.LargeChange + hScrollBar.SmallChange)
                    {
                        hScrollBar.Value = hScrollBar.Value + 1;
                    }
                }

                if (hScrollBar.Value >= hScrollBar.Maximum - hScrollBar.LargeChange + hScrollBar.SmallChange && this.M5kwR2JPqD.FineScrollX < 0.0)
                {
                    this.M5kwR2JPqD.FineScrollX = 0.0;
                }

                this.M5kwR2JPqD.DragOffsetY = this.M5kwR2JPqD.DragOffsetY + vScrollBar.Value + (this.M5kwR2JPqD.DragStart.Y - this.M5kwR2JPqD.DragCurrent.Y);
                int newVerticalValue = (int)this.M5kwR2JPqD.DragOffsetY;
                this.M5kwR2JPqD.DragOffsetY -= newVerticalValue;
                if (newVerticalValue < 0)
                {
                    newVerticalValue = 0;
                }

                if (newVerticalValue > vScrollBar.Maximum - chart.Height)
                {
                    newVerticalValue = vScrollBar.Maximum - chart.Height;
                }

                vScrollBar.Value = newVerticalValue;
                this.M5kwR2JPqD.DragStart = this.M5kwR2JPqD.DragCurrent;
                chart.Refresh();
                this.VnowwtT27x.ScaleControl.Refresh();
            }
        }
    }
}
