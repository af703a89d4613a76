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

            if (VnowwtT27x == null)
                return;

            if (hG8wK8s3FD == true)
                return;

            if (M5kwR2JPqD.IsLocked)
                return;

            if (e == null)
                return;

            if (e.Button == MouseButtons.Left)
            {
                i = 0;
                j = 0;

                GetLegendItemClicked(new Point(e.X, e.Y), ref i, ref j);

                M5kwR2JPqD.SelectedSignal = i;

                if (i >= M5kwR2JPqD.Signals.Count)
                    return;

                if (j == 3)
                {
                    if (ComposerVersion == ComposerVersion.Entry)
                        return;

                    IDialogSignalMask dialog = CreateDialogSignalMask(VnowwtT27x, i);

                    try
                    {
                        dialog.StartPosition = FormStartPosition.Manual;
                        dialog.Location = VnowwtT27x.PointToScreen(new Point(0, 0));
                        dialog.ShowDialog();
                    }
                    finally
                    {
                        if (dialog != null)
                        {
                            dialog.Dispose();
                        }
                    }

                    ResetTraceBuffers();
                    FetchDataIntoDisplayBuffer(-1);
                    VnowwtT27x.ChartCtrl.Refresh();
                }
                else if (j == 1)
                {
                    OpenLegend(false);
                    VnowwtT27x.ComboActiveSignal.SelectedIndex = M5kwR2JPqD.SelectedSignal;
                }
            }

        }

        private void GetLegendItemClicked(Point curPoint, ref int itemIndex, ref int subItemIndex)
        {
            ListViewItem item;

            if (VnowwtT27x == null) return;

            itemIndex = -1;
            subItemIndex = -1;

            if (VnowwtT27x.listViewLegend.Items.Count <= 0) return;

            item = (ListViewItem)VnowwtT27x.listViewLegend.GetItemAt(5, curPoint.Y);
            if (item == null) return;

            for (int j = 0; j < VnowwtT27x.listViewLegend.Items.Count; j++)
            {
                if (item != VnowwtT27x.listViewLegend.Items[j])
                {
                    continue;
                }

                itemIndex = j;

                for (int k = 0; k < item.SubItems.Count; k++)
                {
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
