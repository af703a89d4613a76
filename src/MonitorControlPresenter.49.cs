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
		if (M5kwR2JPqD.DataLoggerData == null)
		{
			M5kwR2JPqD.IsLoadingLoggerData = false;
			return true;
		}

		if (AskToSaveMonitorData(true) == MessageBoxResult.Cancel)
		{
			M5kwR2JPqD.DataLoggerData = null;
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
		M5kwR2JPqD.MonitorSettings.SampleInterval = (int)M5kwR2JPqD.DataLoggerData.sampleInterval_us;
		if (((DataloggerConfiguration)M5kwR2JPqD.DataLoggerData.conf).SignalDTOTable.Count == 0)
		{
			ProcessNoData();
			return false;
		}

		foreach (ParameterDTO item in ((DataloggerConfiguration)M5kwR2JPqD.DataLoggerData.conf).SignalDTOTable)
		{
			AddParameter(item, false, (IDriveParameterSource)((DataloggerConfiguration)M5kwR2JPqD.DataLoggerData.conf).ParameterSource);
		}

		for (int num4 = 0; num4 < M5kwR2JPqD.Signals.Count; num4++)
		{
			M5kwR2JPqD.CheckBoxShowSignal[num4].Checked = true;
		}

		UpdateSignalLists();
		ResetDisplayBuffer();
		PrepareTemporaryFolder();
		InitializeSaveItemList();
		if (M5kwR2JPqD.Signals.Count > 0)
		{
			double[] array = new double[M5kwR2JPqD.Signals.Count];
			if (M5kwR2JPqD.DataLoggerData.samplesets.SampleSet[0].Samples != null)
			{
				for (int num5 = 0; num5 < M5kwR2JPqD.DataLoggerData.samplesets.SampleSet[0].Samples.Length; num5++)
				{
					for (int num6 = 0; num6 < M5kwR2JPqD.Signals.Count && num6 < M5kwR2JPqD.DataLoggerData.samplesets.SampleSet.Length; num6++)
					{
						array[num6] = M5kwR2JPqD.DataLoggerData.samplesets.SampleSet[num6].Samples[num5];
						if (double.IsNaN(array[num6]))
						{
							array[num6] = 9.87654321e+09;
						}
					}

					savePeriodicalyMonitoredData(array, M5kwR2JPqD.Signals.Count, true);
				}
			}
		}

		double num = GetMeasurementTimeInSeconds();
		if (num <= 0.0)
		{
			if (M5kwR2JPqD.DataLoggerData.samplesets.SampleSet[0].Samples == null)
			{
				ProcessNoData();
				return false;
			}

			double num2 = M5kwR2JPqD.DataLoggerData.samplesets.SampleSet[0].Samples.Length * (long)M5kwR2JPqD.DataLoggerData.sampleInterval_us;
			double num3 = ((DataloggerConfiguration)M5kwR2JPqD.DataLoggerData.conf).PreTriggerSamples * M5kwR2JPqD.DataLoggerData.sampleInterval_us;
			M5kwR2JPqD.MonitorSettings.MeasurementDurationInSeconds = (int)((num2 - num3) / 1000000.0);
			num = num2 / 1000000.0;
		}
		else
		{
			M5kwR2JPqD.MonitorSettings.MeasurementDurationInSeconds = (int)(num - ((DataloggerConfiguration)M5kwR2JPqD.DataLoggerData.conf).PreTriggerSamples * M5kwR2JPqD.DataLoggerData.sampleInterval_us / 1000000.0);
		}

		if (num < 100.0)
		{
			M5kwR2JPqD.TimeRange = (int)num + 1;
			if (M5kwR2JPqD.TimeRange > 100)
			{
				M5kwR2JPqD.TimeRange = 100;
			}
		}

		VnowwtT27x.TextBoxScaleX.Text = M5kwR2JPqD.TimeRange.ToString();
		M5kwR2JPqD.MonitorMode = MonitorMode.LoggerData;
		M5kwR2JPqD.LoggerDataSaved = false;
		OnMonitorModeChanged();
		ResetDisplayBuffer();
		FetchDataIntoDisplayBuffer(-1);
		VnowwtT27x.ChartCtrl.Invalidate();
		VnowwtT27x.ChartCtrl.Update();
		UpdateActualRanges();
		VnowwtT27x.ChartCtrl.Invalidate();
		InitLegend();
		OpenLegend(true);
		M5kwR2JPqD.IsUpdateSuspended = false;
		M5kwR2JPqD.DataLoggerData = null;
		M5kwR2JPqD.IsLoadingLoggerData = false;
		return true;

		void ProcessNoData()
		{
			M5kwR2JPqD.DataLoggerData = null;
			M5kwR2JPqD.IsLoadingLoggerData = false;
			M5kwR2JPqD.IsUpdateSuspended = false;
			InitLegend();
			UpdateToolbarStates();
		}
	}
    }
}
