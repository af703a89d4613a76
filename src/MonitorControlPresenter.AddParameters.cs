/*
 * Adds drive or application parameters to the monitor as signals, and resizes the line style and
 * line width combos when their text changes. The two text-changed handlers fit their combo to its
 * text and reapply pen settings, but only when a view is attached, no signal is queued for the top
 * place, and the monitor is neither running nor paused. AddParameters checks the monitor state
 * once, then feeds each DTO to AddParameter until the signal-limit check reports an excess. It
 * then refreshes the panel, toolbar and legend and saves the default configuration. AddParameter
 * resolves the view model and bit names, may switch file-data mode to online mode, builds the
 * Signal and registers it in the model and the active-signal combo.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using System.Windows;
using Core.Lib.BaseClass;
using Core.Lib.UserControls.MessageWindowServices;
using Core.Lib.Interface;

namespace MonCtrlLib
{
    public partial class MonitorControlPresenter : IMonitorControlPresenter, IDisposable
    {
        #region Event handlers

        /// <summary>
        /// It handles the TextChanged event from the ComboLineStyle 
        /// </summary>
        /// <param name="sender">The sender that generates this event</param>
        /// <param name="e">An object that contains the event data.</param>
        public void comboLineStyle_TextChanged(object sender, EventArgs e)
        {
            // With no view attached there is no combo to measure, so the event is ignored.
            if (_view != null)
            {
                // Resizing and recoloring are suppressed while a signal is being inserted at the
                // top place.
                if (!isSignalGoingToAddedToTopPlace)
                {
                    // While monitoring is running or paused, the combo and the signal pens are
                    // left untouched.
                    if (_model.MonitorState != MonitorState.running && _model.MonitorState != MonitorState.paused)
                    {
                        var graphics = _view.ComboLineStyle.CreateGraphics();
                        // The new width is the measured text width plus 20 pixels of padding, and
                        // the height is kept; text measuring 85 pixels gives a width of 105.
                        var textSize = graphics.MeasureString(_view.ComboLineStyle.Text, _view.ComboLineStyle.Font).ToSize();
                        _view.ComboLineStyle.Size = new System.Drawing.Size(textSize.Width + 20, _view.ComboLineStyle.Size.Height);
                        // The Graphics object from CreateGraphics belongs to the caller, so it is
                        // disposed once measuring is done.
                        graphics.Dispose();

                        // Pushes the newly chosen line style onto the signals' pens.
                        UpdateSignalsPenColor();
                    }
                }
            }
        }

        /// <summary>
        /// It handles the TextChanged event from the ComboLinewidth 
        /// </summary>
        /// <param name="sender">The sender that generates this event</param>
        /// <param name="e">An object that contains the event data.</param>
        public void comboLineWidth_TextChanged(object sender, EventArgs e)
        {
            if (_view != null)
            {
                // Uses the same guards and the same resize rule as the line style handler.
                if (!isSignalGoingToAddedToTopPlace)
                {
                    if (_model.MonitorState != MonitorState.running && _model.MonitorState != MonitorState.paused)
                    {
                        var graphics = _view.ComboLineWidth.CreateGraphics();
                        var textSize = graphics.MeasureString(_view.ComboLineWidth.Text, _view.ComboLineWidth.Font).ToSize();
                        _view.ComboLineWidth.Size = new System.Drawing.Size(textSize.Width + 20, _view.ComboLineWidth.Size.Height);
                        graphics.Dispose();

                        UpdateSignalsPenColor();
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// Method <c>AddParameters</c> is responsible for adding a list of parameters to the UI and actual signal list,
        /// </summary>
        /// <param name="parameterDtoList">List of parameters which should be Added</param>
        
        public void AddParameters(List<ParameterBaseDTO> parameterDtoList)
        {
            if (_view is null)
            { return; }

            // Adding is refused while monitoring runs or is paused; the warning is logged (as an
            // empty string when no translation exists) and shown in a dialog.
            if (_model.MonitorState == MonitorState.running || _model.MonitorState == MonitorState.paused)
            {
                _logger.Warn(GetLangString("MINICO_E_PARAMETER_CANNOT_BE_ADDED")??"");
                _messageWindowService.ShowDialog(DialogType.Warning, new DialogConfiguration(MonitorControl.GetLangString("MINICO_E_PARAMETER_CANNOT_BE_ADDED"), MonitorControl.GetLangString("MINICO_E_ERROR"), new Guid("1545802c-8046-4ff0-8225-89196441120a")));
                return;
            }
            foreach (ParameterBaseDTO parameterDTO in parameterDtoList)
            {
                // The limit is checked before each addition, and break skips the remaining items
                // while keeping those already added.
                if (CheckAndDisplayExcessSignalsAddition()) break;
                // Passing true makes AddParameter save the configuration for each parameter as
                // well; the save below still runs when the list is empty.
                AddParameter(parameterDTO, true);
            }
            _view.PanelActiveSignal.Invalidate();
            UpdateToolbarStates();
            InitLegend();
            OpenLegend(true);
            SaveDefaultConfiguration(true);            
        }

        /// <summary>
        /// Method <c>AddParameter</c> is responsible for handling monitor tasks while Adding Parameters
        /// </summary>
        
        public ISignal AddParameter(ParameterBaseDTO parameterBaseDTO, bool saveConfiguration, IDriveParameterSource parSource = null)
        {
            ParameterDTO parameterDTO;
            ParameterViewModel parameterViewModel = null;
            List<string> bitNames = null;
            AppParameterDTO appParameterDTO = null;
            Signal signal;

            // Every rejection path returns null, so callers must check the result.
            if (_view is null) return null;
            if (ComposerVersion == default(ComposerVersion)) return null;
            if (parameterBaseDTO == null) return null;

            // A ParameterDTO needs a view model from a parameter source, an AppParameterDTO is
            // used directly, and any other DTO type returns null.
            parameterDTO = (parameterBaseDTO as ParameterDTO);
            if (parameterDTO != null)
            {
                // A supplied source takes precedence over looking up the drive by channel and
                // node.
                if (parSource != null)
                {
                    parameterViewModel = parSource.GetParameterViewModel(parameterDTO.Group, parameterDTO.Index);
                    bitNames = parSource.GetParameterBitNames(parameterDTO.Group, parameterDTO.Index);
                }
                else
                {
                    var deviceDrive = OPCServer.GetDrive(parameterDTO.Channel, parameterDTO.Node);
                    if (null == deviceDrive) return null;
                    // If the drive has no parameter source, the null-conditional yields null and
                    // the method returns.
                    parameterViewModel = deviceDrive.GetParameterSource()?.GetParameterViewModel(parameterDTO.Group, parameterDTO.Index);
                    if (parameterViewModel is null) return null;
                    bitNames = deviceDrive.GetParameterSource()?.GetParameterBitNames(parameterDTO.Group, parameterDTO.Index);
                }
                // Covers the case where the supplied source returned no view model.
                if (parameterViewModel is null) return null;

                // Float vector parameters are rejected with a warning instead of becoming signals.
                if (parameterViewModel.Type == DriveParameterType.Float32Vector ||
                    parameterViewModel.Type == DriveParameterType.Float64Vector)
                {
                    _logger.Warn(GetLangString("SignalAddedFormArray") ?? "");
                    _messageWindowService.ShowDialog(DialogType.Warning, new DialogConfiguration(MonitorControl.GetLangString("SignalAddedFormArray"), MonitorControl.GetLangString("MINICO_E_ERROR"), new Guid("b917e09f-bfcb-481c-a945-d83ea3bb2f42")));
                    return null;
                }
            }
            else
            {
                appParameterDTO = (parameterBaseDTO as AppParameterDTO);
                if (appParameterDTO == null) return null;
            }

            // Cancelling the save prompt aborts before the model is changed.
            if (AskToSaveMonitorData(true) == MessageBoxResult.Cancel) return null;

            // In file-data mode, adding an online signal discards all loaded and arithmetic
            // signals; answering No keeps them and adds nothing.
            if (_model.MonitorMode == MonitorMode.FileData)
            {
                var result = _messageWindowService.ShowDialog(DialogType.YesNo, new DialogConfiguration(MonitorControl.GetLangString("SIGNAL_INCOMPATIBILITY_CONFLICT") + Environment.NewLine + GetLangString("CONTINURE_MESSAGE"), MonitorControl.GetLangString("MINICO_E_ERROR"), new Guid("71db9c07-c08a-442d-aaad-c86d1b505eca"), MessageBoxButton.YesNo)); 
                if (result == MessageBoxResult.No)
                {
                    return null;
                }
                _model.Signals.Clear();
                _model.ArithmeticSignals.Clear();
                _model.MonitorMode = MonitorMode.OnLineData;
                UpdateMonitorMode();
            }

            _model.MonitorSettings.StartCondition = StartStopCondition.byHand;
            _model.MonitorState = MonitorState.idle;
            // UpdateMonitorMode runs here only if the mode actually changes, which cannot happen
            // after the file-data branch has already switched it.
            var previousMonitorMode = _model.MonitorMode;
            _model.MonitorMode = MonitorMode.OnLineData;
            if (previousMonitorMode != _model.MonitorMode) UpdateMonitorMode();

            // The signal limit is checked again after any clearing above, since clearing may have
            // freed room.
            if (CheckAndDisplayExcessSignalsAddition())
            {
                return null;
            }

            if (appParameterDTO != null)
            {
                signal = new Signal(appParameterDTO, _model.UseMonitorLogger, _messageWindowService);
            }
            else
            {
                signal = new Signal(parameterDTO, parameterViewModel.Parameter, _model.UseMonitorLogger, bitNames, _messageWindowService);
            }

            _model.Signals.Add(signal);
            // ActualMin and ActualMax are indexed by the new signal's position; the third signal
            // added is stored at index 2.
            _model.ActualMin[_model.Signals.Count - 1] = signal.MinValue;
            _model.ActualMax[_model.Signals.Count - 1] = signal.MaxValue;
            // The combo key is that index as text, and the display text reads like "(2) name".
            _view.ComboActiveSignal.Items.Add(new KeyValuePair<string, string>(string.Format("{0:d}", _model.Signals.Count - 1), string.Format("({0:d}) {1}", _model.Signals.Count - 1, signal.FaceName)));
            // The first signal added becomes the active signal automatically.
            if (_model.Signals.Count == 1)
            {
                _view.ComboActiveSignal.SelectedIndex = 0;
                _model.ActiveSignal = 0;
            }
            _model.MonitorSettings.StartCondition = StartStopCondition.byHand;
            _model.MonitorSettings.StopCondition = StartStopCondition.byHand;
            _model.MonitorState = MonitorState.idle;
            // The colour is picked from the signal count, which starts at 1, not from the
            // zero-based index.
            signal.SignalPen.Color = NextChannelColor(_model.Signals.Count);
            _view.PanelActiveSignal.Invalidate();
            UpdateToolbarStates();
            InitLegend();
            OpenLegend(true);

            // AddParameters passes true, so each added parameter is saved here and once more after
            // the loop.
            if (saveConfiguration) SaveDefaultConfiguration(true);
            return signal;
        }
    }
}
