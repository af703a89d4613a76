/*
 * Keeps the signal line-style, line-width and color combo boxes in step with the pen of the signal
 * chosen in comboSignal. The fill methods load each combo's item list and then call a sync routine
 * that selects the entry matching the current signal. The SelectedIndexChanged handlers write the
 * chosen style, width or color back to that signal's pen and repaint the control. Every per-signal
 * path reads comboSignal's index over one combined range: plain Signals first, then
 * ArithmeticSignals. The TextChanged handlers resize their combo to fit its text.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace MonCtrlLib
{
    public partial class MonitorControlPresenter : IMonitorControlPresenter, IDisposable
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void fill_combo_line_style()
        {
            if (this.monitorControl == null)
                return;
            this.monitorControl.comboLineStyle.Items.Clear();
            // Enum.GetNames orders names by underlying value, so each list position equals its
            // DashStyle value; the loop stops one short to leave out the last name, Custom.
            string[] names = Enum.GetNames(typeof(DashStyle));
            for (int index = 0; index < names.Length - 1; ++index)
                this.monitorControl.comboLineStyle.Items.Add(names[index]);
            // Called after the list is rebuilt, so the sync can find the current pen's style among
            // the fresh items.
            this.UpdateLineType();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void fill_combo_line_width()
        {
            if (this.monitorControl == null)
                return;
            this.monitorControl.comboLineWidth.Items.Clear();
            // Adds the five entries "1 px" to "5 px"; comboLineWidth_SelectedIndexChanged parses
            // widths back by rebuilding these same strings.
            for (int index = 1; index < 6; ++index)
                this.monitorControl.comboLineWidth.Items.Add(index.ToString() + " px");
            this.UpdateLineWidth();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void comboLineStyle_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.monitorControl == null || this._disposed || this._model.Signals.Count <= 0)
                return;
            int selectedIndex = this.monitorControl.comboSignal.SelectedIndex;
            // The combo index spans both lists. With 3 Signals and 2 ArithmeticSignals, indexes 0
            // to 2 are Signals, 3 and 4 are arithmetic, and 5 or more returns here.
            if (selectedIndex < 0 || selectedIndex >= this._model.Signals.Count + this._model.ArithmeticSignals.Count)
                return;
            string[] names = Enum.GetNames(typeof(DashStyle));
            // Matches the combo's text against the same name list fill_combo_line_style used, so
            // the loop index can be cast straight to DashStyle.
            for (int index = 0; index < names.Length - 1; ++index)
            {
                if (string.Compare(names[index], this.monitorControl.comboLineStyle.Text) == 0)
                {
                    if (selectedIndex < this._model.Signals.Count)
                        this._model.Signals[selectedIndex].SignalPen.DashStyle = (DashStyle)index;
                    else
                        this._model.ArithmeticSignals[selectedIndex - this._model.Signals.Count].SignalPen.DashStyle = (DashStyle)index;
                }
            }
            // Repaints so the plot shows the pen change at once.
            this.monitorControl.Refresh();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void comboLineWidth_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.monitorControl == null || this._disposed || this._model.Signals.Count <= 0)
                return;
            int selectedIndex = this.monitorControl.comboSignal.SelectedIndex;
            if (selectedIndex < 0 || selectedIndex >= this._model.Signals.Count + this._model.ArithmeticSignals.Count)
                return;
            for (int index = 1; index < 6; ++index)
            {
                // Text "3 px" matches at index 3 and sets a 3-pixel pen width; text that matches
                // no entry leaves the width unchanged.
                if (string.Compare((index.ToString() + " px"), this.monitorControl.comboLineWidth.Text) == 0)
                {
                    if (selectedIndex < this._model.Signals.Count)
                        this._model.Signals[selectedIndex].SignalPen.Width = index;
                    else
                        this._model.ArithmeticSignals[selectedIndex - this._model.Signals.Count].SignalPen.Width = index;
                }
            }
            this.monitorControl.Refresh();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void fill_combo_color()
        {
            if (this.monitorControl == null)
                return;
            // Public static properties declared on Color are its named colors, so each item name
            // can be turned back into a color with Color.FromName.
            foreach (PropertyInfo colorProperty in typeof(Color).GetProperties(BindingFlags.DeclaredOnly | BindingFlags.Static | BindingFlags.Public))
            {
                if (string.Compare(colorProperty.ToString(), "ItemsPropColor") == 0)
                    continue;
                // Items are appended without clearing, so each call adds the full set again.
                this.monitorControl.comboColor.Items.Add(colorProperty.Name);
            }
            // Selects the entry whose color matches the current signal's pen once the list is
            // filled.
            this.comboColor_update_text();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void comboColor_DrawItem(object sender, DrawItemEventArgs e)
        {
            if (e == null || e.Index < 0 || (this._disposed || this._model.Signals.Count <= 0))
                return;
            Graphics graphics = e.Graphics;
            Rectangle bounds = e.Bounds;
            string name = ((ComboBox)sender).Items[e.Index].ToString();
            // Each item's text is a color name, so the swatch color is rebuilt from the name.
            Brush brush = new SolidBrush(Color.FromName(name));
            // Draws a color swatch, then the name in gray 22 pixels from the item's left edge.
            graphics.FillRectangle(brush, bounds.X, bounds.Y + 5, bounds.X + 20, bounds.Height - 10);
            graphics.DrawString(name, this._model.ComboColor_DrawItem_Font, Brushes.Gray, bounds.X + 22, bounds.Top);
            brush.Dispose();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void comboColor_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.monitorControl == null || this._disposed || this._model.Signals.Count <= 0)
                return;
            int selectedIndex = this.monitorControl.comboSignal.SelectedIndex;
            if (selectedIndex < 0 || selectedIndex >= this._model.Signals.Count + this._model.ArithmeticSignals.Count)
                return;
            // Only the item text is read; Color.FromName turns it back into the color assigned to
            // the pen.
            string name = this.monitorControl.comboColor.SelectedItem.ToString();
            if (selectedIndex < this._model.Signals.Count)
                this._model.Signals[selectedIndex].SignalPen.Color = Color.FromName(name);
            else
                this._model.ArithmeticSignals[selectedIndex - this._model.Signals.Count].SignalPen.Color = Color.FromName(name);
            this.monitorControl.Refresh();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void comboColor_update_text()
        {
            if (this.monitorControl == null)
                return;
            int selectedIndex = this.monitorControl.comboSignal.SelectedIndex;
            if (selectedIndex < 0 || selectedIndex >= this._model.Signals.Count + this._model.ArithmeticSignals.Count)
                return;
            for (int index = 0; index < this.monitorControl.comboColor.Items.Count; ++index)
            {
                // Only R, G and B are compared and alpha is ignored. When several names share an
                // RGB value, the first one listed is selected.
                Color c1 = Color.FromName(this.monitorControl.comboColor.Items[index].ToString());
                if (selectedIndex < this._model.Signals.Count)
                {
                    Color c2 = this._model.Signals[selectedIndex].SignalPen.Color;
                    if (c1.R == c2.R && c1.G == c2.G && c1.B == c2.B)
                    {
                        // Stops at the first match; if none matches, the previous selection is
                        // kept.
                        this.monitorControl.comboColor.SelectedIndex = index;
                        break;
                    }
                }
                else
                {
                    Color c3 = this._model.ArithmeticSignals[selectedIndex - this._model.Signals.Count].SignalPen.Color;
                    if (c1.R == c3.R && c1.G == c3.G && c1.B == c3.B)
                    {
                        this.monitorControl.comboColor.SelectedIndex = index;
                        break;
                    }
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void comboSignal_TextChanged(object sender, EventArgs e)
        {
            if (this.monitorControl == null || this._disposed || this._model.Signals.Count <= 0)
                return;
            Graphics graphics = this.monitorControl.comboSignal.CreateGraphics();
            // Measures the selected signal's text so the combo can be widened to fit it, with 20
            // pixels of padding.
            Size size = graphics.MeasureString(this.monitorControl.comboSignal.Text, this.monitorControl.comboSignal.Font).ToSize();
            this.monitorControl.comboSignal.Size = new Size(size.Width + 20, this.monitorControl.comboSignal.Height);
            // Releases the Graphics created only for this measurement.
            graphics.Dispose();
            this.UpdateSignalsPenColor();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void comboColor_TextChanged(object sender, EventArgs e)
        {
            if (this.monitorControl == null || this._disposed || this._model.Signals.Count <= 0)
                return;
            Graphics graphics = this.monitorControl.comboColor.CreateGraphics();
            // Measures with comboSignal's font and adds 50 pixels of padding, then sets the width
            // to fit.
            Size size = graphics.MeasureString(this.monitorControl.comboColor.Text, this.monitorControl.comboSignal.Font).ToSize();
            this.monitorControl.comboColor.Size = new Size(size.Width + 50, this.monitorControl.comboColor.Height);
            graphics.Dispose();
            this.UpdateSignalsPenColor();
        }
    }
}
