/*
 * Finishes mouse gestures on the chart when a button is released. A left-button drag zooms: a drag
 * smaller than MinDragDistance on both axes is dropped as a click; otherwise the end point is
 * clamped to the chart, each axis is zoomed by the ratio of chart size to selection size, and the
 * scroll bars are searched until the selection's edge lines up with the chart's edge. A
 * right-button drag pans both scroll bars by the distance moved. Either gesture runs only if its
 * start point in _model differs from the matching no-zooming or no-moving marker.
 */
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
        /// <summary>
        /// A drag counts as a zoom selection once either axis moves at least this many pixels: a 19
        /// by 19 drag is a click, while a 20 by 5 drag zooms both axes.
        /// </summary>
        private const int MinDragDistance = 20;

        #region Public events, methods

        public void chartCtrl_MouseUp(object sender, MouseEventArgs e)
        {
            // These early returns also skip the cursor reset at the end of the method.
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

            if (e.Button == MouseButtons.Left && _model.PointZoomStart != _model.PointNoZooming)
            {
                // The zoom start point stays set here, so the selection can still be measured
                // against the new end point.
                _model.PointZooming = _model.PointNoZooming;
                _model.PointZoomEnd = e.Location;

                Point up = _model.PointZoomEnd;
                Point down = _model.PointZoomStart;
                if (up.Y - down.Y > -MinDragDistance && up.Y - down.Y < MinDragDistance
                    && up.X - down.X > -MinDragDistance && up.X - down.X < MinDragDistance)
                {
                    // Too small for a selection: treat as a plain click
                    _model.PointZoomStart = _model.PointNoZooming;
                    _model.PointZoomEnd = _model.PointNoZooming;
                    _view.ChartCtrl.Refresh();
                    return;
                }

                // Keep the selection inside the chart
                if (_model.PointZoomEnd.Y > _view.ChartCtrl.Height)
                {
                    _model.PointZoomEnd = new Point(_model.PointZoomEnd.X, _view.ChartCtrl.Height);
                }
                if (_model.PointZoomEnd.Y < 0)
                {
                    _model.PointZoomEnd = new Point(_model.PointZoomEnd.X, 0);
                }
                if (_model.PointZoomEnd.X < 0)
                {
                    _model.PointZoomEnd = new Point(0, _model.PointZoomEnd.Y);
                }
                // The bounds are inclusive, so the end point may equal Width or Height.
                if (_model.PointZoomEnd.X > _view.ChartCtrl.Width)
                {
                    _model.PointZoomEnd = new Point(_view.ChartCtrl.Width, _model.PointZoomEnd.Y);
                }

                // The state from before the pause is kept so that it can be restored after both
                // axes are zoomed.
                MonitorState state = _model.MonitorState;
                if (_model.MonitorState == MonitorState.running)
                {
                    _model.MonitorState = MonitorState.paused;
                }

                // Horizontal zoom
                if (_model.PointZoomEnd.X != _model.PointZoomStart.X)
                {
                    // Swapping makes the divisor below positive. It cannot be zero, because this
                    // branch runs only when the X values differ.
                    if (_model.PointZoomEnd.X < _model.PointZoomStart.X)
                    {
                        Point swap = _model.PointZoomEnd;
                        _model.PointZoomEnd = _model.PointZoomStart;
                        _model.PointZoomStart = swap;
                    }

                    // The cap keeps the total zoom at 1000 or below. For example, with a width of
                    // 800, a 2-pixel selection and ZoomFactorX at 5, the factor 400 would give
                    // 2000, so it is cut to 200 and ZoomFactorX becomes 1000.
                    double horizontalFactor = (double)_view.ChartCtrl.Width
                        / (_model.PointZoomEnd.X - _model.PointZoomStart.X);
                    if (horizontalFactor * ZoomDialog.ZoomFactorX > 1000d)
                    {
                        horizontalFactor = 1000d / ZoomDialog.ZoomFactorX;
                    }
                    // The end time is read while the old ZoomFactorX is still in place, before the
                    // factor is updated on the next line.
                    double selectionEndTime = TimeAtPosition(_model.PointZoomEnd.X);
                    ZoomDialog.ZoomFactorX = ZoomDialog.ZoomFactorX * horizontalFactor;

                    double visibleLength = StepSizeOversampling();
                    // If the buffer holds less than the visible length plus LargeChange, the
                    // maximum is forced to 2, so the scroll bar's Maximum ends up at 0.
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
                    // The step runs 100, then 10, then 1. Each pass can overshoot the target by
                    // less than one step, and the next, finer pass takes back that overshoot.
                    while (step > 1)
                    {
                        step /= 10;
                        // Scrolling forward lowers the time shown at the right edge, and the
                        // reverse loop below raises it again. Both loops stop at the scroll bar
                        // limits, so they end even if the exact time is never reached.
                        while (TimeAtPosition(_view.ChartCtrl.Width - 1) > selectionEndTime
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
                        while (TimeAtPosition(_view.ChartCtrl.Width - 1) < selectionEndTime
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
                if (_model.PointZoomEnd.Y != _model.PointZoomStart.Y)
                {
                    if (_model.PointZoomEnd.Y < _model.PointZoomStart.Y)
                    {
                        Point swap = _model.PointZoomEnd;
                        _model.PointZoomEnd = _model.PointZoomStart;
                        _model.PointZoomStart = swap;
                    }

                    // The vertical maximum below is the zoomed chart height in pixels, taken from
                    // the product before ZoomFactorY changes. For example, a height of 400 with a
                    // 100-pixel selection and ZoomFactorY at 1 gives a factor of 4 and a maximum
                    // of 1600.
                    double verticalFactor = (double)_view.ChartCtrl.Height
                        / (_model.PointZoomEnd.Y - _model.PointZoomStart.Y);
                    if (verticalFactor * ZoomDialog.ZoomFactorY > 1000d)
                    {
                        verticalFactor = 1000d / ZoomDialog.ZoomFactorY;
                    }
                    _view.VScrollBar.Minimum = 0;
                    _view.VScrollBar.Maximum = (int)(verticalFactor * ZoomDialog.ZoomFactorY * _view.ChartCtrl.Height);

                    if (_model.PointZoomStart.Y > _model.PointZoomEnd.Y)
                    {
                        int upY = _model.PointZoomEnd.Y;
                        _model.PointZoomEnd = new Point(_model.PointZoomEnd.X, _model.PointZoomStart.Y);
                        _model.PointZoomStart = new Point(_model.PointZoomStart.X, upY);
                    }

                    // The top value is read at the selection's upper edge using the old
                    // ZoomFactorY, before the factor is multiplied on the next line.
                    double selectionTopValue = ValueAtPosition(_model.ActiveSignal, _model.PointZoomStart.Y);
                    ZoomDialog.ZoomFactorY = ZoomDialog.ZoomFactorY * verticalFactor;

                    // Scroll in ever finer steps until the top edge shows the top of the selection
                    int step = 1000;
                    while (step > 1)
                    {
                        step /= 10;
                        // Row 0 is the top of the chart, so this search aligns the chart's top
                        // edge with the top of the selection, in the same coarse-to-fine way as
                        // the horizontal search.
                        while (ValueAtPosition(_model.ActiveSignal, 0d) > selectionTopValue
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
                        while (ValueAtPosition(_model.ActiveSignal, 0d) < selectionTopValue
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

                _model.PointZoomStart = _model.PointNoZooming;
                _model.PointZoomEnd = _model.PointNoZooming;

                // A running online monitor is scrolled back to position 0 and resumed. In any
                // other case a monitor that was running stays paused after the zoom.
                if (_model.MonitorMode == MonitorMode.OnLineData && state == MonitorState.running)
                {
                    _view.HScrollBar.Value = 0;
                    _model.MonitorState = state;
                }
                _view.ChartCtrl.Refresh();
                RefreshScales();
            }

            // The pan uses only the start and release points, so any mouse movement in between is
            // ignored.
            if (e.Button == MouseButtons.Right && _model.PointMovingStart != _model.PointNoMoving)
            {
                _model.PointMovingEnd = e.Location;

                // Pan sideways
                double scrollPerPixel = StepSize();
                // StepSize gives scroll units per pixel, and dragging right increases the value.
                // For example, a value of 50, a step size of 2.5 and a 10-pixel drag give 75,
                // which is then clamped to the range 0 to Maximum.
                int scrollValue = (int)(_view.HScrollBar.Value
                    + scrollPerPixel * (_model.PointMovingEnd.X - _model.PointMovingStart.X));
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
                _model.MovePositionY = _model.MovePositionY + _view.VScrollBar.Value
                    + (_model.PointMovingStart.Y - _model.PointMovingEnd.Y);
                // The integer part becomes the scroll value and only the remainder stays in
                // MovePositionY. Clamping happens after that, so any amount cut off by the limits
                // is not kept. For example, a value of 30 and a 12-pixel drag upward give 42.
                scrollValue = (int)_model.MovePositionY;
                _model.MovePositionY = _model.MovePositionY - scrollValue;
                if (scrollValue < 0)
                {
                    scrollValue = 0;
                }
                // The upper limit leaves one chart height of room, so the bottom of the zoomed
                // area can still be shown.
                if (scrollValue > _view.VScrollBar.Maximum - _view.ChartCtrl.Height)
                {
                    scrollValue = _view.VScrollBar.Maximum - _view.ChartCtrl.Height;
                }
                _view.VScrollBar.Value = scrollValue;

                _model.PointMovingStart = _model.PointNoMoving;
                _model.PointMovingEnd = _model.PointNoMoving;
                _view.ChartCtrl.Refresh();
            }

            // The cursor is reset after every release that passes the guards, whichever button was
            // released.
            _view.ChartCtrl.Cursor = Cursors.Default;
        }

        #endregion Public events, methods
    }
}
