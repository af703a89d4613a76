/*
 * Hands sample sets to MonitorControl.ShowDataloggerData through HandIn and checks what the
 * monitor makes of them. The data are taken up through the message loop, so each test pumps it
 * until MonitorMode becomes LoggerData or until model.DataLoggerData is back to null. The tests
 * cover showing the data, exporting all samples through ExportTests.Export, an empty signal table,
 * and a second hand-in whose save question is answered Cancel.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows;
using Core.Lib.BaseClass;
using Core.Lib.Simulation;
using Core.Lib.UserControls.MessageWindowServices;
using MonCtrlExample;
using Application = System.Windows.Forms.Application;
using Xunit;

namespace MonCtrlLib.Tests
{
	/// <summary>
	/// A host hands in the data it read from a drive's datalogger (MonitorControl.ShowDataloggerData):
	/// the monitor shows them as its signals, as it shows a file.
	/// </summary>
	public class DataloggerDataTests : MonitorFormTestBase
	{
		/// <summary>
		/// 200 samples at 10000 microseconds each make a recording of 200 × 10000 / 1e6 = 2
		/// seconds.
		/// </summary>
		private const int Samples = 200;
		private const uint Interval_us = 10000;

		/// <summary>Hands in two recorded signals of the drive: a ramp (its sample number) and a sine.</summary>
		private static bool HandIn(MonitorForm form, int signals, out double[][] samples)
		{
			SimulatedDrive drive = form.Server.Drives[0];
			var conf = new DataloggerConfiguration { ParameterSource = drive };
			// Only the first signals parameters enter the table. With 0 the table is empty while
			// the sample sets still hold both arrays.
			conf.SignalDTOTable.AddRange(drive.GetParameterDtos().Take(signals));
			samples = new[]
			{
				Enumerable.Range(0, Samples).Select(i => (double)i).ToArray(),
				Enumerable.Range(0, Samples).Select(i => 10 * Math.Sin(i / 20.0)).ToArray(),
			};
			// There is one sample set per array, in the same order as the parameters in the table.
			var sets = new DataloggerSampleSets { SampleSet = samples.Select(s => new DataloggerSampleSet { Samples = s }).ToArray() };
			// The configuration and the sample sets are passed by reference, and the returned flag
			// tells whether they were accepted.
			return form.Monitor.ShowDataloggerData(Interval_us, ref conf, ref sets, new DateTime(2024, 5, 6, 7, 8, 9));
		}

		[Fact]
		public void DataloggerData_ShowAsTheMonitorSignalsWithTheirTimesAndValues()
		{
			using (MonitorForm form = ShowForm(MessageBoxResult.No))
			{
				MonitorControlModel model = form.Model;
				Assert.True(HandIn(form, 2, out double[][] samples));
				Assert.True(PumpUntil(() => model.MonitorMode == MonitorMode.LoggerData));

				var dtos = form.Server.Drives[0].GetParameterDtos().Take(2).ToList();
				Assert.Equal(dtos.Select(d => d.Name), model.Signals.Select(s => s.Name));
				Assert.Equal((int)Interval_us, model.MonitorSettings.SampleInterval);
				Assert.Equal(new DateTime(2024, 5, 6, 7, 8, 9), model.StartTime);
				// Measurement time is samples × interval, here 2 s, compared to six decimal
				// places.
				Assert.Equal(Samples * Interval_us / 1e6, form.Monitor.GetMeasurementTimeInSeconds(), 6);
				// the chart's buffer holds every sample, the scales span the values
				Assert.Equal(Samples, model.DisplayBufferDataCounter);
				for (int s = 0; s < samples.Length; s++)
				{
					// Row s of the display buffer holds signal s, from index 0 onward, sample for
					// sample.
					Assert.Equal(samples[s], Enumerable.Range(0, Samples).Select(i => model.DisplayBuffer[s, i]).ToArray());
					// Each signal's scale range must contain that signal's lowest and highest
					// sample.
					Assert.InRange(samples[s].Min(), model.ActualMin[s], model.ActualMax[s]);
					Assert.InRange(samples[s].Max(), model.ActualMin[s], model.ActualMax[s]);
				}
				// Once shown, the handed-in data are no longer held in DataLoggerData.
				Assert.Null(model.DataLoggerData);
				form.Close();
			}
		}

		[Fact]
		public void DataloggerData_SaveIsOffered_AndExportOfAllSamplesWritesThem()
		{
			string path = Path.Combine(Path.GetTempPath(), "MonCtrlDataloggerTest-" + Guid.NewGuid().ToString("N") + ".csv");
			using (MonitorForm form = ShowForm(MessageBoxResult.No))
			{
				Assert.True(HandIn(form, 2, out double[][] samples));
				Assert.True(PumpUntil(() => form.Model.MonitorMode == MonitorMode.LoggerData));
				Assert.True(form.Monitor.ToolboxButtonSaveFile.Enabled);

				ExportTests.Export(form, "radioButtonAllSamples", path);

				// The first two lines are skipped: the export comment and the column names. The
				// remaining fields are parsed with the current culture, which is the one the
				// export writes in.
				var rows = File.ReadAllLines(path).Skip(2).Select(l => l.Split(',').Select(f => double.Parse(f, CultureInfo.CurrentCulture)).ToArray()).ToList();
				Assert.Equal(Samples, rows.Count);
				for (int i = 0; i < Samples; i++)
				{
					// Row i starts with its time, i × 0.01 s.
					Assert.Equal(i * Interval_us / 1e6, rows[i][0], 6);
					for (int s = 0; s < samples.Length; s++)
					{
						// the value rounded to the signal's decimals
						Assert.Equal(samples[s][i], rows[i][s + 1], 0.5 * Math.Pow(10, -Math.Max(0, form.Model.Signals[s].NumberOfDecimals)) + 1e-9);
					}
				}
				Assert.DoesNotContain(form.MessageWindowService.Shown, d => d.Key == DialogType.OK || d.Key == DialogType.Error);
				form.Close();
			}
			File.Delete(path);
		}

		[Fact]
		public void EmptySignalTable_EndsInNoData_AndLaterDataAreShown()
		{
			using (MonitorForm form = ShowForm(MessageBoxResult.No))
			{
				MonitorControlModel model = form.Model;
				Assert.True(HandIn(form, 0, out _));
				// With an empty table, the end of processing is DataLoggerData returning to null,
				// since no logger mode is entered.
				Assert.True(PumpUntil(() => model.DataLoggerData == null));

				Assert.Empty(model.Signals);
				Assert.NotEqual(MonitorMode.LoggerData, model.MonitorMode);
				// An empty table leaves no signals and no logger mode, and shows no error.
				Assert.DoesNotContain(form.MessageWindowService.Shown, d => d.Key == DialogType.Error);

				// The monitor still accepts data after the empty hand-in.
				Assert.True(HandIn(form, 2, out _));
				Assert.True(PumpUntil(() => model.MonitorMode == MonitorMode.LoggerData));
				Assert.Equal(2, model.Signals.Count);
				form.Close();
			}
		}

		[Fact]
		public void UnsavedDataloggerData_AreOfferedForSaving_CancelKeepsThem()
		{
			using (MonitorForm form = ShowForm(MessageBoxResult.No))
			{
				MonitorControlModel model = form.Model;
				HandIn(form, 2, out _);
				Assert.True(PumpUntil(() => model.MonitorMode == MonitorMode.LoggerData));
				// From here on, every question is answered Cancel, the save question included.
				form.MessageWindowService.Responder = (type, configuration) => MessageBoxResult.Cancel;
				int shown = form.MessageWindowService.Shown.Count;

				// A new hand-in while unsaved logger data are shown raises the question answered
				// Cancel above.
				Assert.True(HandIn(form, 1, out _));
				Assert.True(PumpUntil(() => model.DataLoggerData == null));

				Assert.Contains(form.MessageWindowService.Shown.Skip(shown), d => d.Key == DialogType.QUESTION);
				// Cancel keeps the earlier two signals and the logger mode, so the one-signal data
				// are dropped.
				Assert.Equal(MonitorMode.LoggerData, model.MonitorMode);
				Assert.Equal(2, model.Signals.Count);
				// The responder is set back to No so that the close is answered No instead of
				// Cancel.
				form.MessageWindowService.Responder = (type, configuration) => MessageBoxResult.No;
				form.Close();
			}
		}
	}
}
