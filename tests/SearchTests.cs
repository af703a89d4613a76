using System;
using System.Diagnostics;
using System.Globalization;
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
	/// <summary>
	/// The search row (condition, level, search backwards / forwards) on a stopped recording of 5000
	/// samples, longer than the chart shows: signal 0 (active) rises through the level 5005 once per
	/// 1000 samples, at samples 501, 1501 ... 4501, whose values 5010, 5011 ... 5014 tell them apart.
	/// </summary>
	public class SearchTests : MonitorFormTestBase
	{
		private const int Samples = 5000;

		private static MonitorForm ShowRecording()
		{
			var form = ShowForm(MessageBoxResult.OK);

			MonitorControlModel model = form.Model;
			model.DisplayBuffer = new double[model.Signals.Count, model.DisplayBufferLen];
			model.DataBuffer = new double[model.MaxNumberOfSignals][];
			for (int i = 0; i < model.Signals.Count; i++)
			{
				model.DataBuffer[i] = new double[form.Monitor.DataBufferLength];
				for (int k = 0; k < Samples; k++)
				{
					model.DataBuffer[i][k] = i == 0 ? (k % 1000) * 10 + k / 1000 : 100 * Math.Sin(k / 50.0);
				}
			}
			model.DataBufferFillIndex = Samples;
			model.NumberOfFiles = 0;
			model.MonitorState = MonitorState.stopped;
			form.Monitor.FetchDataIntoDisplayBuffer(-1);
			Application.DoEvents();
			return form;
		}

		/// <summary>Clicks a search button and lets the paint timer carry the search out.</summary>
		private static void Search(MonitorForm form, string level, Button button)
		{
			form.Monitor.TextBoxLevel.Text = level;
			button.PerformClick();
			var watch = Stopwatch.StartNew();
			do
			{
				Application.DoEvents();
				Thread.Sleep(20);
			}
			while ((form.Model.AskedToSearch != 0 || form.Model.SearchingInProgress) && watch.ElapsedMilliseconds < 5000);
		}

		private static int SearchErrors(MonitorForm form) =>
			form.MessageWindowService.Shown.Count(d => d.Key == DialogType.Error && d.Value.Text == "Error_Search");

		[Fact]
		public void SearchingBackwardsAndForwards_PutsTheCursorOnTheRisingEdges()
		{
			using (MonitorForm form = ShowRecording())
			{
				MonitorControl view = form.Monitor;
				Assert.Equal(0, view.ComboBoxSearch.SelectedIndex);

				// the chart shows the last samples: the crossings lie before them
				Search(form, "5005", view.ToolboxButtonSearchBackwards);
				Assert.Equal("y1 = 5014.0", view.LabelSignalY1.Text);
				Assert.True(view.HScrollBar.Value > 0);

				Search(form, "5005", view.ToolboxButtonSearchBackwards);
				Assert.Equal("y1 = 5013.0", view.LabelSignalY1.Text);

				Search(form, "5005", view.ToolboxButtonSearchForwards);
				Assert.Equal("y1 = 5014.0", view.LabelSignalY1.Text);
				Assert.Equal(0, SearchErrors(form));
				form.Close();
			}
		}

		/// <summary>The time of the left cursor, from its read-out "t1 = time : value".</summary>
		private static double CursorTime(MonitorControl view) =>
			double.Parse(view.LabelLeftCursor2.Text.Split('=', ':')[1], CultureInfo.CurrentCulture);

		[Fact]
		public void AfterALiveRecording_TheSearchLandsOnTheDrivesCrossings_ForwardsAndBackToTheStart()
		{
			using (var form = ShowForm(MessageBoxResult.No))
			{
				// a recording of 300 samples at known instants, more than the display buffer holds: it stops as a ring
				DateTime start = RecordOnTheDrive(form, 299);
				MonitorControl view = form.Monitor;

				// the times of the samples where the position ramp rises above 200
				var position = form.Server.Drives[0].Parameters.First(p => p.Name == "Position");
				Func<int, double> value = k => Math.Round(position.ValueAt(start.AddMilliseconds(k * form.Server.CycleTime)));
				double interval = form.Server.CycleTime / 1000.0;
				double[] crossings = Enumerable.Range(1, 299).Where(k => value(k - 1) <= 200 && value(k) > 200).Select(k => k * interval).ToArray();

				ComboBox active = view.ComboActiveSignal;
				active.SelectedIndex = Enumerable.Range(0, active.Items.Count).First(i => active.Items[i].ToString().Contains("Position"));
				double cursor = CursorTime(view);
				Search(form, "200", view.ToolboxButtonSearchForwards);
				int next = Array.FindIndex(crossings, t => t > cursor);
				Assert.InRange(CursorTime(view) - crossings[next], -interval / 2, interval / 2);

				// backwards to the first crossing, scrolling to the start of the recording
				for (int i = next - 1; i >= 0; i--)
				{
					Search(form, "200", view.ToolboxButtonSearchBackwards);
					Assert.InRange(CursorTime(view) - crossings[i], -interval / 2, interval / 2);
				}
				Assert.Equal(0, SearchErrors(form));
				Search(form, "200", view.ToolboxButtonSearchBackwards);
				Assert.Equal(1, SearchErrors(form));
				form.Close();
			}
		}

		[Fact]
		public void ALevelThatIsNoNumber_OrALevelNeverCrossed_IsReported()
		{
			using (MonitorForm form = ShowRecording())
			{
				MonitorControl view = form.Monitor;
				double cursor = form.Model.CursorLeftPercent;

				Search(form, "level", view.ToolboxButtonSearchBackwards);
				Assert.Equal(1, SearchErrors(form));
				Assert.Equal(cursor, form.Model.CursorLeftPercent);

				Search(form, "99999", view.ToolboxButtonSearchBackwards);
				Assert.Equal(2, SearchErrors(form));
				Assert.True(form.Model.CursorLeftPercent < 0);
				Assert.True(view.ToolboxButtonSearchForwards.Enabled);
				form.Close();
			}
		}
	}
}
