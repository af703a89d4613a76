/*
 * What the legend, limit-box, cursor read-out and search handlers need: guard flags, the host
 * form, the time scroll range, the search and parameter boxes, the signal colours and message ids.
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
        /// The form that hosts the control, or the control itself when it is not on a form.
        /// </summary>
        private Control GetHostForm() => (Control)monitorControl.FindForm() ?? monitorControl;

        /// <summary>
        /// Scroll step of the data search: one visible page of the time scroll bar.
        /// </summary>
        private double GetScrollStep() => monitorControl.HScrollBar.LargeChange;

        /// <summary>
        /// Lets the time scroll bar reach the whole recording before a search: a page is a little
        /// less than the samples the chart shows, so the search's pages overlap.
        /// </summary>
        private void SetTimeScrollRange()
        {
            ScrollBar scrollBar = monitorControl.HScrollBar;
            int visible = (int)(StepSize() * monitorControl.ChartCtrl.Width);
            int page = Math.Max(1, visible - 2);
            scrollBar.Maximum = Math.Max(0, GetTotalNumberOfSamples() - visible) + page - 1;
            scrollBar.LargeChange = page;
        }

        /// <summary>
        /// Fills the search condition box: the level crossed upwards, downwards or either way
        /// (the trigger of IsLevelCrossing is the selected index).
        /// </summary>
        private void fill_combo_search()
        {
            monitorControl.ComboBoxSearch.Items.Clear();
            monitorControl.ComboBoxSearch.Items.AddRange(new object[] { GetLangString("Rising"), GetLangString("Falling"), GetLangString("Rising or falling") });
            monitorControl.ComboBoxSearch.SelectedIndex = 0;
        }

        /// <summary>
        /// Writes the minimum, maximum and alarm limits of every signal into the legend columns
        /// 5, 6, 11 and 12, from which the in-place edit boxes take their text.
        /// </summary>
        private void FillParametersBoxes()
        {
            if (monitorControl == null)
                return;

            ListView legend = monitorControl.ListViewLegend;
            int signalCount = _model.Signals.Count;

            for (int i = 0; i < legend.Items.Count && i < signalCount + _model.ArithmeticSignals.Count; i++)
            {
                ListViewItem.ListViewSubItemCollection subItems = legend.Items[i].SubItems;
                if (subItems.Count <= 12)
                    continue;

                if (i < signalCount)
                {
                    ISignal signal = _model.Signals[i];
                    subItems[5].Text = signal.GetValueAsString(signal.MinValue);
                    subItems[6].Text = signal.GetValueAsString(signal.MaxValue);
                    subItems[11].Text = signal.GetValueAsString(signal.AlarmLimitLow);
                    subItems[12].Text = signal.GetValueAsString(signal.AlarmLimitHigh);
                }
                else
                {
                    IArithmeticSignal signal = _model.ArithmeticSignals[i - signalCount];
                    subItems[5].Text = signal.GetValueAsString(signal.MinValue);
                    subItems[6].Text = signal.GetValueAsString(signal.MaxValue);
                    subItems[11].Text = signal.GetValueAsString(signal.AlarmLow);
                    subItems[12].Text = signal.GetValueAsString(signal.AlarmHigh);
                }
            }

            legend.Invalidate();
        }

        /// <summary>
        /// Shows a changed pen or display format of a signal: the legend's limits and cursor values,
        /// the read-outs beside the chart, the scale and the chart.
        /// </summary>
        private void SetSignalColor()
        {
            if (monitorControl == null)
                return;

            FillParametersBoxes();
            if (_model.LabelY1 != null)
            {
                PrivateRepaint(true);
                UpdateCursorLabels();
            }
            monitorControl.ListViewLegend.Invalidate();
            monitorControl.VertScaleLeft.Invalidate();
            monitorControl.ChartCtrl.Invalidate();
        }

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
