/*
 * Drives the example window's arithmetic signals dialog and checks what the model keeps. The first
 * test fills the modal dialog from a WinForms timer, adding Sum, Product and a second Sum, each
 * made from the operands at indexes 0 and 3. It expects the repeated name to be refused with one
 * warning, then starts monitoring and compares the computed rows of the display buffer with their
 * operands. The second test opens the dialog three times to show that a signal added and then
 * cancelled is neither kept nor listed again.
 */
using System;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Forms;
using Core.Lib.UserControls.MessageWindowServices;
using MonCtrlExample;
using Application = System.Windows.Forms.Application;
using Xunit;

namespace MonCtrlLib.Tests
{
	public class ArithmeticSignalsTests : MonitorFormTestBase
	{
		[Fact]
		public void SumAndProductOfTwoSignals_AreComputedForEverySampleWhileMonitoring()
		{
			using (var form = ShowForm(MessageBoxResult.Yes))
			{
				var monitor = form.Monitor;

				// the dialog is modal: fill it in from a timer while it is shown
				int step = 0;
				var timer = new System.Windows.Forms.Timer { Interval = 100 };
				timer.Tick += (s, e) =>
				{
					Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "DialogArithmeticSignals");
					// Ticks that fire before the dialog is open return here without advancing
					// step.
					if (dialog == null)
						return;
					Func<string, Control> find = name => dialog.Controls.Find(name, true)[0];
					var op = (ComboBox)find("cbArithOper");
					string[] names = { "Sum", "Product", "Sum" };
					string[] operators = { "ADD", "MUL", "ADD" };
					// step counts only the ticks that found the dialog: ticks 0, 1 and 2 each add
					// one signal, and tick 3 stops the timer and presses OK.
					if (step < 3)
					{
						((ComboBox)find("cbA")).SelectedIndex = 0;
						((ComboBox)find("cbB")).SelectedIndex = 3;
						// The operator is chosen by its displayed text, so the combo's items must
						// render as ADD and MUL.
						op.SelectedItem = op.Items.Cast<object>().First(o => o.ToString() == operators[step]);
						find("textName").Text = names[step];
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
				// Stopped again here so that no tick can run after the dialog has closed some
				// other way.
				timer.Stop();

				// the duplicated name was refused
				Assert.Equal(new[] { "Sum", "Product" }, form.Model.ArithmeticSignals.Select(a => a.Name));
				// The third add repeats the name Sum, so exactly one warning must be among the
				// dialogs the form's message window service recorded.
				Assert.Single(form.MessageWindowService.Shown, d => d.Key == DialogType.Warning);
				Assert.Equal(form.Model.Signals.Count + 2, monitor.ListViewLegend.Items.Count);

				monitor.ToolboxButtonStartMonitor.PerformClick();
				PumpUntil(() => form.Model.DisplayBufferDataCounter >= 6, 5000);

				double[,] buffer = form.Model.DisplayBuffer;
				int n = form.Model.Signals.Count;
				// Rows n and n + 1 follow the n drive signals and hold Sum and Product; at most
				// five columns are compared, to six decimal places.
				int samples = Math.Min(form.Model.DisplayBufferDataCounter, 5);
				Assert.True(samples >= 3, "no samples recorded");
				for (int k = 1; k < samples; k++)
				{
					double a = buffer[0, k], b = buffer[3, k];
					Assert.Equal(a + b, buffer[n, k], 6);
					Assert.Equal(a * b, buffer[n + 1, k], 6);
				}

				monitor.ToolboxButtonStopMonitor.PerformClick();
				form.Close();
			}
		}

		[Fact]
		public void CancelledSignal_IsNotListedAgainNorKeptByOk()
		{
			using (var form = ShowForm(MessageBoxResult.Yes))
			{
				var button = form.Monitor.ToolboxButtonArithmeticSignals;
				// add types a name, presses Add and closes the dialog with the named button,
				// leaving the operands and operator at the dialog's defaults.
				Action<Form, string, string> add = (dialog, name, close) =>
				{
					dialog.Controls.Find("textName", true)[0].Text = name;
					((Button)dialog.Controls.Find("buttonAdd", true)[0]).PerformClick();
					((Button)dialog.Controls.Find(close, true)[0]).PerformClick();
				};
				OnDialog(dialog => add(dialog, "Sum", "buttonOk"));
				button.PerformClick();
				OnDialog(dialog => add(dialog, "Diff", "buttonCancel"));
				button.PerformClick();
				Assert.Equal(new[] { "Sum" }, form.Model.ArithmeticSignals.Select(a => a.Name));

				string[] listed = null;
				// The third opening only reads the list view and closes with OK, which must not
				// bring Diff back.
				OnDialog(dialog =>
				{
					listed = ((ListView)dialog.Controls.Find("listViewSignals", true)[0]).Items.Cast<ListViewItem>().Select(item => item.Text).ToArray();
					((Button)dialog.Controls.Find("buttonOk", true)[0]).PerformClick();
				});
				button.PerformClick();
				Assert.Equal(new[] { "Sum" }, listed);
				Assert.Equal(new[] { "Sum" }, form.Model.ArithmeticSignals.Select(a => a.Name));
				form.Close();
			}
		}
	}
}
