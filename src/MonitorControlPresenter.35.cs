using System;
using System.Drawing;
using System.Runtime.CompilerServices;

namespace MonCtrlLib
{
    public partial class MonitorControlPresenter : IMonitorControlPresenter, IDisposable
    {
        #region Private methods

        [MethodImpl(MethodImplOptions.NoInlining)]
        void PrivateRepaint(bool force)
        {
            if (VnowwtT27x == null)
                return;

            if (hG8wK8s3FD)
                return;

            var listView = VnowwtT27x.ListViewLegend;

            if (listView.Items.Count == 0)
                return;

            Rectangle viewport = listView.Items[0].Bounds;

            if (!force
                && viewport == M5kwR2JPqD.ListViewRect
                && M5kwR2JPqD.NumberOfListViewRows == (M5kwR2JPqD.Signals.Count + M5kwR2JPqD.ArithmeticSignals.Count)
                && M5kwR2JPqD.ListViewHeight == listView.Height
                && M5kwR2JPqD.ListViewWidth == listView.Width
                && M5kwR2JPqD.SelectedIndex == M5kwR2JPqD.OldSelectedSignal)
                return;

            M5kwR2JPqD.OldSelectedSignal = M5kwR2JPqD.SelectedIndex;
            M5kwR2JPqD.ListViewHeight = listView.Height;
            M5kwR2JPqD.ListViewWidth = listView.Width;
            M5kwR2JPqD.ListViewRect = viewport;
            M5kwR2JPqD.NumberOfListViewRows = M5kwR2JPqD.Signals.Count + M5kwR2JPqD.ArithmeticSignals.Count;

            for (var row = 0; row < M5kwR2JPqD.LabelY1.Length; row++)
            {
                M5kwR2JPqD.Column7Controls[row].ForeColor = this.MonCtrlStyle.ForeColor;
                M5kwR2JPqD.Column7Controls[row].BackColor = this.MonCtrlStyle.BackColor;
                M5kwR2JPqD.Column8Controls[row].ForeColor = this.MonCtrlStyle.ForeColor;
                M5kwR2JPqD.Column8Controls[row].BackColor = this.MonCtrlStyle.BackColor;
                M5kwR2JPqD.Column9Controls[row].ForeColor = this.MonCtrlStyle.ForeColor;
                M5kwR2JPqD.Column9Controls[row].BackColor = this.MonCtrlStyle.BackColor;
                M5kwR2JPqD.Column10Controls[row].ForeColor = this.MonCtrlStyle.ForeColor;
                M5kwR2JPqD.Column10Controls[row].BackColor = this.MonCtrlStyle.BackColor;
                M5kwR2JPqD.Column7Controls[row].Font = this.MonCtrlStyle.LegendTextFont;

                if (row >= listView.Items.Count
                    || row >= (M5kwR2JPqD.Signals.Count + M5kwR2JPqD.ArithmeticSignals.Count))
                {
                    M5kwR2JPqD.Column4Controls[row].Visible = false;
                    M5kwR2JPqD.Column2Controls[row].Visible = false;
                    M5kwR2JPqD.Column7Controls[row].Visible = false;
                    M5kwR2JPqD.Column8Controls[row].Visible = false;
                    M5kwR2JPqD.Column9Controls[row].Visible = false;
                    M5kwR2JPqD.Column10Controls[row].Visible = false;
                    continue;
                }

                for (var sub = 0; sub < listView.Items[row].SubItems.Count; sub++)
                {
                    Rectangle panel = listView.Items[row].SubItems[sub].Bounds;

                    if (row == M5kwR2JPqD.SelectedIndex)
                    {
                        if (panel.Top < 10 || panel.Top >= listView.Height)
                        {
                            VnowwtT27x.Column5Control.Visible = false;
                            VnowwtT27x.Column6Control.Visible = false;
                            VnowwtT27x.Column11Control.Visible = false;
                            VnowwtT27x.Column12Control.Visible = false;
                        }

                        switch (sub)
                        {
                            case 5:
                                VnowwtT27x.Column5Control.Parent = listView;
                                VnowwtT27x.Column5Control.Left = panel.Left;
                                VnowwtT27x.Column5Control.Top = panel.Top;
                                VnowwtT27x.Column5Control.Width = panel.Width;
                                VnowwtT27x.Column5Control.Height = panel.Height;
                                break;

                            case 6:
                                VnowwtT27x.Column6Control.Parent = listView;
                                VnowwtT27x.Column6Control.Left = panel.Left;
                                VnowwtT27x.Column6Control.Top = panel.Top;
                                VnowwtT27x.Column6Control.Width = panel.Width;
                                VnowwtT27x.Column6Control.Height = panel.Height;
                                break;

                            case 11:
                                VnowwtT27x.Column11Control.Parent = listView;
                                VnowwtT27x.Column11Control.Left = panel.Left;
                                VnowwtT27x.Column11Control.Top = panel.Top;
                                VnowwtT27x.Column11Control.Width = panel.Width;
                                VnowwtT27x.Column11Control.Height = panel.Height;
                                break;

                            case 12:
                                VnowwtT27x.Column12Control.Parent = listView;
                                VnowwtT27x.Column12Control.Left = panel.Left;
                                VnowwtT27x.Column12Control.Top = panel.Top;
                                VnowwtT27x.Column12Control.Width = panel.Width;
                                VnowwtT27x.Column12Control.Height = panel.Height;
                                break;
                        }
                    }

                    switch (sub)
                    {
                        case 2:
                            M5kwR2JPqD.Column2Controls[row].Top = panel.Top + 2;
                            M5kwR2JPqD.Column2Controls[row].Left =
                                panel.Left + (panel.Width - M5kwR2JPqD.Column2Controls[row].Width) / 2;
                            M5kwR2JPqD.Column2Controls[row].BringToFront();
                            M5kwR2JPqD.Column2Controls[row].Visible = panel.Top >= 10;
                            break;

                        case 4:
                            M5kwR2JPqD.Column4Controls[row].Top = panel.Top + 2;
                            M5kwR2JPqD.Column4Controls[row].Left =
                                panel.Left + (panel.Width - M5kwR2JPqD.Column4Controls[row].Width) / 2;
                            M5kwR2JPqD.Column4Controls[row].BringToFront();
                            M5kwR2JPqD.Column4Controls[row].Visible = panel.Top >= 10;
                            break;

                        case 7:
                            M5kwR2JPqD.Column7Controls[row].Left = panel.Left + 1;
                            M5kwR2JPqD.Column7Controls[row].Top = panel.Top + 1;
                            M5kwR2JPqD.Column7Controls[row].Width = panel.Width - 2;
                            M5kwR2JPqD.Column7Controls[row].Height = panel.Height - 2;
                            M5kwR2JPqD.Column7Controls[row].BringToFront();
                            M5kwR2JPqD.Column7Controls[row].Visible = panel.Top >= 10;
                            break;

                        case 8:
                            M5kwR2JPqD.Column8Controls[row].Left = panel.Left + 1;
                            M5kwR2JPqD.Column8Controls[row].Top = panel.Top + 1;
                            M5kwR2JPqD.Column8Controls[row].Width = panel.Width - 2;
                            M5kwR2JPqD.Column8Controls[row].Height = panel.Height - 2;
                            M5kwR2JPqD.Column8Controls[row].BringToFront();
                            M5kwR2JPqD.Column8Controls[row].Visible = panel.Top >= 10;
                            break;

                        case 9:
                            M5kwR2JPqD.Column9Controls[row].Left = panel.Left + 1;
                            M5kwR2JPqD.Column9Controls[row].Top = panel.Top + 1;
                            M5kwR2JPqD.Column9Controls[row].Width = panel.Width - 2;
                            M5kwR2JPqD.Column9Controls[row].Height = panel.Height - 2;
                            M5kwR2JPqD.Column9Controls[row].BringToFront();
                            M5kwR2JPqD.Column9Controls[row].Visible = panel.Top >= 10;
                            break;

                        case 10:
                            M5kwR2JPqD.Column10Controls[row].Left = panel.Left + 1;
                            M5kwR2JPqD.Column10Controls[row].Top = panel.Top + 1;
                            M5kwR2JPqD.Column10Controls[row].Width = panel.Width - 2;
                            M5kwR2JPqD.Column10Controls[row].Height = panel.Height - 2;
                            M5kwR2JPqD.Column10Controls[row].BringToFront();
                            M5kwR2JPqD.Column10Controls[row].Visible = panel.Top >= 10;
                            break;
                    }
                }
            }

            // Mono stacks a control brought to the front under the list view's own item area; adding one
            // of the placed controls again stacks them all above it.
            listView.Controls.Remove(M5kwR2JPqD.Column7Controls[0]);
            listView.Controls.Add(M5kwR2JPqD.Column7Controls[0]);

            // Mono also draws the list view's scroll bars inside its client area, under the placed controls: a
            // control reaching into them is sent to the back and brought to the front again (a control already
            // in front is not moved), which puts it under them and the item area, as .NET leaves them out.
            Rectangle items = new Rectangle(0, 0, listView.ClientSize.Width - System.Windows.Forms.SystemInformation.VerticalScrollBarWidth,
                listView.ClientSize.Height - System.Windows.Forms.SystemInformation.HorizontalScrollBarHeight);
            var placedControls = new System.Windows.Forms.Control[listView.Controls.Count];
            listView.Controls.CopyTo(placedControls, 0);
            foreach (var placed in placedControls)
            {
                if (placed.Visible && !items.Contains(placed.Bounds))
                {
                    placed.SendToBack();
                    placed.BringToFront();
                }
            }
        }

        #endregion
    }
}
