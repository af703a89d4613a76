using System;
using System.Drawing;

namespace MonCtrlLib
{
  public partial class MonitorControlPresenter : IMonitorControlPresenter, IDisposable
  {
    public double[] ActualMin
    {
      get { return M5kwR2JPqD.ActualMin; }
      set { M5kwR2JPqD.ActualMin = value; }
    }

    public double[] ActualMax
    {
      get { return M5kwR2JPqD.ActualMax; }
      set { M5kwR2JPqD.ActualMax = value; }
    }

    public bool ShowMeasuringPoints
    {
      get { return M5kwR2JPqD.ShowMeasuringPoints; }
      set { M5kwR2JPqD.ShowMeasuringPoints = value; }
    }

    public bool ShowMeasuringPointValues
    {
      get { return M5kwR2JPqD.ShowMeasuringPointValues; }
      set { M5kwR2JPqD.ShowMeasuringPointValues = value; }
    }

    private double StepSize()
    {
      if (VnowwtT27x == null)
        return 1;

      return 1e6 * MonCtrlStyle.TimeScaleLength / (M5kwR2JPqD.Acquisition.SampleInterval *
        ZoomDialog.ZoomFactorX * VnowwtT27x.ClientArea.Width);
    }

    private double StepSizeOversampling()
    {
      return 1e6 * MonCtrlStyle.TimeScaleLength / (M5kwR2JPqD.Acquisition.SampleInterval *
        ZoomDialog.ZoomFactorX);
    }

    private double ValueAtPosition(int c, double e)
    {
      double o,
             s,
             x,
             y,
             max,
             top,
             bottom;

      if (VnowwtT27x == null)
        return 0;

      if (M5kwR2JPqD.Signals.Count == 0)
        return 0;

      o = ZoomDialog.ZoomFactorY * VnowwtT27x.ClientArea.Height;
      s = ActualMax[c] - ActualMin[c];
      x = VnowwtT27x.VScrollBar.Value;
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

      return y + (max - y) * (VnowwtT27x.ClientArea.Height - e) /
        VnowwtT27x.ClientArea.Height;
    }

    private double TimeAtPositionFloor(double c)
    {
      double e;
      int o;

      e = TimeAtPosition(c);

      if (M5kwR2JPqD.Acquisition.SampleInterval % 1000000 == 0)
        o = 0;
      else if (M5kwR2JPqD.Acquisition.SampleInterval % 100000 == 0)
        o = 10;
      else if (M5kwR2JPqD.Acquisition.SampleInterval % 10000 == 0)
        o = 100;
      else if (M5kwR2JPqD.Acquisition.SampleInterval % 1000 == 0)
        o = 1000;
      else if (M5kwR2JPqD.Acquisition.SampleInterval % 100 == 0)
        o = 10000;
      else if (M5kwR2JPqD.Acquisition.SampleInterval % 10 == 0)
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

    private double TimeAtPositionCeiling(double c)
    {
      double e;
      int o;

      e = TimeAtPosition(c);

      if (M5kwR2JPqD.Acquisition.SampleInterval % 1000000 == 0)
        o = 0;
      else if (M5kwR2JPqD.Acquisition.SampleInterval % 100000 == 0)
        o = 10;
      else if (M5kwR2JPqD.Acquisition.SampleInterval % 10000 == 0)
        o = 100;
      else if (M5kwR2JPqD.Acquisition.SampleInterval % 1000 == 0)
        o = 1000;
      else if (M5kwR2JPqD.Acquisition.SampleInterval % 100 == 0)
        o = 10000;
      else if (M5kwR2JPqD.Acquisition.SampleInterval % 10 == 0)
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

    private double TimeAtPosition(double c)
    {
      int e;
      double o,
             s,
             x;

      if (VnowwtT27x == null)
        return 0;

      e = 0;

      if (VnowwtT27x.HScrollBar.Enabled)
        e = VnowwtT27x.HScrollBar.Value;

      o = 1e6;
      s = GetTotalNumberOfSamples();
      x = MonCtrlStyle.TimeScaleLength;

      return M5kwR2JPqD.Acquisition.SampleInterval * (s - 1 - e) / o -
        (VnowwtT27x.ClientArea.Width - c) * x /
        (VnowwtT27x.ClientArea.Width * ZoomDialog.ZoomFactorX);
    }

    private void UpdateActualRanges()
    {
      int c;
      double e;

      for (c = 0; c < M5kwR2JPqD.MaxNumberOfSignals && c < M5kwR2JPqD.Signals.Count; c++)
      {
        if (M5kwR2JPqD.MeasuredMin[c] > M5kwR2JPqD.MeasuredMax[c])
          UpdateMeasuredRange(c);

        if (M5kwR2JPqD.MeasuredMin[c] > M5kwR2JPqD.MeasuredMax[c])
          continue;

        e = M5kwR2JPqD.MeasuredMax[c] - M5kwR2JPqD.MeasuredMin[c];
        ActualMin[c] = M5kwR2JPqD.MeasuredMin[c] - 0.01 * e;
        ActualMax[c] = M5kwR2JPqD.MeasuredMax[c] + 0.01 * e;

        e = ActualMax[c] - ActualMin[c];

        if (e < 2)
        {
          ActualMin[c] = ActualMin[c] - (2 - e) / 2;
          ActualMax[c] = ActualMax[c] + (2 - e) / 2;
        }
      }
    }

    private void UpdateMeasuredRange(int c)
    {
      int e,
          o;

      if (M5kwR2JPqD.DisplayBufferDataCounter == 0)
        return;

      M5kwR2JPqD.MeasuredMin[c] = 9.99999e9;
      M5kwR2JPqD.MeasuredMax[c] = -9.99999e9;

      o = M5kwR2JPqD.DisplayBufferFillIndex - 1;
      e = M5kwR2JPqD.DisplayBufferDataCounter;

      while (e > 0)
      {
        if (o < 0)
          o = M5kwR2JPqD.DisplayBufferLen - 1;

        if (M5kwR2JPqD.Buffer[c, o] > M5kwR2JPqD.MeasuredMax[c])
          M5kwR2JPqD.MeasuredMax[c] = M5kwR2JPqD.Buffer[c, o];

        if (M5kwR2JPqD.Buffer[c, o] < M5kwR2JPqD.MeasuredMin[c])
          M5kwR2JPqD.MeasuredMin[c] = M5kwR2JPqD.Buffer[c, o];

        o--;
        e--;
      }
    }

    private Color NextChannelColor(int c)
    {
      int e;
      Color o;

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

      for (e = 0; e < M5kwR2JPqD.Signals.Count; e++)
        if (M5kwR2JPqD.Signals[e].Pen.Color == c)
          return true;

      return false;
    }
  }
}
