/*
 * Runs the monitor against the example's server. Start launches reading that fills the model's
 * data and display buffers, Pause freezes the display, and Stop ends monitoring. Start must be
 * refused when there are no signals or when the server no longer has the signals' drive. Tests
 * press the toolbox buttons and pump messages until a buffer counter reaches a threshold.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows;
using Core.Lib.BaseClass;
using MonCtrlExample;
using Application = System.Windows.Forms.Application;
using Xunit;

namespace MonCtrlLib.Tests
{
	public class LiveMonitoringTests : MonitorFormTestBase
	{
		/// <summary>
		/// Value of a buffer slot that holds no sample; the asserts skip such slots.
		/// </summary>
		private const double NoData = 9.87654321e+09;

		[Fact]
		public void Start_ReadingThreadPutsTheDriveSamplesIntoTheModelBuffers()
		{
			using (var form = ShowForm(MessageBoxResult.No))
			{
				form.Monitor.ToolboxButtonStartMonitor.PerformClick();
				Assert.Equal(MonitorState.running, form.Model.MonitorState);
				Assert.True(form.Server.IsMonitoring);
				Assert.True(PumpUntil(() => form.Model.DataBufferFillIndex >= 20));
				form.Monitor.ToolboxButtonStopMonitor.PerformClick();

				// the recorded values of signal 0 are the drive's values at consecutive sampling instants
				int count = form.Model.DataBufferFillIndex;
				double[] recorded = form.Model.DataBuffer[0].Take(count).ToArray();
				int first = Array.FindIndex(recorded, v => v != NoData);
				Assert.True(first >= 0);
				var parameter = form.Server.Drives[0].Parameters[0];
				// Step is one cycle in ticks; for example, a 10 ms cycle is 100000 ticks. Rounding
				// the current ticks down to a multiple of the step gives the latest cycle instant.
				long step = form.Server.CycleTime * TimeSpan.TicksPerMillisecond;
				long now = DateTime.Now.Ticks / step * step;
				// Each cycle instant of the last 60 s is tried as the time of the first recorded
				// sample. The recording matches if, for one such start, every value is missing or
				// equals the parameter's value at its own cycle. More than two distinct values
				// rule out a flat curve.
				bool matches = Enumerable.Range(0, (int)(60 * TimeSpan.TicksPerSecond / step))
					.Select(k => new DateTime(now - k * step))
					.Any(t0 => Enumerable.Range(first, count - first)
						.All(i => recorded[i] == NoData || recorded[i] == parameter.ValueAt(t0.AddTicks((i - first) * step))));
				Assert.True(matches);
				Assert.True(recorded.Distinct().Count() > 2);

				// the display buffer shows the same samples
				var shown = Enumerable.Range(0, form.Model.DisplayBufferLen).Select(m => form.Model.DisplayBuffer[0, m]).Where(v => v != NoData).ToList();
				Assert.True(shown.Count >= 10);
				Assert.All(shown, v => Assert.Contains(v, form.Model.DataBuffer[0]));
				Assert.True(form.Monitor.GetMeasurementTimeInSeconds() > 0);
				form.Close();
			}
		}

		[Fact]
		public void PauseFreezesTheDisplay_ResumeAndStopKeepTheRecordedCurves()
		{
			using (var form = ShowForm(MessageBoxResult.No))
			{
				form.Monitor.ToolboxButtonStartMonitor.PerformClick();
				Assert.True(PumpUntil(() => form.Model.DisplayBufferDataCounter >= 20));

				form.Monitor.ToolboxButtonPauseMonitor.PerformClick();
				Assert.Equal(MonitorState.paused, form.Model.MonitorState);
				// A condition that is never true makes PumpUntil pump for the given time. The
				// display copy taken after 200 ms must stay the same over the next 500 ms.
				PumpUntil(() => false, 200);
				var frozen = (double[,])form.Model.DisplayBuffer.Clone();
				PumpUntil(() => false, 500);
				Assert.Equal(frozen, form.Model.DisplayBuffer);

				// Start resumes: the curves recorded before the pause stay on screen
				int before = frozen.Cast<double>().Count(v => v != NoData);
				form.Monitor.ToolboxButtonStartMonitor.PerformClick();
				Assert.Equal(MonitorState.running, form.Model.MonitorState);
				Assert.True(form.Model.DisplayBuffer.Cast<double>().Count(v => v != NoData) >= before);

				form.Monitor.ToolboxButtonStopMonitor.PerformClick();
				Assert.Equal(MonitorState.stopped, form.Model.MonitorState);
				Assert.False(form.Server.IsMonitoring);
				var stopped = (double[,])form.Model.DisplayBuffer.Clone();
				PumpUntil(() => false, 300);
				Assert.Equal(stopped, form.Model.DisplayBuffer);
				Assert.True(stopped.Cast<double>().Count(v => v != NoData) >= before);
				form.Close();
			}
		}

		[Fact]
		public void Start_WithNoSignal_IsRefused()
		{
			using (var form = ShowForm(MessageBoxResult.No))
			{
				form.Model.Signals.Clear();
				form.Monitor.AddParameters(new List<ParameterBaseDTO>());

				form.Monitor.ToolboxButtonStartMonitor.PerformClick();
				Application.DoEvents();

				Assert.Equal(MonitorState.idle, form.Model.MonitorState);
				Assert.False(form.Server.IsMonitoring);
				form.Close();
			}
		}

		[Fact]
		public void Start_FailedOnTheServer_StaysIdle()
		{
			using (var form = ShowForm(MessageBoxResult.No))
			{
				// the signals' drive is gone: the server does not know the items to monitor
				Assert.True(form.Server.RemoveDrive(form.Server.Drives[0].Name));
				form.Monitor.ToolboxButtonStartMonitor.PerformClick();
				Application.DoEvents();

				Assert.Equal(MonitorState.idle, form.Model.MonitorState);
				Assert.False(form.Server.IsMonitoring);
				Assert.True(form.Monitor.ToolboxButtonStartMonitor.Enabled);
				form.Close();
			}
		}
	}
}
