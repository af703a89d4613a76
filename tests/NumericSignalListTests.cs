using System;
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
	/// The Signal list button of the toolbox: a window listing the samples shown on the chart, the
	/// newest first, one column per signal in its display format.
	/// </summary>
	public class NumericSignalListTests : MonitorFormTestBase
	{
		private const double NoData = 9.87654321e+09;

		private static double Time(ListViewItem row) => double.Parse(row.SubItems[0].Text, CultureInfo.CurrentCulture);

		[Fact]
		public void SignalListButton_ListsTheNewestSamplesOfEachSignal_AndFollowsTheRecording()
		{
			using (var form = ShowForm(MessageBoxResult.No))
			{
				MonitorControlModel model = form.Model;

				form.Monitor.ToolboxButtonStartMonitor.PerformClick();
				Assert.True(PumpUntil(() => model.DisplayBufferDataCounter >= 20));
				form.Monitor.ToolboxButtonSignalList.PerformClick();
				NumericSignalList first = model.NumericSignals;
				Assert.NotNull(first);
				double firstTime = Time(first.ListViewSignals.Items[0]);

				int counter = model.DisplayBufferDataCounter;
				Assert.True(PumpUntil(() => model.DisplayBufferDataCounter >= counter + 20));
				form.Monitor.ToolboxButtonStopMonitor.PerformClick();
				form.Monitor.ToolboxButtonSignalList.PerformClick();
				Application.DoEvents();

				// the button replaces the window by one with the samples recorded since
				NumericSignalList list = model.NumericSignals;
				Assert.True(first.IsDisposed);
				Assert.True(list.Visible);
				ListView view = list.ListViewSignals;
				Assert.Equal(model.Signals.Select(s => s.Name), view.Columns.Cast<ColumnHeader>().Skip(1).Select(c => c.Text));
				Assert.True(Time(view.Items[0]) > firstTime);

				// row r: the time and the values of the sample r steps before the newest one
				double interval = model.MonitorSettings.SampleInterval / 1e6;
				// (the oldest one, at time 0, may be left out: the times are counted down by subtraction)
				int rows = Math.Min(model.DisplayBufferDataCounter, 1 + (int)Math.Ceiling(model.MonCtrlStyle.TimeScaleLength / interval));
				Assert.InRange(view.Items.Count, rows - 1, rows);
				for (int r = 0; r < view.Items.Count; r++)
				{
					ListViewItem row = view.Items[r];
					int sample = (model.DisplayBufferFillIndex - r + model.DisplayBufferLen) % model.DisplayBufferLen;
					Assert.Equal(interval * (model.DisplayBufferDataCounter - 1 - r), Time(row), 6);
					for (int s = 0; s < model.Signals.Count; s++)
					{
						double value = model.DisplayBuffer[s, sample];
						string expected = value == NoData ? "" : model.Signals[s].GetValueAsString(value);
						Assert.Equal(expected, row.SubItems[s + 1].Text);
					}
				}
				form.Close();
			}
		}
		[Fact]
		public void OpenSignalList_FollowsTheRecording_WithTheValuesOfTheKnownSignals()
		{
			using (var form = new MonitorForm())
			{
				DateTime start = new DateTime(2026, 1, 1, 12, 0, 0);
				DateTime now = start;
				form.Server.Clock = () => now;
				form.MessageWindowService.Responder = (type, configuration) => MessageBoxResult.No;
				form.Show();
				Application.DoEvents();
				MonitorControlModel model = form.Model;

				// the drive samples at known instants: the first one is the start
				form.Monitor.ToolboxButtonStartMonitor.PerformClick();
				now = start.AddMilliseconds(40 * form.Server.CycleTime);
				Assert.True(PumpUntil(() => model.DisplayBufferDataCounter == 41));
				form.Monitor.ToolboxButtonSignalList.PerformClick();
				NumericSignalList list = model.NumericSignals;
				ListView view = list.ListViewSignals;
				Assert.Equal(2.0, Time(view.Items[0]), 6);

				// the recording goes on: the open window shows the new samples, newest first
				now = start.AddMilliseconds(80 * form.Server.CycleTime);
				Assert.True(PumpUntil(() => view.Items.Count > 0 && Math.Abs(Time(view.Items[0]) - 4.0) < 1e-6));
				Assert.Same(list, model.NumericSignals);
				Assert.Equal(model.Signals.Select(s => s.Name), view.Columns.Cast<ColumnHeader>().Skip(1).Select(c => c.Text));
				var drive = form.Server.Drives[0];
				foreach (string name in new[] { "SpeedActual", "MotorCurrent", "Position" })
				{
					int s = model.Signals.FindIndex(signal => signal.Name == name);
					for (int r = 0; r < 3; r++)
					{
						ListViewItem row = view.Items[r];
						double known = drive.Parameters.First(p => p.Name == name).ValueAt(start.AddSeconds(Time(row)));
						Assert.Equal(model.Signals[s].GetValueAsString(known), row.SubItems[s + 1].Text);
					}
				}

				// closed by its window: the recording goes on without it
				list.Close();
				now = start.AddMilliseconds(100 * form.Server.CycleTime);
				Assert.True(PumpUntil(() => model.DisplayBufferDataCounter == 101));
				Assert.True(list.IsDisposed);
				Assert.Same(list, model.NumericSignals);
				form.Monitor.ToolboxButtonStopMonitor.PerformClick();
				form.Close();
			}
		}
	}
}
