/*
 * Fills the per-signal cursor readout labels and lets a click on one of them select that signal.
 * UpdateMonitorControlView reads the circular display buffer at the samples under the left and
 * right cursors. It sends each value it finds through FormatSignalValue, which treats plain
 * signals and arithmetic signals as one row sequence. The mouse handler maps a clicked label back
 * to its row, stores that row as the selected signal in the shared model, and repaints the legend
 * and chart.
 */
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
            const double NoValue = MonitorControlModel.NO_DATA;
            const double InvalidValue = MonitorControlModel.DATA_MISSING;

            if (monitorControl == null)
                return;
            // Without a buffer there is nothing to read, so all labels keep their previous text.
            if (_model.DisplayBuffer == null)
                return;

            double minValue = 0, maxValue = 0;
            // The row count is capped by the label array, the combined signal count and the
            // buffer's first dimension, so a smaller label array or buffer cannot be overrun.
            for (int i = 0;
                 i < _model.LabelY1.Length
                 && i < _model.Signals.Count + _model.ArithmeticSignals.Count
                 && i <= _model.DisplayBuffer.GetUpperBound(0);
                 i++)
            {
                minValue = NoValue;
                maxValue = NoValue;
                double samplesPerPixel = StepSize();

                // The cursor pixel is turned into a sample count back from the chart's right edge.
                // For example, width 500, cursor at 399 and step 2 give x = 2 * 100 = 200.
                int x = (int)(samplesPerPixel * (monitorControl.ChartCtrl.Width - 1 - GetLeftCursorPosition()));
                // The newest sample sits just before the fill index. With fill index 150 and x =
                // 200, y is -51, and adding a buffer length of 1000 wraps it to 949.
                int y = _model.DisplayBufferFillIndex - x - 1;
                if (y < 0)
                    y += _model.DisplayBufferLen;
                // DisplayBufferDataCounter >= x makes sure enough samples have been recorded to
                // reach that far back. Otherwise the slot holds no data for this cursor.
                if (y >= 0 && y <= _model.DisplayBuffer.GetUpperBound(1) && _model.DisplayBufferDataCounter >= x)
                {
                    minValue = _model.DisplayBuffer[i, y];
                    // Gaps are skipped by walking back to the last real sample. The walk stops at
                    // index 0 and does not wrap. A leftover missing marker is then folded into
                    // NoValue.
                    while ((minValue == NoValue || minValue == InvalidValue) && y > 0)
                    {
                        y--;
                        minValue = _model.DisplayBuffer[i, y];
                    }
                    if (minValue == InvalidValue)
                        minValue = NoValue;
                }
                else
                {
                    minValue = NoValue;
                }

                int x2 = (int)(samplesPerPixel * (monitorControl.ChartCtrl.Width - 1 - GetRightCursorPosition()));
                y = _model.DisplayBufferFillIndex - x2 - 1;
                if (y < 0)
                    y += _model.DisplayBufferLen;
                if (y >= 0 && y <= _model.DisplayBuffer.GetUpperBound(1) && _model.DisplayBufferDataCounter >= x2)
                {
                    maxValue = _model.DisplayBuffer[i, y];
                    while ((maxValue == NoValue || maxValue == InvalidValue) && y > 0)
                    {
                        y--;
                        maxValue = _model.DisplayBuffer[i, y];
                    }
                    if (maxValue == InvalidValue)
                        maxValue = NoValue;
                }
                else
                {
                    maxValue = NoValue;
                }

                string s = "";
                // The left value and the difference are shown only when the left cursor is placed
                // (position >= 0). The right value does not depend on it.
                if (GetLeftCursorPosition() >= 0 && minValue != NoValue)
                    s = FormatSignalValue(i, minValue);
                _model.LabelY1[i].Text = s;

                s = "";
                if (maxValue != NoValue)
                    s = FormatSignalValue(i, maxValue);
                _model.LabelY2[i].Text = s;

                s = "";
                if (GetLeftCursorPosition() >= 0 && minValue != NoValue && maxValue != NoValue)
                    s = FormatSignalValue(i, maxValue - minValue);
                _model.LabelY2Y1[i].Text = s;

                s = "";
                if (GetLeftCursorPosition() >= 0)
                {
                    double timeDifference = TimeAtPosition(GetRightCursorPosition()) - TimeAtPosition(GetLeftCursorPosition());
                    // A time span is shown only for a positive interval whose left end lies at a
                    // non-negative time. Otherwise the X label is cleared.
                    if (timeDifference > 0 && TimeAtPosition(GetLeftCursorPosition()) >= 0)
                    {
                        long samplePeriod = _model.MonitorSettings.SampleInterval;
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
                _model.LabelX2X1[i].Text = s;
            }
        }

        /// <summary>
        /// Rows are numbered plain signals first, then arithmetic signals. With 3 plain signals,
        /// index 4 maps to ArithmeticSignals[1].
        /// </summary>
        private string FormatSignalValue(int index, double value)
        {
            int signalCount = _model.Signals.Count;
            if (index < signalCount)
                return _model.Signals[index].GetValueAsString(value);
            return _model.ArithmeticSignals[index - signalCount].GetValueAsString(value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void MonitorControl_MouseEvent(object sender, MouseEventArgs e)
        {
            if (monitorControl == null)
                return;
            // Clicks are ignored while a cursor drag is in progress or the model is locked.
            if (isDragStarted)
                return;
            if (_model.IsLocked)
                return;

            // The sender must be a Label; any other control would throw InvalidCastException here.
            Label senderLbl = (Label)sender;
            for (int i = 0; i < _model.Signals.Count + _model.ArithmeticSignals.Count; i++)
            {
                if (senderLbl == _model.LabelY1[i]
                    || senderLbl == _model.LabelY2[i]
                    || senderLbl == _model.LabelY2Y1[i]
                    || senderLbl == _model.LabelX2X1[i])
                {
                    _model.SelectedSignal = i;
                    monitorControl.ListViewLegend.Refresh();
                    break;
                }
            }
            // The chart is invalidated even when no row matched, so a repaint always follows an
            // accepted click.
            monitorControl.ChartCtrl.Invalidate();
        }
        #endregion
    }
}
