using System;
using System.Windows;
using Core.Lib.BaseClass;
using Core.Lib.Interface;

namespace MonCtrlLib
{
    public partial class MonitorControlPresenter : IMonitorControlPresenter {

	public bool HandleDataloggerData()
	{
		if (VnowwtT27x == null)
		{
			return false;
		}

		if (M5kwR2JPqD.IsLoadingLoggerData)
		{
			return false;
		}

		M5kwR2JPqD.IsLoadingLoggerData = true;
		if (M5kwR2JPqD.Datalogger == null)
		{
			M5kwR2JPqD.IsLoadingLoggerData = false;
			return true;
		}

		if (AskToSaveMeasurement(true) == MessageBoxResult.Cancel)
		{
			M5kwR2JPqD.Datalogger = null;
			M5kwR2JPqD.IsLoadingLoggerData = false;
			return false;
		}

		M5kwR2JPqD.IsUpdateSuspended = true;
		M5kwR2JPqD.MonitorState = MonitorState.idle;
		MonitorMode previousMode = M5kwR2JPqD.MonitorMode;
		M5kwR2JPqD.MonitorMode = MonitorMode.OnLineData;
		if (previousMode != M5kwR2JPqD.MonitorMode)
		{
			OnMonitorModeChanged();
		}

		M5kwR2JPqD.Signals.Clear();
		M5kwR2JPqD.ArithmeticSignals.Clear();
		M5kwR2JPqD.DisplayBuffer.SampleTime = (int)M5kwR2JPqD.Datalogger.SampleTime;
		if (((DataloggerConfiguration)M5kwR2JPqD.Datalogger.Configuration).SignalDTOTable.Count == 0)
		{
			ProcessNoData();
			return false;
		}

		foreach (ParameterDTO item in ((DataloggerConfiguration)M5kwR2JPqD.Datalogger.Configuration).SignalDTOTable)
		{
			AddParameter(item, false, (IDriveParameterSource)((DataloggerConfiguration)M5kwR2JPqD.Datalogger.Configuration).ParameterSource);
		}

		for (int num4 = 0; num4 < M5kwR2JPqD.Signals.Count; num4++)
		{
			M5kwR2JPqD.Signals[num4].Pen.Color = GetSignalColor(num4 + 1);
			M5kwR2JPqD.LegendItems[num4].IsVisible = true;
		}

		UpdateSignalList();
		ResetDisplayBuffer();
		if (M5kwR2JPqD.Signals.Count > 0)
		{
			double[] array = new double[M5kwR2JPqD.Signals.Count];
			if (M5kwR2JPqD.Datalogger.TimeSamples.SampleSet[0].Samples != null)
			{
				for (int num5 = 0; num5 < M5kwR2JPqD.Datalogger.TimeSamples.SampleSet[0].Samples.Length; num5++)
				{
					for (int num6 = 0; num6 < M5kwR2JPqD.Signals.Count && num6 < M5kwR2JPqD.Datalogger.TimeSamples.SampleSet.Length; num6++)
					{
						array[num6] = M5kwR2JPqD.Datalogger.TimeSamples.SampleSet[num6].Samples[num5];
						if (double.IsNaN(array[num6]))
						{
							array[num6] = 9.87654321e+09;
						}
					}

					AddSamples(array, M5kwR2JPqD.Signals.Count, true);
				}
			}
		}

		double num = GetMeasurementTimeInSeconds();
		if (num <= 0.0)
		{
			if (M5kwR2JPqD.Datalogger.TimeSamples.SampleSet[0].Samples == null)
			{
				ProcessNoData();
				return false;
			}

			double num2 = M5kwR2JPqD.Datalogger.TimeSamples.SampleSet[0].Samples.Length * (long)M5kwR2JPqD.Datalogger.SampleTime;
			double num3 = ((DataloggerConfiguration)M5kwR2JPqD.Datalogger.Configuration).PreTriggerSamples * M5kwR2JPqD.Datalogger.SampleTime;
			M5kwR2JPqD.CaptureDuration = (num2 - num3) / 1000000.0;
		}
		else
		{
			M5kwR2JPqD.CaptureDuration = num - ((DataloggerConfiguration)M5kwR2JPqD.Datalogger.Configuration).PreTriggerSamples * M5kwR2JPqD.Datalogger.SampleTime / 1000000.0;
		}

		if (num < 100.0)
		{
			M5kwR2JPqD.TimeRange = (int)num + 1;
			if (M5kwR2JPqD.TimeRange > 100)
			{
				M5kwR2JPqD.TimeRange = 100;
			}
		}

		MonCtrlStyle.TimeRange = M5kwR2JPqD.TimeRange;
		VnowwtT27x.TimeRangeTextBox.Text = M5kwR2JPqD.TimeRange.ToString();
		M5kwR2JPqD.MonitorMode = MonitorMode.LoggerData;
		OnMonitorModeChanged();
		FetchDataIntoDisplayBuffer(-1);
		RefreshPlot();
		UpdateAxes();
		InitLegend();
		OpenLegend(true);
		M5kwR2JPqD.IsUpdateSuspended = false;
		M5kwR2JPqD.Datalogger = null;
		M5kwR2JPqD.IsLoadingLoggerData = false;
		M5kwR2JPqD.IsDataModified = false;
		return true;

		void ProcessNoData()
		{
			M5kwR2JPqD.Datalogger = null;
			M5kwR2JPqD.IsLoadingLoggerData = false;
			M5kwR2JPqD.IsUpdateSuspended = false;
		}
	}
    }
}
