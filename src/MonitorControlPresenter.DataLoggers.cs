/*
 * Builds data logger configurations for each PLC from the model's signal list, writes them to each
 * drive's logger through the OPC server, and registers the signals' item addresses for monitoring.
 * A second method switches the monitor from offline files back to online data once the user
 * confirms. ConfigureDataLoggers makes two passes over _model.Signals. The first collects one
 * "Channel_DriveNode" key per PLC, and the second fills signal records and address strings under
 * the same keys. Monitoring items are cleared before the per-PLC configuration loop, and the new
 * addresses are added only at the end.
 */
using Core.Lib;
using Core.Lib.BaseClass;
using Core.Lib.Interface;
using Core.Lib.UserControls.MessageWindowServices;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO.Abstractions;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;
using System.Windows;

namespace MonCtrlLib
{
    /// <summary>
    /// Основной класс для управления поведением клиента - системы мониторинга, сбора и хранения данных
    /// </summary>
    public partial class MonitorControlPresenter : IMonitorControlPresenter, IDisposable
    {
        /// <summary>
        /// Does nothing when the monitor logger is off or there are no signals. Signals with
        /// neither ParameterDto nor AppParameterDto get no record, no key and no address.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ConfigureDataLoggers()
        {
            // Массив имён сигналов для добавления на OPC сервер
            string[] APStrings;

            // Массив имён станций и PLC для добавления на OPC сервер
            string[] PLCStrings;

            // Список номеров станций
            List<int> IdList;

            // Список номеров PLC
            List<int> SubIdList;

            // Словарь конфигураций DataLogger
            Dictionary<string, DataloggerConfiguration> DataloggerConfigurations;

            // Словарь номеров каналов DataLogger
            Dictionary<string, uint> DataloggerChannels;

            string Pname;
            DataLogger dl = null;
            DataLoggerSignal[] RecordArray;
            uint Channel;
            uint LowFrequency;

            if (!_model.UseMonitorLogger)
                return;

            if (_model.Signals.Count == 0)
                return;

            APStrings = new string[_model.Signals.Count];
            IdList = new List<int>();
            SubIdList = new List<int>();
            DataloggerConfigurations = new Dictionary<string, DataloggerConfiguration>();
            DataloggerChannels = new Dictionary<string, uint>();
            Pname = "";
            dl = null;

            // Формирование конфигураций DataLogger для каждого PLC
            foreach (var Sig in _model.Signals)
            {
                if (Sig.ParameterDto != null)
                {
                    if (!IdList.Contains(Sig.Channel))
                        IdList.Add(Sig.Channel);
                    if (!SubIdList.Contains(Sig.DriveNode))
                        SubIdList.Add(Sig.DriveNode);
                    // The key format is "Channel_DriveNode", so channel 3 and drive node 1 give
                    // "3_1". The configuration loop below splits this key back at '_' into station
                    // and PLC numbers.
                    Pname = string.Format("{0}_{1}", Sig.Channel, Sig.DriveNode);
                }
                else if (Sig.AppParameterDto != null)
                {
                    if (!IdList.Contains(Sig.Channel))
                        IdList.Add(Sig.Channel);
                    if (!SubIdList.Contains(Sig.DriveNode))
                        SubIdList.Add(Sig.DriveNode);
                    Pname = string.Format("{0}_{1}", Sig.Channel, Sig.DriveNode);
                }
                else
                {
                    continue;
                }

                // Signals on the same PLC share one key, so only the first of them creates the
                // configuration and starts that PLC's channel counter at 0.
                if (!DataloggerConfigurations.ContainsKey(Pname))
                {
                    DataloggerConfigurations.Add(Pname, new DataloggerConfiguration());
                    DataloggerChannels.Add(Pname, 0);
                }
            }

            // Sized by the model's maximum, so the padding loop below can reuse the same array up
            // to that limit.
            RecordArray = new DataLoggerSignal[_model.MaxNumberOfSignals];

            for (int i = 0; i < _model.Signals.Count; i++)
            {
                RecordArray[i] = new DataLoggerSignal();
                if (_model.Signals[i].ParameterDto != null)
                {
                    RecordArray[i].Type = 1;
                    // Packs group and index into one id: group 3 and index 5 give 256*3+5 = 773.
                    RecordArray[i].Id = (uint)(256 * _model.Signals[i].Group + _model.Signals[i].Index);
                }
                else if (_model.Signals[i].AppParameterDto != null)
                {
                    RecordArray[i].Type = 2;
                    // The area goes in the top byte and the offset below it: area 1 and offset 16
                    // give 16777216+16 = 16777232.
                    RecordArray[i].Id = (_model.Signals[i].AppParameterDto.Area << 24) + _model.Signals[i].AppParameterDto.Offset;
                }
                else
                {
                    continue;
                }
                RecordArray[i].DataFormat = 8;

                Pname = string.Format("{0}_{1}", _model.Signals[i].Channel, _model.Signals[i].DriveNode);

                if (DataloggerConfigurations.ContainsKey(Pname))
                    DataloggerConfigurations[Pname].SignalTable.Add(RecordArray[i]);

                if (!DataloggerChannels.ContainsKey(Pname))
                    continue;

                // Running counter for each PLC. Each signal on that PLC takes the next number,
                // which is stored back below, so three signals under "3_1" get 0, 1 and 2.
                Channel = DataloggerChannels[Pname];
                APStrings[i] = string.Format("{0}/{1}", _model.Signals[i].Channel, _model.Signals[i].DriveNode);

                dl = OPCServer.GetDrive(_model.Signals[i].Channel, _model.Signals[i].DriveNode).GetDataLogger();

                // If the drive has a logger and reports at least one, the address stays
                // "Channel/DriveNode". Otherwise a parameter signal gets "_MAXQ_group_index"
                // appended, and an app parameter signal gets its OPC address appended.
                if (dl != null && OPCServer.GetDrive(_model.Signals[i].Channel, _model.Signals[i].DriveNode).Properties.NumberOfDataloggers > 0u)
                {
                    APStrings[i] = APStrings[i].Replace("{Channel}", Channel.ToString("00"));
                }
                else if (_model.Signals[i].ParameterDto != null)
                {
                    APStrings[i] += string.Format("_MAXQ_{0}_{1}", _model.Signals[i].Group, _model.Signals[i].Index);
                }
                else if (_model.Signals[i].AppParameterDto != null)
                {
                    APStrings[i] += _model.Signals[i].AppParameterDto.OpcAddress;
                }

                Channel++;
                DataloggerChannels[Pname] = Channel;
            }

            PLCStrings = new string[_model.Signals.Count];

            for (int j = 0; j < _model.Signals.Count; j++)
            {
                PLCStrings[j] = string.Format("{0}/{1}", _model.Signals[j].Channel, _model.Signals[j].DriveNode);
            }

            // Existing monitored items are removed and the server is refreshed before any logger
            // is reconfigured. The new item list is added only after the loop.
            OPCServer.ClearItemsFromMonitoring();
            Thread.Sleep(10);
            OPCServer.Refresh();

            LowFrequency = 10000;

            // Настройка DataLogger каждого PLC
            foreach (var item in DataloggerConfigurations)
            {
                DataloggerProperties properties = new DataloggerProperties() { TimeLevels = new List<uint>() };
                Pname = item.Key;

                int NumberStation = 0;
                int NumberPLC = 0;
                try
                {
                    // Parses the key built earlier. If the key doesn't split into two integers,
                    // that PLC is skipped.
                    NumberStation = int.Parse(Pname.Substring(0, Pname.IndexOf('_')));
                    NumberPLC = int.Parse(Pname.Substring(Pname.IndexOf('_') + 1));
                }
                catch
                {
                    continue;
                }

                dl = OPCServer.GetDrive(NumberStation, NumberPLC).GetDataLogger();

                // A PLC with no data logger, or whose properties read returns -1, keeps its
                // current configuration.
                if (dl == null || dl.ReadDataLoggerProperties(_model.LoggerId, ref properties) == -1)
                    continue;

                DataloggerConfiguration config = DataloggerConfigurations[Pname];

                // Pads the signal table with empty records (type, id and format 0) up to the
                // signal count the logger reports, capped at the model's maximum. For example, 2
                // real signals and 8 reported slots add 6 empty records.
                for (int i = config.SignalTable.Count; i < properties.NumberOfSignals && i < _model.MaxNumberOfSignals; i++)
                {
                    // Формирование конфигурации
                    RecordArray[i] = new DataLoggerSignal();
                    RecordArray[i].Type = 0;
                    RecordArray[i].Id = 0;
                    RecordArray[i].DataFormat = 0;
                    config.SignalTable.Add(RecordArray[i]);
                }

                // The target period is the user's sample interval, or in auto mode 1000 per
                // signal, so 3 signals ask for 3000.
                uint CurrentValue = 0;
                if (!_model.MonitorSettings.UseAutoInterval)
                {
                    CurrentValue = (uint)_model.MonitorSettings.SampleInterval;
                }
                else
                {
                    CurrentValue = (uint)(_model.Signals.Count * 1000);
                }

                uint NumberOfLevel = 0;
                uint NumberPeriod = 0;
                uint LowerTimeLevel = 0;
                uint LevelConfigIndex = 0;
                uint CurrentTLValue = 0;
                uint CurrentNPValue = 0;

                // Scans the logger's time levels from last to first. With ascending levels,
                // CurrentNPValue ends as the smallest level not below the target and
                // CurrentTLValue as the largest level below it. For levels [1000, 10000, 100000]
                // and target 3000 this gives NP=10000 (index 1) and TL=1000 (index 0).
                for (int i = properties.TimeLevels.Count - 1; i >= 0; i--)
                {
                    if (CurrentValue <= properties.TimeLevels[i])
                    {
                        CurrentNPValue = properties.TimeLevels[i];
                        NumberOfLevel = (uint)i;
                    }

                    if (CurrentValue > properties.TimeLevels[i])
                    {
                        CurrentTLValue = properties.TimeLevels[i];
                        NumberPeriod = (uint)i;
                        break;
                    }
                }

                // Определение уровня опроса
                if ((CurrentNPValue == CurrentValue || (CurrentNPValue > CurrentValue && CurrentTLValue == 0)) && CurrentTLValue < CurrentValue)
                {
                    LevelConfigIndex = NumberOfLevel;
                    LowerTimeLevel = CurrentValue / CurrentNPValue;
                    if (CurrentValue % CurrentNPValue != 0)
                        LowerTimeLevel++;
                }
                else if (CurrentNPValue > CurrentValue && CurrentTLValue < CurrentValue)
                {
                    LevelConfigIndex = NumberPeriod;
                    LowerTimeLevel = CurrentValue / CurrentTLValue;
                    if (CurrentValue % CurrentTLValue != 0)
                        LowerTimeLevel++;
                }
                else if (CurrentNPValue == 0 && CurrentTLValue != 0)
                {
                    LevelConfigIndex = (uint)(properties.TimeLevels.Count - 1);
                    LowerTimeLevel = CurrentValue / properties.TimeLevels[(int)LevelConfigIndex];
                    if (CurrentValue % properties.TimeLevels[(int)LevelConfigIndex] != 0)
                        LowerTimeLevel++;
                }

                // The level index and multiplier together set the logger's sample period,
                // TimeLevels[index] * multiplier.
                config.TimeLevel = LevelConfigIndex;

                // Время, установленное в конфигурации
                config.Multiplier = (ushort)LowerTimeLevel;
                config.Mode = 1;

                // Both branches store this PLC's period. After the loop, LowFrequency holds the
                // value from the last configured PLC, or 10000 if no PLC was configured.
                if (properties.TimeLevels[(int)LevelConfigIndex] * LowerTimeLevel < LowFrequency)
                {
                    LowFrequency = properties.TimeLevels[(int)LevelConfigIndex] * LowerTimeLevel;
                }
                else if ((properties.TimeLevels[(int)LevelConfigIndex] * LowerTimeLevel) >= LowFrequency)
                {
                    LowFrequency = properties.TimeLevels[(int)LevelConfigIndex] * LowerTimeLevel;
                }

                // For each PLC, the logger receives End, then ReadyToStart, then the new
                // configuration, all under the model's logger id.
                dl.WriteDataLoggerCommand(_model.LoggerId, DataloggerCommand.End);
                dl.WriteDataLoggerCommand(_model.LoggerId, DataloggerCommand.ReadyToStart);

                // Запись конфигурации на сервер
                dl.WriteDataLoggerConfiguration(_model.LoggerId, ref config);
            }

            // In auto mode, the interval in the monitor settings is replaced by the period
            // actually configured.
            if (_model.MonitorSettings.UseAutoInterval)
            {
                _model.MonitorSettings.SampleInterval = (int)LowFrequency;
            }

            // Entries for skipped signals are still null in the array passed here.
            OPCServer.AddItemsToMonitoring(APStrings);
        }

