/*
 * Handles left clicks on the monitor control's legend list. It maps the click point to a signal
 * row and column, stores that row as the selected signal, and then acts on the column. Column 3
 * opens a modal signal-mask dialog, except in the Entry composer version, and then clears, refills
 * and redraws the chart. Column 1 calls OpenLegend(false) and syncs the active-signal combo box.
 * Clicks are ignored while the model is locked or after disposal.
 */
using System;
using System.Drawing;
using System.IO.Abstractions;
using System.Linq;
using System.Windows.Forms;

namespace MonCtrlLib
{
    public partial class MonitorControlPresenter : IMonitorControlPresenter, IDisposable
    {
        public void listViewLegend_MouseClick(object sender, MouseEventArgs e)
        {
            int i, j;

            if (monitorControl == null)
                return;

            if (_disposed == true)
                return;

            if (_model.IsLocked)
                return;

            if (e == null)
                return;

            if (e.Button == MouseButtons.Left)
            {
                i = 0;
                j = 0;

                GetLegendItemClicked(new Point(e.X, e.Y), ref i, ref j);

                // This is stored before the range check, so a click that hits no row stores -1.
                // Because j is also -1 then, neither branch runs.
                _model.SelectedSignal = i;

                if (i >= _model.Signals.Count)
                    return;

                if (j == 3)
                {
                    if (ComposerVersion == ComposerVersion.Entry)
                        return;

                    IDialogSignalMask dialog = CreateDialogSignalMask(monitorControl, i);

                    try
                    {
                        dialog.StartPosition = FormStartPosition.Manual;
                        // The dialog opens at the monitor control's top-left corner, in screen
                        // coordinates.
                        dialog.Location = monitorControl.PointToScreen(new Point(0, 0));
                        dialog.ShowDialog();
                    }
                    finally
                    {
                        if (dialog != null)
                        {
                            dialog.Dispose();
                        }
                    }

                    // This runs after the dialog closes, whatever its result, so the chart is
                    // rebuilt from fresh buffers.
                    ResetTraceBuffers();
                    FetchDataIntoDisplayBuffer(-1);
                    monitorControl.ChartCtrl.Refresh();
                }
                else if (j == 1)
                {
                    OpenLegend(false);
                    monitorControl.ComboActiveSignal.SelectedIndex = _model.SelectedSignal;
                }
            }

        }

        private void GetLegendItemClicked(Point curPoint, ref int itemIndex, ref int subItemIndex)
        {
            ListViewItem item;

            if (monitorControl == null) return;

            itemIndex = -1;
            subItemIndex = -1;

            if (monitorControl.listViewLegend.Items.Count <= 0) return;

            // The hit test uses a fixed x of 5, so a click anywhere along a row finds that row,
            // whichever column was clicked.
            item = monitorControl.listViewLegend.GetItemAt(5, curPoint.Y);
            if (item == null) return;

            for (int j = 0; j < monitorControl.listViewLegend.Items.Count; j++)
            {
                if (item != monitorControl.listViewLegend.Items[j])
                {
                    continue;
                }

                itemIndex = j;

                for (int k = 0; k < item.SubItems.Count; k++)
                {
                    // A column matches only when the click is strictly inside its bounds. A click
                    // on an edge leaves subItemIndex at -1.
                    if (curPoint.X <= item.SubItems[k].Bounds.Left)
                    {
                        continue;
                    }
                    if (curPoint.X >= item.SubItems[k].Bounds.Right)
                    {
                        continue;
                    }

                    subItemIndex = k;
                }
            }
        }
    }
}
