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
            if (_model.IsLocked)
            {
                return;
            }
            if (e == null)
            {
                return;
            }

            if (e.Button == MouseButtons.Left && _model.LeftMouseDownPosition != _model.UnsetLeftPosition)
            {
                _model.PointZooming = _model.UnsetLeftPosition;
                _model.LeftMouseUpPosition = e.Location;

                Point up = _model.LeftMouseUpPosition;
                Point down = _model.LeftMouseDownPosition;
                if (up.Y - down.Y > -MinDragDistance && up.Y - down.Y < MinDragDistance
                    && up.X - down.X > -MinDragDistance && up.X - down.X < MinDragDistance)
                {
                    // Too small for a selection: treat as a plain click
                    _model.LeftMouseDownPosition = _model.UnsetLeftPosition;
                    _model.LeftMouseUpPosition = _model.UnsetLeftPosition;
                    _view.Chart.Refresh();
                    return;
                }

                // Keep the selection inside the chart
                if (_model.LeftMouseUpPosition.Y > _view.Chart.Height)
                {
                    _model.LeftMouseUpPosition = new Point(_model.LeftMouseUpPosition.X, _view.Chart.Height);
                }
                if (_model.LeftMouseUpPosition.Y < 0)
                {
                    _model.LeftMouseUpPosition = new Point(_model.LeftMouseUpPosition.X, 0);
                }
                if (_model.LeftMouseUpPosition.X < 0)
                {
                    _model.LeftMouseUpPosition = new Point(0, _model.LeftMouseUpPosition.Y);
                }
                if (_model.LeftMouseUpPosition.X > _view.Chart.Width)
                {
                    _model.LeftMouseUpPosition = new Point(_view.Chart.Width, _model.LeftMouseUpPosition.Y);
                }

                MonitorState state = _model.State;
                if (_model.State == MonitorState.running)
                {
                    _model.State = MonitorState.paused;
                }

                // Horizontal zoom
                if (_model.LeftMouseUpPosition.X != _model.LeftMouseDownPosition.X)
                {
                    if (_model.LeftMouseUpPosition.X < _model.LeftMouseDownPosition.X)
                    {
                        Point swap = _model.LeftMouseUpPosition;
                        _model.LeftMouseUpPosition = _model.LeftMouseDownPosition;
                        _model.LeftMouseDownPosition = swap;
                    }

                    double horizontalFactor = (double)_view.Chart.Width
                        / (_model.LeftMouseUpPosition.X - _model.LeftMouseDownPosition.X);
                    if (horizontalFactor * ZoomDialog.ZoomFactorX > 1000d)
                    {
                        horizontalFactor = 1000d / ZoomDialog.ZoomFactorX;
                    }
                    double selectionEndTime = PixelToTime(_model.LeftMouseUpPosition.X);
                    ZoomDialog.ZoomFactorX = ZoomDialog.ZoomFactorX * horizontalFactor;

                    double visibleLength = GetVisibleLength();
                    double scrollMaximum = _model.DisplayBufferDataCounter - visibleLength + _view.HScrollBar.LargeChange;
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
                if (_model.LeftMouseUpPosition.Y != _model.LeftMouseDownPosition.Y)
                {
                    if (_model.LeftMouseUpPosition.Y < _model.LeftMouseDownPosition.Y)
                    {
                        Point swap = _model.LeftMouseUpPosition;
                        _model.LeftMouseUpPosition = _model.LeftMouseDownPosition;
                        _model.LeftMouseDownPosition = swap;
                    }

                    double verticalFactor = (double)_view.Chart.Height
                        / (_model.LeftMouseUpPosition.Y - _model.LeftMouseDownPosition.Y);
                    if (verticalFactor * ZoomDialog.ZoomFactorY > 1000d)
                    {
                        verticalFactor = 1000d / ZoomDialog.ZoomFactorY;
                    }
                    _view.VScrollBar.Minimum = 0;
                    _view.VScrollBar.Maximum = (int)(verticalFactor * ZoomDialog.ZoomFactorY * _view.Chart.Height);

                    if (_model.LeftMouseDownPosition.Y > _model.LeftMouseUpPosition.Y)
                    {
                        int upY = _model.LeftMouseUpPosition.Y;
                        _model.LeftMouseUpPosition = new Point(_model.LeftMouseUpPosition.X, _model.LeftMouseDownPosition.Y);
                        _model.LeftMouseDownPosition = new Point(_model.LeftMouseDownPosition.X, upY);
                    }

                    double selectionTopValue = PixelToValue(_model.SelectedChannel, _model.LeftMouseDownPosition.Y);
                    ZoomDialog.ZoomFactorY = ZoomDialog.ZoomFactorY * verticalFactor;

                    // Scroll in ever finer steps until the top edge shows the top of the selection
                    int step = 1000;
                    while (step > 1)
                    {
                        step /= 10;
                        while (PixelToValue(_model.SelectedChannel, 0d) > selectionTopValue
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
                        while (PixelToValue(_model.SelectedChannel, 0d) < selectionTopValue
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

                _model.LeftMouseDownPosition = _model.UnsetLeftPosition;
                _model.LeftMouseUpPosition = _model.UnsetLeftPosition;

                if (_model.MonitorMode == MonitorMode.OnLineData && state == MonitorState.running)
                {
                    _view.HScrollBar.Value = 0;
                    _model.State = state;
                }
                _view.Chart.Refresh();
                RefreshScales();
            }

            if (e.Button == MouseButtons.Right && _model.RightMouseDownPosition != _model.UnsetRightPosition)
            {
                _model.RightMouseUpPosition = e.Location;

                // Pan sideways
                double scrollPerPixel = GetScrollUnitsPerPixel();
                int scrollValue = (int)(_view.HScrollBar.Value
                    + scrollPerPixel * (_model.RightMouseUpPosition.X - _model.RightMouseDownPosition.X));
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
                _model.VerticalOffset = _model.VerticalOffset + _view.VScrollBar.Value
                    + (_model.RightMouseDownPosition.Y - _model.RightMouseUpPosition.Y);
                scrollValue = (int)_model.VerticalOffset;
                _model.VerticalOffset = _model.VerticalOffset - scrollValue;
                if (scrollValue < 0)
                {
                    scrollValue = 0;
                }
                if (scrollValue > _view.VScrollBar.Maximum - _view.Chart.Height)
                {
                    scrollValue = _view.VScrollBar.Maximum - _view.Chart.Height;
                }
                _view.VScrollBar.Value = scrollValue;

                _model.RightMouseDownPosition = _model.UnsetRightPosition;
                _model.RightMouseUpPosition = _model.UnsetRightPosition;
                _view.Chart.Refresh();
            }

            _view.Chart.Cursor = Cursors.Default;
        }

        #endregion Public events, methods
    }
}