        /// <summary>
        /// Переход в режим онлайн-данных после подтверждения пользователя
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private MessageBoxResult EndOfServerOffline()
        {
            // In the default monitor mode there is nothing to confirm, so the method returns Yes
            // with no dialog and no state change.
            if (_model.MonitorMode == default(MonitorMode))
                return MessageBoxResult.Yes;

            _messageWindowService.ShowDialog(
                DialogType.Question,
                new DialogConfiguration(
                    GetLangString("SwitchToOnlineTitle"),
                    GetLangString("SwitchToOnlineMessage"),
                    new Guid("00000000-0000-0000-0000-000000000000"),
                    MessageBoxButton.YesNo,
                    null,
                    null,
                    default(ContentDisplayMethod),
                    null,
                    null),
                null,
                null);

            // Any answer other than Yes is returned as is, and the mode, files and legend stay
            // unchanged.
            if (_messageWindowService.Result != MessageBoxResult.Yes)
                return _messageWindowService.Result;

            // After confirmation, the loaded files are dropped, the mode switches to online data
            // and listeners are notified. Only then is the state reset to idle and the legend
            // rebuilt.
            _model.FilesOnMonitor.Clear();
            _model.MonitorMode = MonitorMode.OnLineData;
            OnMonitorModeChanged();
            _model.MonitorState = MonitorState.idle;
            InitLegend();

            return _messageWindowService.Result;
        }
    }
}
