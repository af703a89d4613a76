using System;
using System.IO;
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
	/// The monitor settings dialog's sample interval and temporary path, set through the dialog's own
	/// controls, are used by the next recording started with the Start button.
	/// </summary>
	public class SettingsOnRecordingTests : MonitorFormTestBase
	{
		[Fact]
		public void SampleIntervalAndTemporaryPathOfTheDialog_AreUsedByTheNextRecording()
		{
			string folder = Path.Combine(Path.GetTempPath(), "MonCtrlRecordingSettingsTest-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(folder);
			using (var form = ShowForm(MessageBoxResult.No))
			{

				var timer = new System.Windows.Forms.Timer { Interval = 100 };
				var before = Application.OpenForms.Cast<Form>().ToList();
				timer.Tick += (s, e) =>
				{
					Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => !before.Contains(f) && f.Visible);
					if (dialog == null)
					{
						return;
					}
					timer.Dispose();
					((CheckBox)dialog.Controls.Find("checkBoxInterval", true).Single()).Checked = false;
					((ComboBox)dialog.Controls.Find("comboBoxInterval", true).Single()).SelectedItem = 10;
					dialog.Controls.Find("PathForPaths", true).Single().Text = folder;
					((Button)dialog.Controls.Find("buttonOK", true).Single()).PerformClick();
				};
				timer.Start();
				form.Monitor.ToolboxButtonMonitorConfiguration.PerformClick();

				form.Monitor.ToolboxButtonStartMonitor.PerformClick();
				PumpUntil(() => form.Model.DataBufferFillIndex >= 50);
				form.Monitor.ToolboxButtonStopMonitor.PerformClick();

				// the drive samples every 10 ms, the recording's time axis counts 10 ms per sample
				Assert.Equal(10u, form.Server.CycleTime);
				Assert.Equal(form.Model.DataBufferFillIndex * 0.01, form.Monitor.GetMeasurementTimeInSeconds(), 6);
				// the recording's temporary folder is made in the chosen folder: year/month/day/hour/minute/second
				string chosen = form.Model.MonitorSettings.PathOfTemporaryFiles;
				Assert.Equal(folder + Path.DirectorySeparatorChar, chosen);
				Assert.Equal(folder, Path.GetFullPath(Path.Combine(form.Model.FileDirectory, "../../../../../..")));
				Assert.True(Directory.Exists(form.Model.FileDirectory));
				form.Close();
				Directory.Delete(chosen, true);
			}
			if (Directory.Exists(folder))
			{
				Directory.Delete(folder, true);
			}
		}
	}
}
