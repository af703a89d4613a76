/*
 * Brings a recorded dat file into the running monitor. AddNextFile sizes the file with
 * GetFileCount and rejects counts the validators refuse. When the file spans more buffer files
 * than the model holds, it converts the file into a temporary file, loads that, deletes it
 * afterwards and records the original path on success. FileAddingThread runs LoadSignals, which
 * reads the header, signal and arithmetic-signal definitions from _model.NameOfFileToAdd, appends
 * them to the model's lists, and splits each signal's samples between per-signal buffer files and
 * the in-memory DataBuffer. An unknown header is reported through FileAddingError, and other
 * failures through AddException, which holds an exception tagged "LoadSignalsError" with the file
 * name in its Data.
 */
namespace MonCtrlLib
{
    using System;
    using System.ComponentModel;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.IO;
    using System.Runtime.CompilerServices;
    using System.Threading;
    using Core.Lib.Interface;
    using Core.Lib.UserControls.MessageWindowServices;
    using System.Diagnostics.CodeAnalysis;
    using System.IO.Abstractions;
    using System.Windows;

    public partial class MonitorControlPresenter : IMonitorControlPresenter, IDisposable
    {
        /// <summary>
        /// Adds the dat file to the monitor. A file that needs more memory mapped files
        /// than available is converted into a temporary file first.
        /// </summary>
        /// <param name="f">The full dat file path</param>
        /// <returns>true if the file was loaded</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool AddNextFile(string f)
        {
            // GetFileCount fills sampleCount along with returning the file count.
            int sampleCount;
            // A count of zero stops the add quietly, without a dialog or any logging here.
            int fileCount = GetFileCount(f, out sampleCount);
            if (fileCount == 0)
                return false;

            // The file's count is capped at the model's Files, and the validity check runs only
            // when the file has fewer files than the model. For example, fileCount 3 with Files 4
            // gives maxFiles 3, which IsValidFileCount must then accept.
            int maxFiles = Math.Min(fileCount, _model.Files);
            if (maxFiles != _model.Files && !IsValidFileCount(maxFiles))
                return false;

            // When the file has more files than the model, the samples are rescaled to the smaller
            // count. For example, sampleCount 1000, fileCount 6 and Files 4 give 1000 * 6 / 4 =
            // 1500, and that value is what IsValidSampleCount checks.
            if (fileCount > maxFiles)
                sampleCount = sampleCount * fileCount / maxFiles;

            if (!IsValidSampleCount(sampleCount))
                return false;

            // tempFile stays empty unless a conversion is needed, and the cleanup step below
            // relies on that empty value to skip deletion.
            string fileToLoad = f;
            string tempFile = "";
            bool result = true;
            // This is the same condition that triggered the rescale: the file spans more files
            // than the model holds.
            if (fileCount > _model.Files)
            {
                try
                {
                    tempFile = _fileSystem.Path.GetTempFileName();
                }
                catch (Exception ex)
                {
                    // tempFile is still empty at this point, so the log shows only the source
                    // path.
                    _logger.Error($"Add_next_file {f} & {tempFile} failed : {ex}");

                    // Notify failure
                    _messageWindowService.ShowDialog(DialogType.OkOnly,
                        new DialogConfiguration(Strings.ErrorString, Strings.FileNotFoundError, Guid.NewGuid(), MessageBoxButton.OK), null);
                    // Nothing has been created or loaded yet, so returning directly leaves nothing
                    // to clean up.
                    return false;
                }

                // A failed conversion sets result to false, which skips loading but still reaches
                // the temporary-file deletion below.
                result = ConvertFile(f, tempFile, fileCount);
                fileToLoad = tempFile;
            }

            if (result)
            {
                result = LoadFile(fileToLoad);
                // The original path f is recorded on the monitor, never the temporary file that
                // was actually loaded.
                if (result) _model.FilesOnMonitor.Add(f);
            }

            try
            {
                // Deletion runs whether or not loading succeeded, and a failure here is only
                // logged and does not change the returned result.
                if (tempFile.Length > 0) _fileSystem.File.Delete(tempFile);
            }
            catch (Exception ex)
            {
                _logger.Error($"Add_next_file {tempFile} failed : {ex}");
            }

            return result;
        }

