using System;
using System.Collections.Generic;
using System.Globalization;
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
	/// The Export button through the example's window: the export dialog is answered (a sample
	/// choice clicked, a comment typed, OK pressed), then the save dialog (the path typed, Save
	/// pressed), and the comma-separated file is read back.
	/// </summary>
	public class ExportTests : MonitorFormTestBase
	{
		private const int Samples = 100;

		[Fact]
		public void ExportAllSamples_WritesEveryRecordedSampleOfEverySignal()
		{
			string path = NewPath();
			using (var form = ShowForm(MessageBoxResult.OK))
			{
				var recorded = Record(form);

				Export(form, "radioButtonAllSamples", path);

				string[] lines = File.ReadAllLines(path);
				var signals = form.Model.Signals;
				Assert.Equal("export comment", lines[0]);
				Assert.Equal(new[] { "Time" }.Concat(signals.Select(s => s.Name)), lines[1].Split(','));
				Assert.Equal(Samples, lines.Length - 2);
				double sampleTime = form.Model.MonitorSettings.SampleInterval / 1e6;
				for (int k = 0; k < Samples; k++)
				{
					string[] fields = lines[k + 2].Split(',');
					Assert.Equal(signals.Count + 1, fields.Length);
					Assert.Equal(k * sampleTime, Number(fields[0]), 6);
					for (int j = 0; j < signals.Count; j++)
					{
						// the value rounded to the signal's decimals
						double tolerance = 0.5 * Math.Pow(10, -Math.Max(0, signals[j].NumberOfDecimals)) + 1e-9;
						Assert.InRange(Number(fields[j + 1]), recorded[j][k] - tolerance, recorded[j][k] + tolerance);
					}
				}
				Assert.DoesNotContain(form.MessageWindowService.Shown, d => d.Key == DialogType.OK || d.Key == DialogType.Error);
				form.Close();
			}
			File.Delete(path);
		}

		[Fact]
		public void ExportBetweenCursors_WritesTheRecordedSamplesFromTheLeftToTheRightCursor()
		{
			string path = NewPath();
			using (var form = ShowForm(MessageBoxResult.No))
			{
				// a recording of 15 s on the drive's clock: the first sample is at the start
				MonitorControlModel model = form.Model;
				DateTime start = RecordOnTheDrive(form, 300);
				model.CursorLeftPercent = 25;
				model.CursorRightPercent = 75;

				Export(form, "radioButtonBetweenCursors", path);

				// the chart shows the last TimeScaleLength seconds
				int width = form.Monitor.ChartCtrl.Width;
				double sampleTime = model.MonitorSettings.SampleInterval / 1e6;
				double newest = sampleTime * 300;
				double span = model.MonCtrlStyle.TimeScaleLength;
				double t1 = newest - span * (width - Math.Round(width / 4.0)) / width;
				double t2 = newest - span * (width - Math.Round(3 * width / 4.0)) / width;
				var rows = File.ReadAllLines(path).SkipWhile(l => !l.StartsWith("Time;")).Skip(1)
					.Where(l => l.Length > 0).Select(l => l.Split(';')).ToList();
				Assert.NotEmpty(rows);
				Assert.InRange(Number(rows.First()[0]), t1 - 1e-5, t1 + sampleTime);
				Assert.InRange(Number(rows.Last()[0]), t2 - sampleTime, t2 + 1e-5);
				// each row: the drive's values at its time
				var parameters = form.Server.Drives[0].Parameters;
				Assert.All(rows, r => Assert.Equal(model.Signals.Select(s => s.GetValueAsString(parameters.First(p => p.Name == s.Name).ValueAt(start.AddSeconds(Number(r[0]))))), r.Skip(1)));
				form.Close();
			}
			File.Delete(path);
		}

		[Fact]
		public void ExportWhileRunning_PausesTheMonitorAndSetsItRunningAgain()
		{
			string path = NewPath();
			using (var form = ShowForm(MessageBoxResult.No))
			{
				form.Monitor.ToolboxButtonStartMonitor.PerformClick();
				PumpUntil(() => form.Model.DisplayBufferDataCounter >= 20);

				MonitorState whileSaving = Export(form, "radioButtonVisibleSamples", path);

				Assert.Equal(MonitorState.paused, whileSaving);
				Assert.Equal(MonitorState.running, form.Model.MonitorState);
				Assert.Contains(File.ReadAllLines(path), l => l.StartsWith("Time;" + form.Model.Signals[0].Name));
				form.Monitor.ToolboxButtonStopMonitor.PerformClick();
				form.Close();
			}
			File.Delete(path);
		}

		private static string NewPath() => Path.Combine(Path.GetTempPath(), "MonCtrlExportTest-" + Guid.NewGuid().ToString("N") + ".csv");

		private static double Number(string text) => double.Parse(text, CultureInfo.CurrentCulture);

		/// <summary>A stopped recording (see the base's Record): signal j holds j * 100 plus a sine.</summary>
		private static double[][] Record(MonitorForm form) => Record(form, Samples, (j, i) => j * 100.0 + Math.Sin(i / 7.0) * (j + 1));

		/// <summary>
		/// Clicks Export and answers its modal windows as a person would: in the export dialog the
		/// sample choice is clicked, a comment typed and OK pressed; in the save dialog the path is
		/// typed and Save pressed. Returns the monitor state seen while the save dialog was open.
		/// </summary>
		internal static MonitorState Export(MonitorForm main, string sampleChoice, string path)
		{
			MonitorState whileSaving = MonitorState.idle;
			using (var timer = new System.Windows.Forms.Timer { Interval = 100 })
			{
				timer.Tick += (s, e) =>
				{
					foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
					{
						if (form == main || !form.Visible || !form.Modal)
						{
							continue;
						}
						var controls = All(form).ToList();
						var choice = controls.OfType<RadioButton>().FirstOrDefault(r => r.Name == sampleChoice);
						if (choice != null)
						{
							choice.Checked = true;
							controls.OfType<TextBox>().First().Text = "export comment";
							controls.OfType<Button>().First(b => b.DialogResult == DialogResult.OK).PerformClick();
							continue;
						}
						var fileName = controls.OfType<ComboBox>().FirstOrDefault(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown);
						if (fileName != null)
						{
							whileSaving = main.Model.MonitorState;
							fileName.Text = path;
						}
						controls.OfType<Button>().FirstOrDefault(b => b.Text == "Save" || b.Text == "OK")?.PerformClick();
					}
				};
				timer.Start();
				main.Monitor.ToolboxButtonExport.PerformClick();
				timer.Stop();
			}
			return whileSaving;
		}
	}
}
