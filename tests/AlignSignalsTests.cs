using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Forms;
using MonCtrlExample;
using Application = System.Windows.Forms.Application;
using Xunit;

namespace MonCtrlLib.Tests
{
	/// <summary>
	/// Aligning the signals through the example's window: the Align button opens the align dialog,
	/// the left cursor is placed and taken as position 1 and position 2 with the dialog's buttons,
	/// then Align shifts the data by the samples between them, Cancel leaves them.
	/// </summary>
	public class AlignSignalsTests : MonitorFormTestBase
	{
		private const int Samples = 100;
		private const double InvalidValue = 9.87654321e+09;

		[Fact]
		public void AligningTwoPositionsOfAnOpenFile_ShiftsTheDataByTheirDistance()
		{
			string path = Path.Combine(Path.GetTempPath(), "MonCtrlAlignTest-" + Guid.NewGuid().ToString("N") + ".mon");
			using (var form = ShowForm(MessageBoxResult.Yes))
			using (new FileDialogAnswerer(form, () => path))
			{
				var recorded = Record(form);
				form.Monitor.ToolboxButtonSaveFile.PerformClick();
				form.Monitor.ToolboxButtonOpenFile.PerformClick();
				Assert.Equal(MonitorMode.FileData, form.Model.MonitorMode);

				var dialog = PickPositions(form, 60, 70);
				Click(dialog, "Align");

				var model = form.Model;
				int shift = (int)(1e6 * (model.AlignmentPosition2 - model.AlignmentPosition1) / model.MonitorSettings.SampleInterval);
				Assert.InRange(shift, 10, 30);
				Assert.Equal(recorded.Length, model.Signals.Count);
				for (int j = 0; j < recorded.Length; j++)
				{
					Assert.All(model.DataBuffer[j].Take(shift), v => Assert.Equal(InvalidValue, v));
					Assert.Equal(recorded[j].Take(Samples - shift), model.DataBuffer[j].Skip(shift).Take(Samples - shift));
				}
				Assert.False(dialog.Visible);
				Assert.False(model.AlignmentRunning);
				form.Close();
			}
			File.Delete(path);
		}

		[Fact]
		public void CancellingTheAlignment_LeavesTheRecordingAsItWas()
		{
			using (var form = ShowForm(MessageBoxResult.Yes))
			{
				var recorded = Record(form);

				var dialog = PickPositions(form, 40, 70);
				Click(dialog, "Cancel");

				for (int j = 0; j < recorded.Length; j++)
				{
					Assert.Equal(recorded[j], form.Model.DataBuffer[j].Take(Samples));
				}
				Assert.False(dialog.Visible);
				Assert.False(form.Model.AlignmentRunning);
				Assert.Empty(form.Model.FilesOnMonitor);
				form.Close();
			}
		}

		/// <summary>A stopped recording of the drive's signals: signal j holds j * 1000 + sample number.</summary>
		private static double[][] Record(MonitorForm form) => Record(form, Samples, (j, i) => j * 1000.0 + i);

		/// <summary>Opens the align dialog and takes the left cursor at the two percentages of the chart.</summary>
		private static Form PickPositions(MonitorForm form, double percent1, double percent2)
		{
			form.Monitor.ToolboxAlignSignals.PerformClick();
			Application.DoEvents();
			var dialog = Application.OpenForms.Cast<Form>().Single(f => f.GetType().Name == "DialogAlignSignals" && f.Visible);
			form.Model.CursorLeftPercent = percent1;
			Click(dialog, "Position 1");
			form.Model.CursorLeftPercent = percent2;
			Click(dialog, "Position 2");
			return dialog;
		}

		private static void Click(Form dialog, string text)
		{
			dialog.Controls.OfType<Button>().Single(b => b.Text == text).PerformClick();
			Application.DoEvents();
		}
	}
}
