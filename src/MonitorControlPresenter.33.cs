using System;
using System.Drawing;
using System.Windows;
using System.Windows.Forms;
using SWF = System.Windows.Forms;
using Point = System.Drawing.Point;
using MonCtrlLib;
using Core.Lib.UserControls.MessageWindowServices;

namespace MonCtrlLib
{
    public partial class MonitorControlPresenter : IMonitorControlPresenter, IDisposable
    {
        public void listViewLegend_MouseDown(object sender, MouseEventArgs e)
        {
            int sIndex;
            int sColumn;
            int sMenuItemIndex;

            ContextMenu contextMenu;

            if (VnowwtT27x == null)
            {
                return;
            }

            if (hG8wK8s3FD)
            {
                return;
            }

            if (M5kwR2JPqD.JustDoIt)
            {
                return;
            }

            if (e == null)
            {
                return;
            }

            sIndex = 0;
            sColumn = 0;

            GetLegendItemClicked(new Point(e.X, e.Y), ref sIndex, ref sColumn);

            M5kwR2JPqD.CurrentSignalIndex = sIndex;

            if (e.Button == MouseButtons.Left)
            {
                if (sColumn == 5)
                {
                    VnowwtT27x.TextBoxColumn5.Show();
                    VnowwtT27x.TextBoxColumn6.Hide();
                    VnowwtT27x.TextBoxColumn11.Hide();
                    VnowwtT27x.TextBoxColumn12.Hide();
                    VnowwtT27x.TextBoxColumn5.Text = VnowwtT27x.ListLegend.Items[sIndex].SubItems[sColumn].Text;
                    VnowwtT27x.LegendPanel.Refresh();
                    return;
                }
                else if (sColumn == 6)
                {
                    VnowwtT27x.TextBoxColumn5.Hide();
                    VnowwtT27x.TextBoxColumn6.Show();
                    VnowwtT27x.TextBoxColumn11.Hide();
                    VnowwtT27x.TextBoxColumn12.Hide();
                    VnowwtT27x.TextBoxColumn6.Text = VnowwtT27x.ListLegend.Items[sIndex].SubItems[sColumn].Text;
                    VnowwtT27x.LegendPanel.Refresh();
                    return;
                }
                else if (sColumn == 11)
                {
                    if (sIndex >= M5kwR2JPqD.Signals.Count)
                    {
                        return;
                    }

                    VnowwtT27x.TextBoxColumn5.Hide();
                    VnowwtT27x.TextBoxColumn6.Hide();
                    VnowwtT27x.TextBoxColumn11.Show();
                    VnowwtT27x.TextBoxColumn12.Hide();
                    VnowwtT27x.TextBoxColumn11.Text = VnowwtT27x.ListLegend.Items[sIndex].SubItems[sColumn].Text;
                    VnowwtT27x.LegendPanel.Refresh();
                    return;
                }
                else if (sColumn == 12)
                {
                    if (sIndex >= M5kwR2JPqD.Signals.Count)
                    {
                        return;
                    }

                    VnowwtT27x.TextBoxColumn5.Hide();
                    VnowwtT27x.TextBoxColumn6.Hide();
                    VnowwtT27x.TextBoxColumn11.Hide();
                    VnowwtT27x.TextBoxColumn12.Show();
                    VnowwtT27x.TextBoxColumn12.Text = VnowwtT27x.ListLegend.Items[sIndex].SubItems[sColumn].Text;
                    VnowwtT27x.LegendPanel.Refresh();
                    return;
                }
                else
                {
                    VnowwtT27x.TextBoxColumn5.Hide();
                    VnowwtT27x.TextBoxColumn6.Hide();
                    VnowwtT27x.TextBoxColumn11.Hide();
                    VnowwtT27x.TextBoxColumn12.Hide();
                    return;
                }
            }
            else if (e.Button == MouseButtons.Right)
            {
                if (sColumn != 0)
                {
                    return;
                }

                if (sIndex < M5kwR2JPqD.Signals.Count)
                {
                    M5kwR2JPqD.IMenuSignal = sIndex;

                    contextMenu = new ContextMenu();

                    sMenuItemIndex = 0;

                    contextMenu.MenuItems.Add("Default", new EventHandler(DefaultFormat));
                    contextMenu.MenuItems.Add("Hexadecimal", new EventHandler(HexaFormat));
                    contextMenu.MenuItems.Add("Binary", new EventHandler(BinaryFormat));
                    contextMenu.MenuItems.Add("Float", new EventHandler(FloatFormat));
                    contextMenu.MenuItems.Add("-");
                    contextMenu.MenuItems.Add("Delete signal", new EventHandler(DeleteSignal));

                    UserDisplayFormat dispFormat = M5kwR2JPqD.Signals[sIndex].UserDisplayFormat;

                    switch (dispFormat)
                    {
                        case UserDisplayFormat.hexa_format:
                            contextMenu.MenuItems[sMenuItemIndex + 1].Checked = true;
                            break;
                        case UserDisplayFormat.binary_format:
                            contextMenu.MenuItems[sMenuItemIndex + 2].Checked = true;
                            break;
                        case UserDisplayFormat.float_format:
                            contextMenu.MenuItems[sMenuItemIndex + 3].Checked = true;
                            break;
                        default:
                            contextMenu.MenuItems[sMenuItemIndex].Checked = true;
                            break;
                    }

                    contextMenu.Show(VnowwtT27x.ListLegend, new Point(e.X, e.Y));
                }
            }
        }

