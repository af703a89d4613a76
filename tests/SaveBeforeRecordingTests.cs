/*
 * Records with Start and Stop, then presses Start again and answers Yes when asked to save. It
 * then opens the saved file and checks that the signal descriptions, the sample count and every
 * recorded sample come back. A WinForms timer handles the modal file dialogs and message boxes by
 * typing the path and clicking Save, Open or OK. The responder's answer is a captured variable, so
 * changing it later changes the replies that follow.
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
	/// A recording made with Start/Stop: Start again offers to save it; Yes saves it through the save
	/// file dialog and the file opens back with the recorded signals and samples.
	/// </summary>
	public class SaveBeforeRecordingTests : MonitorFormTestBase
	{
		[Fact]
		public void StartAfterARecording_OffersToSaveIt_AndTheSavedFileOpensBack()
		{
			// The GUID makes the file name unique for each run.
			string path = Path.Combine(Path.GetTempPath(), "MonCtrlSaveTest-" + Guid.NewGuid().ToString("N") + ".mon");
			using (var form = new MonitorForm())
			{
				var answer = MessageBoxResult.Yes;
				form.MessageWindowService.Responder = (type, configuration) => answer;
				form.Show();
				Application.DoEvents();
				// the save and open file dialogs get the path typed in, the success message box OK
				var timer = new System.Windows.Forms.Timer { Interval = 100 };
				timer.Tick += (s, e) =>
				{
					// ToList copies the matching forms first, because clicking their buttons
					// closes them and changes OpenForms during the loop.
					foreach (Form dialog in Application.OpenForms.Cast<Form>().Where(f => f != form && f.Visible && f.Modal).ToList())
					{
						var controls = All(dialog).ToList();
						// The exact-type check with DropDown style picks the file-name box and
						// leaves out derived or list-only combo boxes.
						var fileName = controls.OfType<ComboBox>().FirstOrDefault(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown);
						if (fileName != null)
						{
							fileName.Text = path;
						}
						// The ?. skips dialogs that have none of these buttons.
						controls.OfType<Button>().FirstOrDefault(b => b.Text == "Save" || b.Text == "Open" || b.Text == "OK")?.PerformClick();
					}
				};
				timer.Start();
				MonitorControlModel model = form.Model;

				form.Monitor.ToolboxButtonStartMonitor.PerformClick();
				DateTime end = DateTime.Now.AddSeconds(8);
				// The loop waits for 40 samples or 8 seconds, whichever comes first.
				while (model.DataBufferFillIndex < 40 && DateTime.Now < end)
				{
					Application.DoEvents();
					Thread.Sleep(20);
				}
				form.Monitor.ToolboxButtonStopMonitor.PerformClick();
				int count = model.DataBufferFillIndex;
				// The first count samples of each signal are copied here, before the next Start
				// can overwrite the buffers.
				var recorded = model.Signals.Select((signal, j) => model.DataBuffer[j].Take(count).ToArray()).ToList();
				var names = model.Signals.Select(s => s.Name + "|" + s.Unit + "|" + s.MinValue + "|" + s.MaxValue).ToList();

				int asked = form.MessageWindowService.Shown.Count;
				form.Monitor.ToolboxButtonStartMonitor.PerformClick();
				// Start raises exactly one new message, a question, and the Yes answer makes it
				// save to the path typed in.
				Assert.Equal(DialogType.QUESTION, form.MessageWindowService.Shown.Skip(asked).Single().Key);
				Assert.True(File.Exists(path));
				Assert.Equal(MonitorState.running, model.MonitorState);
				form.Monitor.ToolboxButtonStopMonitor.PerformClick();

				// From here the responder answers No to whatever the open file step asks.
				answer = MessageBoxResult.No;
				form.Monitor.ToolboxButtonOpenFile.PerformClick();
				timer.Dispose();

				Assert.Equal(MonitorMode.FileData, model.MonitorMode);
				Assert.Equal(names, model.Signals.Select(s => s.Name + "|" + s.Unit + "|" + s.MinValue + "|" + s.MaxValue).ToList());
				Assert.Equal(count, model.NumberOfMeasurements);
				for (int j = 0; j < recorded.Count; j++)
				{
					Assert.Equal(recorded[j], model.DataBuffer[j].Take(count).ToArray());
				}
				form.Close();
			}
			// The file is deleted after the form has been disposed.
			File.Delete(path);
		}
	}
}
