using System;
using System.Windows;
using Core.Lib.BaseClass;
using Core.Lib.Interface;

namespace MonCtrlLib
{
    public partial class MonitorControlPresenter : IMonitorControlPresenter {

	public bool HandleDataloggerData()
	{
		if (monitorControl == null)
		{
			return false;
		}

		if (_model.DlogDataRead_running)
		{
			return false;
		}

		_model.DlogDataRead_running = true;
		if (_model.DataLoggerData == null)
		{
			_model.DlogDataRead_running = false;
			return true;
		}

		if (AskToSaveMonitorData(true) == MessageBoxResult.Cancel)
		{
			_model.DataLoggerData = null;
			_model.DlogDataRead_running = false;
			return false;
		}

		_model.FreezeMonitor = true;
		_model.MonitorState = MonitorState.idle;
		MonitorMode previousMode = _model.MonitorMode;
		_model.MonitorMode = MonitorMode.OnLineData;
		if (previousMode != _model.MonitorMode)
		{
			OnMonitorModeChanged();
		}

		_model.Signals.Clear();
		_model.ArithmeticSignals.Clear();
		_model.MonitorSettings.SampleInterval = (int)_model.DataLoggerData.sampleInterval_us;
		if (((DataloggerConfiguration)_model.DataLoggerData.conf).SignalDTOTable.Count == 0)
		{
			ProcessNoData();
			return false;
		}

		foreach (ParameterDTO item in ((DataloggerConfiguration)_model.DataLoggerData.conf).SignalDTOTable)
		{
			AddParameter(item, false, (IDriveParameterSource)((DataloggerConfiguration)_model.DataLoggerData.conf).ParameterSource);
		}

		for (int num4 = 0; num4 < _model.Signals.Count; num4++)
		{
			_model.CheckBoxShowSignal[num4].Checked = true;
		}

		UpdateSignalLists();
		ResetTraceBuffers();
		PrepareTemporaryFolder();
		InitializeSaveItemList();
		if (_model.Signals.Count > 0)
		{
			double[] array = new double[_model.Signals.Count];
			if (_model.DataLoggerData.samplesets.SampleSet[0].Samples != null)
			{
				for (int num5 = 0; num5 < _model.DataLoggerData.samplesets.SampleSet[0].Samples.Length; num5++)
				{
					for (int num6 = 0; num6 < _model.Signals.Count && num6 < _model.DataLoggerData.samplesets.SampleSet.Length; num6++)
					{
						array[num6] = _model.DataLoggerData.samplesets.SampleSet[num6].Samples[num5];
						if (double.IsNaN(array[num6]))
						{
							array[num6] = 9.87654321e+09;
						}
					}

					savePeriodicalyMonitoredData(array, _model.Signals.Count, true);
				}
			}
		}

		double num = GetMeasurementTimeInSeconds();
		if (num <= 0.0)
		{
			if (_model.DataLoggerData.samplesets.SampleSet[0].Samples == null)
			{
				ProcessNoData();
				return false;
			}

			double num2 = _model.DataLoggerData.samplesets.SampleSet[0].Samples.Length * (long)_model.DataLoggerData.sampleInterval_us;
			double num3 = ((DataloggerConfiguration)_model.DataLoggerData.conf).PreTriggerSamples * _model.DataLoggerData.sampleInterval_us;
			_model.MonitorSettings.MeasurementDurationInSeconds = (int)((num2 - num3) / 1000000.0);
			num = num2 / 1000000.0;
		}
		else
		{
			_model.MonitorSettings.MeasurementDurationInSeconds = (int)(num - ((DataloggerConfiguration)_model.DataLoggerData.conf).PreTriggerSamples * _model.DataLoggerData.sampleInterval_us / 1000000.0);
		}

		if (num < 100.0)
		{
			_model.TimeRange = (int)num + 1;
			if (_model.TimeRange > 100)
			{
				_model.TimeRange = 100;
			}
		}

		monitorControl.TextBoxScaleX.Text = _model.TimeRange.ToString();
		_model.MonitorMode = MonitorMode.LoggerData;
		_model.LoggerDataSaved = false;
		OnMonitorModeChanged();
		ResetTraceBuffers();
		FetchDataIntoDisplayBuffer(-1);
		monitorControl.ChartCtrl.Invalidate();
		monitorControl.ChartCtrl.Update();
		UpdateActualRanges();
		monitorControl.ChartCtrl.Invalidate();
		InitLegend();
		OpenLegend(true);
		_model.FreezeMonitor = false;
		_model.DataLoggerData = null;
		_model.DlogDataRead_running = false;
		return true;

		void ProcessNoData()
		{
			_model.DataLoggerData = null;
			_model.DlogDataRead_running = false;
			_model.FreezeMonitor = false;
			InitLegend();
			UpdateToolbarStates();
		}
	}
    }
}
