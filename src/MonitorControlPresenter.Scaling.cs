/*
 * Converts between chart pixel positions and signal values or times, using the zoom factors,
 * scroll bar positions and sample interval, and keeps a padded display range for each signal.
 * UpdateActualRanges rescans the circular display buffer through UpdateMeasuredRange whenever a
 * signal's stored minimum exceeds its maximum. It then pads and widens that range into ActualMin
 * and ActualMax. The position helpers read the attached control's chart size and return neutral
 * values while no control is attached. New channel colors come from a fixed sequence that skips
 * colors already held by signal pens.
 */
using System;
using System.Drawing;

namespace MonCtrlLib
{
  public partial class MonitorControlPresenter : IMonitorControlPresenter, IDisposable
  {
    public double[] ActualMin
    {
      get { return _model.ActualMin; }
      set { _model.ActualMin = value; }
    }

    public double[] ActualMax
    {
      get { return _model.ActualMax; }
      set { _model.ActualMax = value; }
    }

    public bool ShowMeasuringPoints
    {
      get { return _model.ShowMeasuringPoints; }
      set { _model.ShowMeasuringPoints = value; }
    }

    public bool ShowMeasuringPointValues
    {
      get { return _model.ShowMeasuringPointValues; }
      set { _model.ShowMeasuringPointValues = value; }
    }

    /// <summary>
    /// Gives samples per pixel: TimeScaleLength times 1e6 over SampleInterval is the number of
    /// samples across the time scale. Dividing by the horizontal zoom and the chart width gives the
    /// share of one pixel.
    /// </summary>
    private double StepSize()
    {
      if (monitorControl == null)
        return 1;

      return 1e6 * MonCtrlStyle.TimeScaleLength / (_model.MonitorSettings.SampleInterval *
        ZoomDialog.ZoomFactorX * monitorControl.ChartCtrl.Width);
    }

    /// <summary>
    /// Same ratio without the chart width, so it gives the number of samples across the whole
    /// visible span.
    /// </summary>
    private double StepSizeOversampling()
    {
      return 1e6 * MonCtrlStyle.TimeScaleLength / (_model.MonitorSettings.SampleInterval *
        ZoomDialog.ZoomFactorX);
    }

    /// <summary>
    /// Maps pixel row e, counted from the top, to a value of signal c. With vertical zoom the
    /// virtual height is o, and the scroll value moves the visible window. Example: range 0..10,
    /// height 100, zoom 2 and scroll 0 give a window of 5..10, so row 50 maps to 7.5.
    /// </summary>
    private double ValueAtPosition(int c, double e)
    {
      double o,
             s,
             x,
             y,
             max,
             top,
             bottom;

      if (monitorControl == null)
        return 0;

      if (_model.Signals.Count == 0)
        return 0;

      o = ZoomDialog.ZoomFactorY * monitorControl.ChartCtrl.Height;
      s = ActualMax[c] - ActualMin[c];
      x = monitorControl.VScrollBar.Value;
      y = ActualMin[c];
      max = ActualMax[c];

      if (ZoomDialog.ZoomFactorY > 1)
      {
        top = y + (o - x) * s / o;

        if (top < max)
          max = top;

        bottom = max - s / ZoomDialog.ZoomFactorY;

        if (bottom > y)
          y = bottom;
      }

      return y + (max - y) * (monitorControl.ChartCtrl.Height - e) /
        monitorControl.ChartCtrl.Height;
    }

    /// <summary>
    /// Rounds down to as many decimals as SampleInterval needs once divided by 1e6. Example: 2500
    /// first divides evenly by 100, so o is 10000, and 1.23456 becomes 1.2345.
    /// </summary>
    private double TimeAtPositionFloor(double c)
    {
      double e;
      int o;

      e = TimeAtPosition(c);

      if (_model.MonitorSettings.SampleInterval % 1000000 == 0)
        o = 0;
      else if (_model.MonitorSettings.SampleInterval % 100000 == 0)
        o = 10;
      else if (_model.MonitorSettings.SampleInterval % 10000 == 0)
        o = 100;
      else if (_model.MonitorSettings.SampleInterval % 1000 == 0)
        o = 1000;
      else if (_model.MonitorSettings.SampleInterval % 100 == 0)
        o = 10000;
      else if (_model.MonitorSettings.SampleInterval % 10 == 0)
        o = 100000;
      else
        o = 1000000;

      if (o != 0)
      {
        e = Math.Floor(o * e);
        e /= o;
      }
      else
        e = Math.Floor(e);

      return e;
    }

