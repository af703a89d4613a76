/*
 * Drives the zoom dialog, the horizontal scroll bar, the reset zoom button and the min value box
 * on a shown recording. It then checks the model values they change and the messages held by the
 * form's MessageWindowService. After each click, Application.DoEvents lets the control's handlers
 * run before the asserts read the model.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using MonCtrlExample;
using Application = System.Windows.Forms.Application;
using Xunit;

namespace MonCtrlLib.Tests
{
	/// <summary>
	/// The zoom dialog, the scroll bars, reset zoom and the min value box, on the stopped recording of
	/// <see cref="ChartNavigationTests.ShowRecording"/> (signal 0 is a ramp: its value is its sample number).
	/// </summary>
	public class ChartScrollZoomDialogTests : MonitorFormTestBase
	{
		[Fact]
		public void ZoomDialog_AndScrollBar_ChangeTheShownWindow_ResetZoomReturnsWithoutMessage()
		{
			using (MonitorForm form = ChartNavigationTests.ShowRecording())
			{
				MonitorControlModel model = form.Model;
				MonitorControl monitor = form.Monitor;
				int samples = model.DisplayBufferLen;

				monitor.ToolboxButtonZoom.PerformClick();
				Application.DoEvents();
				Assert.Same(monitor, model.DialogZoom.MonitorCtrl);
				// The dialog opens at 100%.
				Assert.Equal("100%", model.DialogZoom.ComboZoomY.Text);
				// Typing into the combo is enough to change the zoom; no OK is pressed. At 300%
				// the vertical scroll bar spans three chart heights, so a chart 200 pixels high
				// gives a Maximum of 600.
				model.DialogZoom.ComboZoomY.Text = "300%";
				Assert.Equal(3d, model.DialogZoom.ZoomFactorY);
				Assert.Equal(3 * monitor.ChartCtrl.Height, monitor.VScrollBar.Maximum);

				// the horizontal scroll bar moves the window back: the newest sample shown is 20 older
				monitor.HScrollBar.Value = 20;
				Application.DoEvents();
				// Signal 0 is a ramp, so the value at the fill index is a sample number. With 1000
				// samples, the newest sample shown after scrolling by 20 is 1000 - 1 - 20 = 979.
				Assert.Equal(samples - 1 - 20, model.DisplayBuffer[0, model.DisplayBufferFillIndex]);

				monitor.ToolboxButtonResetZoom.PerformClick();
				Application.DoEvents();
				Assert.Equal(1d, model.DialogZoom.ZoomFactorY);
				// Resetting the zoom brings the factor back to 1 without putting up any message.
				Assert.Empty(form.MessageWindowService.Shown);
				model.DialogZoom.Hide();
				form.Close();
			}
		}

		[Fact]
		public void InvalidMinValue_IsRefusedWithItsMessage_AValidOneSetsTheDisplayRange()
		{
			using (MonitorForm form = ChartNavigationTests.ShowRecording())
			{
				MonitorControlModel model = form.Model;
				TextBox box = form.Monitor.TextBoxMinValue;
				// The min value box acts on the selected signal, so signal 1 is selected first.
				model.SelectedSignal = 1;
				double min = model.Signals[1].MinValue, shownMin = model.ActualMin[1];

				box.Text = "abc";
				// Raising OnLeave is what makes the box check and apply its text. Typing alone
				// changes nothing.
				Raise(box, "OnLeave", EventArgs.Empty);
				// A minimum above the signal's maximum is refused, just as text that is not a
				// number is.
				box.Text = (model.Signals[1].MaxValue + 1).ToString();
				Raise(box, "OnLeave", EventArgs.Empty);
				// There are two refusals with one message each, and neither the signal's range nor
				// the chart's range moved.
				Assert.Equal(2, form.MessageWindowService.Shown.Count);
				Assert.Equal(min, model.Signals[1].MinValue);
				Assert.Equal(shownMin, model.ActualMin[1]);

				// Thirty below the old minimum is still below the maximum. It is accepted, reaches
				// both the signal and the chart's ActualMin, and adds no message.
				box.Text = (min - 30).ToString();
				Raise(box, "OnLeave", EventArgs.Empty);
				Assert.Equal(min - 30, model.Signals[1].MinValue);
				Assert.Equal(min - 30, model.ActualMin[1]);
				Assert.Equal(2, form.MessageWindowService.Shown.Count);
				form.Close();
			}
		}
	}
}
