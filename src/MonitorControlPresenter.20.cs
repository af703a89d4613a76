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
      if (!M5kwR2JPqD.HasSignals) return;
      if (M5kwR2JPqD.IsSuspended) return;

      Rectangle barRect = new Rectangle(0, 0, VnowwtT27x.horzScale.Width + 1, VnowwtT27x.horzScale.Height);
      using (SolidBrush background = new SolidBrush(MonCtrlStyle.BackgroundColor))
      {
        e.Graphics.FillRectangle(background, barRect);
      }

      int numTicks = 10;  // default
      if (MonCtrlStyle.HorzDrawing > 0) numTicks = MonCtrlStyle.HorzDrawing + 1;

      UpdateHorzScale();
      if (VnowwtT27x.scaleToolTip.Active) VnowwtT27x.scaleToolTip.RemoveAll();

      for (int position = 0; position <= numTicks; position++)
      {
        Point start = new Point(position * (VnowwtT27x.horzScale.Width - 1) / (MonCtrlStyle.HorzDrawing + 1), VnowwtT27x.horzScale.Height);
        Point end = new Point(position * (VnowwtT27x.horzScale.Width - 1) / (MonCtrlStyle.HorzDrawing + 1), 0);

        if (position > 0)
        {
          Pen p = new Pen(MonCtrlStyle.HorzTickColor);
          e.Graphics.DrawLine(p, start, end);
        }

        double tv = PixelToTime(start.X);
        string tvStr;
        if (M5kwR2JPqD.HorzDivSize % 1000000 == 0)
          tvStr = tv.ToString("F1", CultureInfo.InvariantCulture);
        else if (M5kwR2JPqD.HorzDivSize % 100000 == 0)
          tvStr = tv.ToString("F0", CultureInfo.InvariantCulture);
        else if (M5kwR2JPqD.HorzDivSize % 10000 == 0)
          tvStr = tv.ToString("F0", CultureInfo.InvariantCulture);
        else if (M5kwR2JPqD.HorzDivSize % 1000 == 0)
          tvStr = tv.ToString("F1", CultureInfo.InvariantCulture);
        else if (M5kwR2JPqD.HorzDivSize % 100 == 0)
          tvStr = tv.ToString("F0", CultureInfo.InvariantCulture);
        else if (M5kwR2JPqD.HorzDivSize % 10 == 0)
          tvStr = tv.ToString("F0", CultureInfo.InvariantCulture);
        else
          tvStr = tv.ToString("F0", CultureInfo.InvariantCulture);

        if (tv < 0) continue;

        if (position == numTicks)
        {
          SizeF tvSize = new SizeF();
          tvSize = e.Graphics.MeasureString(tvStr, MonCtrlStyle.TextFont);
          SolidBrush textBrush = new SolidBrush(MonCtrlStyle.TextColor);
          e.Graphics.DrawString(tvStr, MonCtrlStyle.TextFont, textBrush, end.X - tvSize.Width - 3f, 1f);
          textBrush.Dispose();
        }
        else
        {
          SolidBrush textBrush = new SolidBrush(MonCtrlStyle.TextColor);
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
        if (!M5kwR2JPqD.AllSignals[i].Enabled) continue;

        VnowwtT27x.comboActiveSignal.Items.Add(new KeyValuePair<string, string>(i.ToString(),
          "m" + i + M5kwR2JPqD.Signals[i].Title));
        activeIndex = i;
        if (i == M5kwR2JPqD.ActiveSignalIndex)
          VnowwtT27x.comboActiveSignal.SelectedIndex = VnowwtT27x.comboActiveSignal.Items.Count - 1;
      }
      for (int i = 0; i < M5kwR2JPqD.ArithmeticSignals.Count; i++)
      {
        if (!M5kwR2JPqD.AllSignals[M5kwR2JPqD.Signals.Count + i].Enabled) continue;

        VnowwtT27x.comboActiveSignal.Items.Add(new KeyValuePair<string, string>(VnowwtT27x.comboActiveSignal.Items.Count.ToString(),
          "m" + (M5kwR2JPqD.Signals.Count + i) + M5kwR2JPqD.ArithmeticSignals[i].Title));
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
        VnowwtT27x.vertScale.Refresh();
        VnowwtT27x.graphPanel.Refresh();
        OpenLegend(true);
        ModelOpenDialogWrite();
        VnowwtT27x.legendPanel.Refresh();
        VnowwtT27x.statsPanel.Refresh();
        OpenStyle(true);
      }
      catch (Exception ex)
      {
        GdSwGeEhmU.LogError("Failed to update selected signal: " + ex.ExceptionToString());
      }
    }

    private void FillTriggerModes()
    {
      if (VnowwtT27x == null) return;

      VnowwtT27x.comboTriggerMode.Enabled = false;
      VnowwtT27x.comboTriggerMode.Items.Clear();
      VnowwtT27x.comboTriggerMode.Items.Add("Mode 1");
      VnowwtT27x.comboTriggerMode.Items.Add("Mode 2");
      VnowwtT27x.comboTriggerMode.Items.Add("Mode 3");
      VnowwtT27x.comboTriggerMode.SelectedIndex = 0;
    }
  }
}
