/*
 * Puts a ready-made stopped recording into the model and drives the presenter's chart mouse
 * handlers to check rectangle zoom, zoom reset, and vertical zoom during live monitoring.
 * ShowRecording fills the data buffer, the display buffer and the value ranges directly, then
 * paints the chart. The tests call chartCtrl_MouseDown, chartCtrl_MouseMove and chartCtrl_MouseUp
 * in that order to act as one drag.
 */
using System;
using System.Drawing;
using System.Windows;
using System.Windows.Forms;
using MonCtrlExample;
using Application = System.Windows.Forms.Application;
using Xunit;

namespace MonCtrlLib.Tests
{
	/// <summary>
	/// Zoom by mouse through the presenter's own chart handlers, on a stopped recording put into the
	/// model: signal 0 is a ramp (its value is its sample number), the others a sine.
	/// </summary>
	public class ChartNavigationTests : MonitorFormTestBase
	{
		/// <summary>
		/// Internal, so other classes in the test assembly can call it.
		/// </summary>
		internal static MonitorForm ShowRecording()
		{
			var form = ShowForm(MessageBoxResult.OK);

			MonitorControlModel model = form.Model;
			int signals = model.Signals.Count;
			// For example, TimeScaleLength 10 and SampleInterval 1000 give 30 + 1000000 * 10 /
			// 1000 = 10030 samples.
			int length = 30 + (int)(1000000L * model.MonCtrlStyle.TimeScaleLength / model.MonitorSettings.SampleInterval);
			// Data rows get the larger of length and the presenter's DataBufferLength, while the
			// display buffer gets exactly length columns.
			int bufferLength = Math.Max(length, form.Presenter.DataBufferLength);
			model.DisplayBufferLen = length;
			model.DisplayBuffer = new double[signals, length];
			// Sized to MaxNumberOfSignals, but only the first signals rows are filled; the others
			// stay null.
			model.DataBuffer = new double[model.MaxNumberOfSignals][];
			for (int i = 0; i < signals; i++)
			{
				model.DataBuffer[i] = new double[bufferLength];
				for (int k = 0; k < bufferLength; k++)
				{
					model.DataBuffer[i][k] = i == 0 ? k : 100 * Math.Sin(k / 50.0 + i);
				}
				for (int k = 0; k < length; k++)
				{
					model.DisplayBuffer[i, k] = model.DataBuffer[i][k];
				}
				// The ranges match the data: 0 to length for the ramp and -100 to 100 for the
				// sines.
				model.ActualMin[i] = i == 0 ? 0 : -100;
				model.ActualMax[i] = i == 0 ? length : 100;
			}
			// The display buffer is full and its fill index is 0, the data fill index and
			// measurement count equal length, and the state is stopped, so the chart shows a
			// finished recording.
			model.DisplayBufferDataCounter = length;
			model.DisplayBufferFillIndex = 0;
			model.DataBufferFillIndex = length;   // the recording is in the data buffer
			model.NumberOfMeasurements = length;
			model.MonitorState = MonitorState.stopped;
			// Refresh paints the chart at once, and DoEvents handles any messages still queued
			// before the form is returned.
			form.Monitor.ChartCtrl.Refresh();
			Application.DoEvents();
			return form;
		}

		[Fact]
		public void DraggingARectangleOnTheChart_ZoomsIntoIt_AndResetZoomReturns()
		{
			using (MonitorForm form = ShowRecording())
			{
				MonitorControlPresenter presenter = form.Presenter;
				PictureBox chart = form.Monitor.ChartCtrl;
				MonitorControlModel model = form.Model;

				// a quarter of the width and of the height
				int x1 = chart.Width / 4, x2 = x1 + chart.Width / 4, y1 = chart.Height / 4, y2 = y1 + chart.Height / 4;
				presenter.chartCtrl_MouseDown(chart, new MouseEventArgs(MouseButtons.Left, 1, x1, y1, 0));
				presenter.chartCtrl_MouseMove(chart, new MouseEventArgs(MouseButtons.Left, 0, x2, y2, 0));
				presenter.chartCtrl_MouseUp(chart, new MouseEventArgs(MouseButtons.Left, 1, x2, y2, 0));
				Application.DoEvents();

				Assert.InRange(model.DialogZoom.ZoomFactorX, 3.5, 4.5);
				Assert.InRange(model.DialogZoom.ZoomFactorY, 3.5, 4.5);
				// A rectangle that starts a quarter of the way across scrolls the view to the
				// right, and the vertical scroll range grows beyond the chart height.
				Assert.True(form.Monitor.HScrollBar.Value > 0);
				Assert.True(form.Monitor.VScrollBar.Maximum > chart.Height);

				form.Monitor.ToolboxButtonResetZoom.PerformClick();
				Application.DoEvents();
				Assert.Equal(1d, model.DialogZoom.ZoomFactorX);
				Assert.Equal(1d, model.DialogZoom.ZoomFactorY);
				form.Close();
			}
		}

		[Fact]
		public void DraggingOnTheChartWhileMonitoring_ZoomsAndKeepsMonitoringTheNewestSamples()
		{
			using (MonitorForm form = ShowForm(MessageBoxResult.OK))
			{
				PictureBox chart = form.Monitor.ChartCtrl;
				form.Monitor.ToolboxButtonStartMonitor.PerformClick();
				Assert.True(PumpUntil(() => form.Model.DataBufferFillIndex >= 20));

				// a quarter of the height, the time window stays on the newest samples
				int x = chart.Width / 2, y1 = chart.Height / 4, y2 = y1 + chart.Height / 4;
				// The drag keeps the same x from down to up, so it has no width and only the
				// vertical factor is checked.
				form.Presenter.chartCtrl_MouseDown(chart, new MouseEventArgs(MouseButtons.Left, 1, x, y1, 0));
				form.Presenter.chartCtrl_MouseMove(chart, new MouseEventArgs(MouseButtons.Left, 0, x, y2, 0));
				form.Presenter.chartCtrl_MouseUp(chart, new MouseEventArgs(MouseButtons.Left, 1, x, y2, 0));

				Assert.InRange(form.Model.DialogZoom.ZoomFactorY, 3.5, 4.5);
				Assert.Equal(0, form.Monitor.HScrollBar.Value);
				Assert.Equal(MonitorState.running, form.Model.MonitorState);
				form.Monitor.ToolboxButtonStopMonitor.PerformClick();
				form.Close();
			}
		}
	}
}
