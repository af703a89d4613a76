/*
 * Declarations for the presenter parts P.19-P.23: other names for methods declared in other parts
 * (one-line forwarders) and the cursor positions in pixels, which the model keeps as percentages.
 */
using System;
using System.Windows.Forms;

namespace MonCtrlLib
{
    public partial class MonitorControlPresenter
    {
        /// <summary>Time in seconds at a pixel column of the chart (TimeAtPosition).</summary>
        private double PixelToTime(double position) => TimeAtPosition(position);

        /// <summary>Value of a signal at a pixel row of the chart (ValueAtPosition).</summary>
        private double PixelToValue(int signal, double position) => ValueAtPosition(signal, position);

        /// <summary>Value of a signal at a pixel row of a Y scale (ValueAtPosition).</summary>
        private double CalculateYDrawPoints(int signal, double position) => ValueAtPosition(signal, position);

        /// <summary>Number of samples the chart shows at once (StepSizeOversampling).</summary>
        private double GetVisibleLength() => StepSizeOversampling();

        /// <summary>Samples, that is horizontal scroll units, per pixel of the chart (StepSize).</summary>
        private double GetScrollUnitsPerPixel() => StepSize();

        /// <summary>Pixel position of the right cursor (the "needle").</summary>
        private int GetNeedlePosition() => OtUOTtSWiZ();

        /// <summary>
        /// Takes the arithmetic signals of the dialog (P.23): sizes the trace buffers for them and
        /// shows each on its range MinValue..MaxValue, as a reset zoom does (DialogZoom.ResetZoom);
        /// no other part sets their ranges, so they were drawn on 0..1.
        /// </summary>
        private void ApplyOperatorSelection()
        {
            ResetTraceBuffers();
            for (int i = 0; i < M5kwR2JPqD.ArithmeticSignals.Count; i++)
            {
                M5kwR2JPqD.ActualMin[M5kwR2JPqD.Signals.Count + i] = M5kwR2JPqD.ArithmeticSignals[i].MinValue;
                M5kwR2JPqD.ActualMax[M5kwR2JPqD.Signals.Count + i] = M5kwR2JPqD.ArithmeticSignals[i].MaxValue;
            }
        }

        /// <summary>
        /// Repaints the time scale, both Y scales and the chart after a Y scale changed its width.
        /// </summary>
        private void RefreshScales()
        {
            VnowwtT27x.HorzScale.Invalidate();
            VnowwtT27x.VertScaleLeft.Invalidate();
            VnowwtT27x.VertScaleRight.Invalidate();
            VnowwtT27x.ChartCtrl.Invalidate();
        }

        /// <summary>
        /// Pixel position of the left cursor on the chart, -1 while it is hidden. The model keeps
        /// the position as a percentage of the chart width (CursorLeftPercent), so the cursor keeps
        /// its place when the chart is resized.
        /// </summary>
        private int DcVOSxvlrZ()
        {
            if (M5kwR2JPqD.CursorLeftPercent < 0)
                return -1;

            return (int)Math.Round(M5kwR2JPqD.CursorLeftPercent * VnowwtT27x.ChartCtrl.Width / 100.0);
        }

        /// <summary>
        /// Moves the left cursor to a pixel position of the chart; -1 hides it.
        /// </summary>
        private void CeGO3o0y2M(int position)
        {
            if (position < 0)
            {
                M5kwR2JPqD.CursorLeftPercent = -1;
                return;
            }

            M5kwR2JPqD.CursorLeftPercent = 100.0 * position / VnowwtT27x.ChartCtrl.Width;
        }

        /// <summary>
        /// Pixel position of the right cursor on the chart (CursorRightPercent of the chart width).
        /// </summary>
        private int OtUOTtSWiZ()
        {
            return (int)Math.Round(M5kwR2JPqD.CursorRightPercent * VnowwtT27x.ChartCtrl.Width / 100.0);
        }

        /// <summary>
        /// Moves the right cursor to a pixel position of the chart.
        /// </summary>
        private void id9O9lqqFG(int position)
        {
            M5kwR2JPqD.CursorRightPercent = 100.0 * position / VnowwtT27x.ChartCtrl.Width;
        }
    
        /// <summary>
        /// Fills the read-outs after a cursor moved: the value of every signal at both cursors, their
        /// difference and the cursors' time difference (UpdateMonitorControlView, into the model's
        /// per-signal labels, made here on first use), the cursor times (UpdateDisplay), and the active
        /// signal's values in the labels beside the chart.
        /// </summary>
        private void UpdateCursorLabels()
        {
            int count = M5kwR2JPqD.Signals.Count + M5kwR2JPqD.ArithmeticSignals.Count;
            if (count == 0 || M5kwR2JPqD.DisplayBuffer == null)
                return;

            if (M5kwR2JPqD.LabelY1 == null || M5kwR2JPqD.LabelY1.Length < count)
            {
                M5kwR2JPqD.LabelY1 = new Label[count];
                M5kwR2JPqD.LabelY2 = new Label[count];
                M5kwR2JPqD.LabelY2Y1 = new Label[count];
                M5kwR2JPqD.LabelX2X1 = new Label[count];
                for (int i = 0; i < count; i++)
                {
                    M5kwR2JPqD.LabelY1[i] = new Label();
                    M5kwR2JPqD.LabelY2[i] = new Label();
                    M5kwR2JPqD.LabelY2Y1[i] = new Label();
                    M5kwR2JPqD.LabelX2X1[i] = new Label();
                }
            }

            UpdateMonitorControlView();
            UpdateDisplay(false);

            int active = M5kwR2JPqD.ActiveSignal < count ? M5kwR2JPqD.ActiveSignal : 0;
            VnowwtT27x.labelSignalY1.Text = "y1 = " + M5kwR2JPqD.LabelY1[active].Text;
            VnowwtT27x.labelSignalY2.Text = "y2 = " + M5kwR2JPqD.LabelY2[active].Text;
            VnowwtT27x.labelSignalY2Y1.Text = "y2-y1 = " + M5kwR2JPqD.LabelY2Y1[active].Text;
            VnowwtT27x.labelSignalX2X1.Text = "t2-t1 = " + M5kwR2JPqD.LabelX2X1[active].Text;
        }
    }
}
