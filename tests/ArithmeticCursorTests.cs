using System;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Forms;
using MonCtrlExample;
using Application = System.Windows.Forms.Application;
using Xunit;

namespace MonCtrlLib.Tests
{
	/// <summary>
	/// Arithmetic signals defined in their dialog, recorded live, shown on their own range and read at
	/// the left cursor.
	/// </summary>
	public class ArithmeticCursorTests : MonitorFormTestBase
	{
		private static double Number(string text) => double.Parse(text, CultureInfo.CurrentCulture);

		[Fact]
		public void SumAndProductAtTheLeftCursor_AreTheSumAndProductOfTheirOperandsThere()
		{
			using (var form = ShowForm(MessageBoxResult.Yes))
			{
				MonitorControl monitor = form.Monitor;
				MonitorControlModel model = form.Model;
				int n = model.Signals.Count;

				// the dialog is modal: fill it in from a timer while it is shown; A = signal 1, B = signal 2
				int step = 0;
				var timer = new System.Windows.Forms.Timer { Interval = 100 };
				timer.Tick += (s, e) =>
				{
					Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "DialogArithmeticSignals");
					if (dialog == null)
						return;
					Func<string, Control> find = name => dialog.Controls.Find(name, true)[0];
					if (step < 2)
					{
						var a = (ComboBox)find("cbA");
						var b = (ComboBox)find("cbB");
						var op = (ComboBox)find("cbArithOper");
						a.SelectedIndex = a.FindStringExact(model.Signals[1].FaceName);
						b.SelectedIndex = b.FindStringExact(model.Signals[2].FaceName);
						op.SelectedItem = op.Items.Cast<object>().First(o => o.ToString() == (step == 0 ? "ADD" : "MUL"));
						find("textName").Text = step == 0 ? "Sum" : "Product";
						((Button)find("buttonAdd")).PerformClick();
					}
					else
					{
						timer.Stop();
						((Button)find("buttonOk")).PerformClick();
					}
					step++;
				};
				timer.Start();
				monitor.ToolboxButtonArithmeticSignals.PerformClick();
				timer.Stop();
				Assert.Equal(new[] { "Sum", "Product" }, model.ArithmeticSignals.Select(a => a.Name));

				// each is drawn on its own range
				for (int i = 0; i < 2; i++)
				{
					Assert.Equal(model.ArithmeticSignals[i].MinValue, model.ActualMin[n + i]);
					Assert.Equal(model.ArithmeticSignals[i].MaxValue, model.ActualMax[n + i]);
				}

				monitor.ToolboxButtonStartMonitor.PerformClick();
				PumpUntil(() => model.DisplayBufferDataCounter >= 40, 5000);
				monitor.ToolboxButtonPauseMonitor.PerformClick();
				Application.DoEvents();

				// B has no decimals: its read-out shows all of them, so that A + B can be checked from the read-outs
				model.Signals[2].UserDisplayFormat = UserDisplayFormat.float_format;

				// Sum becomes the active signal, then the left cursor is dragged near the newest sample
				ComboBox active = monitor.ComboActiveSignal;
				active.SelectedIndex = Enumerable.Range(0, active.Items.Count).First(i => active.Items[i].ToString().Contains("Sum"));
				PictureBox strip = monitor.CursorCtrl;
				PictureBox chart = monitor.ChartCtrl;
				int offset = chart.PointToScreen(Point.Empty).X - strip.PointToScreen(Point.Empty).X;
				int from = offset + (int)Math.Round(model.CursorLeftPercent * chart.Width / 100.0);
				int to = offset + chart.Width * 95 / 100;
				form.Presenter.cursorCtrl_MouseMove(strip, new MouseEventArgs(MouseButtons.None, 0, from, 5, 0));
				form.Presenter.cursorCtrl_MouseDown(strip, new MouseEventArgs(MouseButtons.Left, 1, from, 5, 0));
				form.Presenter.cursorCtrl_MouseMove(strip, new MouseEventArgs(MouseButtons.Left, 0, to, 5, 0));
				form.Presenter.cursorCtrl_MouseUp(strip, new MouseEventArgs(MouseButtons.Left, 1, to, 5, 0));
				Application.DoEvents();

				double a1 = Number(model.LabelY1[1].Text), b1 = Number(model.LabelY1[2].Text);
				Assert.InRange(Number(model.LabelY1[n].Text) - (a1 + b1), -1e-4, 1e-4);
				Assert.InRange(Number(model.LabelY1[n + 1].Text) - a1 * b1, -0.01, 0.01);
				Assert.Equal("y1 = " + model.LabelY1[n].Text, monitor.LabelSignalY1.Text);

				monitor.ToolboxButtonStopMonitor.PerformClick();
				form.Close();
			}
		}
	}
}
