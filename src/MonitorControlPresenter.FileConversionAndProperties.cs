/*
 * Converts a recorded data file into a target folder after checking the sample rate, that the
 * source exists and that there is enough free disk space, then runs the conversion on a file
 * worker and checks the result. It also maps chart cursor percentages to pixels, builds the title
 * label text, and exposes properties backed by `_model`. ConvertFile stores the source and target
 * names in the model before starting FileConvertingThread, and afterwards reads
 * FileConvertingException and NameOfConvertedFile back from the model. The stop flag for data
 * reading is read and written under a mutex.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Windows;
using System.Windows.Forms;
using Core.Lib.UserControls.MessageWindowServices;

namespace MonCtrlLib
{
    public partial class MonitorControlPresenter : IMonitorControlPresenter, IDisposable
    {
        /// <summary>
        /// Returns true only when every check passes and a non-empty output file exists. Most
        /// failures log the problem and show an error dialog before returning false. A rejected
        /// sample rate and a cancelled worker return false silently.
        /// </summary>
        private bool ConvertFile(string fileName, string targetFolder, int sampleRate)
        {
            // A sample rate below the configured interval is rejected without a log entry or
            // dialog.
            if (sampleRate < MonitorSettings.SampleInterval)
            {
                return false;
            }

            if (!new FileInfo(fileName).Exists)
            {
                _logger.Info(Constants.FileCantLocatedLazyInitDataExpression + Constants.CollonColonExpression + fileName);
                _messageWindowService.ShowDialog(DialogType.Error,
                    new DialogConfiguration(Constants.FileCantLocatedLazyInitDataExpression + Constants.CollonColonExpression + fileName,
                    Constants.ErrorCaption, new Guid(Constants.FileNotFoundDialogGuid), MessageBoxButton.OK));
                return false;
            }

            // The multiplication runs before the division. For example, a 20 MB file with a
            // sampleRate four times SampleInterval gives an estimate of 80 MB.
            var convertedSizeMB = GetFileSizeMB(fileName) * sampleRate / MonitorSettings.SampleInterval;
            // Free space is measured on the root of the target folder's full path, minus the
            // estimate, then truncated to int.
            var remainingSpaceMB = (int)(MonitorSetting.GetFreeDiskSpaceMB(_fileSystem.Path.GetPathRoot(_fileSystem.Path.GetFullPath(targetFolder))) - convertedSizeMB);
            // Less than 10 MB left after conversion is a hard stop.
            if (remainingSpaceMB < 10)
            {
                _logger.Info(Constants.NotEnoughDiskSpaceCaption + Constants.NewLineExpression + Constants.NotEnoughDiskSpaceMessage);
                _messageWindowService.ShowDialog(DialogType.Error,
                    new DialogConfiguration(Constants.NotEnoughDiskSpaceMessage, Constants.NotEnoughDiskSpaceCaption,
                    new Guid(Constants.NotEnoughDiskSpaceDialogGuid), MessageBoxButton.OK));
                return false;
            }

            // Between 10 and 99 MB left, the user is warned with the remaining MB and may go on.
            // For example, 500 MB free with a 450 MB estimate leaves 50 MB, which shows the Yes/No
            // warning.
            if (remainingSpaceMB < 100)
            {
                _messageWindowService.ShowDialog(DialogType.Warning,
                    new DialogConfiguration(Constants.LowDiskSpaceMessage + Constants.SpaceExpression +
                    remainingSpaceMB.ToString() + Constants.SpaceExpression +
                    Constants.MegaByteUnit + Constants.CommaExpression + Constants.ContinueQuestion,
                    Constants.LowDiskSpaceCaption, new Guid(Constants.LowDiskSpaceDialogGuid), MessageBoxButton.YesNo));
                // The answer is read from the service after ShowDialog returns, and only No
                // aborts.
                if (_messageWindowService.Result == MessageBoxResult.No)
                {
                    return false;
                }
            }

            _model.NameOfFileToConvert = fileName;
            // The output check after the run reads this same model field as a file path.
            _model.NameOfConvertedFile = targetFolder;
            GetFileWorker().IsIndeterminate = true;
            GetFileWorker().Message = Constants.ConvertingData;
            // After Run returns, cancellation is checked first, then any exception the thread
            // recorded in the model.
            GetFileWorker().Run(new ThreadStart(FileConvertingThread));
            if (GetFileWorker().IsCancelled)
            {
                return false;
            }

            if (_model.FileConvertingException != null)
            {
                _logger.Info(Constants.ConvertingFailedMessage + Constants.CollonColonExpression + _model.FileConvertingException?.Message);
                _messageWindowService.ShowDialog(DialogType.Error,
                    new DialogConfiguration(Constants.ConvertingFailedMessage + Constants.DoubleNewLineExpression +
                    Constants.ErrorDetailExpression + Constants.CollonColonExpression + _model.FileConvertingException.Message,
                    Constants.ErrorCaption, new Guid(Constants.ConvertingFailedDialogGuid), MessageBoxButton.OK));
                return false;
            }

            // A missing or zero-length output file counts as a failed conversion.
            if (!_fileSystem.File.Exists(_model.NameOfConvertedFile) || _fileSystem.FileInfo.New(_model.NameOfConvertedFile).Length == 0)
            {
                _logger.Info(Constants.ConvertingResultErrorMessage);
                _messageWindowService.ShowDialog(DialogType.Error,
                    new DialogConfiguration(Constants.ConvertingResultErrorMessage, Constants.ErrorCaption,
                    new Guid(Constants.ConvertingResultErrorDialogGuid), MessageBoxButton.OK));
                return false;
            }

            // The monitor is set back to idle only on success.
            _model.MonitorState = MonitorState.idle;
            return true;
        }

        /// <summary>
        /// Converts CursorLeftPercent to a pixel x on the chart. Below 0 it gives -1, and above 100
        /// it gives width + 1, so off-range cursors fall just outside the chart. Without a control
        /// it gives -1. For example, 25% on an 800-pixel chart gives 200.
        /// </summary>
        private int LeftCursorPosition
        {
            get
            {
                if (_model.CursorLeftPercent < 0d)
                {
                    return -1;
                }
                if (_model.CursorLeftPercent > 100d)
                {
                    if (monitorControl == null)
                    {
                        return -1;
                    }
                    return monitorControl.ChartCtrl.Width + 1;
                }
                if (monitorControl == null)
                {
                    return -1;
                }
                return (int)(_model.CursorLeftPercent * (monitorControl.ChartCtrl.Width / 100d));
            }
            set
            {
                if (monitorControl == null)
                {
                    return;
                }
                // This is the inverse of the getter: 200 px on an 800-pixel chart stores 25%.
                // Nothing is stored when there is no control.
                _model.CursorLeftPercent = 100d * value / monitorControl.ChartCtrl.Width;
            }
        }

        /// <summary>
        /// Same mapping as LeftCursorPosition, using CursorRightPercent.
        /// </summary>
        private int RightCursorPosition
        {
            get
            {
                if (_model.CursorRightPercent < 0d)
                {
                    return -1;
                }
                if (_model.CursorRightPercent > 100d)
                {
                    if (monitorControl == null)
                    {
                        return -1;
                    }
                    return monitorControl.ChartCtrl.Width + 1;
                }
                if (monitorControl == null)
                {
                    return -1;
                }
                return (int)(_model.CursorRightPercent * (monitorControl.ChartCtrl.Width / 100d));
            }
            set
            {
                if (monitorControl == null)
                {
                    return;
                }
                _model.CursorRightPercent = 100d * value / monitorControl.ChartCtrl.Width;
            }
        }

        public List<ISignal> Signals
        {
            get { return _model.Signals; }
            set { _model.Signals = value; }
        }

        public List<IArithmeticSignal> ArithmeticSignals
        {
            get { return _model.ArithmeticSignals; }
            set { _model.ArithmeticSignals = value; }
        }

        /// <summary>
        /// Builds the title from the monitor mode. An online logger and logger data each get a
        /// fixed text. Otherwise the file names, without directories, are joined by spaces inside
        /// brackets, e.g. "a.dat b.dat".
        /// </summary>
        private void UpdateFileNameLabel()
        {
            string text;
            if (monitorControl == null)
            {
                return;
            }

            if (_model.MonitorMode == MonitorMode.OnLineData && _model.UseMonitorLogger)
            {
                text = Constants.LoggerModeText;
            }
            else if (_model.MonitorMode == MonitorMode.LoggerData)
            {
                text = Constants.LoggerDataModeText;
            }
            else
            {
                text = Constants.FilesOnMonitorText + Constants.OpenBracket;
                for (var index = 0; index < _model.FilesOnMonitor.Count; index++)
                {
                    if (index > 0)
                    {
                        text += Constants.SpaceExpression;
                    }

                    text += _fileSystem.Path.GetFileName(_model.FilesOnMonitor[index]);
                }

                text += Constants.CloseBracket;
            }

            // The label is only written and refreshed when the text changes, which avoids
            // repainting it on every call.
            if (text != monitorControl.LabelTitle.Text)
            {
                monitorControl.LabelTitle.Text = text;
                // Refresh repaints the label at once instead of waiting for the next paint cycle.
                monitorControl.LabelTitle.Refresh();
            }
        }

        public IMonCtrlStyle MonCtrlStyle => _model.MonCtrlStyle;

        public IMonitorSetting MonitorSettings
        {
            get { return _model.MonitorSettings; }
            set
            {
                _model.MonitorSettings = value;
                // Invalidate(true) also invalidates child controls, so the chart redraws with the
                // new settings. It is skipped when no control is attached.
                monitorControl?.Invalidate(true);
            }
        }

        /// <summary>
        /// Each read and write of the stop flag takes and releases _stopDataReadingMutex, so
        /// threads never see it mid-update.
        /// </summary>
        private bool StopDataReadingThread
        {
            get
            {
                _stopDataReadingMutex.WaitOne();
                var stopRequested = _model.StopDataReadingThread;
                _stopDataReadingMutex.ReleaseMutex();
                return stopRequested;
            }
            set
            {
                _stopDataReadingMutex.WaitOne();
                _model.StopDataReadingThread = value;
                _stopDataReadingMutex.ReleaseMutex();
            }
        }

        public int MaxNumberOfSignals => _model.MaxNumberOfSignals;

        /// <summary>
        /// Loads the pan cursor from resources on first access and caches it in the model for later
        /// calls.
        /// </summary>
        private Cursor HandCursor
        {
            get
            {
                if (_model.PanCursor == null)
                {
                    // the pan cursor of the resources
                    {
                        _model.PanCursor = Properties.Resources.cursor_pan;
                    }
                }

                return _model.PanCursor;
            }
        }
    }
}
