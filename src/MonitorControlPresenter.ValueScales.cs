/*
 * Draws the value scales on both sides of the chart and keeps each scale panel's width fitted to
 * its text. The left scale paints tick labels for the active signal only, in that signal's pen
 * colour. The right scale positions label controls showing the top, middle and bottom value for
 * every shown signal. Both paint handlers resolve a signal index the same way: indices below
 * Signals.Count select a plain signal, and higher ones select ArithmeticSignals at the offset.
 * When a scale's width changes, each handler calls RefreshScales, so a resize during painting
 * leads to another paint.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Core.Lib;

namespace MonCtrlLib
{
    public partial class MonitorControlPresenter : IMonitorControlPresenter, IDisposable
    {
        /// <summary>
        /// Paints one label per horizontal grid position, converting each pixel row through
        /// ValueAtPosition and the signal's own formatting. It then widens the panel when a label
        /// does not fit, or narrows it when more than 10 pixels are spare.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void vertScaleLeft_Paint(object sender, PaintEventArgs e)
        {
            if (monitorControl == null)
                return;

            if (_disposed)
                return;

            if (_model.IsLocked)
                return;

            if (e == null)
                return;

            if (_model.FreezeMonitor)
                return;

            // The background colour is set before the empty-signal check, so an empty scale still
            // shows the style colour.
            monitorControl.VertScaleLeft.BackColor = MonCtrlStyle.YScaleBackgroundColor;

            if (_model.Signals.Count == 0)
                return;

            // xLines is the number of intervals, so there are xLines + 1 label positions,
            // including both edges.
            int xLines = 4;

            if (MonCtrlStyle.HorizontalGridLines > 0)
                xLines = MonCtrlStyle.HorizontalGridLines + 1;

            Color seriesColour;

            // Example: with 3 signals and ActiveSignal 4, the else branch reads
            // ArithmeticSignals[1].
            if (_model.ActiveSignal < _model.Signals.Count)
            {
                try
                {
                    seriesColour = _model.Signals[_model.ActiveSignal].SignalPen.Color;
                }
                catch
                {
                    // A failed lookup still paints the labels, in a fixed fallback colour.
                    seriesColour = Color.Chocolate;
                }
            }
            else
            {
                // An index past both lists has no signal to label, so nothing is drawn.
                if (_model.ActiveSignal >= _model.Signals.Count + _model.ArithmeticSignals.Count)
                    return;

                try
                {
                    seriesColour = _model.ArithmeticSignals[_model.ActiveSignal - _model.Signals.Count].SignalPen.Color;
                }
                catch
                {
                    seriesColour = Color.Chocolate;
                }
            }

            SolidBrush sb = new SolidBrush(seriesColour);
            try
            {
                int maxWidth = 30;

                List<string> units = new List<string>();

                // The first pass draws only the inner positions, and the second draws all of them.
                // Example: with 3 grid lines, xLines is 4 and a 200-pixel panel gives rows 0, 50,
                // 100, 150 and 200. Rows 50 to 150 are drawn first, and the edge rows are added
                // only if their text differs from every label already drawn. As a result, inner
                // labels win when formatting makes two texts equal.
                for (int v = 0; v < 2; v++)
                {
                    for (int i = 0; i <= xLines; i++)
                    {
                        if (v == 0)
                        {
                            if ((i <= 0) || (i >= xLines))
                                continue;
                        }

                        Point ptText = new Point(monitorControl.VertScaleLeft.Width, i * monitorControl.VertScaleLeft.Height / xLines);

                        // This is computed in floating point so ValueAtPosition gets the exact
                        // row, while ptText uses integer division for drawing.
                        Double dblval = (Double)(i * monitorControl.VertScaleLeft.Height) / xLines;

                        double val = ValueAtPosition(_model.ActiveSignal, dblval);

                        string sVal;

                        if (_model.ActiveSignal < _model.Signals.Count)
                        {
                            try
                            {
                                sVal = _model.Signals[_model.ActiveSignal].GetValueAsString(val);
                            }
                            catch
                            {
                                sVal = val.ToString();
                            }
                        }
                        else
                        {
                            try
                            {
                                sVal = _model.ArithmeticSignals[_model.ActiveSignal - _model.Signals.Count].GetValueAsString(val);
                            }
                            catch
                            {
                                sVal = val.ToString();
                            }
                        }

                        // Texts already drawn are skipped, so duplicates never appear and never
                        // count toward the width.
                        bool alreadyExists = false;

                        foreach (string i2 in units)
                        {
                            if (i2 == sVal)
                            {
                                alreadyExists = true;
                                continue;
                            }
                        }

                        if (!alreadyExists)
                        {
                            units.Add(sVal);
                            SizeF sz = e.Graphics.MeasureString(sVal, MonCtrlStyle.YScaleFont);

                            // The bottom label is lifted by one font height plus 3 pixels so it
                            // stays inside the panel.
                            if (i == xLines)
                                e.Graphics.DrawString(sVal, MonCtrlStyle.YScaleFont, sb, ptText.X - sz.Width - 3, ptText.Y - (MonCtrlStyle.YScaleFont.Height) - 3);
                            else
                                e.Graphics.DrawString(sVal, MonCtrlStyle.YScaleFont, sb, ptText.X - sz.Width - 3, ptText.Y);

                            // The needed width is the widest label plus 10, never below 30.
                            if (sz.Width + 10 > maxWidth)
                                maxWidth = ((int)(sz.Width + 10));
                        }
                    }
                }

                // Example: the widest label measures 47.3, so maxWidth is 57. A 40-pixel panel
                // grows to 57. An 80-pixel panel has 23 spare pixels, which is more than 10, so it
                // shrinks to 57. A 65-pixel panel is left as it is.
                if (maxWidth > monitorControl.VertScaleLeft.Width)
                {
                    monitorControl.VertScaleLeft.Width = maxWidth;
                    RefreshScales();
                    return;
                }

                if (monitorControl.VertScaleLeft.Width - maxWidth > 10)
                {
                    monitorControl.VertScaleLeft.Width = maxWidth;
                    RefreshScales();
                }
            }
            finally
            {
                if (sb != null)
                    sb.Dispose();
            }
        }

        /// <summary>
        /// A click on the left scale only invalidates it, which triggers vertScaleLeft_Paint again.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void vertScaleLeft_MouseDown(object sender, MouseEventArgs e)
        {
            if (monitorControl == null)
                return;

            if (_disposed)
                return;

            if (_model.IsLocked)
                return;

            monitorControl.VertScaleLeft.Invalidate();
        }

        /// <summary>
        /// Lays out three stacks of label controls: maximum values at the top, averages in the
        /// middle and minimum values at the bottom. Each stack has one row per shown signal, and
        /// the panel width is then fitted to the widest label.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void vertScaleRight_Paint(object sender, PaintEventArgs e)
        {
            if (monitorControl == null)
                return;

            if (e == null)
                return;

            if (_model.FreezeMonitor)
                return;

            if (_disposed)
                return;

            if (_model.IsLocked)
                return;

            monitorControl.VertScaleRight.BackColor = MonCtrlStyle.YScaleBackgroundColor;

            int calcRows = 0;

            // calcRows counts checked signals. Any exception, such as fewer checkboxes than
            // signals, leaves that signal uncounted.
            for (int i = 0; i < _model.Signals.Count + _model.ArithmeticSignals.Count; i++)
            {
                try
                {
                    if (_model.CheckBoxShowSignal[i].Checked)
                        calcRows++;
                }
                catch
                {
                }
            }

            int yMaxLen = 14;

            // Each label gets a third of the usable height per row, capped at 14. Example: height
            // 130 with 4 rows gives 120 / 12 = 10. Height 310 with 5 rows gives 20, which is
            // capped to 14.
            if (calcRows > 0)
                yMaxLen = (monitorControl.VertScaleRight.Height - 10) / (3 * calcRows);

            if (yMaxLen > 14)
                yMaxLen = 14;

            int lastWidth = 30;
            int x = 0;

            // x counts the signals laid out so far, so hidden signals leave no gaps in the stacks.
            for (int i = 0; i < _model.MaxNumberOfSignals; i++)
            {
                try
                {
                    var maxText = _model.LabelMax[i];
                    var midText = _model.LabelAvg[i];
                    var minText = _model.LabelMin[i];

                    maxText.Height = yMaxLen;
                    maxText.Left = 2;
                    maxText.Top = 2 + x * maxText.Height;

                    minText.Height = yMaxLen;
                    minText.Left = 2;
                    // The bottom stack ends 2 pixels above the panel's bottom edge, with row x
                    // placed below the earlier rows.
                    minText.Top = monitorControl.VertScaleRight.Height - 2 - calcRows * minText.Height + x * minText.Height;

                    midText.Height = yMaxLen;
                    midText.Left = 2;
                    // The middle stack is centred vertically on the panel's half height.
                    midText.Top = monitorControl.VertScaleRight.Height / 2 - calcRows * midText.Height / 2 + x * midText.Height;

                    // Unused slots and unchecked signals are hidden and narrowed, so they do not
                    // affect lastWidth.
                    if (i >= _model.Signals.Count + _model.ArithmeticSignals.Count || !_model.CheckBoxShowSignal[i].Checked)
                    {
                        minText.Width = 10;
                        maxText.Width = 10;
                        midText.Width = 10;
                        minText.Visible = false;
                        maxText.Visible = false;
                        midText.Visible = false;
                        continue;
                    }

                    maxText.Visible = true;
                    minText.Visible = true;
                    midText.Visible = true;

                    // The chart's full height and row 0 give the bottom and top values. The middle
                    // label shows their arithmetic mean.
                    double minPos = ValueAtPosition(i, monitorControl.ChartCtrl.Height);
                    double maxPos = ValueAtPosition(i, 0);

                    if (i < _model.Signals.Count)
                    {
                        maxText.ForeColor = _model.Signals[i].SignalPen.Color;
                        minText.ForeColor = _model.Signals[i].SignalPen.Color;
                        midText.ForeColor = _model.Signals[i].SignalPen.Color;

                        minText.Text = _model.Signals[i].GetValueAsString(minPos);
                        maxText.Text = _model.Signals[i].GetValueAsString(maxPos);
                        midText.Text = _model.Signals[i].GetValueAsString((minPos + maxPos) / 2);
                    }
                    else
                    {
                        maxText.ForeColor = _model.ArithmeticSignals[i - _model.Signals.Count].SignalPen.Color;
                        minText.ForeColor = _model.ArithmeticSignals[i - _model.Signals.Count].SignalPen.Color;
                        midText.ForeColor = _model.ArithmeticSignals[i - _model.Signals.Count].SignalPen.Color;

                        minText.Text = _model.ArithmeticSignals[i - _model.Signals.Count].GetValueAsString(minPos);
                        maxText.Text = _model.ArithmeticSignals[i - _model.Signals.Count].GetValueAsString(maxPos);
                        midText.Text = _model.ArithmeticSignals[i - _model.Signals.Count].GetValueAsString((minPos + maxPos) / 2);
                    }

                    // Each label is its measured text width plus 10, and lastWidth adds another 10
                    // on top.
                    minText.Width = (int)e.Graphics.MeasureString(minText.Text, minText.Font).Width + 10;
                    maxText.Width = (int)e.Graphics.MeasureString(maxText.Text, maxText.Font).Width + 10;
                    midText.Width = (int)e.Graphics.MeasureString(midText.Text, midText.Font).Width + 10;

                    if (minText.Width + 10 > lastWidth)
                        lastWidth = minText.Width + 10;

                    if (maxText.Width + 10 > lastWidth)
                        lastWidth = maxText.Width + 10;

                    if (midText.Width + 10 > lastWidth)
                        lastWidth = midText.Width + 10;

                    // x only advances after a successful layout, so a signal that throws takes no
                    // row.
                    x++;
                }
                catch
                {
                }
            }

            // The panel grows when too narrow and shrinks only when more than 10 pixels are spare,
            // the same rule as the left scale.
            if (monitorControl.VertScaleRight.Width < lastWidth)
            {
                monitorControl.VertScaleRight.Width = lastWidth;
                RefreshScales();
                return;
            }

            if (monitorControl.VertScaleRight.Width - lastWidth > 10)
            {
                monitorControl.VertScaleRight.Width = lastWidth;
                RefreshScales();
            }
        }
    }
}
