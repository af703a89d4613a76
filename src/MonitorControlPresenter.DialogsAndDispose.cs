/*
 * Lets the user move the monitor's signals to another server drive and open the zoom dialog, and
 * it supports these tasks with cached dialogs, dialog factories, update events and disposal. A
 * drive change runs in this order: guard checks, a warning if the signals span more than one
 * drive, a save prompt, then the drive selection dialog. After a drive is chosen, parameter-backed
 * signals are re-fetched for it and unresolvable or duplicate signals are dropped. The monitor is
 * then reset to online idle, and its lists, traces and legend are rebuilt. The dialog properties
 * create each dialog on first use and cache it on `_model`, which `Dispose` releases once.
 */
using Core.Lib;
using Core.Lib.BaseClass;
using Core.Lib.Interface;
using Core.Lib.UserControls.MessageWindowServices;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.Windows;
using System.Windows.Forms;
using Point = System.Drawing.Point;


namespace MonCtrlLib
{
    /// <summary>
    /// Mediator for <see cref="MonitorControl"/>.
    /// </summary>
    public partial class MonitorControlPresenter : IMonitorControlPresenter, IDisposable
    {
        #region toolboxButton handlers
        /// <summary>
        /// change server drive and monitoring channel
        /// </summary>
        public void toolboxButtonChangeDrive_Click(object sender, EventArgs e)
        {
            // Clicks are ignored when there is no control, when the presenter has been disposed,
            // or while the monitor is running, so signals are never remapped during a run.
            if (monitorControl == null)
            {
                return;
            }
            if (_disposed)
            {
                return;
            }
            if (_model.MonitorState == MonitorState.running)
            {
                return;
            }

            // Only signals with a `ParameterDto` take part. Each gets a key of 1000 × channel +
            // drive node; for example, channel 2 and node 5 give 2005. The first key seen becomes
            // the reference, and zero means no reference has been set yet.
            int driveKey = 0;
            for (int index = 0; index < _model.Signals.Count; index++)
            {
                ISignal signal = _model.Signals[index];
                if (signal.ParameterDto == null)
                {
                    continue;
                }
                int signalKey = 1000 * signal.Channel + signal.DriveNode;
                if (driveKey == 0)
                {
                    driveKey = signalKey;
                }
                if (driveKey == signalKey)
                {
                    continue;
                }
                // The warning is shown at most once. Cancel aborts the whole drive change, and OK
                // leaves the scan and continues.
                _messageWindowService.ShowDialog(DialogType.Warning,
                    new DialogConfiguration(GetLangString("MsgSignalsOfDifferentDrives"), GetLangString("Hinweis"), new Guid("00000000-0000-0000-0000-000000000000"),
                        MessageBoxButton.OKCancel, null, null, ContentDisplayMethod.Default, null, null),
                    null, null);
                if (_messageWindowService.Result == MessageBoxResult.Cancel)
                {
                    return;
                }
                break;
            }

            // A Cancel answer to the save prompt stops the change before the drive list is read or
            // any dialog opens.
            if (AskToSaveMonitorData(true) == MessageBoxResult.Cancel)
            {
                return;
            }

            // The drive to preselect is the first one whose channel and drive number match the
            // first signal. It stays null when there are no signals or nothing matches, and then
            // the dialog gets no preselection.
            IDeviceDrive currentDrive = null;
            IList<IDeviceDrive> drives = OPCServer.GetDrives();
            foreach (IDeviceDrive drive in drives)
            {
                if (_model.Signals.Count == 0 || drive.Channel != _model.Signals[0].Channel)
                {
                    continue;
                }
                if (drive.DriveNumber != _model.Signals[0].DriveNode)
                {
                    continue;
                }
                currentDrive = drive;
                break;
            }

            // The selection dialog is placed at the control's top-left corner in screen
            // coordinates. The `using` block releases it when the block ends.
            using (IDialogSelecetDrive dialog = CreateDialogSelecetDrive())
            {
                dialog.Location = monitorControl.PointToScreen(monitorControl.ClientRectangle.Location);
                if (currentDrive != null)
                {
                    dialog.SelectedDrive = currentDrive.Name;
                }
                dialog.DriveList = drives;
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    IDeviceDrive selectedDrive = null;
                    // The chosen drive is found again by name. The loop does not stop at a match,
                    // so if several drives share a name, the last one wins.
                    foreach (IDeviceDrive drive in drives)
                    {
                        if (drive.Name == dialog.SelectedDrive)
                        {
                            selectedDrive = drive;
                        }
                    }
                    // If no drive matches the name, the method returns here and also skips the
                    // reset steps after the dialog.
                    if (selectedDrive == null)
                    {
                        return;
                    }

                    // Signals to drop are collected first and removed after the loop, so the list
                    // is not changed while it is being enumerated.
                    List<ISignal> signalsToRemove = new List<ISignal>();
                    using (IDlgWait waitDialog = CreateDialogWait())
                    {
                        waitDialog.Location = dialog.Location;
                        waitDialog.SetWaitText("");
                        waitDialog.Show();
                        foreach (ISignal signal in _model.Signals)
                        {
                            if (signal.ParameterDto != null)
                            {
                                // A parameter-backed signal is looked up on the new drive by its
                                // group and index. A null result marks the signal for removal.
                                ParameterDTO parameter = (ParameterDTO)OPCServer.GetParameter(selectedDrive.Channel, selectedDrive.DriveNumber, signal.Group, signal.Index);
                                if (parameter == null)
                                {
                                    signalsToRemove.Add(signal);
                                }
                                else
                                {
                                    signal.ParameterDto = parameter;
                                    // The drive node is taken from the returned parameter's
                                    // `Node`, not from the selected drive's number.
                                    signal.DriveNode = parameter.Node;
                                }
                            }
                            else if (signal.AppParameterDto == null)
                            {
                                signalsToRemove.Add(signal);
                            }
                        }
                    }

                    foreach (ISignal signal in signalsToRemove)
                    {
                        _model.Signals.Remove(signal);
                    }
                    signalsToRemove.Clear();

                    // Remapping can make two signals identical, so each pair is compared on
                    // channel, drive node, group and index. The earlier signal is kept and the
                    // later one is queued for removal. For example, if entries 0 and 3 match,
                    // entry 3 is removed.
                    for (int first = 0; first < _model.Signals.Count; first++)
                    {
                        for (int second = first + 1; second < _model.Signals.Count; second++)
                        {
                            ISignal firstSignal = _model.Signals[first];
                            ISignal secondSignal = _model.Signals[second];
                            if (firstSignal.Channel == secondSignal.Channel
                                && firstSignal.DriveNode == secondSignal.DriveNode
                                && firstSignal.Group == secondSignal.Group
                                && firstSignal.Index == secondSignal.Index)
                            {
                                signalsToRemove.Add(secondSignal);
                            }
                        }
                    }

                    foreach (ISignal signal in signalsToRemove)
                    {
                        _model.Signals.Remove(signal);
                    }
                    // `DriveOfSignals` is updated only after OK and a successful name match.
                    _model.DriveOfSignals = selectedDrive;
                }
            }

