/*
 * Saves a synthetic recording with the Save button and reads it back with Open, through real file
 * dialogs that FileDialogAnswerer fills in. Tests compare signal settings and buffers, combine two
 * files, and check the messages for a path that cannot be written and for a file of another
 * format. Each test uses a new temp path.
 */
using System;
using System.Collections.Generic;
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
	/// <summary>
	/// Saving the recorded data to a monitor file and opening monitor files, through the example's
	/// window: the file dialogs and the success message box are answered as a person would (the
	/// file name typed, then Save / Open / OK clicked).
	/// </summary>
	public class MonitorFileTests : MonitorFormTestBase
	{
		/// <summary>
		/// Number of samples Record writes and the tests compare after reading back.
		/// </summary>
		private const int Samples = 100;

		[Fact]
		public void SaveButton_WritesTheRecordingThatTheOpenButtonReadsBack()
		{
			string path = NewPath();
			using (var form = ShowForm(MessageBoxResult.Yes))
			using (new FileDialogAnswerer(form, () => path))
			{
				var recorded = Record(form);
				// Describe joins name, group, unit, range and pen into one string per signal, so
				// equal lists mean the settings survived.
				var expected = form.Model.Signals.Select(Describe).ToList();

				form.Monitor.ToolboxButtonSaveFile.PerformClick();
				Assert.True(File.Exists(path));

				form.Monitor.ToolboxButtonOpenFile.PerformClick();

				Assert.Equal(MonitorMode.FileData, form.Model.MonitorMode);
				Assert.Equal(expected, form.Model.Signals.Select(Describe).ToList());
				for (int j = 0; j < recorded.Length; j++)
				{
					// The data buffer is longer than the recording, so only the first Samples
					// values are compared.
					Assert.Equal(recorded[j], form.Model.DataBuffer[j].Take(Samples).ToArray());
				}
				Assert.DoesNotContain(form.MessageWindowService.Shown, d => d.Key == DialogType.Error || d.Key == DialogType.Warning);
				form.Close();
			}
			File.Delete(path);
		}

		[Fact]
		public void OpenMonitorFile_ShowsTheFileSignalsInLegendAndChartBuffer()
		{
			string path = NewPath();
			using (var form = ShowForm(MessageBoxResult.Yes))
			using (new FileDialogAnswerer(form, () => path))
			{
				var recorded = Record(form);
				form.Monitor.ToolboxButtonSaveFile.PerformClick();

				form.Monitor.OpenMonitorFile();

				Assert.Equal(recorded.Length, form.Model.Signals.Count);
				Assert.Equal(form.Model.Signals.Select(s => s.FaceName), form.Monitor.ListViewLegend.Items.Cast<ListViewItem>().Select(i => i.Text));
				Assert.Equal(Samples, form.Model.NumberOfMeasurements);
				for (int j = 0; j < recorded.Length; j++)
				{
					Assert.Equal(recorded[j], Enumerable.Range(0, Samples).Select(i => form.Model.DisplayBuffer[j, i]).ToArray());
				}
				form.Close();
			}
			File.Delete(path);
		}

		[Fact]
		public void OpenAFileThenAddAnother_ShowsBothOnTheirOwnRangesAtTheFileInterval()
		{
			// The answerer reads the captured path at each dialog, so setting it to pathB or pathA
			// chooses the file of the next save or open.
			string pathA = NewPath(), pathB = NewPath(), path = pathA;
			using (var form = ShowForm(MessageBoxResult.Yes))
			using (new FileDialogAnswerer(form, () => path))
			{
				var model = form.Model;
				var recordedA = Record(form);
				var rangesA = model.Signals.Select(s => new[] { s.MinValue, s.MaxValue }).ToList();
				form.Monitor.ToolboxButtonSaveFile.PerformClick();
				// The second recording keeps two signals with new ranges and a 20 ms interval.
				// Setting 50 ms before opening shows which interval each open applies.
				model.Signals.RemoveRange(2, model.Signals.Count - 2);
				(model.Signals[0].MinValue, model.Signals[0].MaxValue, model.Signals[1].MinValue, model.Signals[1].MaxValue) = (-10, 160, -5, 5);
				model.MonitorSettings.SampleInterval = 20000;
				Record(form);
				path = pathB;
				form.Monitor.ToolboxButtonSaveFile.PerformClick();
				model.MonitorSettings.SampleInterval = 50000;

				form.Monitor.OpenMonitorFile();
				// Opening file B alone takes its ranges and its 20000 interval.
				Assert.Equal(new[] { -10d, 160d, -5d, 5d }, new[] { model.ActualMin[0], model.ActualMax[0], model.ActualMin[1], model.ActualMax[1] });
				Assert.Equal(20000, model.MonitorSettings.SampleInterval);

				path = pathA;
				form.Monitor.OpenMonitorFile();

				// Adding file A places its signals after B's two, at index 2 + j, each with its
				// own range. The interval reads 50000 afterwards.
				Assert.Equal(2 + recordedA.Length, model.Signals.Count);
				for (int j = 0; j < recordedA.Length; j++)
				{
					Assert.Equal(rangesA[j], new[] { model.ActualMin[2 + j], model.ActualMax[2 + j] });
					Assert.Equal(recordedA[j], model.DataBuffer[2 + j].Take(Samples).ToArray());
				}
				Assert.Equal(50000, model.MonitorSettings.SampleInterval);
				form.Close();
			}
			File.Delete(pathA);
			File.Delete(pathB);
		}

		[Fact]
		public void SaveToAPathThatCannotBeWritten_ShowsTheError()
		{
			// A folder with a new GUID name does not exist, so the save fails. The error message
			// must name the path, and no file may be listed on the monitor.
			string path = Path.Combine(Path.GetTempPath(), "MonCtrlFileTest-no-such-folder-" + Guid.NewGuid().ToString("N"), "data.mon");
			using (var form = ShowForm(MessageBoxResult.Yes))
			using (new FileDialogAnswerer(form, () => path))
			{
				Record(form);

				form.Monitor.ToolboxButtonSaveFile.PerformClick();

				Assert.False(File.Exists(path));
				Assert.Contains(form.MessageWindowService.Shown, d => d.Key == DialogType.Error && d.Value.Text.Contains(path));
				Assert.Empty(form.Model.FilesOnMonitor);
				form.Close();
			}
		}

		[Fact]
		public void OpeningAFileThatIsNoMonitorFile_IsRefused()
		{
			string path = NewPath();
			// A length-prefixed string and an int make a file the monitor refuses with a warning.
			using (var writer = new BinaryWriter(File.Create(path)))
			{
				writer.Write("no monitor file");
				writer.Write(12345);
			}
			using (var form = ShowForm(MessageBoxResult.Yes))
			using (new FileDialogAnswerer(form, () => path))
			{
				form.Monitor.ToolboxButtonOpenFile.PerformClick();

				Assert.Contains(form.MessageWindowService.Shown, d => d.Key == DialogType.Warning);
				Assert.Empty(form.Model.Signals);
				Assert.NotEqual(MonitorMode.FileData, form.Model.MonitorMode);
				form.Close();
			}
			File.Delete(path);
		}

		private static string NewPath() => Path.Combine(Path.GetTempPath(), "MonCtrlFileTest-" + Guid.NewGuid().ToString("N") + ".mon");

		/// <summary>A stopped recording (see the base's Record): signal j holds j * 100 plus a sine.</summary>
		private static double[][] Record(MonitorForm form) => Record(form, Samples, (j, i) => j * 100.0 + Math.Sin(i / 7.0) * (j + 1));

		/// <summary>
		/// The pen colour is compared as ARGB because Color equality also compares names.
		/// </summary>
		private static string Describe(ISignal s) =>
			string.Join("|", s.Name, s.Group, s.Unit, s.MinValue, s.MaxValue, s.SignalPen.Color.ToArgb(), s.SignalPen.DashStyle, s.SignalPen.Width);
	}
}
