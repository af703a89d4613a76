/*
 * Checks the signal panel and legend editors through their controls and protected event raisers.
 * The combos and the visibility box change the chosen signal's pen and show flag. The alarm-high
 * box refuses out-of-range values with one message, and a max-value box opened over a legend cell
 * applies its value on Enter. A zero-width column must paint without a thread exception, and the
 * mask column must open the mask dialog.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows;
using System.Windows.Forms;
using MonCtrlExample;
using Application = System.Windows.Forms.Application;
using Xunit;

namespace MonCtrlLib.Tests
{
	public class LegendSignalPanelTests : MonitorFormTestBase
	{
		[Fact]
		public void SignalPanelCombos_ChangeColourStyleWidthAndVisibilityOfTheChosenSignal()
		{
			using (var form = ShowForm(MessageBoxResult.Yes))
			{
				var monitor = form.Monitor;
				// Signal 1 becomes the target of the combos below; DoEvents lets the selection be
				// handled before they change.
				monitor.ComboSignal.SelectedIndex = 1;
				Application.DoEvents();

				monitor.ComboColor.SelectedIndex = monitor.ComboColor.Items.IndexOf("Lime");
				monitor.ComboLineStyle.SelectedIndex = monitor.ComboLineStyle.Items.IndexOf("Dash");
				monitor.ComboLineWidth.SelectedIndex = monitor.ComboLineWidth.Items.IndexOf("3 px");
				monitor.CheckBoxSignalVisible.Checked = false;
				Application.DoEvents();

				var pen = form.Model.Signals[1].SignalPen;
				Assert.Equal(Color.Lime.ToArgb(), pen.Color.ToArgb());
				Assert.Equal(DashStyle.Dash, pen.DashStyle);
				Assert.Equal(3f, pen.Width);
				Assert.False(form.Model.CheckBoxShowSignal[1].Checked);
				// Signal 0 is still red, so the changes went only to the chosen signal.
				Assert.Equal(Color.Red.ToArgb(), form.Model.Signals[0].SignalPen.Color.ToArgb());
				form.Close();
			}
		}

		[Fact]
		public void HidingAndShowingARecordedSignal_KeepsTheRecordedCurvesOfAllSignals()
		{
			using (var form = ShowForm(MessageBoxResult.Yes))
			{
				var monitor = form.Monitor;
				// Sample i of signal j is j * 1000 + i, so signal 1, sample 2 is 1002 and no two
				// curves share a value. FetchDataIntoDisplayBuffer(-1) brings them into the
				// display buffer, whose first 50 columns are compared.
				var recorded = Record(form, 50, (j, i) => j * 1000.0 + i);
				monitor.FetchDataIntoDisplayBuffer(-1);
				Func<int, double[]> shown = j => Enumerable.Range(0, 50).Select(i => form.Model.DisplayBuffer[j, i]).ToArray();
				monitor.ComboSignal.SelectedIndex = 1;
				Application.DoEvents();

				monitor.CheckBoxSignalVisible.Checked = false;
				Assert.False(form.Model.CheckBoxShowSignal[1].Checked);
				Assert.Equal(recorded[0], shown(0));

				monitor.CheckBoxSignalVisible.Checked = true;
				Assert.Equal(recorded[0], shown(0));
				Assert.Equal(recorded[1], shown(1));
				form.Close();
			}
		}

		[Fact]
		public void AlarmHighOutsideTheSignalRange_IsRefusedWithItsMessage()
		{
			using (var form = ShowForm(MessageBoxResult.Yes))
			{
				var monitor = form.Monitor;
				form.Model.SelectedSignal = 1;
				double before = form.Model.Signals[1].AlarmLimitHigh;

				// A limit 100 above the maximum is refused: the old limit stays and exactly one
				// message appears. The valid 15 that follows adds no second message.
				monitor.TextBoxAlarmHigh.Text = (form.Model.Signals[1].MaxValue + 100).ToString();
				Raise(monitor.TextBoxAlarmHigh, "OnLeave", EventArgs.Empty);
				Assert.Equal(before, form.Model.Signals[1].AlarmLimitHigh);
				Assert.Single(form.MessageWindowService.Shown);

				monitor.TextBoxAlarmHigh.Text = "15";
				Raise(monitor.TextBoxAlarmHigh, "OnLeave", EventArgs.Empty);
				Assert.Equal(15, form.Model.Signals[1].AlarmLimitHigh);
				Assert.Single(form.MessageWindowService.Shown);
				form.Close();
			}
		}

		[Fact]
		public void MaxValueTypedInTheLegendBox_IsAppliedByEnter()
		{
			using (var form = ShowForm(MessageBoxResult.Yes))
			{
				var monitor = form.Monitor;
				Rectangle cell = monitor.ListViewLegend.Items[1].SubItems[6].Bounds;
				Raise(monitor.ListViewLegend, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, cell.X + 3, cell.Y + 3, 0));
				Application.DoEvents();
				Assert.True(monitor.TextBoxMaxValue.Visible);
				Assert.Equal(cell.Location, monitor.TextBoxMaxValue.Location);

				monitor.TextBoxMaxValue.Text = "50";
				// A carriage-return key press stands for Enter: the value applies and the box
				// hides without any message.
				Raise(monitor.TextBoxMaxValue, "OnKeyPress", new KeyPressEventArgs('\r'));
				Assert.Equal(50, form.Model.Signals[1].MaxValue);
				Assert.False(monitor.TextBoxMaxValue.Visible);
				Assert.Empty(form.MessageWindowService.Shown);
				form.Close();
			}
		}

		[Fact]
		public void LegendColumnDraggedToZeroWidth_IsDrawnWithoutError()
		{
			using (var form = ShowForm(MessageBoxResult.Yes))
			{
				Exception error = null;
				// Exceptions thrown while painting on the UI thread arrive through
				// Application.ThreadException. The handler catches them during Refresh and
				// DoEvents and is removed before the assert.
				ThreadExceptionEventHandler handler = (s, e) => error = e.Exception;
				Application.ThreadException += handler;
				form.Monitor.ListViewLegend.Columns[3].Width = 0;
				form.Monitor.ListViewLegend.Refresh();
				Application.DoEvents();
				Application.ThreadException -= handler;

				Assert.Null(error);
				form.Close();
			}
		}

		[Fact]
		public void LegendMaskColumnOfABitSignal_OpensTheMaskDialogAndStoresTheChosenMask()
		{
			using (var form = ShowForm(MessageBoxResult.Yes))
			{
				var monitor = form.Monitor;
				int bitSignal = form.Model.Signals.FindIndex(s => s.BitNames != null && s.BitNames.Count > 0);
				Rectangle cell = monitor.ListViewLegend.Items[bitSignal].SubItems[3].Bounds;
				bool dialogSeen = false;
				// OnMouseClick shows the mask dialog modally and does not return until it closes.
				// A UI timer polling every 100 ms finds the dialog by type name, clears bit 3 and
				// presses OK.
				var timer = new System.Windows.Forms.Timer { Interval = 100 };
				timer.Tick += (s, e) =>
				{
					Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "DialogSignalMask");
					if (dialog == null)
						return;
					timer.Stop();
					dialogSeen = true;
					((CheckBox)dialog.Controls.Find("chkBit3", true)[0]).Checked = false;
					((Button)dialog.Controls.Find("btnOK", true)[0]).PerformClick();
				};
				timer.Start();
				Raise(monitor.ListViewLegend, "OnMouseClick", new MouseEventArgs(MouseButtons.Left, 1, cell.X + 3, cell.Y + 3, 0));
				timer.Stop();

				Assert.True(dialogSeen);
				// Clearing bit 3 of a full mask leaves 0xFFFFFFF7.
				Assert.Equal(0xFFFFFFF7u, form.Model.Signals[bitSignal].Mask);
				form.Close();
			}
		}
	}
}