            // This point is also reached when the selection dialog is closed without OK. In that
            // case the monitor still switches to online data, goes idle and redraws, even though
            // the signals are unchanged.
            _model.MonitorMode = MonitorMode.OnLineData;
            RaiseMonitorUpdated();
            _model.MonitorState = MonitorState.idle;
            UpdateSignalLists();
            AdjustFont();
            ResetTraceBuffers();
            ReadyForDisplay();
            InitLegend();
            OpenLegend(true);
        }

        /// <summary>
        /// Created on first access with the current `monitorControl` and stored on `_model`. Later
        /// calls return the same instance, which therefore lives as long as the model.
        /// </summary>
        private IDialogAlignSignals AlignSignalsDialog
        {
            get
            {
                if (_model.DlgAlignSignals == null)
                {
                    _model.DlgAlignSignals = (CreateDialogAlignSignals(monitorControl));
                }
                return _model.DlgAlignSignals;
            }
        }
        /// <summary>
        /// Same lazy caching as the align dialog. The message window service is also passed to the
        /// factory.
        /// </summary>
        private IDialogArithmeticSignals ArithmeticSignalsDialog
        {
            get
            {
                if (_model.DlgArithmeticSignals == null)
                {
                    _model.DlgArithmeticSignals = (CreateDialogArithmeticSignals(monitorControl, _messageWindowService));
                }
                return _model.DlgArithmeticSignals;
            }
        }
        private IDialogSearchData SearchDataDialog
        {
            get
            {
                if (_model.DlgSearchData == null)
                {
                    _model.DlgSearchData = (CreateDialogSearchData(monitorControl));
                }
                return _model.DlgSearchData;
            }
        }
        /// <summary>
        /// This cached wait dialog is separate from the `IDlgWait` that the drive change creates
        /// fresh, and disposes, on every call.
        /// </summary>
        private IDialogWait WaitDialog
        {
            get
            {
                if (_model.WaitDialog == null)
                {
                    _model.WaitDialog = (CreateWaitDialog(_messageWindowService));
                }
                return _model.WaitDialog;
            }
        }
        private IDialogZoom ZoomDialog
        {
            get
            {
                if (_model.DialogZoom == null)
                {
                    _model.DialogZoom = (CreateDialogZoom(_messageWindowService));
                }
                return _model.DialogZoom;
            }
        }
        /// <summary>
        /// Change zoom mode.
        /// </summary>
        public void toolboxButtonZoom_Click(object sender, EventArgs e)
        {
            if (monitorControl == null) { return; }
            if (_disposed) { return; }
            if (_model.MonitorState == MonitorState.running) { return; }
            // An X of 0 is taken to mean the dialog has not been placed yet, so it is moved to the
            // control's top-left corner on screen. Any other X keeps the dialog where it already
            // is.
            Point location = ZoomDialog.Location;
            if (location.X == 0)
            {
                ZoomDialog.Location = monitorControl.PointToScreen(new Point(0, 0));
            }
            ZoomDialog.Show();
        }
        #endregion toolboxButton handlers
        #region create dialog
        /// <summary>
        /// Each factory can be swapped by code in the same assembly. They are invoked without null
        /// checks, so each must be set before the handler or property that uses it runs.
        /// </summary>
        internal Func<bool, IDialogExportGraph> CreateDialogExportGraph { get => _createDialogExportGraph; set => _createDialogExportGraph = value; }
        internal Func<IMonitorControl, int, IDialogSignalMask> CreateDialogSignalMask { get => _createDialogSignalMask; set => _createDialogSignalMask = value; }
        internal Func<IDialogSelecetDrive> CreateDialogSelecetDrive { get => _createDialogSelecetDrive; set => _createDialogSelecetDrive = value; }
        internal Func<IDlgWait> CreateDialogWait { get => _createDialogWait; set => _createDialogWait = value; }
        internal Func<IMonitorControl, IDialogAlignSignals> CreateDialogAlignSignals { get => _createDialogAlignSignals; set => _createDialogAlignSignals = value; }
        internal Func<IMonitorControl, IDialogSearchData> CreateDialogSearchData { get => _createDialogSearchData; set => _createDialogSearchData = value; }
        internal Func<IMonitorControl, IMessageWindowService, IDialogArithmeticSignals> CreateDialogArithmeticSignals { get => _createDialogArithmeticSignals; set => _createDialogArithmeticSignals = value; }
        internal Func<IMessageWindowService, IDialogMonitorSettings> CreateDialogMonitorSettings { get => _createDialogMonitorSettings; set => _createDialogMonitorSettings = value; }
        internal Func<IDialogChartSetting> CreateDialogChartSettings { get => _createDialogChartSettings; set => _createDialogChartSettings = value; }
        internal Func<IMessageWindowService, IDialogWait> CreateWaitDialog { get => _createWaitDialog; set => _createWaitDialog = value; }
        internal Func<IMessageWindowService, IDialogZoom> CreateDialogZoom { get => _createDialogZoom; set => _createDialogZoom = value; }

