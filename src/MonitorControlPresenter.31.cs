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
            if (monitorControlModel.DisplayBuffer == null)
                return;

            double minValue = 0, maxValue = 0;
            for (int i = 0;
                 i < monitorControlModel.LabelY1.Length
                 && i < monitorControlModel.Signals.Count + monitorControlModel.ArithmeticSignals.Count
                 && i <= monitorControlModel.Values.GetUpperBound(0);
                 i++)
            {
                minValue = NoValue;
                maxValue = NoValue;
                double samplesPerPixel = StepSize();

                int x = (int)(samplesPerPixel * (monitorControlView.ChartCtrl.Width - 1 - GetCursor1Position()));
                int y = monitorControlModel.DisplayBufferFillIndex - x - 1;
                if (y < 0)
                    y += monitorControlModel.DisplayBufferLen;
                if (y >= 0 && y <= monitorControlModel.Values.GetUpperBound(1) && monitorControlModel.DisplayBufferDataCounter >= x)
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

                int x2 = (int)(samplesPerPixel * (monitorControlView.ChartCtrl.Width - 1 - OtUOTtSWiZ()));
                y = monitorControlModel.DisplayBufferFillIndex - x2 - 1;
                if (y < 0)
                    y += monitorControlModel.DisplayBufferLen;
                if (y >= 0 && y <= monitorControlModel.Values.GetUpperBound(1) && monitorControlModel.DisplayBufferDataCounter >= x2)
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
                monitorControlModel.LabelY1[i].Text = s;

                s = "";
                if (maxValue != NoValue)
                    s = FormatSignalValue(i, maxValue);
                monitorControlModel.LabelY2[i].Text = s;

                s = "";
                if (GetCursor1Position() >= 0 && minValue != NoValue && maxValue != NoValue)
                    s = FormatSignalValue(i, maxValue - minValue);
                monitorControlModel.LabelY2Y1[i].Text = s;

                s = "";
                if (GetCursor1Position() >= 0)
                {
                    double timeDifference = TimeAtPosition(OtUOTtSWiZ()) - TimeAtPosition(GetCursor1Position());
                    if (timeDifference > 0 && TimeAtPosition(GetCursor1Position()) >= 0)
                    {
                        long samplePeriod = monitorControlModel.MonitorSettings.SampleInterval;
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
                monitorControlModel.LabelX2X1[i].Text = s;
            }
        }

        private string FormatSignalValue(int index, double value)
        {
            int signalCount = monitorControlModel.Signals.Count;
            if (index < signalCount)
                return monitorControlModel.Signals[index].GetValueAsString(value);
            return monitorControlModel.ArithmeticSignals[index - signalCount].GetValueAsString(value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void MonitorControl_MouseEvent(object sender, MouseEventArgs e)
        {
            if (monitorControlView == null)
                return;
            if (isDragStarted)
                return;
            if (monitorControlModel.IsLocked)
                return;

            Label senderLbl = (Label)sender;
            for (int i = 0; i < monitorControlModel.Signals.Count + monitorControlModel.ArithmeticSignals.Count; i++)
            {
                if (senderLbl == monitorControlModel.LabelY1[i]
                    || senderLbl == monitorControlModel.LabelY2[i]
                    || senderLbl == monitorControlModel.LabelY2Y1[i]
                    || senderLbl == monitorControlModel.LabelX2X1[i])
                {
                    monitorControlModel.SelectedSignal = i;
                    monitorControlView.ListViewLegend.Refresh();
                    break;
                }
            }
            monitorControlView.ChartCtrl.Invalidate();
        }
        #endregion
    }
}