        void BinaryFormat(object sender, EventArgs e)
        {
            if (hG8wK8s3FD) return;

            if (M5kwR2JPqD.JustDoIt) return;

            M5kwR2JPqD.Signals[M5kwR2JPqD.IMenuSignal].UserDisplayFormat = UserDisplayFormat.binary_format;

            eAwOrwFvVY();
        }

        void FloatFormat(object sender, EventArgs e)
        {
            if (hG8wK8s3FD) return;

            if (M5kwR2JPqD.JustDoIt) return;

            M5kwR2JPqD.Signals[M5kwR2JPqD.IMenuSignal].UserDisplayFormat = UserDisplayFormat.float_format;

            eAwOrwFvVY();
        }

        void DefaultFormat(object sender, EventArgs e)
        {
            if (hG8wK8s3FD) return;

            if (M5kwR2JPqD.JustDoIt) return;

            M5kwR2JPqD.Signals[M5kwR2JPqD.IMenuSignal].UserDisplayFormat = UserDisplayFormat.default_format;

            eAwOrwFvVY();
        }

        void HexaFormat(object sender, EventArgs e)
        {
            if (hG8wK8s3FD) return;

            if (M5kwR2JPqD.JustDoIt) return;

            M5kwR2JPqD.Signals[M5kwR2JPqD.IMenuSignal].UserDisplayFormat = UserDisplayFormat.hexa_format;

            eAwOrwFvVY();
        }


        // ------------------------------------------------------------------------
        //  DeleteSignal
        //

        void DeleteSignal(object sender, EventArgs e)
        {
            int i;

            if (VnowwtT27x == null)
                return;

            if (hG8wK8s3FD)
                return;

            if (M5kwR2JPqD.JustDoIt)
                return;

            if (AskToSaveMonitorData(true) == MessageBoxResult.Cancel)
                return;

            M5kwR2JPqD.MonitorState = MonitorState.idle;

            if (M5kwR2JPqD.CurrentSignalIndex >= M5kwR2JPqD.Signals.Count)
                return;

            wj1wIKuZ2c.ShowDialog(
                                DialogType.YesNo,
                                new DialogConfiguration(M5kwR2JPqD.Signals[M5kwR2JPqD.CurrentSignalIndex].Name +
                                    Environment.NewLine +
                            "Are you sure you want to delete the current signal?",
                    "Delete current signal",
                    new Guid("6B72E1CD-E076-4ADF-AB00-0A195C593CB2"),
                    MessageBoxButton.YesNo,
                    null,
                    null,
                    ContentDisplayMethod.Default,
                    null,
                    null),
                    null,
                    null);

            if (wj1wIKuZ2c.Result != MessageBoxResult.Yes)
                return;


            M5kwR2JPqD.Signals.RemoveAt(M5kwR2JPqD.CurrentSignalIndex);

            AdjustFont();

            M5kwR2JPqD.ArithmeticSignals.Clear();

            VnowwtT27x.ChartCtrl.Refresh();

            ResetTraceBuffers();

            ReadyForDisplay();

            InitLegend();

            OpenLegend(true);

            eAwOrwFvVY();

            SaveDefaultConfiguration(true);

            for (i = M5kwR2JPqD.CurrentSignalIndex; i < M5kwR2JPqD.Signals.Count; i++) {
                M5kwR2JPqD.CheckBoxShowSignal[i].Checked = M5kwR2JPqD.CheckBoxShowSignal[i + 1].Checked;
                M5kwR2JPqD.CheckBoxScaleValue[i].Checked = M5kwR2JPqD.CheckBoxScaleValue[i + 1].Checked;
            }
        }
    }
}
