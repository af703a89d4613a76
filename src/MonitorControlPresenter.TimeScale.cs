/*
 * Draws the horizontal time axis and fills and handles the active-signal drop-down for the monitor
 * control, all reading shared state from _model and drawing on monitorControl. The paint handler
 * splits the axis into equal tick intervals and labels each tick with its time, choosing the
 * decimal places from the sample interval. The combo is filled with visible raw signals followed
 * by visible arithmetic signals, each keyed by its overall index as a string. The selection
 * handler parses that key back into _model.ActiveSignal and then refreshes the dependent views.
 */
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
      // When any guard fails nothing is painted at all, not even the background.
      if (monitorControl == null) return;
      if (e == null) return;
      if (_disposed) return;
      if (_model.IsLocked) return;
      if (_model.Signals.Count == 0) return;
      if (_model.FreezeMonitor) return;

      // The fill is one pixel wider than the scale so the background reaches the right edge.
      Rectangle barRect = new Rectangle(0, 0, monitorControl.horzScale.Width + 1, monitorControl.horzScale.Height);
      using (SolidBrush background = new SolidBrush(MonCtrlStyle.TimeScaleBackgroundColor))
      {
        e.Graphics.FillRectangle(background, barRect);
      }

      // The loop is inclusive, so VerticalGridLines = 4 gives numTicks = 5 and six positions (0 to
      // 5). A zero or negative setting falls back to 10 intervals.
      int numTicks = 10;  // default
      if (MonCtrlStyle.VerticalGridLines > 0) numTicks = MonCtrlStyle.VerticalGridLines + 1;

      for (int position = 0; position <= numTicks; position++)
      {
        // Integer division places ticks. With Width 501 and numTicks 5, position 2 gives 2*500/5 =
        // 200, and the last position lands on 500 (Width - 1), inside the control.
        Point start = new Point(position * (monitorControl.horzScale.Width - 1) / numTicks, monitorControl.horzScale.Height);
        Point end = new Point(position * (monitorControl.horzScale.Width - 1) / numTicks, 0);

        // No line is drawn at the left edge, but its label still is.
        if (position > 0)
        {
          Pen p = new Pen(MonCtrlStyle.TimeScaleLinePen.Color);
          e.Graphics.DrawLine(p, start, end);
          p.Dispose();
        }

        double tv = TimeAtPosition(start.X);
        string tvStr;
        // The decimal places come from the largest power of ten that divides SampleInterval. For
        // example, 250000 is not divisible by 1000000 or 100000 but is divisible by 10000, so "F2"
        // is used.
        if (_model.MonitorSettings.SampleInterval % 1000000 == 0)
          tvStr = tv.ToString("F0", CultureInfo.InvariantCulture);
        else if (_model.MonitorSettings.SampleInterval % 100000 == 0)
          tvStr = tv.ToString("F1", CultureInfo.InvariantCulture);
        else if (_model.MonitorSettings.SampleInterval % 10000 == 0)
          tvStr = tv.ToString("F2", CultureInfo.InvariantCulture);
        else if (_model.MonitorSettings.SampleInterval % 1000 == 0)
          tvStr = tv.ToString("F3", CultureInfo.InvariantCulture);
        else if (_model.MonitorSettings.SampleInterval % 100 == 0)
          tvStr = tv.ToString("F4", CultureInfo.InvariantCulture);
        else if (_model.MonitorSettings.SampleInterval % 10 == 0)
          tvStr = tv.ToString("F5", CultureInfo.InvariantCulture);
        else
          tvStr = tv.ToString("F6", CultureInfo.InvariantCulture);

        // For a negative time the tick line is kept but its label is skipped.
        if (tv < 0) continue;

        // The last label is right-aligned so that it ends 3 pixels left of the final tick and
        // stays within the control.
        if (position == numTicks)
        {
          SizeF tvSize = new SizeF();
          tvSize = e.Graphics.MeasureString(tvStr, MonCtrlStyle.TimeScaleFont);
          SolidBrush textBrush = new SolidBrush(MonCtrlStyle.TimeScaleTextColor);
          e.Graphics.DrawString(tvStr, MonCtrlStyle.TimeScaleFont, textBrush, end.X - tvSize.Width - 3f, 1f);
          textBrush.Dispose();
        }
        else
        {
          SolidBrush textBrush = new SolidBrush(MonCtrlStyle.TimeScaleTextColor);
          e.Graphics.DrawString(tvStr, MonCtrlStyle.TimeScaleFont, textBrush, end.X, 1f);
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
      if (monitorControl == null) return;
      if (_disposed) return;
      if (_model.IsLocked) return;
      // A mouse press only forces the axis to repaint.
      monitorControl.horzScale.Invalidate();
    }

    private void FillActiveSignalCombo()
    {
      if (monitorControl == null) return;

      int activeIndex = 0;
      monitorControl.comboActiveSignal.Items.Clear();
      for (int i = 0; i < _model.Signals.Count; i++)
      {
        if (!_model.CheckBoxShowSignal[i].Checked) continue;

        monitorControl.comboActiveSignal.Items.Add(new KeyValuePair<string, string>(i.ToString(),
          "m" + i + _model.Signals[i].FaceName));
        // activeIndex ends as the last visible index and is only used when exactly one item was
        // added.
        activeIndex = i;
        // After Items.Clear no item is selected, so if the active signal is hidden the combo keeps
        // no selection.
        if (i == _model.ActiveSignal)
          monitorControl.comboActiveSignal.SelectedIndex = monitorControl.comboActiveSignal.Items.Count - 1;
      }
      for (int i = 0; i < _model.ArithmeticSignals.Count; i++)
      {
        // The show-signal checkboxes for arithmetic signals follow those for raw signals, so they
        // are offset by Signals.Count.
        if (!_model.CheckBoxShowSignal[_model.Signals.Count + i].Checked) continue;

        monitorControl.comboActiveSignal.Items.Add(new KeyValuePair<string, string>((_model.Signals.Count + i).ToString(),
          "m" + (_model.Signals.Count + i) + _model.ArithmeticSignals[i].Name));
        activeIndex = _model.Signals.Count + i;
        if (_model.Signals.Count + i == _model.ActiveSignal)
          monitorControl.comboActiveSignal.SelectedIndex = monitorControl.comboActiveSignal.Items.Count - 1;
      }
      // With a single visible signal, that signal becomes active and is selected automatically.
      if (monitorControl.comboActiveSignal.Items.Count == 1)
      {
        _model.ActiveSignal = activeIndex;
        monitorControl.comboActiveSignal.SelectedIndex = 0;
      }
    }

    /// <summary>
    /// Occurs when user selects a different input from a drop-down list.
    /// </summary>
    /// <param name="sender">object that sent the event</param>
    /// <param name="e">Information about the event.</param>
    public void comboActiveSignal_SelectedIndexChanged(object sender, EventArgs e)
    {
      if (monitorControl == null) return;
      if (_disposed) return;
      if (_model.IsLocked) return;

      try
      {
        // With no selection, SelectedItem is null and the unboxing cast throws, so the catch sets
        // the active signal to 0.
        string selected = ((KeyValuePair<string, string>)monitorControl.comboActiveSignal.SelectedItem).Key;
        _model.ActiveSignal = Int32.Parse(selected);
      }
      catch (Exception)
      {
        _model.ActiveSignal = 0;
      }

      // Refresh failures are logged rather than raised from the event handler.
      try
      {
        monitorControl.vertScaleLeft.Refresh();
        monitorControl.chartCtrl.Refresh();
        OpenLegend(true);
        monitorControl.listViewLegend.Refresh();
        monitorControl.signalPanel.Refresh();
        UpdateCursorLabels();
      }
      catch (Exception ex)
      {
        _logger.Error("Failed to update selected signal: " + ex.ToString());
      }
    }
  }
}
