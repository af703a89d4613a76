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
            if (this.monitorControl == null)
            {
                return;
            }

            if (this._disposed || this._model.IsBusy)
            {
                return;
            }

            if (this.monitorControl.HScrollBar.Value == 0 && this._model.MonitorState == MonitorState.paused)
            {
                this._model.MonitorState = MonitorState.running;
            }

            this.FetchDataIntoDisplayBuffer(-1);
            this.monitorControl.ChartControl.Refresh();
            this.monitorControl.ScaleControl.Refresh();
        }

        public void hScrollBar_ValueChanged(object sender, EventArgs e)
        {
            if (this.monitorControl == null)
            {
                return;
            }

            if (this._disposed || this._model.IsBusy)
            {
                return;
            }

            if (this.monitorControl.HScrollBar.Value == 0)
            {
                this._model.FineScrollX = 0.0;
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
            this.monitorControl.ChartControl.Refresh();
            this.monitorControl.HorzScale.Refresh();
        }

        public void vScrollBar_ValueChanged(object sender, EventArgs e)
        {
            if (this.monitorControl == null)
            {
                return;
            }

            if (this._disposed || this._model.IsBusy)
            {
                return;
            }

            this.monitorControl.ChartControl.Refresh();
            this.monitorControl.ScaleControl.Refresh();
            this.monitorControl.VertScaleRight.Refresh();
        }

        public void chartCtrl_SizeChanged(object sender, EventArgs e)
        {
            if (this.monitorControl == null)
            {
                return;
            }

            if (this._disposed || this._model.IsBusy)
            {
                return;
            }

            var chart = this.monitorControl.ChartControl;
            var vScrollBar = this.monitorControl.VScrollBar;

            if (this._model.LastChartHeight == 0)
            {
                this._model.LastChartHeight = chart.Height;
            }

            if (this._model.LastChartHeight == chart.Height)
            {
                return;
            }

            int maximum = chart.Height * vScrollBar.Maximum / this._model.LastChartHeight;
            int value = chart.Height * vScrollBar.Value / this._model.LastChartHeight;
            vScrollBar.Value = 0;
            vScrollBar.Maximum = maximum;
            vScrollBar.Value = value;
            chart.Refresh();
            this._model.LastChartHeight = chart.Height;
        }

        public void chartCtrl_MouseDown(object sender, MouseEventArgs e)
        {
            if (this.monitorControl == null)
            {
                return;
            }

            if (this._disposed || this._model.IsBusy)
            {
                return;
            }

            if (e == null)
            {
                return;
            }

            if (e.Button == MouseButtons.Left && this._model.Signals.Count > 0)
            {
                this._model.SelectionStart = e.Location;
                this._model.SelectionEnd = this._model.NoSelectionPoint;
                this._model.LastSelectionEnd = this._model.NoSelectionPoint;
            }

            if (e.Button == MouseButtons.Right && this.monitorControl.HScrollBar.Enabled)
            {
                this._model.DragStart = e.Location;
                this._model.DragCurrent = this._model.NoDragPoint;
                this._model.DragOffsetX = 0.0;
                this._model.DragOffsetY = 0.0;
                this.monitorControl.ChartControl.Cursor = this._model.PanCursor;
            }

            this.monitorControl.ChartControl.Focus();
        }

        public void chartCtrl_MouseMove(object sender, MouseEventArgs e)
        {
            if (this.monitorControl == null)
            {
                return;
            }

            if (this._disposed || this._model.IsBusy)
            {
                return;
            }

            if (e == null)
            {
                return;
            }

            if (e.Button == MouseButtons.Left && this._model.SelectionStart != this._model.NoSelectionPoint)
            {
                this._model.SelectionEnd = e.Location;
                this.monitorControl.ChartControl.Refresh();
                this.monitorControl.ScaleControl.Refresh();
            }

            if (e.Button == MouseButtons.Right && this._model.DragStart != this._model.NoDragPoint)
            {
                var chart = this.monitorControl.ChartControl;
                var hScrollBar = this.monitorControl.HScrollBar;
                var vScrollBar = this.monitorControl.VScrollBar;

                this._model.DragCurrent = e.Location;
                double unitsPerPixel = this.GetScrollUnitsPerPixel();

                this._model.DragOffsetX = this._model.DragOffsetX + hScrollBar.Value + unitsPerPixel * (this._model.DragCurrent.X - this._model.DragStart.X);
                int newHorizontalValue = (int)this._model.DragOffsetX;
                this._model.DragOffsetX -= newHorizontalValue;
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
                this._model.FineScrollX = this._model.FineScrollX + this._model.DragStart.X - this._model.DragCurrent.X;

                while (oldHorizontalValue > newHorizontalValue)
                {
                    this._model.FineScrollX -= 1.0 / unitsPerPixel;
                    --oldHorizontalValue;
                }

                while (oldHorizontalValue < newHorizontalValue)
                {
                    this._model.FineScrollX += 1.0 / unitsPerPixel;
                    ++oldHorizontalValue;
                }

                while (this._model.FineScrollX > 1.0 / unitsPerPixel)
                {
                    this._model.FineScrollX -= 1.0 / unitsPerPixel;
                    if (hScrollBar.Value > 0)
                    {
                        hScrollBar.Value = hScrollBar.Value - 1;
                    }
                }

                while (this._model.FineScrollX < -1.0 / unitsPerPixel)
                {
                    this._model.FineScrollX += 1.0 / unitsPerPixel;
                    if (hScrollBar.Value < hScrollBar.Maximum - hScrollBar.LargeChange + hScrollBar.SmallChange)
                    {
                        hScrollBar.Value = hScrollBar.Value + 1;
                    }
                }

                if (hScrollBar.Value >= hScrollBar.Maximum - hScrollBar.LargeChange + hScrollBar.SmallChange && this._model.FineScrollX < 0.0)
                {
                    this._model.FineScrollX = 0.0;
                }

                this._model.DragOffsetY = this._model.DragOffsetY + vScrollBar.Value + (this._model.DragStart.Y - this._model.DragCurrent.Y);
                int newVerticalValue = (int)this._model.DragOffsetY;
                this._model.DragOffsetY -= newVerticalValue;
                if (newVerticalValue < 0)
                {
                    newVerticalValue = 0;
                }

                if (newVerticalValue > vScrollBar.Maximum - chart.Height)
                {
                    newVerticalValue = vScrollBar.Maximum - chart.Height;
                }

                vScrollBar.Value = newVerticalValue;
                this._model.DragStart = this._model.DragCurrent;
                chart.Refresh();
                this.monitorControl.ScaleControl.Refresh();
            }
        }
    }
}
