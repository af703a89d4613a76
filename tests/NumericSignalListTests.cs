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
	public class NumericSignalListTests : TestLayoutFolder
	{
		private const double NoData = 9.87654321e+09;

		private static double Time(ListViewItem row) => double.Parse(row.SubItems[0].Text, CultureInfo.CurrentCulture);

		[Fact]
		public void SignalListButton_ListsTheNewestSamplesOfEachSignal_AndFollowsTheRecording()
		{
			using (var form = new MonitorForm())
			{
				form.MessageWindowService.Responder = (type, configuration) => MessageBoxResult.No;
				form.Show();
				Application.DoEvents();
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
	}
}
