/*
 * The cursor positions in pixels, which the model keeps as percentages of the chart width, the
 * cursor read-out labels, and the arithmetic signals taken from their dialog.
 */
using System;
using System.Windows.Forms;

namespace MonCtrlLib
{
    public partial class MonitorControlPresenter
    {

        /// <summary>
        /// Takes the arithmetic signals of the dialog: sizes the trace buffers for them and
        /// shows each on its range MinValue..MaxValue, as a reset zoom does (DialogZoom.ResetZoom);
        /// no other part sets their ranges, so they were drawn on 0..1.
        /// </summary>
        private void ApplyOperatorSelection()
        {
            ResetTraceBuffers();
            for (int i = 0; i < _model.ArithmeticSignals.Count; i++)
            {
                _model.ActualMin[_model.Signals.Count + i] = _model.ArithmeticSignals[i].MinValue;
                _model.ActualMax[_model.Signals.Count + i] = _model.ArithmeticSignals[i].MaxValue;
            }
        }

        /// <summary>
        /// Repaints the time scale, both Y scales and the chart after a Y scale changed its width.
        /// </summary>
        private void RefreshScales()
        {
            monitorControl.HorzScale.Invalidate();
            monitorControl.VertScaleLeft.Invalidate();
            monitorControl.VertScaleRight.Invalidate();
            monitorControl.ChartCtrl.Invalidate();
        }

        /// <summary>
        /// Pixel position of the left cursor on the chart, -1 while it is hidden. The model keeps
        /// the position as a percentage of the chart width (CursorLeftPercent), so the cursor keeps
        /// its place when the chart is resized.
        /// </summary>
        private int GetLeftCursorPosition()
        {
            if (_model.CursorLeftPercent < 0)
                return -1;

            return (int)Math.Round(_model.CursorLeftPercent * monitorControl.ChartCtrl.Width / 100.0);
        }

        /// <summary>
        /// Moves the left cursor to a pixel position of the chart; -1 hides it.
        /// </summary>
        private void SetLeftCursorPosition(int position)
        {
            if (position < 0)
            {
                _model.CursorLeftPercent = -1;
                return;
            }

            _model.CursorLeftPercent = 100.0 * position / monitorControl.ChartCtrl.Width;
        }

        /// <summary>
        /// Pixel position of the right cursor on the chart (CursorRightPercent of the chart width).
        /// </summary>
        private int GetRightCursorPosition()
        {
            return (int)Math.Round(_model.CursorRightPercent * monitorControl.ChartCtrl.Width / 100.0);
        }

        /// <summary>
        /// Moves the right cursor to a pixel position of the chart.
        /// </summary>
        private void SetRightCursorPosition(int position)
        {
            _model.CursorRightPercent = 100.0 * position / monitorControl.ChartCtrl.Width;
        }
    
        /// <summary>
        /// Fills the read-outs after a cursor moved: the value of every signal at both cursors, their
        /// difference and the cursors' time difference (UpdateMonitorControlView, into the model's
        /// per-signal labels, made here on first use), the cursor times (UpdateDisplay), and the active
        /// signal's values in the labels beside the chart.
        /// </summary>
        private void UpdateCursorLabels()
        {
            int count = _model.Signals.Count + _model.ArithmeticSignals.Count;
            if (count == 0 || _model.DisplayBuffer == null)
                return;

            if (_model.LabelY1 == null || _model.LabelY1.Length < count)
            {
                _model.LabelY1 = new Label[count];
                _model.LabelY2 = new Label[count];
                _model.LabelY2Y1 = new Label[count];
                _model.LabelX2X1 = new Label[count];
                for (int i = 0; i < count; i++)
                {
                    _model.LabelY1[i] = new Label();
                    _model.LabelY2[i] = new Label();
                    _model.LabelY2Y1[i] = new Label();
                    _model.LabelX2X1[i] = new Label();
                }
            }

            UpdateMonitorControlView();
            UpdateDisplay(false);

            int active = _model.ActiveSignal < count ? _model.ActiveSignal : 0;
            monitorControl.labelSignalY1.Text = "y1 = " + _model.LabelY1[active].Text;
            monitorControl.labelSignalY2.Text = "y2 = " + _model.LabelY2[active].Text;
            monitorControl.labelSignalY2Y1.Text = "y2-y1 = " + _model.LabelY2Y1[active].Text;
            monitorControl.labelSignalX2X1.Text = "t2-t1 = " + _model.LabelX2X1[active].Text;
        }
    }
}
