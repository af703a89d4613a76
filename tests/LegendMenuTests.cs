/*
 * Drives the legend's right-click menu. ClickLegendMenu opens the menu by raising OnMouseDown on a
 * row's name cell, and a helper thread reads the open menu's items and clicks the wanted one
 * through the form's message loop. One test checks the limit columns against each signal's
 * formatted values and checks that Hexadecimal reformats only the first signal. The other checks
 * that Delete signal asks Yes/No and removes the signal and its row only on Yes.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows;
using System.Windows.Forms;
using Core.Lib.UserControls.MessageWindowServices;
using MonCtrlExample;
using Application = System.Windows.Forms.Application;
using Xunit;

namespace MonCtrlLib.Tests
{
	/// <summary>
	/// The legend's columns (the presenter's 13: minimum 5, maximum 6, alarm limits 11 and 12) and its
	/// right-click menu (display formats, Delete signal).
	/// </summary>
	public class LegendMenuTests : MonitorFormTestBase
	{
		private static MonitorForm ShowForm(Func<DialogType, MessageBoxResult> answer)
		{
			var form = new MonitorForm();
			// The answer depends on the dialog type, so a test can answer the Yes/No question
			// apart from other boxes.
			form.MessageWindowService.Responder = (type, configuration) => answer(type);
			form.Show();
			Application.DoEvents();
			return form;
		}

		/// <summary>
		/// Right-clicks the name of a legend row and clicks the menu item of that text. The menu runs
		/// its own loop until it closes (Mono's MenuTracker, which the form holds while it is open):
		/// a thread waits for it and has the form click the item.
		/// </summary>
		private static string[] ClickLegendMenu(MonitorForm form, int row, string text)
		{
			ListView legend = form.Monitor.ListViewLegend;
			System.Drawing.Rectangle cell = legend.Items[row].SubItems[0].Bounds;
			string[] items = null;
			// OnMouseDown does not return while the menu is open, so the polling runs on another
			// thread. It looks for the form's active tracker every 50 ms, at most 100 times, about
			// 5 s in all.
			var helper = new Thread(() =>
			{
				PropertyInfo activeTracker = typeof(Control).GetProperty("ActiveTracker", BindingFlags.Instance | BindingFlags.NonPublic);
				for (int i = 0; i < 100; i++)
				{
					Thread.Sleep(50);
					object tracker = activeTracker.GetValue(form);
					if (tracker == null)
						continue;
					var menu = (Menu)tracker.GetType().GetField("TopMenu", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(tracker);
					items = menu.MenuItems.Cast<MenuItem>().Select(m => m.Text).ToArray();
					MenuItem item = menu.MenuItems.Cast<MenuItem>().FirstOrDefault(m => m.Text == text);
					// The menu is closed and clicked on the UI thread through BeginInvoke.
					// Deactivating first ends the menu loop so that OnMouseDown returns, and then
					// the item's click runs. If no item has the text, the menu only closes.
					form.BeginInvoke(new Action(() =>
					{
						tracker.GetType().GetMethod("Deactivate", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public, null, Type.EmptyTypes, null).Invoke(tracker, null);
						item?.PerformClick();
					}));
					return;
				}
			}) { IsBackground = true };
			helper.Start();
			typeof(Control).GetMethod("OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance)
				.Invoke(legend, new object[] { new MouseEventArgs(MouseButtons.Right, 1, cell.X + 5, cell.Y + 3, 0) });
			// Waits at most 6 s for the helper. The returned items stay null if no menu was found.
			helper.Join(6000);
			Application.DoEvents();
			return items;
		}

		[Fact]
		public void LegendShowsLimitsOfEverySignal_AndTheHexadecimalMenuItemRewritesThem()
		{
			using (MonitorForm form = ShowForm(type => MessageBoxResult.Yes))
			{
				ListView legend = form.Monitor.ListViewLegend;
				Assert.Equal(13, legend.Columns.Count);
				for (int i = 0; i < form.Model.Signals.Count; i++)
				{
					ISignal signal = form.Model.Signals[i];
					ListViewItem row = legend.Items[i];
					Assert.Equal(signal.GetValueAsString(signal.MinValue), row.SubItems[5].Text);
					Assert.Equal(signal.GetValueAsString(signal.MaxValue), row.SubItems[6].Text);
					Assert.Equal(signal.GetValueAsString(signal.AlarmLimitLow), row.SubItems[11].Text);
					Assert.Equal(signal.GetValueAsString(signal.AlarmLimitHigh), row.SubItems[12].Text);
				}

				ISignal speed = form.Model.Signals[0];
				string decimalMaximum = legend.Items[0].SubItems[6].Text;
				string[] menu = ClickLegendMenu(form, 0, "Hexadecimal");

				Assert.Equal(new[] { "Default", "Hexadecimal", "Binary", "Float", "-", "Delete signal" }, menu);
				Assert.Equal(UserDisplayFormat.hexa_format, speed.UserDisplayFormat);
				// The displayed maximum must change, and it must equal the signal's own new
				// formatting, so the row was really redrawn and not just the format flag set.
				Assert.NotEqual(decimalMaximum, legend.Items[0].SubItems[6].Text);
				Assert.Equal(speed.GetValueAsString(speed.MaxValue), legend.Items[0].SubItems[6].Text);
				Assert.Equal(UserDisplayFormat.default_format, form.Model.Signals[1].UserDisplayFormat);
				form.Close();
			}
		}

		[Fact]
		public void DeleteSignalOfTheLegendMenu_AsksFirst_AndRemovesTheSignalAndItsRowOnYes()
		{
			MessageBoxResult answer = MessageBoxResult.No;
			using (MonitorForm form = ShowForm(type => type == DialogType.YesNo ? answer : MessageBoxResult.Yes))
			{
				int count = form.Model.Signals.Count;
				ISignal second = form.Model.Signals[1];

				ClickLegendMenu(form, 1, "Delete signal");
				// While the answer is No, exactly one Yes/No box is shown and the signal count is
				// unchanged. The lambda reads the captured answer, so setting it to Yes below
				// changes the reply to the second click.
				Assert.Single(form.MessageWindowService.Shown, d => d.Key == DialogType.YesNo);
				Assert.Equal(count, form.Model.Signals.Count);

				answer = MessageBoxResult.Yes;
				ClickLegendMenu(form, 1, "Delete signal");
				Assert.Equal(count - 1, form.Model.Signals.Count);
				Assert.DoesNotContain(second, form.Model.Signals);
				Assert.Equal(count - 1, form.Monitor.ListViewLegend.Items.Count);
				Assert.Equal(form.Model.Signals[1].FaceName, form.Monitor.ListViewLegend.Items[1].Text);
				form.Close();
			}
		}
	}
}
