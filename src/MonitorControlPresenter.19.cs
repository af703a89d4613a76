using System;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.IO.Abstractions;
using System.IO.Ports;
using System.Windows;
using System.Windows.Forms;
using Point = System.Drawing.Point;
namespace MonCtrlLib
{
    public partial class MonitorControlPresenter : IMonitorControlPresenter, IDisposable
    {
        private const int MinDragDistance = 20;

        #region Public events, methods

        public void chartCtrl_MouseUp(object sender, MouseEventArgs e)
        {
            if (_view == null)
            {
                return;
            }
            if (_disposed)
            {
                return;
            }
            if (_monitor.IsLocked)
            {
                return;
            }
            if (e == null)
            {
                return;
            }

            if (e.Button == MouseButtons.Left && _monitor.LeftMouseDownPosition != _monitor.UnsetLeftPosition)
            {
                _monitor.PointZooming = _monitor.UnsetLeftPosition;
                _monitor.LeftMouseUpPosition = e.Location;

                Point up = _monitor.LeftMouseUpPosition;
                Point down = _monitor.LeftMouseDownPosition;
                if (up.Y - down.Y > -MinDragDistance && up.Y - down.Y < MinDragDistance
                    && up.X - down.X > -MinDragDistance && up.X - down.X < MinDragDistance)
                {
                    // Too small for a selection: treat as a plain click
                    _monitor.LeftMouseDownPosition = _monitor.UnsetLeftPosition;
                    _monitor.LeftMouseUpPosition = _monitor.UnsetLeftPosition;
                    _view.Chart.Refresh();
                    return;
                }

                // Keep the selection inside the chart
                if (_monitor.LeftMouseUpPosition.Y > _view.Chart.Height)
                {
                    _monitor.LeftMouseUpPosition = new Point(_monitor.LeftMouseUpPosition.X, _view.Chart.Height);
                }
                if (_monitor.LeftMouseUpPosition.Y < 0)
                {
                    _monitor.LeftMouseUpPosition = new Point(_monitor.LeftMouseUpPosition.X, 0);
                }
                if (_monitor.LeftMouseUpPosition.X < 0)
                {
                    _monitor.LeftMouseUpPosition = new Point(0, _monitor.LeftMouseUpPosition.Y);
                }
                if (_monitor.LeftMouseUpPosition.X > _view.Chart.Width)
                {
                    _monitor.LeftMouseUpPosition = new Point(_view.Chart.Width, _monitor.LeftMouseUpPosition.Y);
                }

                MonitorState state = _monitor.State;
                if (_monitor.State == MonitorState.running)
                {
                    _monitor.State = MonitorState.paused;
                }

                // Horizontal zoom
                if (_monitor.LeftMouseUpPosition.X != _monitor.LeftMouseDownPosition.X)
                {
                    if (_monitor.LeftMouseUpPosition.X < _monitor.LeftMouseDownPosition.X)
                    {
                        Point swap = _monitor.LeftMouseUpPosition;
                        _monitor.LeftMouseUpPosition = _monitor.LeftMouseDownPosition;
                        _monitor.LeftMouseDownPosition = swap;
                    }

                    double horizontalFactor = (double)_view.Chart.Width
                        / (_monitor.LeftMouseUpPosition.X - _monitor.LeftMouseDownPosition.X);
                    if (horizontalFactor * ZoomDialog.ZoomFactorX > 1000d)
                    {
                        horizontalFactor = 1000d / ZoomDialog.ZoomFactorX;
                    }
                    double selectionEndTime = PixelToTime(_monitor.LeftMouseUpPosition.X);
                    ZoomDialog.ZoomFactorX = ZoomDialog.ZoomFactorX * horizontalFactor;

                    double visibleLength = GetVisibleLength();
                    double scrollMaximum = _monitor.DisplayBufferDataCounter - visibleLength + _view.HScrollBar.LargeChange;
                    if (scrollMaximum < 0d)
                    {
                        scrollMaximum = 2d;
                    }
                    _view.HScrollBar.Maximum = (int)scrollMaximum - 2;
                    _view.HScrollBar.Enabled = true;
                    _view.HScrollBar.Visible = true;

                    // Scroll in ever finer steps until the right edge shows the end of the selection
                    int step = 1000;
                    while (step > 1)
                    {
                        step /= 10;
                        while (PixelToTime(_view.Chart.Width - 1) > selectionEndTime
                               && _view.HScrollBar.Value < _view.HScrollBar.Maximum)
                        {
                            if (_view.HScrollBar.Value + step <= _view.HScrollBar.Maximum)
                            {
                                _view.HScrollBar.Value = _view.HScrollBar.Value + step;
                            }
                            else
                            {
                                _view.HScrollBar.Value = _view.HScrollBar.Maximum;
                            }
                        }
                        while (PixelToTime(_view.Chart.Width - 1) < selectionEndTime
                               && _view.HScrollBar.Value > 0)
                        {
                            if (_view.HScrollBar.Value - step >= 0)
                            {
                                _view.HScrollBar.Value = _view.HScrollBar.Value - step;
                            }
                            else
                            {
                                _view.HScrollBar.Value = 0;
                            }
                        }
                    }
                    ZoomDialog.ZoomFactorX = ZoomDialog.ZoomFactorX;
                }

                // Vertical zoom
                if (_monitor.LeftMouseUpPosition.Y != _monitor.LeftMouseDownPosition.Y)
                {
                    if (_monitor.LeftMouseUpPosition.Y < _monitor.LeftMouseDownPosition.Y)
                    {
                        Point swap = _monitor.LeftMouseUpPosition;
                        _monitor.LeftMouseUpPosition = _monitor.LeftMouseDownPosition;
                        _monitor.LeftMouseDownPosition = swap;
                    }

                    double verticalFactor = (double)_view.Chart.Height
                        / (_monitor.LeftMouseUpPosition.Y - _monitor.LeftMouseDownPosition.Y);
                    if (verticalFactor * ZoomDialog.ZoomFactorY > 1000d)
                    {
                        verticalFactor = 1000d / ZoomDialog.ZoomFactorY;
                    }
                    _view.VScrollBar.Minimum = 0;
                    _view.VScrollBar.Maximum = (int)(verticalFactor * ZoomDialog.ZoomFactorY * _view.Chart.Height);

                    if (_monitor.LeftMouseDownPosition.Y > _monitor.LeftMouseUpPosition.Y)
                    {
                        int upY = _monitor.LeftMouseUpPosition.Y;
                        _monitor.LeftMouseUpPosition = new Point(_monitor.LeftMouseUpPosition.X, _monitor.LeftMouseDownPosition.Y);
                        _monitor.LeftMouseDownPosition = new Point(_monitor.LeftMouseDownPosition.X, upY);
                    }

                    double selectionTopValue = PixelToValue(_monitor.SelectedChannel, _monitor.LeftMouseDownPosition.Y);
                    ZoomDialog.ZoomFactorY = ZoomDialog.ZoomFactorY * verticalFactor;

                    // Scroll in ever finer steps until the top edge shows the top of the selection
                    int step = 1000;
                    while (step > 1)
                    {
                        step /= 10;
                        while (PixelToValue(_monitor.SelectedChannel, 0d) > selectionTopValue
                               && _view.VScrollBar.Value < _view.VScrollBar.Maximum)
                        {
                            if (_view.VScrollBar.Value + step <= _view.VScrollBar.Maximum)
                            {
                                _view.VScrollBar.Value = _view.VScrollBar.Value + step;
                            }
                            else
                            {
                                _view.VScrollBar.Value = _view.VScrollBar.Maximum;
                            }
                        }
                        while (PixelToValue(_monitor.SelectedChannel, 0d) < selectionTopValue
                               && _view.VScrollBar.Value > 0)
                        {
                            if (_view.VScrollBar.Value - step >= 0)
                            {
                                _view.VScrollBar.Value = _view.VScrollBar.Value - step;
                            }
                            else
                            {
                                _view.VScrollBar.Value = 0;
                            }
                        }
                    }
                    ZoomDialog.ZoomFactorY = ZoomDialog.ZoomFactorY;
                }

                _monitor.LeftMouseDownPosition = _monitor.UnsetLeftPosition;
                _monitor.LeftMouseUpPosition = _monitor.UnsetLeftPosition;

                if (_monitor.MonitorMode == MonitorMode.OnLineData && state == MonitorState.running)
                {
                    _view.HScrollBar.Value = 0;
                    _monitor.State = state;
                }
                _view.Chart.Refresh();
                RefreshScales();
            }

            if (e.Button == MouseButtons.Right && _monitor.RightMouseDownPosition != _monitor.UnsetRightPosition)
            {
                _monitor.RightMouseUpPosition = e.Location;

                // Pan sideways
                double scrollPerPixel = GetScrollUnitsPerPixel();
                int scrollValue = (int)(_view.HScrollBar.Value
                    + scrollPerPixel * (_monitor.RightMouseUpPosition.X - _monitor.RightMouseDownPosition.X));
                if (scrollValue < 0)
                {
                    scrollValue = 0;
                }
                if (scrollValue > _view.HScrollBar.Maximum)
                {
                    scrollValue = _view.HScrollBar.Maximum;
                }
                _view.HScrollBar.Value = scrollValue;

                // Pan vertically, keeping the fraction of a pixel in the model
                _monitor.VerticalOffset = _monitor.VerticalOffset + _view.VScrollBar.Value
                    + (_monitor.RightMouseDownPosition.Y - _monitor.RightMouseUpPosition.Y);
                scrollValue = (int)_monitor.VerticalOffset;
                _monitor.VerticalOffset = _monitor.VerticalOffset - scrollValue;
                if (scrollValue < 0)
                {
                    scrollValue = 0;
                }
                if (scrollValue > _view.VScrollBar.Maximum - _view.Chart.Height)
                {
                    scrollValue = _view.VScrollBar.Maximum - _view.Chart.Height;
                }
                _view.VScrollBar.Value = scrollValue;

                _monitor.RightMouseDownPosition = _monitor.UnsetRightPosition;
                _monitor.RightMouseUpPosition = _monitor.UnsetRightPosition;
                _view.Chart.Refresh();
            }

            _view.Chart.Cursor = Cursors.Default;
        }

        #endregion Public events, methods
    }
}
