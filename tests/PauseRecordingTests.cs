/*
 * Tests that Pause freezes the display buffer while the data buffer keeps filling with drive
 * samples, and that Start afterwards puts the samples recorded during the pause on the display.
 * The test compares a snapshot of the display buffer with the live one, and a slice of DataBuffer
 * between the two fill indexes with what is shown after resuming.
 */
using System;
using System.Linq;
using System.Threading;
using System.Windows;
using MonCtrlExample;
using Application = System.Windows.Forms.Application;
using Xunit;

namespace MonCtrlLib.Tests
{
	public class PauseRecordingTests : MonitorFormTestBase
	{
		private const double NoData = 9.87654321e+09;

		[Fact]
		public void Pause_FreezesTheDisplayWhileTheDriveSamplesAreStillRecorded_ResumeShowsThem()
		{
			using (var form = ShowForm(MessageBoxResult.No))
			{
				form.Monitor.ToolboxButtonStartMonitor.PerformClick();
				Assert.True(PumpUntil(() => form.Model.DisplayBufferDataCounter >= 20));

				form.Monitor.ToolboxButtonPauseMonitor.PerformClick();
				Assert.Equal(MonitorState.paused, form.Model.MonitorState);
				// The condition is never true, so this only pumps messages until its limit of 200,
				// which lets pending display updates finish before the snapshot.
				PumpUntil(() => false, 200);
				int pausedAt = form.Model.DataBufferFillIndex;
				// Clone gives a separate array, so the later Equal compares against the state at
				// the pause and not the live buffer.
				var frozen = (double[,])form.Model.DisplayBuffer.Clone();

				// the reading thread goes on recording the drive's samples, the display stays
				Assert.True(PumpUntil(() => form.Model.DataBufferFillIndex >= pausedAt + 20));
				Assert.Equal(frozen, form.Model.DisplayBuffer);
				int resumedAt = form.Model.DataBufferFillIndex;
				double[] whilePaused = form.Model.DataBuffer[0].Skip(pausedAt).Take(resumedAt - pausedAt).ToArray();
				// Every sample taken during the pause holds a real value and not the NoData
				// marker.
				Assert.All(whilePaused, v => Assert.NotEqual(NoData, v));

				// Start resumes: the samples recorded during the pause are on the display
				form.Monitor.ToolboxButtonStartMonitor.PerformClick();
				Assert.Equal(MonitorState.running, form.Model.MonitorState);
				var shown = Enumerable.Range(0, form.Model.DisplayBufferLen).Select(m => form.Model.DisplayBuffer[0, m]).ToList();
				// The middle sample of the paused stretch must now appear in signal 0 of the
				// display buffer.
				Assert.Contains(whilePaused[whilePaused.Length / 2], shown);

				form.Monitor.ToolboxButtonStopMonitor.PerformClick();
				form.Close();
			}
		}
	}
}
