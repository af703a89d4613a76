using System;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using MonCtrlExample;
using Application = System.Windows.Forms.Application;
using Xunit;

namespace MonCtrlLib.Tests
{
	/// <summary>
	/// The two measurement cursors dragged on the cursor strip through the presenter's handlers, on
	/// the recording of <see cref="ChartNavigationTests.ShowRecording"/>: signal 0 (active) is a ramp
	/// whose value is its sample number.
	/// </summary>
	public class MeasurementCursorTests : MonitorFormTestBase
	{
		private static void Drag(MonitorForm form, double fromPercent, int toChartX)
		{
			MonitorControlPresenter presenter = form.Presenter;
			PictureBox strip = form.Monitor.CursorCtrl;
			PictureBox chart = form.Monitor.ChartCtrl;
			int offset = chart.PointToScreen(Point.Empty).X - strip.PointToScreen(Point.Empty).X;
			int from = offset + (int)Math.Round(fromPercent * chart.Width / 100.0);
			presenter.cursorCtrl_MouseMove(strip, new MouseEventArgs(MouseButtons.None, 0, from, 5, 0));
			presenter.cursorCtrl_MouseDown(strip, new MouseEventArgs(MouseButtons.Left, 1, from, 5, 0));
			presenter.cursorCtrl_MouseMove(strip, new MouseEventArgs(MouseButtons.Left, 0, offset + toChartX, 5, 0));
			presenter.cursorCtrl_MouseUp(strip, new MouseEventArgs(MouseButtons.Left, 1, offset + toChartX, 5, 0));
			Application.DoEvents();
		}

		private static double Number(string text) =>
			double.Parse(text.Substring(text.IndexOf('=') + 1).Trim(), CultureInfo.CurrentCulture);

		private static string[] Around(ISignal signal, double sample, string prefix)
		{
			int near = (int)Math.Round(sample);
			return new[] { near - 2, near - 1, near, near + 1, near + 2 }.Select(k => prefix + signal.GetValueAsString(k)).ToArray();
		}

		[Fact]
		public void DraggingBothCursors_ShowsTheirTimesAndTheRampValues()
		{
			using (MonitorForm form = ChartNavigationTests.ShowRecording())
			{
				MonitorControlModel model = form.Model;
				MonitorControl view = form.Monitor;
				int width = view.ChartCtrl.Width;
				Drag(form, model.CursorLeftPercent, width / 4);
				Drag(form, model.CursorRightPercent, 3 * width / 4);

				Assert.Equal(100.0 * (width / 4) / width, model.CursorLeftPercent, 6);
				Assert.Equal(100.0 * (3 * width / 4) / width, model.CursorRightPercent, 6);

				// the chart shows the last TimeScaleLength seconds, so a cursor at a quarter of the width
				// lies three quarters of that span before the newest sample
				double sampleTime = model.MonitorSettings.SampleInterval / 1e6;
				double newest = sampleTime * (model.DisplayBufferDataCounter - 1);
				double span = model.MonCtrlStyle.TimeScaleLength;
				double t1 = newest - span * (width - width / 4) / width;
				double t2 = newest - span * (width - 3 * width / 4) / width;
				Assert.Contains("t1 = ", view.LabelLeftCursor2.Text);
				Assert.Contains("t2 = ", view.LabelRightCursor2.Text);
				Assert.Equal(t2 - t1, Number(view.LabelSignalX2X1.Text), 2);
				// the ramp's value is its sample number: time over the sample interval (give or take a sample)
				ISignal ramp = model.Signals[0];
				Assert.Contains(view.LabelSignalY1.Text, Around(ramp, t1 / sampleTime, "y1 = "));
				Assert.Contains(view.LabelSignalY2.Text, Around(ramp, t2 / sampleTime, "y2 = "));
				form.Close();
			}
		}
	}
}