    /// <summary>
    /// Rounds up with the same divisibility ladder as TimeAtPositionFloor, so both ends of a range
    /// use one precision.
    /// </summary>
    private double TimeAtPositionCeiling(double c)
    {
      double e;
      int o;

      e = TimeAtPosition(c);

      if (_model.MonitorSettings.SampleInterval % 1000000 == 0)
        o = 0;
      else if (_model.MonitorSettings.SampleInterval % 100000 == 0)
        o = 10;
      else if (_model.MonitorSettings.SampleInterval % 10000 == 0)
        o = 100;
      else if (_model.MonitorSettings.SampleInterval % 1000 == 0)
        o = 1000;
      else if (_model.MonitorSettings.SampleInterval % 100 == 0)
        o = 10000;
      else if (_model.MonitorSettings.SampleInterval % 10 == 0)
        o = 100000;
      else
        o = 1000000;

      if (o != 0)
      {
        e = Math.Ceiling(o * e);
        e /= o;
      }
      else
        e = Math.Ceiling(e);

      return e;
    }

    /// <summary>
    /// Puts the newest sample, shifted back by the horizontal scroll value in samples, at the right
    /// edge. It then subtracts the time from position c to that edge. Example: interval 1000, 5001
    /// samples, no scroll, width 500, scale 10 and zoom 1 give 0 at pixel 250.
    /// </summary>
    private double TimeAtPosition(double c)
    {
      int e;
      double o,
             s,
             x;

      if (monitorControl == null)
        return 0;

      e = 0;

      if (monitorControl.HScrollBar.Enabled)
        e = monitorControl.HScrollBar.Value;

      o = 1e6;
      s = GetTotalNumberOfSamples();
      x = MonCtrlStyle.TimeScaleLength;

      return _model.MonitorSettings.SampleInterval * (s - 1 - e) / o -
        (monitorControl.ChartCtrl.Width - c) * x /
        (monitorControl.ChartCtrl.Width * ZoomDialog.ZoomFactorX);
    }

    private void UpdateActualRanges()
    {
      int c;
      double e;

      for (c = 0; c < _model.MaxNumberOfSignals && c < _model.Signals.Count; c++)
      {
        // A minimum above the maximum marks an unknown range, so the buffer is rescanned first.
        if (_model.SignalMin[c] > _model.SignalMax[c])
          UpdateMeasuredRange(c);

        // Still inverted only when the buffer was empty, so this signal keeps its previous range.
        if (_model.SignalMin[c] > _model.SignalMax[c])
          continue;

        e = _model.SignalMax[c] - _model.SignalMin[c];
        // Pads one percent on each side, so a range of 0..100 becomes -1..101.
        ActualMin[c] = _model.SignalMin[c] - 0.01 * e;
        ActualMax[c] = _model.SignalMax[c] + 0.01 * e;

        e = ActualMax[c] - ActualMin[c];

        // Widens to at least 2 units around the centre, so a constant 5 shows as 4..6.
        if (e < 2)
        {
          ActualMin[c] = ActualMin[c] - (2 - e) / 2;
          ActualMax[c] = ActualMax[c] + (2 - e) / 2;
        }
      }
    }

    /// <summary>
    /// Walks backward from the newest entry, just before DisplayBufferFillIndex, wrapping to the
    /// buffer end. It covers DisplayBufferDataCounter entries. The extreme starting values are
    /// replaced by the first sample.
    /// </summary>
    private void UpdateMeasuredRange(int c)
    {
      int e,
          o;

      if (_model.DisplayBufferDataCounter == 0)
        return;

      _model.SignalMin[c] = 9.99999e9;
      _model.SignalMax[c] = -9.99999e9;

      o = _model.DisplayBufferFillIndex - 1;
      e = _model.DisplayBufferDataCounter;

      while (e > 0)
      {
        if (o < 0)
          o = _model.DisplayBufferLen - 1;

        if (_model.DisplayBuffer[c, o] > _model.SignalMax[c])
          _model.SignalMax[c] = _model.DisplayBuffer[c, o];

        if (_model.DisplayBuffer[c, o] < _model.SignalMin[c])
          _model.SignalMin[c] = _model.DisplayBuffer[c, o];

        o--;
        e--;
      }
    }

    private Color NextChannelColor(int c)
    {
      int e;
      Color o;

      // Indices 0 and 7 fall to the default Black. The loop returns the first color no signal pen
      // uses, or Black once all are taken.
      for (e = 0; e < 9; e++)
      {
        switch (e)
        {
          case 1:
            o = Color.Red;
            break;

          case 2:
            o = Color.Blue;
            break;

          case 3:
            o = Color.Green;
            break;

          case 4:
            o = Color.DarkGoldenrod;
            break;

          case 5:
            o = Color.Purple;
            break;

          case 6:
            o = Color.Cyan;
            break;

          case 8:
            o = Color.Orange;
            break;

          default:
            o = Color.Black;
            break;
        }

        if (!IsUsedColor(o))
          return o;
      }

      return Color.Black;
    }

    private bool IsUsedColor(Color c)
    {
      int e;

      for (e = 0; e < _model.Signals.Count; e++)
        if (_model.Signals[e].SignalPen.Color == c)
          return true;

      return false;
    }
  }
}