        #endregion

        #region Helper
        /// <summary>
        /// The handler is copied to a local before the null check, so an unsubscribe between the
        /// check and the call cannot lead to a null invocation. The sender passed is the control,
        /// not the presenter, and `FileNames` is null.
        /// </summary>
        private void RaiseMonitorUpdated()
        {
            System.EventHandler<MonitorUpdatedEventArgs> handler = MonitorUpdated;
            if (handler == null)
            {
                return;
            }
            MonitorUpdatedEventArgs args = new MonitorUpdatedEventArgs
            {
                Mode = _model.MonitorMode,
                FileNames = null
            };
            handler(monitorControl, args);
        }
        /// <summary>
        /// Same as `RaiseMonitorUpdated`, but it carries the model's `FilesOnMonitor` so
        /// subscribers also receive the file names.
        /// </summary>
        private void RaiseMonitorUpdatedWithFiles()
        {
            System.EventHandler<MonitorUpdatedEventArgs> handler = MonitorUpdated;
            if (handler == null)
            {
                return;
            }
            MonitorUpdatedEventArgs args = new MonitorUpdatedEventArgs
            {
                Mode = _model.MonitorMode,
                FileNames = _model.FilesOnMonitor
            };
            handler(monitorControl, args);
        }

        /// <summary>
        /// A second call returns at once. The model is disposed only when `disposing` is true, but
        /// `_disposed` is set either way, which makes the click handlers ignore any further input.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (_disposed)
            {
                return;
            }
            if (disposing && _model != null)
            {
                _model.Dispose();
            }
            _disposed = true;
        }
        /// <summary>Implement IDisposable.</summary>
        public void Dispose()
        {
            Dispose(true);
        }
        /// <summary>
        /// A thin wrapper that returns whether the OPC server still offers the signal.
        /// </summary>
        private bool CheckSignal(ISignal signal)
        {
            return IsSignalAvailableInOPCServer(signal);
        }

        #endregion
        #region constructor
        // Initialize static read-only fields in static constructor.
        static MonitorControlPresenter()
        {
            // The runtime runs this once, before the type is first used, so the translation table
            // starts out null.
            _languageTranslations = null;
        }
        #endregion
    }
}
