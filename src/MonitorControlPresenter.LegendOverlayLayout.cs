/*
 * Lays out per-row controls over the cells of the legend list view so they follow its columns,
 * rows and scroll position. PrivateRepaint reads each sub-item's bounds and moves each row's two
 * check boxes and four labels onto fixed columns. For the selected row it also moves four edit
 * text boxes onto their own columns. It caches the first item's bounds, the list view's size, the
 * row count and the selected row in _model, and returns early when none has changed unless force
 * is set. After the layout it restacks the placed controls to deal with how Mono draws the list
 * view's item area and scroll bars.
 */
using System;
using System.Drawing;
using System.Runtime.CompilerServices;

namespace MonCtrlLib
{
    public partial class MonitorControlPresenter : IMonitorControlPresenter, IDisposable
    {
        #region Private methods

        /// <summary>
        /// The JIT never inlines this method, so it always appears as its own stack frame.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void PrivateRepaint(bool force)
        {
            // A presenter with no control attached, or one already disposed, has nothing to lay
            // out.
            if (monitorControl == null)
                return;

            if (_disposed)
                return;

            var listView = monitorControl.ListViewLegend;

            // Items[0] below needs at least one item, so an empty legend leaves every overlay
            // control where it was.
            if (listView.Items.Count == 0)
                return;

            // The first item's bounds are in client coordinates and shift when the list scrolls,
            // so comparing them detects scrolling.
            Rectangle viewport = listView.Items[0].Bounds;

            // The layout is skipped only when every cached value matches. A resize changes the
            // stored width or height, and a scroll changes the first item's bounds, so either one
            // forces a full pass.
            if (!force
                && viewport == _model.ListViewRect
                && _model.NumberOfListViewRows == (_model.Signals.Count + _model.ArithmeticSignals.Count)
                && _model.ListViewHeight == listView.Height
                && _model.ListViewWidth == listView.Width
                && _model.SelectedSignal == _model.OldSelectedSignal)
                return;

            // Recording the current state before the layout means the next unforced call with the
            // same state returns at the check above.
            _model.OldSelectedSignal = _model.SelectedSignal;
            _model.ListViewHeight = listView.Height;
            _model.ListViewWidth = listView.Width;
            _model.ListViewRect = viewport;
            _model.NumberOfListViewRows = _model.Signals.Count + _model.ArithmeticSignals.Count;

            // The loop runs over every slot of the label arrays, not only over the list items. The
            // check box and label arrays are indexed with the same row, so each must hold at least
            // LabelY1.Length entries.
            for (var row = 0; row < _model.LabelY1.Length; row++)
            {
                _model.LabelY1[row].ForeColor = this.MonCtrlStyle.LegendTextColor;
                _model.LabelY1[row].BackColor = this.MonCtrlStyle.LegendBackGroundColor;
                _model.LabelY2[row].ForeColor = this.MonCtrlStyle.LegendTextColor;
                _model.LabelY2[row].BackColor = this.MonCtrlStyle.LegendBackGroundColor;
                _model.LabelY2Y1[row].ForeColor = this.MonCtrlStyle.LegendTextColor;
                _model.LabelY2Y1[row].BackColor = this.MonCtrlStyle.LegendBackGroundColor;
                _model.LabelX2X1[row].ForeColor = this.MonCtrlStyle.LegendTextColor;
                _model.LabelX2X1[row].BackColor = this.MonCtrlStyle.LegendBackGroundColor;
                _model.LabelY1[row].Font = this.MonCtrlStyle.LegendTextFont;

                // Slots past the list items or past the signal count (plain plus arithmetic) have
                // no cell and are hidden. For example, 8 slots with 5 signals hides slots 5 to 7.
                if (row >= listView.Items.Count
                    || row >= (_model.Signals.Count + _model.ArithmeticSignals.Count))
                {
                    _model.CheckBoxScaleValue[row].Visible = false;
                    _model.CheckBoxShowSignal[row].Visible = false;
                    _model.LabelY1[row].Visible = false;
                    _model.LabelY2[row].Visible = false;
                    _model.LabelY2Y1[row].Visible = false;
                    _model.LabelX2X1[row].Visible = false;
                    continue;
                }

                for (var sub = 0; sub < listView.Items[row].SubItems.Count; sub++)
                {
                    // Each sub-item is one column, and its bounds give the cell rectangle in the
                    // list view's client coordinates.
                    Rectangle panel = listView.Items[row].SubItems[sub].Bounds;

                    // Only the selected row carries the four edit text boxes.
                    if (row == _model.SelectedSignal)
                    {
                        // A cell whose top is under 10 pixels, or at or below the list's height,
                        // is outside the visible rows, so all four boxes are hidden. The switch
                        // below still moves them, and this method never shows them again.
                        if (panel.Top < 10 || panel.Top >= listView.Height)
                        {
                            monitorControl.TextBoxMinValue.Visible = false;
                            monitorControl.TextBoxMaxValue.Visible = false;
                            monitorControl.TextBoxAlarmLow.Visible = false;
                            monitorControl.TextBoxAlarmHigh.Visible = false;
                        }

                        switch (sub)
                        {
                            case 5:
                                // Making the list view the parent puts Left and Top in its client
                                // coordinates, which match the cell bounds.
                                monitorControl.TextBoxMinValue.Parent = listView;
                                monitorControl.TextBoxMinValue.Left = panel.Left;
                                monitorControl.TextBoxMinValue.Top = panel.Top;
                                monitorControl.TextBoxMinValue.Width = panel.Width;
                                monitorControl.TextBoxMinValue.Height = panel.Height;
                                break;

                            case 6:
                                monitorControl.TextBoxMaxValue.Parent = listView;
                                monitorControl.TextBoxMaxValue.Left = panel.Left;
                                monitorControl.TextBoxMaxValue.Top = panel.Top;
                                monitorControl.TextBoxMaxValue.Width = panel.Width;
                                monitorControl.TextBoxMaxValue.Height = panel.Height;
                                break;

                            case 11:
                                monitorControl.TextBoxAlarmLow.Parent = listView;
                                monitorControl.TextBoxAlarmLow.Left = panel.Left;
                                monitorControl.TextBoxAlarmLow.Top = panel.Top;
                                monitorControl.TextBoxAlarmLow.Width = panel.Width;
                                monitorControl.TextBoxAlarmLow.Height = panel.Height;
                                break;

                            case 12:
                                monitorControl.TextBoxAlarmHigh.Parent = listView;
                                monitorControl.TextBoxAlarmHigh.Left = panel.Left;
                                monitorControl.TextBoxAlarmHigh.Top = panel.Top;
                                monitorControl.TextBoxAlarmHigh.Width = panel.Width;
                                monitorControl.TextBoxAlarmHigh.Height = panel.Height;
                                break;
                        }
                    }

                    switch (sub)
                    {
                        case 2:
                            // Check boxes are centred across the cell and set 2 pixels down. A
                            // cell at Left 100 and Width 40 with a 14-pixel box gives Left 100 +
                            // (40 - 14) / 2 = 113.
                            _model.CheckBoxShowSignal[row].Top = panel.Top + 2;
                            _model.CheckBoxShowSignal[row].Left =
                                panel.Left + (panel.Width - _model.CheckBoxShowSignal[row].Width) / 2;
                            _model.CheckBoxShowSignal[row].BringToFront();
                            // A check box is shown only when its cell's top is at least 10 pixels
                            // down, the same cut-off used for the text boxes.
                            _model.CheckBoxShowSignal[row].Visible = panel.Top >= 10;
                            break;

                        case 4:
                            _model.CheckBoxScaleValue[row].Top = panel.Top + 2;
                            _model.CheckBoxScaleValue[row].Left =
                                panel.Left + (panel.Width - _model.CheckBoxScaleValue[row].Width) / 2;
                            _model.CheckBoxScaleValue[row].BringToFront();
                            _model.CheckBoxScaleValue[row].Visible = panel.Top >= 10;
                            break;

                        case 7:
                            // Labels fill the cell inset by one pixel on each side. A cell at
                            // (200, 30) sized 60 by 18 gives a label at (201, 31) sized 58 by 16.
                            _model.LabelY1[row].Left = panel.Left + 1;
                            _model.LabelY1[row].Top = panel.Top + 1;
                            _model.LabelY1[row].Width = panel.Width - 2;
                            _model.LabelY1[row].Height = panel.Height - 2;
                            _model.LabelY1[row].BringToFront();
                            _model.LabelY1[row].Visible = panel.Top >= 10;
                            break;

                        case 8:
                            _model.LabelY2[row].Left = panel.Left + 1;
                            _model.LabelY2[row].Top = panel.Top + 1;
                            _model.LabelY2[row].Width = panel.Width - 2;
                            _model.LabelY2[row].Height = panel.Height - 2;
                            _model.LabelY2[row].BringToFront();
                            _model.LabelY2[row].Visible = panel.Top >= 10;
                            break;

                        case 9:
                            _model.LabelY2Y1[row].Left = panel.Left + 1;
                            _model.LabelY2Y1[row].Top = panel.Top + 1;
                            _model.LabelY2Y1[row].Width = panel.Width - 2;
                            _model.LabelY2Y1[row].Height = panel.Height - 2;
                            _model.LabelY2Y1[row].BringToFront();
                            _model.LabelY2Y1[row].Visible = panel.Top >= 10;
                            break;

                        case 10:
                            _model.LabelX2X1[row].Left = panel.Left + 1;
                            _model.LabelX2X1[row].Top = panel.Top + 1;
                            _model.LabelX2X1[row].Width = panel.Width - 2;
                            _model.LabelX2X1[row].Height = panel.Height - 2;
                            _model.LabelX2X1[row].BringToFront();
                            _model.LabelX2X1[row].Visible = panel.Top >= 10;
                            break;
                    }
                }
            }

            // Mono stacks a control brought to the front under the list view's own item area; adding one
            // of the placed controls again stacks them all above it.
            listView.Controls.Remove(_model.LabelY1[0]);
            listView.Controls.Add(_model.LabelY1[0]);

            // Mono also draws the list view's scroll bars inside its client area, under the placed controls: a
            // control reaching into them is sent to the back and brought to the front again (a control already
            // in front is not moved), which puts it under them and the item area, as .NET leaves them out.
            Rectangle items = new Rectangle(0, 0, listView.ClientSize.Width - System.Windows.Forms.SystemInformation.VerticalScrollBarWidth,
                listView.ClientSize.Height - System.Windows.Forms.SystemInformation.HorizontalScrollBarHeight);
            // The collection is copied first because SendToBack and BringToFront reorder
            // listView.Controls, and changing that order would disturb a loop run directly over
            // it.
            var placedControls = new System.Windows.Forms.Control[listView.Controls.Count];
            listView.Controls.CopyTo(placedControls, 0);
            foreach (var placed in placedControls)
            {
                // Only visible controls not wholly inside the area left of and above the scroll
                // bars are restacked. That area is taken out whether or not the bars are shown.
                // With a 400 by 200 client area and 17-pixel bars, a label reaching y 190 falls
                // outside the 383 by 183 rectangle.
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
