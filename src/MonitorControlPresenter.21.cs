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
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void vertScaleLeft_Paint(object sender, PaintEventArgs e)
        {
            if (VnowwtT27x == null)
                return;

            if (hG8wK8s3FD)
                return;

            if (M5kwR2JPqD.IsLocked)
                return;

            if (e == null)
                return;

            if (M5kwR2JPqD.FreezeMonitor)
                return;

            VnowwtT27x.VertScaleLeft.BackColor = MonCtrlStyle.YScaleBackgroundColor;

            if (M5kwR2JPqD.Signals.Count == 0)
                return;

            int xLines = 4;

            if (MonCtrlStyle.HorizontalGridLines > 0)
                xLines = MonCtrlStyle.HorizontalGridLines + 1;

            Color seriesColour;

            if (M5kwR2JPqD.Current < M5kwR2JPqD.Signals.Count)
            {
                try
                {
                    seriesColour = M5kwR2JPqD.Signals[M5kwR2JPqD.Current].SignalPen.Color;
                }
                catch
                {
                    seriesColour = Color.Chocolate;
                }
            }
            else
            {
                if (M5kwR2JPqD.Current >= M5kwR2JPqD.Signals.Count + M5kwR2JPqD.ArithmeticSignals.Count)
                    return;

                try
                {
                    seriesColour = M5kwR2JPqD.ArithmeticSignals[M5kwR2JPqD.Current - M5kwR2JPqD.Signals.Count].SignalPen.Color;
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

                for (int v = 0; v < 2; v++)
                {
                    for (int i = 0; i <= xLines; i++)
                    {
                        if (v == 0)
                        {
                            if ((i <= 0) || (i >= xLines))
                                continue;
                        }

                        Point ptText = new Point(VnowwtT27x.VertScaleLeft.Width, i * VnowwtT27x.VertScaleLeft.Height / xLines);

                        Double dblval = (Double)(i * VnowwtT27x.VertScaleLeft.Height) / xLines;

                        double val = CalculateYDrawPoints(M5kwR2JPqD.Current, dblval);

                        string sVal;

                        if (M5kwR2JPqD.Current < M5kwR2JPqD.Signals.Count)
                        {
                            try
                            {
                                sVal = M5kwR2JPqD.Signals[M5kwR2JPqD.Current].GetValueAsString(val);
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
                                sVal = M5kwR2JPqD.ArithmeticSignals[M5kwR2JPqD.Current - M5kwR2JPqD.Signals.Count].GetValueAsString(val);
                            }
                            catch
                            {
                                sVal = val.ToString();
                            }
                        }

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
                            SizeF sz = e.Graphics.MeasureString(sVal, MonCtrlStyle.DisplayFont);

                            if (i == xLines)
                                e.Graphics.DrawString(sVal, MonCtrlStyle.DisplayFont, sb, ptText.X - sz.Width - 3, ptText.Y - (MonCtrlStyle.DisplayFont.Height) - 3);
                            else
                                e.Graphics.DrawString(sVal, MonCtrlStyle.DisplayFont, sb, ptText.X - sz.Width - 3, ptText.Y);

                            if (sz.Width + 10 > maxWidth)
                                maxWidth = ((int)(sz.Width + 10));
                        }
                    }
                }

                if (maxWidth > VnowwtT27x.VertScaleLeft.Width)
                {
                    VnowwtT27x.VertScaleLeft.Width = maxWidth;
                    RefreshScales();
                    return;
                }

                if (VnowwtT27x.VertScaleLeft.Width - maxWidth > 10)
                {
                    VnowwtT27x.VertScaleLeft.Width = maxWidth;
                    RefreshScales();
                }
            }
            finally
            {
                if (sb != null)
                    sb.Dispose();
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void vertScaleLeft_MouseDown(object sender, MouseEventArgs e)
        {
            if (VnowwtT27x == null)
                return;

            if (hG8wK8s3FD)
                return;

            if (M5kwR2JPqD.IsLocked)
                return;

            VnowwtT27x.VertScaleLeft.Invalidate();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void vertScaleRight_Paint(object sender, PaintEventArgs e)
        {
            if (VnowwtT27x == null)
                return;

            if (e == null)
                return;

            if (M5kwR2JPqD.FreezeMonitor)
                return;

            if (hG8wK8s3FD)
                return;

            if (M5kwR2JPqD.IsLocked)
                return;

            VnowwtT27x.VertScaleRight.BackColor = MonCtrlStyle.YScaleBackgroundColor;

            int calcRows = 0;

            for (int i = 0; i < M5kwR2JPqD.Signals.Count + M5kwR2JPqD.ArithmeticSignals.Count; i++)
            {
                try
                {
                    if (M5kwR2JPqD.CheckBoxShowSignal[i].Checked)
                        calcRows++;
                }
                catch
                {
                }
            }

            int yMaxLen = 14;

            if (calcRows > 0)
                yMaxLen = (VnowwtT27x.VertScaleRight.Height - 10) / (3 * calcRows);

            if (yMaxLen > 14)
                yMaxLen = 14;

            int lastWidth = 30;
            int x = 0;

            for (int i = 0; i < M5kwR2JPqD.MaxNumberOfSignals; i++)
            {
                try
                {
                    var maxText = M5kwR2JPqD.LabelMax[i];
                    var midText = M5kwR2JPqD.LabelAvg[i];
                    var minText = M5kwR2JPqD.LabelMin[i];

                    maxText.Height = yMaxLen;
                    maxText.Left = 2;
                    maxText.Top = 2 + x * maxText.Height;

                    minText.Height = yMaxLen;
                    minText.Left = 2;
                    minText.Top = VnowwtT27x.VertScaleRight.Height - 2 - calcRows * minText.Height + x * minText.Height;

                    midText.Height = yMaxLen;
                    midText.Left = 2;
                    midText.Top = VnowwtT27x.VertScaleRight.Height / 2 - calcRows * midText.Height / 2 + x * midText.Height;

                    if (i >= M5kwR2JPqD.Signals.Count + M5kwR2JPqD.ArithmeticSignals.Count || !M5kwR2JPqD.CheckBoxShowSignal[i].Checked)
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

                    double minPos = CalculateYDrawPoints(i, VnowwtT27x.ChartCtrl.Height);
                    double maxPos = CalculateYDrawPoints(i, 0);

                    if (i < M5kwR2JPqD.Signals.Count)
                    {
                        maxText.ForeColor = M5kwR2JPqD.Signals[i].SignalPen.Color;
                        minText.ForeColor = M5kwR2JPqD.Signals[i].SignalPen.Color;
                        midText.ForeColor = M5kwR2JPqD.Signals[i].SignalPen.Color;

                        minText.Text = M5kwR2JPqD.Signals[i].GetValueAsString(minPos);
                        maxText.Text = M5kwR2JPqD.Signals[i].GetValueAsString(maxPos);
                        midText.Text = M5kwR2JPqD.Signals[i].GetValueAsString((minPos + maxPos) / 2);
                    }
                    else
                    {
                        maxText.ForeColor = M5kwR2JPqD.ArithmeticSignals[i - M5kwR2JPqD.Signals.Count].SignalPen.Color;
                        minText.ForeColor = M5kwR2JPqD.ArithmeticSignals[i - M5kwR2JPqD.Signals.Count].SignalPen.Color;
                        midText.ForeColor = M5kwR2JPqD.ArithmeticSignals[i - M5kwR2JPqD.Signals.Count].SignalPen.Color;

                        minText.Text = M5kwR2JPqD.ArithmeticSignals[i - M5kwR2JPqD.Signals.Count].GetValueAsString(minPos);
                        maxText.Text = M5kwR2JPqD.ArithmeticSignals[i - M5kwR2JPqD.Signals.Count].GetValueAsString(maxPos);
                        midText.Text = M5kwR2JPqD.ArithmeticSignals[i - M5kwR2JPqD.Signals.Count].GetValueAsString((minPos + maxPos) / 2);
                    }

                    minText.Width = (int)e.Graphics.MeasureString(minText.Text, minText.Font).Width + 10;
                    maxText.Width = (int)e.Graphics.MeasureString(maxText.Text, maxText.Font).Width + 10;
                    midText.Width = (int)e.Graphics.MeasureString(midText.Text, midText.Font).Width + 10;

                    if (minText.Width + 10 > lastWidth)
                        lastWidth = minText.Width + 10;

                    if (maxText.Width + 10 > lastWidth)
                        lastWidth = maxText.Width + 10;

                    if (midText.Width + 10 > lastWidth)
                        lastWidth = midText.Width + 10;

                    x++;
                }
                catch
                {
                }
            }

            if (VnowwtT27x.VertScaleRight.Width < lastWidth)
            {
                VnowwtT27x.VertScaleRight.Width = lastWidth;
                RefreshScales();
                return;
            }

            if (VnowwtT27x.VertScaleRight.Width - lastWidth > 10)
            {
                VnowwtT27x.VertScaleRight.Width = lastWidth;
                RefreshScales();
            }
        }
    }
}
