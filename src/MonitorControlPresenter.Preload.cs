/*
 * Loads a recording file into the monitor view. It first checks that the file exists and that
 * enough temporary disk space remains, then runs FileReadingThread on the file worker with an
 * indeterminate progress message. Afterwards it reports read errors, cancellation and reading
 * exceptions through the logger and a dialog. It then resets scrolling and zoom, may shorten the X
 * axis to the measurement length, and fills the display buffer. Success requires no cancellation
 * and no reading exception; the file then becomes the only entry in FilesOnMonitor.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows;
using Core.Lib.Interface;
using Core.Lib.UserControls.MessageWindowServices;
using MonCtrlLib;

namespace MonCtrlLib
{
    public partial class MonitorControlPresenter : IMonitorControlPresenter, IDisposable
    {
        /// <summary>
        /// Returns false if there is no control, the file is missing, disk space is too low, the
        /// read is cancelled or a reading exception occurs. A nonzero FileReadingError only shows a
        /// dialog and does not by itself cause false.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool ProcessAndPreloadData(String fn)
        {
            if (monitorControl == null)
                return false;

            FileInfo fi = new FileInfo(fn);
            if (!fi.Exists)
            {
                _logger.Error(string.Concat(Instrument.Configs.Configuration.CurrentConfiguration?.ResString(15112), Instrument.Configs.Configuration.CurrentConfiguration?.ResString(10138), fn));
                _messageWindowService.ShowDialog(DialogType.OK, new DialogConfiguration(string.Concat(Instrument.Configs.Configuration.CurrentConfiguration?.ResString(15112), Instrument.Configs.Configuration.CurrentConfiguration?.ResString(10138), fn), Instrument.Configs.Configuration.CurrentConfiguration?.ResString(770), Guid.Empty, MessageBoxButton.OK));
                return false;
            }

            // 1048576 bytes make one MB, so a 524,288,000-byte file counts as 500.0 MB. The file
            // is rejected when free space minus its size falls below the minimum: 2000 free, a 500
            // file and a 1600 minimum give 1500, which is rejected.
            var fileSizeMB = fi.Length / 1048576.0;
            if (_model.MonitorSettings.GetFreeDiskSpaceForTemporaryFilesMB() - fileSizeMB < _model.MonitorSettings.MinimumFreeDiskSpace)
            {
                _logger.Error(string.Concat(Instrument.Configs.Configuration.CurrentConfiguration?.ResString(12458), Instrument.Configs.Configuration.CurrentConfiguration?.ResString(11142), Instrument.Configs.Configuration.CurrentConfiguration?.ResString(12522)));
                _messageWindowService.ShowDialog(DialogType.OK, new DialogConfiguration(Instrument.Configs.Configuration.CurrentConfiguration?.ResString(12458), Instrument.Configs.Configuration.CurrentConfiguration?.ResString(12522), Guid.Empty, MessageBoxButton.OK));
                return false;
            }

            // These model values are set before the worker runs.
            _model.ComposerVersion = ComposerVersion;
            _model.NameOfFileToRead = fn;

            GetFileWorker().IsIndeterminate = true;
            GetFileWorker().Message = Instrument.Configs.Configuration.CurrentConfiguration?.ResString(15228);
            GetFileWorker().Run(new ThreadStart(FileReadingThread));
            // Cancellation switches the mode to FileData here, even though the method later
            // returns false.
            if (GetFileWorker().IsCancelled)
                _model.MonitorMode = MonitorMode.FileData;

            if (_model.FileReadingError != 0)
            {
                _logger.Error(Instrument.Configs.Configuration.CurrentConfiguration?.ResString(15280) ?? "");
                _messageWindowService.ShowDialog(DialogType.OK, new DialogConfiguration(Instrument.Configs.Configuration.CurrentConfiguration?.ResString(15280), Instrument.Configs.Configuration.CurrentConfiguration?.ResString(770), Guid.Empty, MessageBoxButton.OK));
            }

            if (GetFileWorker().IsCancelled)
            {
                _logger.Error(Instrument.Configs.Configuration.CurrentConfiguration?.ResString(14380) ?? "");
                _messageWindowService.ShowDialog(DialogType.OK, new DialogConfiguration(Instrument.Configs.Configuration.CurrentConfiguration?.ResString(14380), Instrument.Configs.Configuration.CurrentConfiguration?.ResString(770), Guid.Empty, MessageBoxButton.OK));
            }

            // On a reading exception the signals and trace buffers are emptied and the control is
            // redrawn. Execution still continues through the view reset below, and the check
            // further down returns false.
            if (_model.ReadingException != null)
            {
                _logger.Error(string.Concat(Instrument.Configs.Configuration.CurrentConfiguration?.ResString(10088), Instrument.Configs.Configuration.CurrentConfiguration?.ResString(10138), fn));
                _messageWindowService.ShowDialog(DialogType.OK, new DialogConfiguration(string.Concat(new[]
                {
                    Instrument.Configs.Configuration.CurrentConfiguration?.ResString(10088),
                    Instrument.Configs.Configuration.CurrentConfiguration?.ResString(92),
                    fn,
                    Instrument.Configs.Configuration.CurrentConfiguration?.ResString(12028),
                    Instrument.Configs.Configuration.CurrentConfiguration?.ResString(10222),
                    Instrument.Configs.Configuration.CurrentConfiguration?.ResString(10138),
                    _model.ReadingException.Message
                }), Instrument.Configs.Configuration.CurrentConfiguration?.ResString(770), Guid.Empty, MessageBoxButton.OK));

                _model.Signals.Clear();
                _model.ArithmeticSignals.Clear();
                ResetTraceBuffers();
                monitorControl.Invalidate(true);
            }

            var measurementSeconds = GetMeasurementTimeInSeconds();
            // Only recordings shorter than 100 s resize the X axis. For example, 37.4 s becomes
            // (int)37 + 1 = 38, and 99.9 s gives 100. Longer recordings keep the current axis
            // length.
            if (measurementSeconds < 100d)
            {
                _model.XAxisLength = (int) measurementSeconds + 1;
                if (_model.XAxisLength > 100)
                    _model.XAxisLength = 100;

                MonCtrlStyle.TimeScaleLength = _model.XAxisLength;
                monitorControl.TextBoxScaleX.Text = _model.XAxisLength.ToString();
            }

            // Scroll position and zoom are reset before FetchDataIntoDisplayBuffer, so the buffer
            // is filled for the unzoomed start of the data.
            monitorControl.HScrollBar.Value = 0;
            ZoomDialog.ZoomFactorX = 1d;
            ZoomDialog.ZoomFactorY = 1d;
            _model.HScrollChart = 0;
            monitorControl.Invalidate(true);
            FetchDataIntoDisplayBuffer(-1);

            // Signals are cleared again because the view reset above runs for failed reads too.
            if (GetFileWorker().IsCancelled || _model.ReadingException != null)
            {
                _model.Signals.Clear();
                return false;
            }

            // Clearing before adding leaves the loaded file as the only entry.
            _model.FilesOnMonitor.Clear();
            _model.FilesOnMonitor.Add(fn);
            _model.MonitorMode = MonitorMode.FileData;
            return true;
        }
    }
}
