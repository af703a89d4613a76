/*
 * Toolbar handlers for a monitor view: changing the monitored signal set, stopping, and pausing.
 * The add-signal path gates on lock and run state, asks the user to confirm and optionally save,
 * then rebuilds the model's signal list from the dialog result. It then carries per-signal
 * settings over by name, drops arithmetic signals whose operands are gone, and refreshes buffer,
 * legend, toolbar and saved configuration. Stop and pause handlers check the disposed flag and
 * model lock, then delegate to private helpers that talk to the OPC server and update the toolbar.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using Core.Lib.BaseClass;
using Core.Lib.UserControls.MessageWindowServices;

namespace MonCtrlLib
{
    public partial class MonitorControlPresenter : IMonitorControlPresenter, IDisposable
    {
        #region Methods

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void toolboxButtonAddSignal_Click(object sender, System.EventArgs e)
        {
            // Any guard below returns silently, leaving the model untouched.
            if (monitorControl == null)
            {
                return;
            }
            if (_disposed)
            {
                return;
            }
            if (_model.IsLocked)
            {
                return;
            }

            // Changing signals is refused while monitoring runs or is paused; the user only gets
            // an OK message box, and the monitor must be stopped first.
            if (_model.MonitorState == MonitorState.running || _model.MonitorState == MonitorState.paused)
            {
                _logger.Warn("INFO_EXCESS_DEVICE_SIGNALS_DL6" + " - " + "TITLE_EXCESS_DEVICE_SIGNALS_DL6");
                _messageWindowService.ShowDialog(Core.Lib.UserControls.MessageWindowServices.DialogType.MESSAGEBOX,
                                                                                new Core.Lib.UserControls.MessageWindowServices.DialogConfiguration(
                                                                                    "TITLE_EXCESS_DEVICE_SIGNALS_DL6",
                                                                                    "INFO_EXCESS_DEVICE_SIGNALS_DL6",
                                                                                    new Guid("b71d2c33-22f5-4ec3-bf6d-05477cb88600"),
                                                                                    MessageBoxButton.OK),
                                                                                null);
                return;
            }

            // Both prompts must pass in order: confirming the change, then the save question,
            // where Cancel aborts and a failed save also comes back as Cancel.
            if (ConfirmSignalsChange() != MessageBoxResult.Yes)
            {
                return;
            }
            if (AskToSaveMonitorData(true) == MessageBoxResult.Cancel)
            {
                return;
            }

            var parameterDtos = new List<ParameterBaseDTO>();
            for (var x = 0; x < _model.Signals.Count; x++)
            {
                // Each signal supplies its ParameterDto, or its AppParameterDto when ParameterDto
                // is null, so the dialog sees the current selection in list order.
                parameterDtos.Add(_model.Signals[x].ParameterDto ?? (ParameterBaseDTO)_model.Signals[x].AppParameterDto);
            }
            //new form selection

            parameterDtos = LaunchDialog(parameterDtos);

            // The current signal objects are copied before clearing, so their settings can be
            // restored or copied onto the new signals afterwards.
            var previousSignals = new List<ISignal>();
            foreach (var signal in _model.Signals)
            {
                previousSignals.Add(signal);
            }
            _model.Signals.Clear();

            foreach (var parameter in parameterDtos)
            {
                // Adding stops at the first point where the excess-signals check reports true, so
                // later parameters from the dialog are dropped; a null from AddParameter just
                // skips that parameter.
                if (CheckAndDisplayExcessSignalsAddition())
                {
                    break;
                }
                var cNewSignalAdded = AddParameter(parameter, true, null);
                if (cNewSignalAdded == null)
                {
                    continue;
                }
            }

            // The comparison is position by position using each signal's Equals, so the same
            // signals in a new order count as a change; a different count is always a change.
            var signalsChanged = false;
            if (previousSignals.Count == _model.Signals.Count)
            {
                for (var i = 0; i < previousSignals.Count; i++)
                {
                    if (!previousSignals[i].Equals(_model.Signals[i]))
                    {
                        signalsChanged = true;
                    }
                }
            }
            else
            {
                signalsChanged = true;
            }

            if (!signalsChanged)
            {
                // On no change the old instances are put back, so the model keeps the original
                // objects with all their settings instead of the newly built ones.
                _model.Signals = previousSignals;
                return;
            }

            // Settings are matched by Name only; if several previous signals share a name, the
            // last one in the list wins, and every new signal with that name receives its values.
            foreach (var previousSignal in previousSignals)
            {
                for (var i = 0; i < _model.Signals.Count; i++)
                {
                    var signal = _model.Signals[i];
                    if (previousSignal.Name != signal.Name)
                    {
                        continue;
                    }
                    signal.AlarmLimitHigh = previousSignal.AlarmLimitHigh;
                    signal.AlarmLimitLow = previousSignal.AlarmLimitLow;
                    signal.DisplayFormat = previousSignal.DisplayFormat;
                    signal.MaxValue = previousSignal.MaxValue;
                    signal.MinValue = previousSignal.MinValue;
                    signal.Mask = previousSignal.Mask;
                    signal.SignalPen = previousSignal.SignalPen;
                }
            }

            // Every arithmetic signal is re-pointed at the new signal instances with matching
            // names. A removal breaks out and restarts the scan, so the indexed loop never skips
            // an entry after the list shifts. Example: with three arithmetic signals where the
            // second references a removed signal, pass one removes it and pass two checks the
            // remaining two and exits.
            bool arithmeticSignalsValid;
            do
            {
                arithmeticSignalsValid = true;
                for (var i = 0; i < _model.ArithmeticSignals.Count; i++)
                {
                    var arithmeticSignal = _model.ArithmeticSignals[i];
                    ISignal firstOperand = null;
                    ISignal secondOperand = null;
                    foreach (var signal in _model.Signals)
                    {
                        if (signal.Name == arithmeticSignal.SignalA.Name)
                        {
                            firstOperand = signal;
                        }
                        if (signal.Name == arithmeticSignal.SignalB.Name)
                        {
                            secondOperand = signal;
                        }
                        // The loop stops once both operands are found; if A and B share a name,
                        // one signal satisfies both.
                        if (firstOperand != null && secondOperand != null)
                        {
                            arithmeticSignal.SignalA = firstOperand;
                            arithmeticSignal.SignalB = secondOperand;
                            break;
                        }
                    }
                    if (firstOperand == null || secondOperand == null)
                    {
                        _model.ArithmeticSignals.Remove(arithmeticSignal);
                        arithmeticSignalsValid = false;
                        break;
                    }
                }
            } while (!arithmeticSignalsValid);

            // The buffer is cleared before the legend and toolbar are rebuilt, and the new
            // configuration is saved last.
            ClearDisplayBuffer();
            InitLegend();
            OpenLegend(true);
            UpdateToolbarStates();
            SaveDefaultConfiguration(true);
        }

        /// <summary>
        /// Returns No without prompting when the monitor is not stopped and either the mode is not
        /// LoggerData or logger data is already saved; in the stopped state it always asks.
        /// YesNoCancel is offered only when allowCancel is true.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private MessageBoxResult AskToSaveMonitorData(bool allowCancel)
        {
            var result = MessageBoxResult.No;
            if (_model.MonitorState != MonitorState.stopped)
            {
                if (_model.MonitorMode != MonitorMode.LoggerData)
                {
                    return result;
                }
                if (_model.LoggerDataSaved)
                {
                    return result;
                }
            }

            _messageWindowService.ShowDialog(Core.Lib.UserControls.MessageWindowServices.DialogType.QUESTION,
                                                                            new Core.Lib.UserControls.MessageWindowServices.DialogConfiguration(
                                                                                "TITLE_SAVE_MONITOR_DATA",
                                                                                "INFO_SAVE_MONITOR_DATA",
                                                                                new Guid("00000000-0000-0000-0000-000000000001"),
                                                                                allowCancel ? MessageBoxButton.YesNoCancel : MessageBoxButton.YesNo),
                                                                            null);
            // The dialog call gives no return value; the choice is read from the service's Result
            // property afterwards.
            result = _messageWindowService.Result;

            if (result == MessageBoxResult.Cancel)
            {
                return result;
            }
            if (result == MessageBoxResult.Yes)
            {
                // A Yes whose save fails is reported as Cancel, so callers treat it like the user
                // backing out.
                if (SaveDataToFile())
                {
                    return result;
                }
                return MessageBoxResult.Cancel;
            }
            if (result == MessageBoxResult.No)
            {
                // Declining to save moves the monitor to idle, which the stopped-state check above
                // then no longer matches on later calls.
                _model.MonitorState = MonitorState.idle;
            }
            return result;
        }

        /// <summary>
        /// Entry point for callers outside the toolbar; unlike the click handler it skips the
        /// disposed and lock checks.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void StopMonitorExternal()
        {
            ButtonStopMonitor();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void toolboxButtonStopMonitor_Click(object sender, System.EventArgs e)
        {
            if (_disposed)
            {
                return;
            }
            if (_model.IsLocked) return;
            ButtonStopMonitor();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ButtonStopMonitor()
        {
            if (monitorControl == null)
            {
                return;
            }
            // The state becomes stopped only when the server exists and StopMonitoring returns
            // true; otherwise state and toolbar stay as they were.
            if (OPCServer == null || !OPCServer.StopMonitoring(null))
            {
                return;
            }
            _model.MonitorState = MonitorState.stopped;
            UpdateToolbarStates();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void toolboxButtonPauseMonitor_Click(object sender, EventArgs e)
        {
            if(_disposed)
            {
                return;
            }
            if(_model.IsLocked)
            {
                return;
            }
            ButtonPauseMonitor();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ButtonPauseMonitor()
        {
            if (monitorControl == null)
            {
                return;
            }
            if (OPCServer == null)
            {
                return;
            }
            // The state is set to paused before polling stops and without checking any result, so
            // the toolbar reflects paused even if polling keeps going.
            _model.MonitorState = MonitorState.paused;
            OPCServer.StopPollingItems();
            UpdateToolbarStates();
        }
        #endregion Methods
    }
}