        /// <summary>
        /// Reads the signale configurtions from dat file and initalize all signal objects.
        /// If signal exceeds the memory limitation, then it will be ignored here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void LoadSignals()
        {
            // is_extended marks that the file's signals do not all fit under MaxNumberOfSignals,
            // and signal_num is how many of the file's plain signals will be kept.
            bool is_extended = false;
            int signal_num = 0;
            // The error code is reset so that a code from an earlier add is not reported for this
            // file.
            _model.FileAddingError = 0;

            try
            {
                WaitDialog.Progress = 0;

                // Create a new instance of the binary reader.
                BinaryReader binaryReader = new(File.Open(_model.NameOfFileToAdd, FileMode.Open, FileAccess.Read));
                try
                {
                    // Read the Dat file header.
                    string identifier = (string)ReadString(binaryReader);
                    // Comparison uses the lower-cased identifier, so the header's letter case does
                    // not matter.
                    string str = identifier.ToLower();
                    switch (str)
                    {
                        case "moncontrol version i":
                        case "moncontrol version j":
                        case "moncontrol version k":
                        case "moncontrol version l":
                        case "moncontrol version m":
                        case "moncontrol version n":
                        case "moncontrol version o":
                        case "xyz0":
                        case "xyz1":
                            break;
                        default:
                            // An unknown header sets error code 1 and returns without an
                            // exception. The finally block still disposes the reader, and the
                            // capacity exceptions at the end are skipped.
                            _model.FileAddingError = 1;
                            return;
                    }

                    // The header continues in this order: the sample count, a skipped 64-bit
                    // field, the plain signal count num2, the arithmetic signal count num3, and
                    // the sample interval stored as a double and truncated to int.
                    int sampleCount = binaryReader.ReadInt32();
                    binaryReader.ReadInt64();
                    int num2 = binaryReader.ReadInt32();
                    int num3 = binaryReader.ReadInt32();
                    _model.MonitorSettings.SampleInterval = (int)binaryReader.ReadDouble();
                    signal_num = num2;
                    // Capacity is shared by existing plain and arithmetic signals. For example,
                    // with a maximum of 32, 20 signals, 4 arithmetic signals and a file holding 10
                    // plus 2, the total of 36 exceeds 32, so num4 = 32 - 20 - 4 = 8 plain signals
                    // are kept.
                    if (_model.Signals.Count + _model.ArithmeticSignals.Count + num2 + num3 > _model.MaxNumberOfSignals)
                    {
                        is_extended = true;
                        int num4 = _model.MaxNumberOfSignals - _model.Signals.Count - _model.ArithmeticSignals.Count;
                        if (num4 < 1)
                        {
                            signal_num = 0;
                        }
                        else
                        {
                            signal_num = num4;
                        }
                    }

                    // With no capacity left, neither definitions nor data are read, and control
                    // falls through to the "No Memory-Mapped Files" exception.
                    if (!is_extended || signal_num > 0)
                    {
                        // count is the list position of the first new signal and serves as the
                        // offset for the file-relative operand indices of the arithmetic signals.
                        int count = _model.Signals.Count;
                        // Every one of the num2 records is read, even those beyond signal_num, so
                        // that the reader ends up positioned at the arithmetic records.
                        for (int index = 0; index < num2; ++index)
                        {
                            string bit_name = (string)ReadString(binaryReader);
                            int num4 = binaryReader.ReadInt32();
                            int num5 = binaryReader.ReadInt32();
                            Color color = Color.FromArgb(Convert.ToInt32(ReadString(binaryReader)));
                            DashStyle dash_style = (DashStyle)binaryReader.ReadInt32();
                            float line_width = binaryReader.ReadSingle();
                            binaryReader.ReadBoolean();
                            binaryReader.ReadBoolean();
                            double max = ReadDouble(binaryReader);
                            double min = ReadDouble(binaryReader);
                            binaryReader.ReadBoolean();
                            string unit = (string)ReadString(binaryReader);

                            // Multi-bit signal
                            List<string> bitNames = null;
                            int bitCount = 0;
                            // Only headers of versions n and o and those starting with "xyz" carry
                            // a bit-name list; a bitCount of zero or less leaves that list empty.
                            if (str == "moncontrol version o" || str == "moncontrol version n" || str.StartsWith("xyz"))
                            {
                                bitNames = [];
                                bitCount = binaryReader.ReadInt32();
                                if (bitCount > 0)
                                {
                                    for (int i = 0; i < bitCount; ++i)
                                    {
                                        string bn = (string)ReadString(binaryReader);
                                        bitNames.Add(bn);
                                    }
                                }
                            }

                            // Records beyond the kept count are read but discarded.
                            if (index < signal_num)
                            {
                                var signal = new Signal(bit_name, 0.0, 0.0, null, this._messageWindowService);
                                signal.Mask = (uint)num4;
                                signal.Group = num5;
                                signal.Unit = unit;
                                Signal signal1 = signal;
                                signal1.SignalPen.Color = color;
                                signal1.SignalPen.DashStyle = dash_style;
                                signal1.SignalPen.Width = line_width;
                                signal1.MinValue = min;
                                signal1.MaxValue = max;
                                // Multi-bit signal
                                if (str == "moncontrol version o" || str == "moncontrol version n" || str.StartsWith("xyz"))
                                    signal1.BitNames = bitNames;

                                _model.Signals.Add(signal1);
                            }
                        }

                        // Arithmetic definitions are all added, even when the plain signals were
                        // cut. Operands are looked up by file index plus count; for example, count
                        // 20 and a stored index 3 give Signals[23].
                        for (int index = 0; index < num3; ++index)
                        {
                            ArithmeticSignal arithmeticSignal = new ArithmeticSignal(_messageWindowService);
                            arithmeticSignal.Name = (string)ReadString(binaryReader);
                            ArithmeticSignal signal1 = arithmeticSignal;
                            int index1 = binaryReader.ReadInt32();
                            signal1.SignalA = _model.Signals[index1 + count];
                            int index2 = binaryReader.ReadInt32();
                            signal1.SignalB = _model.Signals[index2 + count];
                            var op = (string)ReadString(binaryReader);
                            // The operator text is compared with the enum names, and any text
                            // other than ADD, SUB or DIV becomes MUL.
                            if (op == ArithmeticOprator.ADD.ToString())
                                signal1.ArithmeticOper = ArithmeticOprator.ADD;
                            else if (op == ArithmeticOprator.SUB.ToString())
                            {
                                signal1.ArithmeticOper = ArithmeticOprator.SUB;
                            }
                            else if (op == ArithmeticOprator.DIV.ToString())
                            {
                                signal1.ArithmeticOper = ArithmeticOprator.DIV;
                            }
                            else
                                signal1.ArithmeticOper = ArithmeticOprator.MUL;
                            signal1.SignalPen.Color = Color.FromArgb(Convert.ToInt32(ReadString(binaryReader)));
                            signal1.SignalPen.DashStyle = (DashStyle)binaryReader.ReadInt32();
                            signal1.SignalPen.Width = binaryReader.ReadSingle();
                            binaryReader.ReadBoolean();
                            binaryReader.ReadBoolean();
                            _model.ArithmeticSignals.Add(signal1);
                        }

                        // After the definitions, samples follow as one contiguous block of
                        // sampleCount doubles per signal. fullFiles counts the whole
                        // DataBufferLength chunks; for example, 2500 samples with a length of 1000
                        // give 2 full files and 500 samples left over.
                        int fullFiles = sampleCount / DataBufferLength;
                        // Only the blocks of the kept signals are read; the data of signals cut
                        // for capacity is left unread in the stream.
                        for (int index = 0; index < signal_num; ++index)
                        {
                            WaitDialog.Progress = (int)(100.0 * index / signal_num);
                            for (int mfNum = 0; mfNum < fullFiles; ++mfNum)
                            {
                                // The slot Signals.Count - signal_num + index is where the
                                // index-th new signal sits, because the new signals were appended
                                // at the end. The same slot numbers both its buffer files and its
                                // DataBuffer entry.
                                BinaryWriter binaryWriter = new System.IO.BinaryWriter(new System.IO.FileStream(GenerateFilePath(_model.FileDirectory, mfNum, _model.Signals.Count - signal_num + index), System.IO.FileMode.Create));
                                try
                                {
                                    for (int i = 0; i < DataBufferLength; ++i)
                                    {
                                        WriteDouble(binaryWriter, ReadDouble(binaryReader));
                                    }
                                }
                                finally
                                {
                                  binaryWriter?.Dispose();
                                }
                            }

                            // NumberOfFiles still holds its value from before this load. If it
                            // exceeds fullFiles, the remainder also goes to a file: with
                            // NumberOfFiles 4 in the example, file 2 gets 500 samples plus 500
                            // DATA_MISSING, and file 3 gets only DATA_MISSING.
                            if (fullFiles < _model.NumberOfFiles)
                            {
                                int numDataToLastFile = sampleCount - fullFiles * DataBufferLength;
                                BinaryWriter binaryWriter = new System.IO.BinaryWriter(new System.IO.FileStream(GenerateFilePath(_model.FileDirectory, fullFiles, _model.Signals.Count - signal_num + index), System.IO.FileMode.Create));
                                try
                                {
                                    for (int i = 0; i < DataBufferLength; ++i)
                                    {
                                        if (i < numDataToLastFile)
                                        {
                                            WriteDouble(binaryWriter, ReadDouble(binaryReader));
                                        }
                                        else
                                        {
                                            WriteDouble(binaryWriter, MonitorControlModel.DATA_MISSING);
                                        }
                                    }
                                }
                                finally
                                {
                                  binaryWriter?.Dispose();
                                }

                                // Any remaining files up to NumberOfFiles are padded entirely with
                                // DATA_MISSING, so every signal has the same number of buffer
                                // files.
                                for (int mfNum = fullFiles + 1; mfNum < _model.NumberOfFiles; ++mfNum)
                                {
                                    BinaryWriter binaryWriter1 = new System.IO.BinaryWriter(new System.IO.FileStream(GenerateFilePath(_model.FileDirectory, mfNum, _model.Signals.Count - signal_num + index), System.IO.FileMode.Create));
                                    try
                                    {
                                        for (int i = 0; i < DataBufferLength; ++i)
                                        {
                                            WriteDouble(binaryWriter1, MonitorControlModel.DATA_MISSING);
                                        }
                                    }
                                    finally
                                    {
                                      binaryWriter1?.Dispose();
                                    }
                                }

                                // All samples already went to files, so the in-memory buffer is
                                // allocated if absent and then cleared to NO_DATA.
                                if (_model.DataBuffer[_model.Signals.Count - signal_num + index] == null)
                                    _model.DataBuffer[_model.Signals.Count - signal_num + index] = new double[DataBufferLength];

                                for (int i = 0; i < DataBufferLength; ++i)
                                {
                                    _model.DataBuffer[_model.Signals.Count - signal_num + index][i] = MonitorControlModel.NO_DATA;
                                }
                            }
                            else
                            {
                                // Otherwise the leftover samples live in memory instead of in a
                                // file.
                                if (_model.DataBuffer[_model.Signals.Count - signal_num + index] == null)
                                    _model.DataBuffer[_model.Signals.Count - signal_num + index] = new double[DataBufferLength];

                                // In the example, the first 500 entries receive the remaining
                                // samples and the last 500 are set to NO_DATA.
                                int numDataToLastFile = sampleCount - fullFiles * DataBufferLength;
                                for (int i = 0; i < DataBufferLength; ++i)
                                {
                                    if (i < numDataToLastFile)
                                        _model.DataBuffer[_model.Signals.Count - signal_num + index][i] = ReadDouble(binaryReader);
                                    else
                                        _model.DataBuffer[_model.Signals.Count - signal_num + index][i] = MonitorControlModel.NO_DATA;
                                }
                            }
                        }

                        // When no signals existed before this load, the file defines the model's
                        // shape: NumberOfFiles becomes fullFiles and the fill index becomes the
                        // remainder. This happens after the data loop, which therefore used the
                        // earlier NumberOfFiles.
                        if (count == 0)
                        {
                            // a first file: its buffer files and the rest in the data buffer
                            _model.NumberOfFiles = fullFiles;
                            _model.DataBufferFillIndex = sampleCount - fullFiles * DataBufferLength;
                        }

                        // make sure it´s 100% at the end
                        WaitDialog.Progress = 100;
                    }
                }
                finally
                {
                    binaryReader?.Dispose();
                }
            }
            catch (System.Threading.ThreadAbortException)
            {
                // A thread abort passes through unwrapped so that FileAddingThread can handle it
                // separately.
                throw;
            }
            catch (Exception ex)
            {
                // Other failures are logged and rethrown as a new exception, tagged
                // "LoadSignalsError" under Data key 0 with the file name under key 1.
                _logger.Error($"Load {_model.NameOfFileToAdd} error : {ex}");
                var ex1 = new Exception("Load " + _model.NameOfFileToAdd + " error : " + ex.ToString());
                ex1.Data.Add(0, "LoadSignalsError");
                ex1.Data.Add(1, _model.NameOfFileToAdd);
                throw ex1;
            }

            // These checks run after the reader is closed and outside the try, so their exceptions
            // are not wrapped a second time.
            if (!is_extended) return;

            // No signal could be kept at all, which is reported with a different message but the
            // same Data tags.
            if (signal_num <= 0)
            {
                var ex1 = new Exception("No Memory-Mapped Files allocated...");
                ex1.Data.Add(0, "LoadSignalsError");
                ex1.Data.Add(1, _model.NameOfFileToAdd);
                throw ex1;
            }
            else
            {
                // just to throw some exception to go to the sample file by the caller
                var ex1 = new Exception("Insufficient data buffer: " + signal_num.ToString() + " for sample");
                ex1.Data.Add(0, "LoadSignalsError");
                ex1.Data.Add(1, _model.NameOfFileToAdd);
                throw ex1;
            }
        }

        /// <summary>
        /// Loads the signals and keeps a failure in the model.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void FileAddingThread()
        {
            // Cleared before each run so that a failure from an earlier add does not remain
            // visible.
            _model.AddException = null;
            try
            {
                LoadSignals();
            }
            catch (ThreadAbortException)
            {
                // An abort is only logged and returns at once, which skips the pause and leaves
                // AddException null.
                this._logger.Info("File_adding_thread aborted");
                return;
            }
            catch (Exception ex)
            {
                this._logger.Error($"File_adding_thread failed : {ex}");
                // The failure is stored in the model instead of propagating out of the thread.
                _model.AddException = ex;
            }

            // After either success or a stored failure, the thread pauses for three seconds before
            // finishing.
            Thread.Sleep(3000);
        }
    }
}
