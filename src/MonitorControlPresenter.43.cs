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
            if (this.VnowwtT27x == null)
                return;
            this.VnowwtT27x.comboLineStyle.Items.Clear();
            string[] names = Enum.GetNames(typeof(DashStyle));
            for (int index = 0; index < names.Length - 1; ++index)
                this.VnowwtT27x.comboLineStyle.Items.Add(names[index]);
            this.YDGOWDHGxR();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void fill_combo_line_width()
        {
            if (this.VnowwtT27x == null)
                return;
            this.VnowwtT27x.comboLineWidth.Items.Clear();
            for (int index = 1; index < 6; ++index)
                this.VnowwtT27x.comboLineWidth.Items.Add(index.ToString() + " px");
            this.vvZOvZGUo8();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void comboLineStyle_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.VnowwtT27x == null || this.hG8wK8s3FD || this.M5kwR2JPqD.SelectedSignals.Count <= 0)
                return;
            int selectedIndex = this.VnowwtT27x.comboSignal.SelectedIndex;
            if (selectedIndex < 0 || selectedIndex >= this.M5kwR2JPqD.Signals.Count + this.M5kwR2JPqD.ArithmeticSignals.Count)
                return;
            string[] names = Enum.GetNames(typeof(DashStyle));
            for (int index = 0; index < names.Length - 1; ++index)
            {
                if (string.Compare(names[index], this.VnowwtT27x.comboLineStyle.Text) == 0)
                {
                    if (selectedIndex < this.M5kwR2JPqD.Signals.Count)
                        this.M5kwR2JPqD.Signals[selectedIndex].SignalPen.DashStyle = (DashStyle)index;
                    else
                        this.M5kwR2JPqD.ArithmeticSignals[selectedIndex - this.M5kwR2JPqD.Signals.Count].SignalPen.DashStyle = (DashStyle)index;
                }
            }
            this.VnowwtT27x.Refresh();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void comboLineWidth_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.VnowwtT27x == null || this.hG8wK8s3FD || this.M5kwR2JPqD.SelectedSignals.Count <= 0)
                return;
            int selectedIndex = this.VnowwtT27x.comboSignal.SelectedIndex;
            if (selectedIndex < 0 || selectedIndex >= this.M5kwR2JPqD.Signals.Count + this.M5kwR2JPqD.ArithmeticSignals.Count)
                return;
            for (int index = 1; index < 6; ++index)
            {
                if (string.Compare((index.ToString() + " px"), this.VnowwtT27x.comboLineWidth.Text) == 0)
                {
                    if (selectedIndex < this.M5kwR2JPqD.Signals.Count)
                        this.M5kwR2JPqD.Signals[selectedIndex].SignalPen.Width = index;
                    else
                        this.M5kwR2JPqD.ArithmeticSignals[selectedIndex - this.M5kwR2JPqD.Signals.Count].SignalPen.Width = index;
                }
            }
            this.VnowwtT27x.Refresh();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void fill_combo_color()
        {
            if (this.VnowwtT27x == null)
                return;
            foreach (PropertyInfo colorProperty in typeof(Color).GetProperties(BindingFlags.DeclaredOnly | BindingFlags.Static | BindingFlags.Public))
            {
                if (string.Compare(colorProperty.ToString(), "ItemsPropColor") == 0)
                    continue;
                this.VnowwtT27x.comboColor.Items.Add(colorProperty.Name);
            }
            this.comboColor_update_text();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void comboColor_DrawItem(object sender, DrawItemEventArgs e)
        {
            if (e == null || e.Index < 0 || (this.hG8wK8s3FD || this.M5kwR2JPqD.SelectedSignals.Count <= 0))
                return;
            Graphics graphics = e.Graphics;
            Rectangle bounds = e.Bounds;
            string name = ((ComboBox)sender).Items[e.Index].ToString();
            Brush brush = (Brush)new SolidBrush(Color.FromName(name));
            graphics.FillRectangle(brush, bounds.X, bounds.Y + 5, bounds.X + 20, bounds.Height - 10);
            graphics.DrawString(name, this.M5kwR2JPqD.ComboColor_DrawItem_Font, Brushes.Gray, (float)(bounds.X + 22), (float)bounds.Top);
            brush.Dispose();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void comboColor_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.VnowwtT27x == null || this.hG8wK8s3FD || this.M5kwR2JPqD.SelectedSignals.Count <= 0)
                return;
            int selectedIndex = this.VnowwtT27x.comboSignal.SelectedIndex;
            if (selectedIndex < 0 || selectedIndex >= this.M5kwR2JPqD.Signals.Count + this.M5kwR2JPqD.ArithmeticSignals.Count)
                return;
            string name = this.VnowwtT27x.comboColor.SelectedItem.ToString();
            if (selectedIndex < this.M5kwR2JPqD.Signals.Count)
                this.M5kwR2JPqD.Signals[selectedIndex].SignalPen.Color = Color.FromName(name);
            else
                this.M5kwR2JPqD.ArithmeticSignals[selectedIndex - this.M5kwR2JPqD.Signals.Count].SignalPen.Color = Color.FromName(name);
            this.VnowwtT27x.Refresh();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void comboColor_update_text()
        {
            if (this.VnowwtT27x == null)
                return;
            int selectedIndex = this.VnowwtT27x.comboSignal.SelectedIndex;
            if (selectedIndex < 0 || selectedIndex >= this.M5kwR2JPqD.Signals.Count + this.M5kwR2JPqD.ArithmeticSignals.Count)
                return;
            for (int index = 0; index < this.VnowwtT27x.comboColor.Items.Count; ++index)
            {
                Color c1 = Color.FromName(this.VnowwtT27x.comboColor.Items[index].ToString());
                if (selectedIndex < this.M5kwR2JPqD.Signals.Count)
                {
                    Color c2 = this.M5kwR2JPqD.Signals[selectedIndex].SignalPen.Color;
                    if ((int)c1.R == (int)c2.R && (int)c1.G == (int)c2.G && (int)c1.B == (int)c2.B)
                    {
                        this.VnowwtT27x.comboColor.SelectedIndex = index;
                        break;
                    }
                }
                else
                {
                    Color c3 = this.M5kwR2JPqD.ArithmeticSignals[selectedIndex - this.M5kwR2JPqD.Signals.Count].SignalPen.Color;
                    if ((int)c1.R == (int)c3.R && (int)c1.G == (int)c3.G && (int)c1.B == (int)c3.B)
                    {
                        this.VnowwtT27x.comboColor.SelectedIndex = index;
                        break;
                    }
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void comboSignal_TextChanged(object sender, EventArgs e)
        {
            if (this.VnowwtT27x == null || this.hG8wK8s3FD || this.M5kwR2JPqD.SelectedSignals.Count <= 0)
                return;
            Graphics graphics = this.VnowwtT27x.comboSignal.CreateGraphics();
            Size size = graphics.MeasureString(this.VnowwtT27x.comboSignal.Text, this.VnowwtT27x.comboSignal.Font).ToSize();
            this.VnowwtT27x.comboSignal.Size = new Size(size.Width + 20, this.VnowwtT27x.comboSignal.Height);
            graphics.Dispose();
            this.FdwOLyhk6K();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void comboColor_TextChanged(object sender, EventArgs e)
        {
            if (this.VnowwtT27x == null || this.hG8wK8s3FD || this.M5kwR2JPqD.SelectedSignals.Count <= 0)
                return;
            Graphics graphics = this.VnowwtT27x.comboColor.CreateGraphics();
            Size size = graphics.MeasureString(this.VnowwtT27x.comboColor.Text, this.VnowwtT27x.comboSignal.Font).ToSize();
            this.VnowwtT27x.comboColor.Size = new Size(size.Width + 50, this.VnowwtT27x.comboColor.Height);
            graphics.Dispose();
            this.FdwOLyhk6K();
        }
    }
}
