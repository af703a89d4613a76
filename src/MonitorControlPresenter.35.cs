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
            if (monitorControl == null)
                return;

            if (_disposed)
                return;

            var listView = monitorControl.ListViewLegend;

            if (listView.Items.Count == 0)
                return;

            Rectangle viewport = listView.Items[0].Bounds;

            if (!force
                && viewport == _model.ListViewRect
                && _model.NumberOfListViewRows == (_model.Signals.Count + _model.ArithmeticSignals.Count)
                && _model.ListViewHeight == listView.Height
                && _model.ListViewWidth == listView.Width
                && _model.SelectedIndex == _model.OldSelectedSignal)
                return;

            _model.OldSelectedSignal = _model.SelectedIndex;
            _model.ListViewHeight = listView.Height;
            _model.ListViewWidth = listView.Width;
            _model.ListViewRect = viewport;
            _model.NumberOfListViewRows = _model.Signals.Count + _model.ArithmeticSignals.Count;

            for (var row = 0; row < _model.LabelY1.Length; row++)
            {
                _model.Column7Controls[row].ForeColor = this.MonCtrlStyle.ForeColor;
                _model.Column7Controls[row].BackColor = this.MonCtrlStyle.BackColor;
                _model.Column8Controls[row].ForeColor = this.MonCtrlStyle.ForeColor;
                _model.Column8Controls[row].BackColor = this.MonCtrlStyle.BackColor;
                _model.Column9Controls[row].ForeColor = this.MonCtrlStyle.ForeColor;
                _model.Column9Controls[row].BackColor = this.MonCtrlStyle.BackColor;
                _model.Column10Controls[row].ForeColor = this.MonCtrlStyle.ForeColor;
                _model.Column10Controls[row].BackColor = this.MonCtrlStyle.BackColor;
                _model.Column7Controls[row].Font = this.MonCtrlStyle.LegendTextFont;

                if (row >= listView.Items.Count
                    || row >= (_model.Signals.Count + _model.ArithmeticSignals.Count))
                {
                    _model.Column4Controls[row].Visible = false;
                    _model.Column2Controls[row].Visible = false;
                    _model.Column7Controls[row].Visible = false;
                    _model.Column8Controls[row].Visible = false;
                    _model.Column9Controls[row].Visible = false;
                    _model.Column10Controls[row].Visible = false;
                    continue;
                }

                for (var sub = 0; sub < listView.Items[row].SubItems.Count; sub++)
                {
                    Rectangle panel = listView.Items[row].SubItems[sub].Bounds;

                    if (row == _model.SelectedIndex)
                    {
                        if (panel.Top < 10 || panel.Top >= listView.Height)
                        {
                            monitorControl.Column5Control.Visible = false;
                            monitorControl.Column6Control.Visible = false;
                            monitorControl.Column11Control.Visible = false;
                            monitorControl.Column12Control.Visible = false;
                        }

                        switch (sub)
                        {
                            case 5:
                                monitorControl.Column5Control.Parent = listView;
                                monitorControl.Column5Control.Left = panel.Left;
                                monitorControl.Column5Control.Top = panel.Top;
                                monitorControl.Column5Control.Width = panel.Width;
                                monitorControl.Column5Control.Height = panel.Height;
                                break;

                            case 6:
                                monitorControl.Column6Control.Parent = listView;
                                monitorControl.Column6Control.Left = panel.Left;
                                monitorControl.Column6Control.Top = panel.Top;
                                monitorControl.Column6Control.Width = panel.Width;
                                monitorControl.Column6Control.Height = panel.Height;
                                break;

                            case 11:
                                monitorControl.Column11Control.Parent = listView;
                                monitorControl.Column11Control.Left = panel.Left;
                                monitorControl.Column11Control.Top = panel.Top;
                                monitorControl.Column11Control.Width = panel.Width;
                                monitorControl.Column11Control.Height = panel.Height;
                                break;

                            case 12:
                                monitorControl.Column12Control.Parent = listView;
                                monitorControl.Column12Control.Left = panel.Left;
                                monitorControl.Column12Control.Top = panel.Top;
                                monitorControl.Column12Control.Width = panel.Width;
                                monitorControl.Column12Control.Height = panel.Height;
                                break;
                        }
                    }

                    switch (sub)
                    {
                        case 2:
                            _model.Column2Controls[row].Top = panel.Top + 2;
                            _model.Column2Controls[row].Left =
                                panel.Left + (panel.Width - _model.Column2Controls[row].Width) / 2;
                            _model.Column2Controls[row].BringToFront();
                            _model.Column2Controls[row].Visible = panel.Top >= 10;
                            break;

                        case 4:
                            _model.Column4Controls[row].Top = panel.Top + 2;
                            _model.Column4Controls[row].Left =
                                panel.Left + (panel.Width - _model.Column4Controls[row].Width) / 2;
                            _model.Column4Controls[row].BringToFront();
                            _model.Column4Controls[row].Visible = panel.Top >= 10;
                            break;

                        case 7:
                            _model.Column7Controls[row].Left = panel.Left + 1;
                            _model.Column7Controls[row].Top = panel.Top + 1;
                            _model.Column7Controls[row].Width = panel.Width - 2;
                            _model.Column7Controls[row].Height = panel.Height - 2;
                            _model.Column7Controls[row].BringToFront();
                            _model.Column7Controls[row].Visible = panel.Top >= 10;
                            break;

                        case 8:
                            _model.Column8Controls[row].Left = panel.Left + 1;
                            _model.Column8Controls[row].Top = panel.Top + 1;
                            _model.Column8Controls[row].Width = panel.Width - 2;
                            _model.Column8Controls[row].Height = panel.Height - 2;
                            _model.Column8Controls[row].BringToFront();
                            _model.Column8Controls[row].Visible = panel.Top >= 10;
                            break;

                        case 9:
                            _model.Column9Controls[row].Left = panel.Left + 1;
                            _model.Column9Controls[row].Top = panel.Top + 1;
                            _model.Column9Controls[row].Width = panel.Width - 2;
                            _model.Column9Controls[row].Height = panel.Height - 2;
                            _model.Column9Controls[row].BringToFront();
                            _model.Column9Controls[row].Visible = panel.Top >= 10;
                            break;

                        case 10:
                            _model.Column10Controls[row].Left = panel.Left + 1;
                            _model.Column10Controls[row].Top = panel.Top + 1;
                            _model.Column10Controls[row].Width = panel.Width - 2;
                            _model.Column10Controls[row].Height = panel.Height - 2;
                            _model.Column10Controls[row].BringToFront();
                            _model.Column10Controls[row].Visible = panel.Top >= 10;
                            break;
                    }
                }
            }

            // Mono stacks a control brought to the front under the list view's own item area; adding one
            // of the placed controls again stacks them all above it.
            listView.Controls.Remove(_model.Column7Controls[0]);
            listView.Controls.Add(_model.Column7Controls[0]);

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
