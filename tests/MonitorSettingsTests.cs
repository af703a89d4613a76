/*
 * Tests the monitor settings dialog and the time-based start and stop conditions on a form from
 * ShowForm, working it through its toolbox buttons and checking the model's MonitorSettings and
 * MonitorState. The dialog tests pass OnDialog a handler that fills the dialog's named controls
 * and closes it, then click the configuration button. The asserts made after that click show the
 * handler ran while the click was handled. The timing tests wait with PumpUntil for the state to
 * change. They then check that the time condition has gone back to byHand.
 */
using System;
using System.IO;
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
	public class MonitorSettingsTests : MonitorFormTestBase
	{
		[Fact]
		public void MonitorSettingsDialog_OkGivesSampleIntervalAndTemporaryPathToTheModel()
		{
			string folder = Path.Combine(Path.GetTempPath(), "MonCtrlSettingsTest");
			// The folder must exist for the dialog to take it as the temporary path.
			Directory.CreateDirectory(folder);
			using (var form = ShowForm(MessageBoxResult.Yes))
			{

				bool shown = false;
				OnDialog(dialog =>
				{
					shown = true;
					((CheckBox)Find(dialog, "checkBoxInterval")).Checked = false;
					((ComboBox)Find(dialog, "comboBoxInterval")).SelectedItem = 10;
					Find(dialog, "PathForPaths").Text = folder;
					((Button)Find(dialog, "buttonOK")).PerformClick();
				});
				form.Monitor.ToolboxButtonMonitorConfiguration.PerformClick();

				Assert.True(shown);
				Assert.Equal(10 * 1000, form.Model.MonitorSettings.SampleInterval);
				Assert.False(form.Model.MonitorSettings.UseAutoInterval);
				// StartsWith instead of Equal lets the stored path carry more after the folder,
				// such as a trailing separator.
				Assert.StartsWith(folder, form.Model.MonitorSettings.PathOfTemporaryFiles);
				form.Close();
			}
		}

		[Fact]
		public void MonitorSettingsDialog_RefusesAPathThatIsNotWritable()
		{
			// Neither of the two levels under the test folder is created, so the dialog cannot
			// write to this path.
			string missing = Path.Combine(Path.GetTempPath(), "MonCtrlSettingsTest", "missing", "deeper");
			using (var form = ShowForm(MessageBoxResult.OK))
			{
				string pathBefore = form.Model.MonitorSettings.PathOfTemporaryFiles;
				// Counting the messages first lets Skip look only at those raised by this click,
				// and Single requires exactly one of them.
				int dialogsBefore = form.MessageWindowService.Shown.Count;

				bool stillOpen = false;
				OnDialog(dialog =>
				{
					Find(dialog, "PathForPaths").Text = missing;
					((Button)Find(dialog, "buttonOK")).PerformClick();
					// The dialog is read right after OK: if it is still visible, OK was refused,
					// and Close then lets the button click return.
					stillOpen = dialog.Visible;
					dialog.Close();
				});
				form.Monitor.ToolboxButtonMonitorConfiguration.PerformClick();

				Assert.True(stillOpen);
				Assert.Equal(DialogType.WarningDialog, form.MessageWindowService.Shown.Skip(dialogsBefore).Single().Key);
				Assert.Equal(pathBefore, form.Model.MonitorSettings.PathOfTemporaryFiles);
				form.Close();
			}
		}

		[Fact]
		public void StartByTime_StartsTheRecordingAtTheStartTimeAndGoesBackToByHand()
		{
			using (var form = ShowForm(MessageBoxResult.No))
			{
				// The start lies two seconds ahead so that the dialog is filled before that time
				// passes.
				DateTime start = DateTime.Now.AddSeconds(2);
				OnDialog(dialog =>
				{
					((RadioButton)Find(dialog, "radioButtonStartByTime")).Checked = true;
					((DateTimePicker)Find(dialog, "dateTimePickerStart")).Value = start;
					((Button)Find(dialog, "buttonOK")).PerformClick();
				});
				form.Monitor.ToolboxButtonMonitorConfiguration.PerformClick();
				Assert.Equal(StartStopCondition.byTime, form.Model.MonitorSettings.StartCondition);

				Assert.True(PumpUntil(() => form.Model.MonitorState == MonitorState.running));
				Assert.True(form.Model.StartTime >= form.Model.MonitorSettings.StartTime);
				Assert.Equal(StartStopCondition.byHand, form.Model.MonitorSettings.StartCondition);
				form.Monitor.ToolboxButtonStopMonitor.PerformClick();
				form.Close();
			}
		}

		[Fact]
		public void StopByTime_StopsTheRecordingAfterTheDurationAndGoesBackToByHand()
		{
			using (var form = ShowForm(MessageBoxResult.No))
			{
				// The settings are set on the model directly, without the dialog.
				form.Model.MonitorSettings.StopCondition = StartStopCondition.byTime;
				form.Model.MonitorSettings.MeasurementDurationInSeconds = 1;
				form.Monitor.ToolboxButtonStartMonitor.PerformClick();
				Assert.Equal(MonitorState.running, form.Model.MonitorState);

				Assert.True(PumpUntil(() => form.Model.MonitorState == MonitorState.stopped));
				// At least the one-second duration has passed since the recording started.
				Assert.True(DateTime.Now >= form.Model.StartTime.AddSeconds(1));
				Assert.Equal(StartStopCondition.byHand, form.Model.MonitorSettings.StopCondition);
				form.Close();
			}
		}

		/// <summary>
		/// Controls.Find searches the nested controls, and Single throws unless exactly one control
		/// has the name.
		/// </summary>
		private static Control Find(Form dialog, string name) => dialog.Controls.Find(name, true).Single();
	}
}
