/*
 * Declarations that the legend, limit-box, cursor read-out and search parts of the presenter
 * (MonitorControlPresenter.31 - .38) use: guard flags, other names of declared members, and the
 * small methods that exist nowhere else.
 */
using System;
using System.Windows.Forms;

namespace MonCtrlLib
{
    public partial class MonitorControlPresenter
    {
        /// <summary>
        /// Guards: a chart drag is in progress, or the chart is being changed, so the legend and
        /// limit boxes ignore their events.
        /// </summary>
        private bool isDragStarted;
        private bool isChangingChart;

        /// <summary>
        /// Pixel position of the left cursor (cursor 1) on the chart, -1 when hidden; the model
        /// keeps it as a percentage of the chart width.
        /// </summary>
        private int DcVOSxvlrZ()
        {
            if (M5kwR2JPqD.CursorLeftPercent < 0)
                return -1;
            return (int)(M5kwR2JPqD.CursorLeftPercent * VnowwtT27x.ChartCtrl.Width / 100);
        }

        private void CeGO3o0y2M(int position)
        {
            if (position < 0 || VnowwtT27x.ChartCtrl.Width <= 0)
                M5kwR2JPqD.CursorLeftPercent = -1;
            else
                M5kwR2JPqD.CursorLeftPercent = 100.0 * position / VnowwtT27x.ChartCtrl.Width;
        }

        /// <summary>
        /// Pixel position of the right cursor (cursor 2) on the chart, -1 when hidden.
        /// </summary>
        private int OtUOTtSWiZ()
        {
            if (M5kwR2JPqD.CursorRightPercent < 0)
                return -1;
            return (int)(M5kwR2JPqD.CursorRightPercent * VnowwtT27x.ChartCtrl.Width / 100);
        }

        private int GetCursor1Position() => DcVOSxvlrZ();

        /// <summary>
        /// Moves the left cursor to the pixel position (-1 hides it); the static
        /// SetCursorPosition(Point) moves the mouse pointer instead.
        /// </summary>
        private void SetCursorPosition(int position) => CeGO3o0y2M(position);

        /// <summary>
        /// The form that hosts the control, or the control itself when it is not on a form.
        /// </summary>
        private Control GetHostForm() => (Control)VnowwtT27x.FindForm() ?? VnowwtT27x;

        /// <summary>
        /// Scroll step of the data search: one visible page of the time scroll bar.
        /// </summary>
        private double GetScrollStep() => VnowwtT27x.HScrollBar.LargeChange;

        /// <summary>
        /// Writes the minimum, maximum and alarm limits of every signal into the legend columns
        /// 5, 6, 11 and 12, from which the in-place edit boxes take their text.
        /// </summary>
        private void FillParametersBoxes()
        {
            if (VnowwtT27x == null)
                return;

            ListView legend = VnowwtT27x.ListViewLegend;
            int signalCount = M5kwR2JPqD.Signals.Count;

            for (int i = 0; i < legend.Items.Count && i < signalCount + M5kwR2JPqD.ArithmeticSignals.Count; i++)
            {
                ListViewItem.ListViewSubItemCollection subItems = legend.Items[i].SubItems;
                if (subItems.Count <= 12)
                    continue;

                if (i < signalCount)
                {
                    ISignal signal = M5kwR2JPqD.Signals[i];
                    subItems[5].Text = signal.GetValueAsString(signal.MinValue);
                    subItems[6].Text = signal.GetValueAsString(signal.MaxValue);
                    subItems[11].Text = signal.GetValueAsString(signal.AlarmLimitLow);
                    subItems[12].Text = signal.GetValueAsString(signal.AlarmLimitHigh);
                }
                else
                {
                    IArithmeticSignal signal = M5kwR2JPqD.ArithmeticSignals[i - signalCount];
                    subItems[5].Text = signal.GetValueAsString(signal.MinValue);
                    subItems[6].Text = signal.GetValueAsString(signal.MaxValue);
                    subItems[11].Text = signal.GetValueAsString(signal.AlarmLow);
                    subItems[12].Text = signal.GetValueAsString(signal.AlarmHigh);
                }
            }

            legend.Invalidate();
        }

        /// <summary>
        /// The steps after the signal list changed, in the order of SetSignals: legend font,
        /// display buffer, data, legend, colours.
        /// </summary>
        private void AdjustFont()
        {
            if (VnowwtT27x == null)
                return;

            VnowwtT27x.ListViewLegend.Font = MonCtrlStyle.LegendTextFont;
        }

        private void ReadyForDisplay()
        {
            if (VnowwtT27x == null)
                return;

            FetchDataIntoDisplayBuffer(-1);
            VnowwtT27x.ChartCtrl.Invalidate();
        }

        private void SetSignalColor()
        {
            if (VnowwtT27x == null)
                return;

            if (M5kwR2JPqD.LabelY1 != null)
            {
                PrivateRepaint(true);
                UpdateMonitorControlView();
            }
            VnowwtT27x.ListViewLegend.Invalidate();
            VnowwtT27x.ChartCtrl.Invalidate();
        }

        private void eAwOrwFvVY() => SetSignalColor();

        /// <summary>
        /// Ids of the message windows of the minimum-value box.
        /// </summary>
        private static class MessageBoxId
        {
            internal static readonly Guid InvalidValue_msg = new Guid("a6b90265-3661-4ab6-8734-99cc7dc4d7e5");
            internal static readonly Guid WikiPopup_msg = new Guid("ef63e2f2-2dca-451a-8f6e-41cda653b697");
        }
    }

    /// <summary>
    /// Texts of the limit boxes, looked up by key through the translation table.
    /// </summary>
    internal static partial class Localization
    {
        internal static string GetString(string key) => MonitorControlPresenter.GetLangString(key);
    }
}
