/*
 * Changes how captured monitor data is stored on disk and in memory. ChangeToLowerTimeLevel checks
 * a finer sample interval and the free disk space, then runs ConvertDataToLowerTimeLevel on a
 * worker thread behind the wait dialog. EnlargeData runs EnlargeTemporaryFiles the same way to pad
 * the temporary files up to a requested count. Each worker entry method clears an exception field
 * on the model and stores any failure there, and after ShowModeless the caller reads that field
 * and WaitDialog.Aborted to decide its result. Conversion rewrites every temporary file into a new
 * directory, expands the in-memory buffer the same way, and then updates the model's directory,
 * file count, fill index and sample interval.
 */
using Core.Lib.Interface;
using Core.Lib.UserControls.MessageWindowServices;
using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.IO.Abstractions;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows;

namespace MonCtrlLib
{
    public partial class MonitorControlPresenter : IMonitorControlPresenter, IDisposable
    {
        // convert the temporary files and the data buffers into the new, lower time level
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ConvertDataToLowerTimeLevel()
        {
            // Converted files go to a fresh directory so the source files stay readable while they
            // are expanded; FileDirectory switches to it only after all files are written.
            string newDirectory = CreateTemporaryFilePath();
            // How many new samples replace each old one; ChangeToLowerTimeLevel only lets through
            // levels that divide the interval, so interval 10 converted to level 5 gives factor 2.
            int factor = _model.MonitorSettings.SampleInterval / _model.LevelToConvertInto;
            // One writer is shared by all the loops below and is closed whenever a new output file
            // starts, so at most one output file is open at a time.
            BinaryWriter writer = null;
            double value = 0d;
            WaitDialog.Progress = 0;
            for (int fileIndex = 0; fileIndex < _model.NumberOfFiles; fileIndex++)
            {
                for (int signalIndex = 0; signalIndex < _model.Signals.Count; signalIndex++)
                {
                    // Reads happen only on every factor-th output sample, so exactly
                    // DataBufferLength doubles are read from each source file.
                    BinaryReader reader = new BinaryReader(File.Open(GenerateFilePath(_model.FileDirectory, fileIndex, signalIndex), FileMode.Open, FileAccess.Read));
                    int newFileIndex = 0;
                    // Each source file expands into factor output files of DataBufferLength
                    // samples each.
                    for (int sample = 0; sample < DataBufferLength * factor; sample++)
                    {
                        if (sample % DataBufferLength == 0)
                        {
                            if (writer != null)
                            {
                                writer.Close();
                                writer = null;
                            }
                            // With factor 2, source file 3 of a signal becomes files 6 and 7 of
                            // that signal in the new directory.
                            string path = GenerateFilePath(newDirectory, factor * fileIndex + newFileIndex, signalIndex);
                            newFileIndex++;
                            writer = new BinaryWriter(File.Open(path, FileMode.Create));
                        }
                        if (writer != null)
                        {
                            // The original value lands at every factor-th position and the gaps
                            // are marked DATA_MISSING, so factor 3 gives value, missing, missing.
                            if (sample % factor == 0)
                            {
                                value = reader.ReadDouble();
                                writer.Write(value);
                            }
                            else
                            {
                                writer.Write(MonitorControlModel.DATA_MISSING);
                            }
                        }
                        // sample / factor counts the source values read so far, so the percentage
                        // is the number of source values read out of files times signals times
                        // buffer length.
                        WaitDialog.Progress = (int)(100d * (fileIndex * _model.Signals.Count * DataBufferLength + signalIndex * DataBufferLength + sample / factor) / (_model.NumberOfFiles * _model.Signals.Count * DataBufferLength));
                    }
                    reader.Close();
                }
            }
            if (writer != null)
            {
                writer.Close();
                writer = null;
            }
            // The model's directory and file count change only after every file was converted; the
            // count scales because each source file became factor files.
            _model.FileDirectory = newDirectory;
            _model.NumberOfFiles = factor * _model.NumberOfFiles;

            // Holds, per signal, the expanded tail of the live buffer that is too short to fill a
            // whole file; unused slots stay NO_DATA.
            double[][] remainingBuffers = new double[_model.Signals.Count][];
            for (int signalIndex = 0; signalIndex < _model.Signals.Count; signalIndex++)
            {
                remainingBuffers[signalIndex] = new double[DataBufferLength];
                for (int sample = 0; sample < DataBufferLength; sample++)
                {
                    remainingBuffers[signalIndex][sample] = MonitorControlModel.NO_DATA;
                }
            }

            // The live buffer, filled up to DataBufferFillIndex, is expanded by factor too: whole
            // chunks are appended as files after the converted ones and the rest goes into
            // remainingBuffers. With buffer length 1000, factor 3 and fill index 500, the 1500
            // samples give one appended file and a 500-sample remainder.
            int appendedFiles = 0;
            for (int signalIndex = 0; signalIndex < _model.Signals.Count; signalIndex++)
            {
                // The counter restarts for each signal so every signal uses the same file indices;
                // the value left after the last signal is added to NumberOfFiles.
                appendedFiles = 0;
                for (int sample = 0; sample < _model.DataBufferFillIndex * factor; sample++)
                {
                    if (sample % DataBufferLength == 0)
                    {
                        if (writer != null)
                        {
                            writer.Close();
                            writer = null;
                        }
                        // A file is started only when a whole chunk remains; otherwise writer
                        // stays null and the samples fall through to the else branch below.
                        if (_model.DataBufferFillIndex * factor - sample >= DataBufferLength)
                        {
                            string path = GenerateFilePath(_model.FileDirectory, _model.NumberOfFiles + appendedFiles, signalIndex);
                            appendedFiles++;
                            writer = new BinaryWriter(File.Open(path, FileMode.Create));
                        }
                    }
                    if (writer != null)
                    {
                        if (sample % factor == 0)
                        {
                            writer.Write(_model.DataBuffer[signalIndex][sample / factor]);
                        }
                        else
                        {
                            writer.Write(MonitorControlModel.DATA_MISSING);
                        }
                    }
                    else
                    {
                        // The remainder always begins at a chunk boundary, so sample %
                        // DataBufferLength places it from index 0.
                        if (sample % factor == 0)
                        {
                            remainingBuffers[signalIndex][sample % DataBufferLength] = _model.DataBuffer[signalIndex][sample / factor];
                        }
                        else
                        {
                            remainingBuffers[signalIndex][sample % DataBufferLength] = MonitorControlModel.DATA_MISSING;
                        }
                    }
                }
            }
            _model.NumberOfFiles = _model.NumberOfFiles + appendedFiles;
            if (writer != null)
            {
                writer.Close();
                writer = null;
            }

            // The live buffers are replaced wholesale, so positions past the remainder hold
            // NO_DATA afterwards.
            for (int signalIndex = 0; signalIndex < _model.Signals.Count; signalIndex++)
            {
                for (int sample = 0; sample < DataBufferLength; sample++)
                {
                    _model.DataBuffer[signalIndex][sample] = remainingBuffers[signalIndex][sample];
                }
            }
            // The new fill index is the remainder length: 500 * 3 % 1000 = 500 in the example
            // above, and 0 when the expanded data exactly fills whole files.
            _model.DataBufferFillIndex = _model.DataBufferFillIndex * factor % DataBufferLength;
            for (int signalIndex = 0; signalIndex < _model.Signals.Count; signalIndex++)
            {
                for (int sample = 0; sample < _model.DataBufferFillIndex; sample++)
                {
                    _model.DataBuffer[signalIndex][sample] = remainingBuffers[signalIndex][sample];
                }
            }
            // The interval is stored only after files and buffers are converted, so a failure in
            // the file loop leaves the old directory, file count and interval in place.
            _model.MonitorSettings.SampleInterval = _model.LevelToConvertInto;
            FetchDataIntoDisplayBuffer(-1);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void MonitorDataTimeLevelConvertingThread()
        {
            // Cleared first so ChangeToLowerTimeLevel does not report a failure from an earlier
            // run.
            _model.TimeLevelConvertingException = null;
            try
            {
                ConvertDataToLowerTimeLevel();
            }
            catch (ThreadAbortException)
            {
                _logger.Log("The thread for converting the time level of all data into 1 has been stopped by the thread.");
                // An abort returns without recording an exception and skips the pause below; the
                // caller checks WaitDialog.Aborted for that case.
                return;
            }
            catch (Exception ex)
            {
                _logger.Log("The thread for converting the time level of all data into 1 has been stopped by an exception: " + ex.ToString());
                // Stored instead of rethrown so the worker thread ends normally;
                // ChangeToLowerTimeLevel reads it after ShowModeless returns.
                _model.TimeLevelConvertingException = ex;
            }
            Thread.Sleep(3000);
        }

        // return false while cancelled
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool ChangeToLowerTimeLevel(int timeLevel)
        {
            // Only a level below the current interval that divides it is converted: with interval
            // 10, levels 20 and 3 return false, 10 returns true with nothing to do, and 5
            // proceeds.
            if (timeLevel > _model.MonitorSettings.SampleInterval)
            {
                return false;
            }
            if (timeLevel == _model.MonitorSettings.SampleInterval)
            {
                return true;
            }
            if (_model.MonitorSettings.SampleInterval % timeLevel != 0)
            {
                return false;
            }
            // The file count grows by interval / level, so the size is assumed to grow the same
            // way: 200 MB at interval 10 converted to 5 estimates 400 MB, and the free space left
            // must stay at or above MinimumFreeDiskSpace.
            double estimatedSizeMB = GetTotalSizeOfTemporaryFilesMB() * _model.MonitorSettings.SampleInterval / timeLevel; // estimated total files size after time level converting
            if (_model.MonitorSettings.GetFreeDiskSpaceForTemporaryFilesMB() - estimatedSizeMB < _model.MonitorSettings.MinimumFreeDiskSpace)
            {
                _logger.Log("The new time level is too small to store the temporary files, there is not enough disk space available." + ": " + "Not enough space!");
                _messageWindowService.ShowDialog(DialogType.ERROR, new DialogConfiguration("The new time level is too small to store the temporary files, there is not enough disk space available.", "Not enough space!", new Guid("00000000-0000-0000-0000-000000000001"), MessageBoxButton.OK, null, null, default(ContentDisplayMethod), null, null), null, null);
                return false;
            }
            // Must be set before the worker starts, because ConvertDataToLowerTimeLevel derives
            // its factor from it.
            _model.LevelToConvertInto = timeLevel;
            WaitDialog.AbortPossible = true;
            WaitDialog.InfoMessage = "Converting the time level" + "...";
            WaitDialog.ShowModeless(new ThreadStart(MonitorDataTimeLevelConvertingThread));
            // The worker's outcome is read right after ShowModeless: first an abort, then a stored
            // exception.
            if (WaitDialog.Aborted)
            {
                return false;
            }
            if (_model.TimeLevelConvertingException != null)
            {
                _logger.Log("Error occurred while attempting to convert the time level" + ": " + _model.TimeLevelConvertingException?.ToString());
                _messageWindowService.ShowDialog(DialogType.ERROR, new DialogConfiguration(string.Concat(new string[] { "Error occurred while attempting to convert the time level", ". ", "The converting thread has been aborted. Please retry", ": ", _model.TimeLevelConvertingException.ToString() }), "Warning", new Guid("00000000-0000-0000-0000-000000000002"), MessageBoxButton.OK, null, null, default(ContentDisplayMethod), null, null), null, null);
                return false;
            }
            PrivateRepaint(true);
            return true;
        }

        // append temporary files filled with empty data until the requested number of files is reached
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void EnlargeTemporaryFiles()
        {
            double[] dataBuffer; // the buffer written into every new temporary file
            int nfiles; // the number of files that need to be created
            dataBuffer = new double[DataBufferLength]; // only one circle
            for (int s = 0; s < DataBufferLength; s++)
            {
                dataBuffer[s] = MonitorControlModel.NO_DATA;
            }
            WaitDialog.Progress = 0;
            // nfiles is the shortfall counted before the loop and serves only as the progress
            // denominator; if the model already has enough files the loop does not run and
            // progress goes straight to 100.
            nfiles = _model.CounterOfEnlargedData - _model.NumberOfFiles;
            int created = 0;
            // The loop ends only once NumberOfFiles reaches the target, so it relies on each
            // CreateTemporaryFile call advancing the file count.
            while (_model.NumberOfFiles < _model.CounterOfEnlargedData)
            {
                CreateTemporaryFile(dataBuffer, _model.Signals.Count, true);
                created++;
                WaitDialog.Progress = (int)(100d * created / nfiles);
            }
            WaitDialog.Progress = 100;
        }

        // the main process of the enlarging thread
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void MonitorDataEnlargingThread()
        {
            // Cleared so EnlargeData reports only a failure from this run.
            _model.DataEnlargingException = null;
            try
            {
                EnlargeTemporaryFiles();
            }
            catch (ThreadAbortException)
            {
                // Aborts are only logged; EnlargeData detects them through WaitDialog.Aborted.
                _logger.Log("The enlarging thread for converting the time level of all data into 1 has been stopped by the thread.");
            }
            catch (Exception ex)
            {
                _logger.Log("The enlarging thread for converting the time level of all data into 1 has been stopped by an exception: " + ex.ToString());
                // Stored for EnlargeData to report after ShowModeless returns.
                _model.DataEnlargingException = ex;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool EnlargeData(int fileCount)
        {
            // fileCount is the total number of files wanted, not how many to add;
            // EnlargeTemporaryFiles creates only the difference.
            _model.CounterOfEnlargedData = fileCount;
            WaitDialog.AbortPossible = true;
            WaitDialog.InfoMessage = "There is a data readout operation in progress. Please wait for this operation to finish first.";
            WaitDialog.ShowModeless(new ThreadStart(MonitorDataEnlargingThread));
            if (WaitDialog.Aborted)
            {
                return false;
            }
            // No abort and no stored exception counts as success.
            if (_model.DataEnlargingException == null)
            {
                return true;
            }
            _logger.Log("Error occurred while attempting to convert the time level" + ": " + _model.DataEnlargingException?.ToString());
            _messageWindowService.ShowDialog(DialogType.ERROR, new DialogConfiguration(string.Concat(new string[] { "Error occurred while attempting to convert the time level", ". ", "The converting thread has been aborted. Please retry", ": ", _model.DataEnlargingException.ToString() }), "Warning", new Guid("00000000-0000-0000-0000-000000000002"), MessageBoxButton.OK, null, null, default(ContentDisplayMethod), null, null), null, null);
            return false;
        }
    }
}
