/*
 * Draws the monitor control's legend list view and keeps the model's signal selection in step with
 * the legend. Legend rows use one combined index: ordinary signals come first, then arithmetic
 * signals start at Signals.Count. SelectedSignal and CheckBoxShowSignal both use this same index.
 * The cell and header painters draw using the style's colors and fonts. The checkbox, color and
 * selection handlers write to the model and then refresh the chart and related views. Every
 * handler returns early once the presenter or model is disposed, and most also return when no
 * control is attached.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Drawing.Text;

namespace MonCtrlLib
{
    /// <summary>
    /// Presenter טגאכ MonitorControl
    /// </summary>
    public partial class MonitorControlPresenter : IMonitorControlPresenter, IDisposable
    {
        /// <summary>
        /// ע  ·  ¢
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void listViewLegend_DrawSubItem(object sender, DrawListViewSubItemEventArgs e)
        {
            if (this._disposed)
            {
                return;
            }

            if (this.monitorControl == null)
            {
                return;
            }

            if (this._model.IsDisposed)
            {
                return;
            }

            if (e == null)
            {
                return;
            }

            // PrivateRepaint(false) runs before every sub-item is painted, so it runs once per
            // cell on each legend paint.
            this.PrivateRepaint(false);
            this.monitorControl.ListViewLegend.BackColor = this.MonCtrlStyle.LegendBackGroundColor;

            // Bitmap ·  ×à
            Rectangle rect = e.Bounds;
            // The width is clamped to at least 1 because a Bitmap needs positive dimensions and a
            // column can be zero pixels wide.
            using (Bitmap bmp = new Bitmap(Math.Max(rect.Width, 1), rect.Height))
            {
                TextFormatFlags flags = TextFormatFlags.Default;

                // ¯«  ¢
                using (StringFormat sf = new StringFormat())
                {
                    // Any alignment other than Left, including Right, is drawn centered. The flags
                    // set here are used by DrawText in the text columns.
                    if (e.Header.TextAlign != HorizontalAlignment.Left)
                    {
                        sf.Alignment = StringAlignment.Center;
                        flags = TextFormatFlags.HorizontalCenter;
                    }
                    else
                    {
                        sf.Alignment = StringAlignment.Near;
                        flags = TextFormatFlags.Default;
                    }

                    // Column 1 shows a sample of the signal's line instead of text. Every other
                    // column draws its text over the background with a border in the grid color.
                    if (e.ColumnIndex == 1)
                    {
                        // cg چ{¹ç¦ ¦«·sob
                        using (SolidBrush sb = new SolidBrush(this.MonCtrlStyle.LegendBackGroundColor))
                        {
                            // ¤§·| ¢
                            e.Graphics.FillRectangle(sb, rect);
                        }

                        // ¶o·  ×l 
                        Pen legendLinePen = null;

                        // The selected row borrows the cursor pen's look in place of its own pen.
                        // With 3 signals and 2 arithmetic signals, row 4 maps to
                        // ArithmeticSignals[1]. Rows 5 and above get no pen, so only the
                        // background is painted.
                        if (e.ItemIndex == this._model.SelectedSignal)
                        {
                            legendLinePen = new Pen(this.MonCtrlStyle.CursorPen1.Color, this.MonCtrlStyle.CursorPen1.Width);
                            legendLinePen.DashStyle = this.MonCtrlStyle.CursorPen1.DashStyle;
                        }
                        else if (e.ItemIndex < this._model.Signals.Count)
                        {
                            legendLinePen = new Pen(this._model.Signals[e.ItemIndex].SignalPen.Color, this._model.Signals[e.ItemIndex].SignalPen.Width);
                            legendLinePen.DashStyle = this._model.Signals[e.ItemIndex].SignalPen.DashStyle;
                        }
                        else if (e.ItemIndex < this._model.Signals.Count + this._model.ArithmeticSignals.Count)
                        {
                            // Only the color and dash style are copied for arithmetic signals, so
                            // their legend line keeps the default width of 1.
                            legendLinePen = new Pen(this._model.ArithmeticSignals[e.ItemIndex - this._model.Signals.Count].SignalPen.Color);
                            legendLinePen.DashStyle = this._model.ArithmeticSignals[e.ItemIndex - this._model.Signals.Count].SignalPen.DashStyle;
                        }

                        // The line runs across the full cell at its vertical middle, using integer
                        // division. For example, Top 20 and Height 17 give y = 28.
                        if (legendLinePen != null)
                        {
                            // ¼»×L  ¢
                            e.Graphics.DrawLine(legendLinePen, rect.X, rect.Top + rect.Height / 2, rect.X + rect.Width, rect.Top + rect.Height / 2);
                        }

                        // The pen is a fresh copy built from the style or signal pen, so disposing
                        // it leaves the source pen untouched.
                        if (legendLinePen != null)
                        {
                            legendLinePen.Dispose();
                        }
                    }
                    else
                    {
                        using (SolidBrush sb = new SolidBrush(this.MonCtrlStyle.LegendBackGroundColor))
                        {
                            // ForeColor is assigned only when it differs from the style color.
                            // GridLines is turned off because each cell draws its own border
                            // rectangle.
                            if (e.SubItem.ForeColor != this.MonCtrlStyle.LegendTextColor) e.SubItem.ForeColor = this.MonCtrlStyle.LegendTextColor;
                            this.monitorControl.ListViewLegend.GridLines = false;

                            using (Pen bp = new Pen(this.MonCtrlStyle.LegendGridColor))
                            {
                                // ¤§·| ¢
                                e.Graphics.FillRectangle(sb, rect);
                                e.Graphics.DrawRectangle(bp, rect);
                            }
                        }
                        // DrawText renders the sub-item's own text using the alignment flags
                        // chosen above.
                        e.DrawText(flags);
                    }
                }
            }
        }

        /// <summary>
        /// ¦¹  ¢
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void listViewLegend_DrawColumnHeader(object sender, DrawListViewColumnHeaderEventArgs e)
        {
            if (this._disposed)
            {
                return;
            }

            if (this._model.IsDisposed)
            {
                return;
            }

            if (e == null)
            {
                return;
            }

            // Headers also trigger PrivateRepaint(false) before drawing.
            this.PrivateRepaint(false);

            using (StringFormat sf = new StringFormat())
            {
                if (e.Header.TextAlign == HorizontalAlignment.Left)
                {
                    sf.Alignment = StringAlignment.Near;
                }
                else
                {
                    sf.Alignment = StringAlignment.Center;
                }

                e.DrawBackground();

                Rectangle rect = e.Bounds;
                // Zero-width columns get their background but no caption. The caption is always
                // drawn in black with the style's title font.
                if (rect.Width > 0)
                {
                    e.Graphics.DrawString(e.Header.Text, this.MonCtrlStyle.LegendTitleFont, Brushes.Black, e.Bounds, sf);
                }
            }
        }

        /// <summary>
        /// ¦¹×ˇ¦|¦P¨B¨ì Model
        /// </summary>
        /// <param name="e"> ¯«  ¢ ¦|</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        void checkBoxSignal_CheckedChanged(object c, EventArgs e)
        {
            if (this.monitorControl == null)
            {
                return;
            }

            if (this._disposed)
            {
                return;
            }

            if (this._model.IsDisposed)
            {
                return;
            }

            // The sender must be a CheckBox; any other sender type throws InvalidCastException.
            CheckBox c2 = (CheckBox)c;

            int i = 0;
            // Every combined index is scanned, and the loop does not stop at the first matching
            // checkbox.
            while (i < this._model.Signals.Count + this._model.ArithmeticSignals.Count)
            {
                if (c2 == this._model.CheckBoxShowSignal[i])
                {
                    if (c2.Checked)
                    {
                        // the check box itself keeps the signal shown
                    }
                    else
                    {
                        // Unchecking the selected signal moves the selection forward cyclically to
                        // the next checked entry. With 4 entries and entry 3 selected, the search
                        // tries 0, then 1, and so on. The loop is bounded by the entry count, so
                        // if nothing is checked, the selection comes back to the unchecked entry
                        // after a full cycle.
                        if (this._model.SelectedSignal == i)
                        {
                            int j = 0;
                            while (j < this._model.Signals.Count + this._model.ArithmeticSignals.Count)
                            {
                                this._model.SelectedSignal = this._model.SelectedSignal + 1;
                                if (this._model.SelectedSignal >= this._model.Signals.Count + this._model.ArithmeticSignals.Count)
                                {
                                    this._model.SelectedSignal = 0;
                                }

                                this._model.SelectedSignal = this._model.SelectedSignal;

                                if (this._model.CheckBoxShowSignal[this._model.SelectedSignal].Checked)
                                {
                                    break;
                                }

                                j++;
                            }
                        }

                    }
                }

                i++;
            }

            // Signals are rebuilt first and then the chart, legend and left scale are repainted,
            // so all three reflect the new visibility and selection.
            this.RedrawSignals();
            this.monitorControl.ChartCtrl.Refresh();
            this.monitorControl.ListViewLegend.Refresh();
            this.monitorControl.VertScaleLeft.Refresh();
        }

        /// <summary>
        /// ¦¹ק³s¦P¨B ¨ì Model
        /// </summary>
        /// <param name="e"> ¯«  ¢ ¦|</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        void control_Changed(object c, EventArgs e)
        {
            if (this.monitorControl == null)
            {
                return;
            }

            if (this._disposed)
            {
                return;
            }

            if (this._model.IsDisposed)
            {
                return;
            }

            // A change here recolors the signals and repaints only the chart.
            this.SetSignalColor();
            this.monitorControl.ChartCtrl.Refresh();
        }

        /// <summary>
        /// ׳∫  שˇ¨ C No  ¢
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void listViewLegend_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            if (this._disposed)
            {
                return;
            }

            if (this.monitorControl == null)
            {
                return;
            }

            if (this._model.IsDisposed)
            {
                return;
            }

            // ·s׳∫ר
            if (e == null)
            {
                return;
            }

            // The list index is used directly as the combined signal index. The event's IsSelected
            // value is not checked, so a deselection also sets SelectedSignal to that item. Only
            // the chart is refreshed here; the legend picks up the cursor pen on its next paint.
            this._model.SelectedSignal = e.Item.Index;

            this.monitorControl.ChartCtrl.Refresh();
        }
    }
}
