using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

using Core.Lib.Interface;

namespace MonCtrlLib
{
  public partial class MonitorControlPresenter : IMonitorControlPresenter, IDisposable
  {
    /// <summary>
    /// Occurs when need to draw horizontal axis labels.
    /// </summary>
    /// <param name="sender">object that sent the event</param>
    /// <param name="e">Information about the event.</param>
    public void horzScale_Paint(object sender, PaintEventArgs e)
    {
      if (VnowwtT27x == null) return;
      if (e == null) return;
      if (hG8wK8s3FD) return;
      if (M5kwR2JPqD.IsBusy) return;
      if (M5kwR2JPqD.Signals.Count == 0) return;
      if (M5kwR2JPqD.FreezeMonitor) return;

      Rectangle barRect = new Rectangle(0, 0, VnowwtT27x.horzScale.Width + 1, VnowwtT27x.horzScale.Height);
      using (SolidBrush background = new SolidBrush(MonCtrlStyle.TimeScaleBackgroundColor))
      {
        e.Graphics.FillRectangle(background, barRect);
      }

      int numTicks = 10;  // default
      if (MonCtrlStyle.VerticalGridLines > 0) numTicks = MonCtrlStyle.VerticalGridLines + 1;

      for (int position = 0; position <= numTicks; position++)
      {
        Point start = new Point(position * (VnowwtT27x.horzScale.Width - 1) / numTicks, VnowwtT27x.horzScale.Height);
        Point end = new Point(position * (VnowwtT27x.horzScale.Width - 1) / numTicks, 0);

        if (position > 0)
        {
          Pen p = new Pen(MonCtrlStyle.TimeScaleLinePen.Color);
          e.Graphics.DrawLine(p, start, end);
          p.Dispose();
        }

        double tv = PixelToTime(start.X);
        string tvStr;
        if (M5kwR2JPqD.HorzDivSize % 1000000 == 0)
          tvStr = tv.ToString("F0", CultureInfo.InvariantCulture);
        else if (M5kwR2JPqD.HorzDivSize % 100000 == 0)
          tvStr = tv.ToString("F1", CultureInfo.InvariantCulture);
        else if (M5kwR2JPqD.HorzDivSize % 10000 == 0)
          tvStr = tv.ToString("F2", CultureInfo.InvariantCulture);
        else if (M5kwR2JPqD.HorzDivSize % 1000 == 0)
          tvStr = tv.ToString("F3", CultureInfo.InvariantCulture);
        else if (M5kwR2JPqD.HorzDivSize % 100 == 0)
          tvStr = tv.ToString("F4", CultureInfo.InvariantCulture);
        else if (M5kwR2JPqD.HorzDivSize % 10 == 0)
          tvStr = tv.ToString("F5", CultureInfo.InvariantCulture);
        else
          tvStr = tv.ToString("F6", CultureInfo.InvariantCulture);

        if (tv < 0) continue;

        if (position == numTicks)
        {
          SizeF tvSize = new SizeF();
          tvSize = e.Graphics.MeasureString(tvStr, MonCtrlStyle.TextFont);
          SolidBrush textBrush = new SolidBrush(MonCtrlStyle.TimeScaleTextColor);
          e.Graphics.DrawString(tvStr, MonCtrlStyle.TextFont, textBrush, end.X - tvSize.Width - 3f, 1f);
          textBrush.Dispose();
        }
        else
        {
          SolidBrush textBrush = new SolidBrush(MonCtrlStyle.TimeScaleTextColor);
          e.Graphics.DrawString(tvStr, MonCtrlStyle.TextFont, textBrush, end.X, 1f);
          textBrush.Dispose();
        }
      }
    }

    /// <summary>
    /// Occurs when mouse is pressed.
    /// </summary>
    /// <param name="sender">object that sent the event</param>
    /// <param name="e">Information about the event.</param>
    public void horzScale_MouseDown(object sender, MouseEventArgs e)
    {
      if (VnowwtT27x == null) return;
      if (hG8wK8s3FD) return;
      if (M5kwR2JPqD.IsBusy) return;
      VnowwtT27x.horzScale.Invalidate();
    }

    private void FillActiveSignalCombo()
    {
      if (VnowwtT27x == null) return;

      int activeIndex = 0;
      VnowwtT27x.comboActiveSignal.Items.Clear();
      for (int i = 0; i < M5kwR2JPqD.Signals.Count; i++)
      {
        if (!M5kwR2JPqD.CheckBoxShowSignal[i].Checked) continue;

        VnowwtT27x.comboActiveSignal.Items.Add(new KeyValuePair<string, string>(i.ToString(),
          "m" + i + M5kwR2JPqD.Signals[i].FaceName));
        activeIndex = i;
        if (i == M5kwR2JPqD.ActiveSignalIndex)
          VnowwtT27x.comboActiveSignal.SelectedIndex = VnowwtT27x.comboActiveSignal.Items.Count - 1;
      }
      for (int i = 0; i < M5kwR2JPqD.ArithmeticSignals.Count; i++)
      {
        if (!M5kwR2JPqD.CheckBoxShowSignal[M5kwR2JPqD.Signals.Count + i].Checked) continue;

        VnowwtT27x.comboActiveSignal.Items.Add(new KeyValuePair<string, string>((M5kwR2JPqD.Signals.Count + i).ToString(),
          "m" + (M5kwR2JPqD.Signals.Count + i) + M5kwR2JPqD.ArithmeticSignals[i].Name));
        activeIndex = M5kwR2JPqD.Signals.Count + i;
        if (M5kwR2JPqD.Signals.Count + i == M5kwR2JPqD.ActiveSignalIndex)
          VnowwtT27x.comboActiveSignal.SelectedIndex = VnowwtT27x.comboActiveSignal.Items.Count - 1;
      }
      if (VnowwtT27x.comboActiveSignal.Items.Count == 1)
      {
        M5kwR2JPqD.ActiveSignalIndex = activeIndex;
        VnowwtT27x.comboActiveSignal.SelectedIndex = 0;
      }
    }

    /// <summary>
    /// Occurs when user selects a different input from a drop-down list.
    /// </summary>
    /// <param name="sender">object that sent the event</param>
    /// <param name="e">Information about the event.</param>
    public void comboActiveSignal_SelectedIndexChanged(object sender, EventArgs e)
    {
      if (VnowwtT27x == null) return;
      if (hG8wK8s3FD) return;
      if (M5kwR2JPqD.IsBusy) return;

      try
      {
        string selected = ((KeyValuePair<string, string>)VnowwtT27x.comboActiveSignal.SelectedItem).Key;
        M5kwR2JPqD.ActiveSignalIndex = Int32.Parse(selected);
      }
      catch (Exception)
      {
        M5kwR2JPqD.ActiveSignalIndex = 0;
      }

      try
      {
        VnowwtT27x.vertScaleLeft.Refresh();
        VnowwtT27x.chartCtrl.Refresh();
        OpenLegend(true);
        VnowwtT27x.listViewLegend.Refresh();
        VnowwtT27x.signalPanel.Refresh();
        UpdateCursorLabels();
      }
      catch (Exception ex)
      {
        GdSwGeEhmU.Error("Failed to update selected signal: " + ex.ToString());
      }
    }
  }
}
