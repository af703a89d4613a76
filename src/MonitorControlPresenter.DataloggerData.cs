/*
 * Loads a finished datalogger recording from the model into the monitor chart. It converts each
 * signal's stored sample set into rows for the monitor's save path, derives the measurement
 * duration and time scale, and then switches the display to logger-data mode and redraws it. The
 * model's DlogDataRead_running flag guards against re-entry. Every exit after that flag is set
 * clears it again.
 */
using System;
using System.Windows;
using Core.Lib.BaseClass;
using Core.Lib.Interface;

namespace MonCtrlLib
{
    public partial class MonitorControlPresenter : IMonitorControlPresenter {

	/// <summary>
	/// Returns false when there is no control, a load is already running, the user cancels, or the
	/// recording has no signals or samples; returns true when there is nothing to load or the load
	/// completes.
	/// </summary>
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

		// Cancelling discards the pending recording, so a later call does not offer the same data
		// again.
		if (AskToSaveMonitorData(true) == MessageBoxResult.Cancel)
		{
			_model.DataLoggerData = null;
			_model.DlogDataRead_running = false;
			return false;
		}

		_model.FreezeMonitor = true;
		_model.MonitorState = MonitorState.idle;
		// The change notification fires only if the mode really changed, while the switch to
		// LoggerData further down always notifies.
		MonitorMode previousMode = _model.MonitorMode;
		_model.MonitorMode = MonitorMode.OnLineData;
		if (previousMode != _model.MonitorMode)
		{
			OnMonitorModeChanged();
		}

		_model.Signals.Clear();
		_model.ArithmeticSignals.Clear();
		_model.MonitorSettings.SampleInterval = (int)_model.DataLoggerData.sampleInterval_us;
		if (_model.DataLoggerData.conf.SignalDTOTable.Count == 0)
		{
			ProcessNoData();
			return false;
		}

		foreach (ParameterDTO item in _model.DataLoggerData.conf.SignalDTOTable)
		{
			AddParameter(item, false, (IDriveParameterSource)_model.DataLoggerData.conf.ParameterSource);
		}

		for (int signalIndex = 0; signalIndex < _model.Signals.Count; signalIndex++)
		{
			_model.CheckBoxShowSignal[signalIndex].Checked = true;
		}

		UpdateSignalLists();
		ResetTraceBuffers();
		PrepareTemporaryFolder();
		InitializeSaveItemList();
		if (_model.Signals.Count > 0)
		{
			double[] sampleValues = new double[_model.Signals.Count];
			if (_model.DataLoggerData.samplesets.SampleSet[0].Samples != null)
			{
				// Walks the samples of set 0 by index and builds one row with a value per signal
				// at that index. The inner bound keeps the row within both the signal list and the
				// number of sample sets.
				for (int sampleIndex = 0; sampleIndex < _model.DataLoggerData.samplesets.SampleSet[0].Samples.Length; sampleIndex++)
				{
					for (int signalIndex = 0; signalIndex < _model.Signals.Count && signalIndex < _model.DataLoggerData.samplesets.SampleSet.Length; signalIndex++)
					{
						sampleValues[signalIndex] = _model.DataLoggerData.samplesets.SampleSet[signalIndex].Samples[sampleIndex];
						// NaN samples are stored as the model's NO_DATA marker.
						if (double.IsNaN(sampleValues[signalIndex]))
						{
							sampleValues[signalIndex] = MonitorControlModel.NO_DATA;
						}
					}

					savePeriodicalyMonitoredData(sampleValues, _model.Signals.Count, true);
				}
			}
		}

		double measurementTime = GetMeasurementTimeInSeconds();
		if (measurementTime <= 0.0)
		{
			if (_model.DataLoggerData.samplesets.SampleSet[0].Samples == null)
			{
				ProcessNoData();
				return false;
			}

			// Example: 2000 samples at 1000 us give 2 s recorded; 500 pre-trigger samples take 0.5
			// s, so the duration is (int)1.5 = 1 and measurementTime is 2.0.
			double recordedMicroseconds = _model.DataLoggerData.samplesets.SampleSet[0].Samples.Length * _model.DataLoggerData.sampleInterval_us;
			double preTriggerMicroseconds = _model.DataLoggerData.conf.PreTriggerSamples * _model.DataLoggerData.sampleInterval_us;
			_model.MonitorSettings.MeasurementDurationInSeconds = (int)((recordedMicroseconds - preTriggerMicroseconds) / 1000000.0);
			measurementTime = recordedMicroseconds / 1000000.0;
		}
		else
		{
			_model.MonitorSettings.MeasurementDurationInSeconds = (int)(measurementTime - _model.DataLoggerData.conf.PreTriggerSamples * _model.DataLoggerData.sampleInterval_us / 1000000.0);
		}

		if (measurementTime < 100.0)
		{
			// With measurementTime 2.0 the scale becomes 3, so the whole recording fits on the
			// axis.
			_model.MonCtrlStyle.TimeScaleLength = (int)measurementTime + 1;
			if (_model.MonCtrlStyle.TimeScaleLength > 100)
			{
				_model.MonCtrlStyle.TimeScaleLength = 100;
			}
		}

		monitorControl.TextBoxScaleX.Text = _model.MonCtrlStyle.TimeScaleLength.ToString();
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
		// The recording is dropped once it has been copied into the monitor buffers.
		_model.DataLoggerData = null;
		_model.DlogDataRead_running = false;
		return true;

		// Shared cleanup for recordings without signals or samples. It releases the flag,
		// unfreezes the monitor and refreshes the legend and toolbar.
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
