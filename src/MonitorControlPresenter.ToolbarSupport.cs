/*
 * What the toolbar buttons need: small classes of text keys, the zoom dialog, the questions asked
 * before monitoring stops or the signals change, and the clearing of the display.
 */
using System;
using System.Windows;
using Core.Lib.UserControls.MessageWindowServices;

namespace MonCtrlLib
{
    public partial class MonitorControlPresenter
    {
        /// <summary>
        /// Name under which the use of the monitor is reported to the usage analytics collector.
        /// </summary>
        private const string MonitorControlFormName = nameof(MonitorControl);

        /// <summary>
        /// Name of the server item of a signal: the OPC address of an application variable, or
        /// "channel.node.group.index" of a drive parameter; null if the signal has neither.
        /// </summary>
        private static string GetMonitoringItemName(ISignal signal)
        {
            if (signal.AppParameterDto != null)
            {
                return signal.AppParameterDto.OpcAddress;
            }

            if (signal.ParameterDto != null)
            {
                return string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}.{1}.{2}.{3}",
                                     signal.Channel, signal.DriveNode, signal.Group, signal.Index);
            }

            return null;
        }

        /// <summary>
        /// Encoded text number n: decodes nothing, gives the number as text.
        /// </summary>
        private static string GetResourceText(int n)
        {
            return n.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }

        private IDialogZoom GetChartZoom() => ZoomDialog;

        private double GetSampleIntervalInSeconds() => _model.MonitorSettings.SampleInterval / 1e6;

        /// <summary>
        /// Number of sample intervals in the time span the chart shows.
        /// </summary>
        private double GetViewableSampleCount()
        {
            return _model.MonCtrlStyle.TimeScaleLength / GetSampleIntervalInSeconds();
        }

        /// <summary>
        /// While the monitor runs or is paused, asks whether to stop it; Yes when it does not run.
        /// </summary>
        private MessageBoxResult AskToStopMonitoring()
        {
            if (_model.MonitorState != MonitorState.running && _model.MonitorState != MonitorState.paused)
            {
                return MessageBoxResult.Yes;
            }

            _messageWindowService.ShowDialog(DialogType.Question,
                new DialogConfiguration(GetLangString(LoggerText.MsgBoxContentConfirmMonitorClose),
                                        GetLangString(LoggerText.MsgCaptionConfirmClose),
                                        new Guid("00000000-0000-0000-0000-000000000001"),
                                        MessageBoxButton.YesNo));
            return _messageWindowService.Result;
        }

        /// <summary>
        /// Changing the signals removes the arithmetic signals whose operands are gone: asks first
        /// when there are arithmetic signals; Yes when there are none.
        /// </summary>
        private MessageBoxResult ConfirmSignalsChange()
        {
            if (_model.ArithmeticSignals.Count == 0)
            {
                return MessageBoxResult.Yes;
            }

            _messageWindowService.ShowDialog(DialogType.Question,
                new DialogConfiguration(GetLangString(nameof(ConfirmSignalsChange)),
                                        GetLangString(nameof(ConfirmSignalsChange)),
                                        new Guid("00000000-0000-0000-0000-000000000001"),
                                        MessageBoxButton.YesNo));
            return _messageWindowService.Result;
        }

        /// <summary>
        /// The monitor mode changed: tells the host and updates the toolbox.
        /// </summary>
        private void OnMonitorModeChanged()
        {
            MonitorUpdated?.Invoke(this, new MonitorUpdatedEventArgs { Mode = _model.MonitorMode });
            UpdateToolbarStates();
        }

        /// <summary>
        /// Stops the online monitoring if it runs or is paused.
        /// </summary>
        private void StopTimerOnlineData()
        {
            if (_model.MonitorState == MonitorState.running || _model.MonitorState == MonitorState.paused)
            {
                ButtonStopMonitor();
            }
        }

        /// <summary>
        /// Empties the display buffer.
        /// </summary>
        private void ClearDisplayBuffer()
        {
            _model.DisplayBufferFillIndex = 0;
            _model.DisplayBufferDataCounter = 0;
        }

        /// <summary>
        /// Removes the signals and arithmetic signals from the chart.
        /// </summary>
        private void ClearCharts()
        {
            _model.ArithmeticSignals.Clear();
            _model.Signals.Clear();
        }

        /// <summary>
        /// Forgets the files on the monitor and their data.
        /// </summary>
        private void CloseFiles()
        {
            _model.FilesOnMonitor.Clear();
            ClearCharts();
            ClearDisplayBuffer();
        }

        /// <summary>Translates text keys.</summary>
        private static class Translator
        {
            internal static string Translate(string key) => GetLangString(key);
        }

        /// <summary>Keys of the texts of the file dialogs and messages of the monitor files.</summary>
        private static class CHART_STRINGS
        {
            internal static string PatientMonFileNameConfig => GetLangString(nameof(PatientMonFileNameConfig)) + "|*.*";
            internal static string Monitor_FileDialog_Save_Title => GetLangString(nameof(Monitor_FileDialog_Save_Title));
            internal static string Monitor_FileDialog_Open_Title => GetLangString(nameof(Monitor_FileDialog_Open_Title));
            internal static string Monitor_MessageBox_Save_SaveSuccess => GetLangString(nameof(Monitor_MessageBox_Save_SaveSuccess));
            internal static string Monitor_MessageBox_Save_SaveSuccess_Title => GetLangString(nameof(Monitor_MessageBox_Save_SaveSuccess_Title));
        }

        /// <summary>Keys of file name parts.</summary>
        private static class CONSTANTS
        {
            internal const string FILE_ONLINE_SUFFIX = "FILE_ONLINE_SUFFIX";
        }

        /// <summary>Keys of the column titles of the legend.</summary>
        private static class MonitorControlStrings
        {
            internal static string FILE => GetLangString(nameof(FILE));
            internal static string TYPE => GetLangString(nameof(TYPE));
            internal static string SAMPLE_RATE => GetLangString(nameof(SAMPLE_RATE));
            internal static string CHANNEL => GetLangString(nameof(CHANNEL));
            internal static string UNIT_OF_MEASURE => GetLangString(nameof(UNIT_OF_MEASURE));
            internal static string LABEL => GetLangString(nameof(LABEL));
            internal static string SCALE => GetLangString(nameof(SCALE));
            internal static string VALUE_1 => GetLangString(nameof(VALUE_1));
            internal static string VALUE_2 => GetLangString(nameof(VALUE_2));
            internal static string VALUE_3 => GetLangString(nameof(VALUE_3));
            internal static string VALUE_4 => GetLangString(nameof(VALUE_4));
            internal static string MIN => GetLangString(nameof(MIN));
            internal static string MAX => GetLangString(nameof(MAX));
        }
    }
}
