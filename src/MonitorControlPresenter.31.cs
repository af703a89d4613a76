using System;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace MonCtrlLib
{
    public partial class MonitorControlPresenter : IMonitorControlPresenter, IDisposable
    {
        #region methods
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UpdateMonitorControlView()
        {
            const double NoValue = 9.87654321e+09;
            const double InvalidValue = 1.122334455667789e+17;

            if (monitorControlView == null)
                return;
            if (monitorControlModel.IsUpdateSuspended)
                return;
            if (monitorControlModel.HasNoData)
                return;

            double minValue = 0, maxValue = 0;
            for (int i = 0;
                 i < monitorControlView.Graph.Curves.Count
                 && i < monitorControlModel.Signals.Length + monitorControlModel.ArithmeticSignals.Length
                 && i <= monitorControlModel.Values.GetUpperBound(0);
                 i++)
            {
                minValue = NoValue;
                maxValue = NoValue;
                double samplesPerPixel = GetSamplesPerPixel();

                int x = (int)(samplesPerPixel * (monitorControlView.PlotArea.Width - GetCursor1Position() - monitorControlModel.XOffset));
                int y = monitorControlModel.WriteIndex - x - 1;
                if (y < 0)
                    y += monitorControlModel.BufferSize;
                if (y >= 0 && y <= monitorControlModel.Values.GetUpperBound(1) && monitorControlModel.SampleCount >= x)
                {
                    minValue = monitorControlModel.Values[i, y];
                    while ((minValue == NoValue || minValue == InvalidValue) && y > 0)
                    {
                        y--;
                        minValue = monitorControlModel.Values[i, y];
                    }
                    if (minValue == InvalidValue)
                        minValue = NoValue;
                }
                else
                {
                    minValue = NoValue;
                }

                int x2 = (int)(samplesPerPixel * (monitorControlView.PlotArea.Width - GetCursor2Position() - monitorControlModel.XOffset));
                y = monitorControlModel.WriteIndex - x2 - 1;
                if (y < 0)
                    y += monitorControlModel.BufferSize;
                if (y >= 0 && y <= monitorControlModel.Values.GetUpperBound(1) && monitorControlModel.SampleCount >= x2)
                {
                    maxValue = monitorControlModel.Values[i, y];
                    while ((maxValue == NoValue || maxValue == InvalidValue) && y > 0)
                    {
                        y--;
                        maxValue = monitorControlModel.Values[i, y];
                    }
                    if (maxValue == InvalidValue)
                        maxValue = NoValue;
                }
                else
                {
                    maxValue = NoValue;
                }

                string s = "";
                if (GetCursor1Position() >= 0 && minValue != NoValue)
                    s = FormatSignalValue(i, minValue);
                monitorControlModel.Cursor1Labels[i].Text = s;

                s = "";
                if (maxValue != NoValue)
                    s = FormatSignalValue(i, maxValue);
                monitorControlModel.Cursor2Labels[i].Text = s;

                s = "";
                if (GetCursor1Position() >= 0 && minValue != NoValue && maxValue != NoValue)
                    s = FormatSignalValue(i, maxValue - minValue);
                monitorControlModel.DifferenceLabels[i].Text = s;

                s = "";
                if (GetCursor1Position() >= 0)
                {
                    double timeDifference = GetTimeAtPosition(GetCursor2Position()) - GetTimeAtPosition(GetCursor1Position());
                    if (timeDifference > 0 && GetTimeAtPosition(GetCursor1Position()) >= 0)
                    {
                        long samplePeriod = monitorControlModel.Timing.SamplePeriod;
                        if (samplePeriod % 1000000 == 0)
                            s = timeDifference.ToString("", CultureInfo.InvariantCulture);
                        else if (samplePeriod % 100000 == 0)
                            s = timeDifference.ToString("", CultureInfo.InvariantCulture);
                        else if (samplePeriod % 10000 == 0)
                            s = timeDifference.ToString("", CultureInfo.InvariantCulture);
                        else if (samplePeriod % 1000 == 0)
                            s = timeDifference.ToString("", CultureInfo.InvariantCulture);
                        else if (samplePeriod % 100 == 0)
                            s = timeDifference.ToString("", CultureInfo.InvariantCulture);
                        else if (samplePeriod % 10 == 0)
                            s = timeDifference.ToString("", CultureInfo.InvariantCulture);
                        else
                            s = timeDifference.ToString("", CultureInfo.InvariantCulture);
                    }
                }
                monitorControlModel.TimeDifferenceLabels[i].Text = s;
            }
        }

        private string FormatSignalValue(int index, double value)
        {
            int signalCount = monitorControlModel.Signals.Length;
            if (index < signalCount)
                return monitorControlModel.Signals[index].FormatValue(value);
            return monitorControlModel.ArithmeticSignals[index - signalCount].FormatValue(value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void MonitorControl_MouseEvent(object sender, MouseEventArgs e)
        {
            if (monitorControlView == null)
                return;
            if (isDragStarted)
                return;
            if (monitorControlModel.IsSelectionLocked)
                return;

            Label senderLbl = (Label)sender;
            for (int i = 0; i < monitorControlModel.Signals.Length + monitorControlModel.ArithmeticSignals.Length; i++)
            {
                if (senderLbl == monitorControlModel.Cursor1Labels[i]
                    || senderLbl == monitorControlModel.Cursor2Labels[i]
                    || senderLbl == monitorControlModel.DifferenceLabels[i]
                    || senderLbl == monitorControlModel.TimeDifferenceLabels[i])
                {
                    monitorControlModel.SelectedSignalIndex = i;
                    monitorControlView.Graph.RedrawSelection();
                    break;
                }
            }
            monitorControlView.Graph.Invalidate();
        }
        #endregion
    }
}
