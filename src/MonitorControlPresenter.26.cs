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
            if (VnowwtT27x == null)
            {
                return;
            }
            if (hG8wK8s3FD)
            {
                return;
            }
            if (M5kwR2JPqD.IsUsingNonSelectableModeWithNoReturn)
            {
                return;
            }

            if (M5kwR2JPqD.MonitorState == MonitorState.running || M5kwR2JPqD.MonitorState == MonitorState.paused)
            {
                GdSwGeEhmU.Warn("INFO_EXCESS_DEVICE_SIGNALS_DL6" + " - " + "TITLE_EXCESS_DEVICE_SIGNALS_DL6");
                wj1wIKuZ2c.ShowDialog(Core.Lib.UserControls.MessageWindowServices.DialogType.MESSAGEBOX,
                                                                                new Core.Lib.UserControls.MessageWindowServices.DialogConfiguration(
                                                                                    "TITLE_EXCESS_DEVICE_SIGNALS_DL6",
                                                                                    "INFO_EXCESS_DEVICE_SIGNALS_DL6",
                                                                                    new Guid("b71d2c33-22f5-4ec3-bf6d-05477cb88600"),
                                                                                    MessageBoxButton.OK),
                                                                                null);
                return;
            }

            if (ConfirmSignalsChange() != MessageBoxResult.Yes)
            {
                return;
            }
            if (AskToSaveMonitorData(true) == MessageBoxResult.Cancel)
            {
                return;
            }

            var cNewBTDs = new List<ParameterBaseDTO>();
            for (var x = 0; x < M5kwR2JPqD.Signals.Count; x++)
            {
                cNewBTDs.Add(M5kwR2JPqD.Signals[x].ParameterDto ?? (ParameterBaseDTO)M5kwR2JPqD.Signals[x].AppParameterDto);
            }
            //new form selection

            cNewBTDs = LaunchDialog(cNewBTDs);

            var previousSignals = new List<ISignal>();
            foreach (var signal in M5kwR2JPqD.Signals)
            {
                previousSignals.Add(signal);
            }
            M5kwR2JPqD.Signals.Clear();

            foreach (var parameter in cNewBTDs)
            {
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

            var signalsChanged = false;
            if (previousSignals.Count == M5kwR2JPqD.Signals.Count)
            {
                for (var i = 0; i < previousSignals.Count; i++)
                {
                    if (!previousSignals[i].Equals(M5kwR2JPqD.Signals[i]))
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
                M5kwR2JPqD.Signals = previousSignals;
                return;
            }

            foreach (var previousSignal in previousSignals)
            {
                for (var i = 0; i < M5kwR2JPqD.Signals.Count; i++)
                {
                    var signal = M5kwR2JPqD.Signals[i];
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

            bool arithmeticSignalsValid;
            do
            {
                arithmeticSignalsValid = true;
                for (var i = 0; i < M5kwR2JPqD.ArithmeticSignals.Count; i++)
                {
                    var arithmeticSignal = M5kwR2JPqD.ArithmeticSignals[i];
                    ISignal firstOperand = null;
                    ISignal secondOperand = null;
                    foreach (var signal in M5kwR2JPqD.Signals)
                    {
                        if (signal.Name == arithmeticSignal.FirstOperand.Name)
                        {
                            firstOperand = signal;
                        }
                        if (signal.Name == arithmeticSignal.SecondOperand.Name)
                        {
                            secondOperand = signal;
                        }
                        if (firstOperand != null && secondOperand != null)
                        {
                            arithmeticSignal.FirstOperand = firstOperand;
                            arithmeticSignal.SecondOperand = secondOperand;
                            break;
                        }
                    }
                    if (firstOperand == null || secondOperand == null)
                    {
                        M5kwR2JPqD.ArithmeticSignals.Remove(arithmeticSignal);
                        arithmeticSignalsValid = false;
                        break;
                    }
                }
            } while (!arithmeticSignalsValid);

            ClearDisplayBuffer();
            InitLegend();
            OpenLegend(true);
            UpdateToolbarStates();
            SaveDefaultConfiguration(true);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private MessageBoxResult AskToSaveMonitorData(bool allowCancel)
        {
            var result = MessageBoxResult.No;
            if (M5kwR2JPqD.MonitorState != MonitorState.stopped)
            {
                if (M5kwR2JPqD.MonitorMode != MonitorMode.LoggerData)
                {
                    return result;
                }
                if (M5kwR2JPqD.LoggerDataSaved)
                {
                    return result;
                }
            }

            wj1wIKuZ2c.ShowDialog(Core.Lib.UserControls.MessageWindowServices.DialogType.QUESTION,
                                                                            new Core.Lib.UserControls.MessageWindowServices.DialogConfiguration(
                                                                                "TITLE_SAVE_MONITOR_DATA",
                                                                                "INFO_SAVE_MONITOR_DATA",
                                                                                new Guid("00000000-0000-0000-0000-000000000001"),
                                                                                allowCancel ? MessageBoxButton.YesNoCancel : MessageBoxButton.YesNo),
                                                                            null);
            result = wj1wIKuZ2c.Result;

            if (result == MessageBoxResult.Cancel)
            {
                return result;
            }
            if (result == MessageBoxResult.Yes)
            {
                if (SaveMonitorData())
                {
                    return result;
                }
                return MessageBoxResult.Cancel;
            }
            if (result == MessageBoxResult.No)
            {
                M5kwR2JPqD.MonitorState = MonitorState.idle;
            }
            return result;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void StopMonitorExternal()
        {
            ButtonStopMonitor();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void toolboxButtonStopMonitor_Click(object sender, System.EventArgs e)
        {
            if (hG8wK8s3FD)
            {
                return;
            }
            if (M5kwR2JPqD.IsUsingNonSelectableModeWithNoReturn) return;
            ButtonStopMonitor();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ButtonStopMonitor()
        {
            if (VnowwtT27x == null)
            {
                return;
            }
            if (OPCServer == null || !OPCServer.StopMonitoring(null))
            {
                return;
            }
            M5kwR2JPqD.MonitorState = MonitorState.stopped;
            UpdateToolbarStates();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void toolboxButtonPauseMonitor_Click(object sender, EventArgs e)
        {
            if(hG8wK8s3FD)
            {
                return;
            }
            if(M5kwR2JPqD.IsUsingNonSelectableModeWithNoReturn)
            {
                return;
            }
            ButtonPauseMonitor();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ButtonPauseMonitor()
        {
            if (VnowwtT27x == null)
            {
                return;
            }
            if (OPCServer == null)
            {
                return;
            }
            M5kwR2JPqD.MonitorState = MonitorState.paused;
            OPCServer.StopPollingItems();
            UpdateToolbarStates();
        }
        #endregion Methods
    }
}
