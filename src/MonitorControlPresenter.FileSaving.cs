/*
 * Fills a circular display buffer with live samples and saves a whole measurement into one binary
 * file. SignalArithmeticCalculation moves the ring one slot forward on each call and writes one
 * column: first the masked plain signals, then rows derived from two operands. SaveFile writes a
 * header, the signal and arithmetic descriptions, and then, for each signal, its samples. The
 * samples come from alignment padding, then the NumberOfFiles buffer files named by
 * GenerateFilePath, then the in-memory DataBuffer tail, then InvalidValue filler. FileSavingThread
 * runs SaveFile and deletes the partial file if the thread is aborted.
 */
#region Usings

using Core.Lib.Interface;

using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading;

#endregion Usings

namespace MonCtrlLib
{
    using System.Diagnostics.CodeAnalysis;

    /// <summary>
    /// Monitor control
    /// </summary>
    public partial class MonitorControlPresenter : IMonitorControlPresenter, IDisposable
    {
        /// <summary>
        /// Sentinel for samples with no value, used for alignment padding, division by zero and
        /// invalid operands; it is matched with exact == comparisons.
        /// </summary>
        private const double InvalidValue = 9.87654321e+09;

        /// <summary>
        /// Sentinel for overflowed samples; it is stored unmasked and carried into any arithmetic
        /// row that uses such a sample.
        /// </summary>
        private const double OverflowValue = 1.122334455667789e+17;

        #region methods

        /// <summary>
        /// Implementation of the addition / subtraction / multiplication of Signals.
        /// </summary>
        /// <param name="dataBuffer">The signal data.</param>
        /// <param name="dataLength">The signal data length.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SignalArithmeticCalculation(double[] dataBuffer, int dataLength)
        {
            if (monitorControl == null)
            {
                return;
            }

            // When the mode or state is wrong, the method returns before the fill index moves, so
            // the ring is left unchanged.
            if (_model.MonitorMode != MonitorMode.OnLineData)
            {
                return;
            }

            if (_model.MonitorState != MonitorState.running)
            {
                return;
            }

            // The index moves first and the column is then written, so after the call
            // DisplayBufferFillIndex points at the newest column; with DisplayBufferLen 4, index 3
            // goes to 4 and wraps to 0.
            _model.DisplayBufferFillIndex = _model.DisplayBufferFillIndex + 1;

            if (_model.DisplayBufferFillIndex >= _model.DisplayBufferLen)
            {
                _model.DisplayBufferFillIndex = 0;
            }

            // Counts filled slots up to DisplayBufferLen, so it shows how much of the ring holds
            // real data.
            if (_model.DisplayBufferDataCounter < _model.DisplayBufferLen)
            {
                _model.DisplayBufferDataCounter = _model.DisplayBufferDataCounter + 1;
            }

            // All three bounds apply, so input values beyond the signal count or the buffer rows
            // are ignored.
            for (int t = 0; t < dataLength && t < _model.Signals.Count && t <= _model.DisplayBuffer.GetUpperBound(0); t++)
            {
                // A mask of uint.MaxValue keeps the raw double, fraction included; sentinels are
                // also kept raw so that masking cannot alter them.
                if (_model.Signals[t].Mask == uint.MaxValue || dataBuffer[t] == InvalidValue || dataBuffer[t] == OverflowValue)
                {
                    _model.DisplayBuffer[t, _model.DisplayBufferFillIndex] = dataBuffer[t];
                }
                else
                {
                    // The cast drops the fraction before the AND; 13.7 with mask 6 becomes 13
                    // (1101b) AND 0110b, which is 4.
                    _model.DisplayBuffer[t, _model.DisplayBufferFillIndex] = (uint)dataBuffer[t] & _model.Signals[t].Mask;
                }
            }

            for (int i = 0; i < _model.ArithmeticSignals.Count; i++)
            {
                // Arithmetic rows sit directly after the plain signal rows, so arithmetic signal i
                // uses row Signals.Count + i.
                int row = _model.Signals.Count + i;
                if (row > _model.DisplayBuffer.GetUpperBound(0))
                {
                    // Returns rather than skipping, because every later arithmetic row index is
                    // larger still.
                    return;
                }

                // An operand that matches no signal keeps index 0; if several signals match, the
                // last match wins.
                int indexA = 0;
                int indexB = 0;

                for (int j = 0; j < _model.Signals.Count; j++)
                {
                    if (_model.ArithmeticSignals[i].SignalA == _model.Signals[j])
                    {
                        indexA = j;
                    }

                    if (_model.ArithmeticSignals[i].SignalB == _model.Signals[j])
                    {
                        indexB = j;
                    }
                }

                // Operands are taken from the raw input, not the masked values; Invalid is checked
                // before Overflow, so Invalid wins when both occur.
                if (dataBuffer[indexA] == InvalidValue || dataBuffer[indexB] == InvalidValue)
                {
                    _model.DisplayBuffer[row, _model.DisplayBufferFillIndex] = InvalidValue;
                    continue;
                }

                if (dataBuffer[indexA] == OverflowValue || dataBuffer[indexB] == OverflowValue)
                {
                    _model.DisplayBuffer[row, _model.DisplayBufferFillIndex] = OverflowValue;
                    continue;
                }

                double valueA = dataBuffer[indexA];
                double valueB = dataBuffer[indexB];
                switch (_model.ArithmeticSignals[i].ArithmeticOper)
                {
                    case ArithmeticOprator.ADD:
                        _model.DisplayBuffer[row, _model.DisplayBufferFillIndex] = valueA + valueB;
                        break;
                    case ArithmeticOprator.SUB:
                        _model.DisplayBuffer[row, _model.DisplayBufferFillIndex] = valueA - valueB;
                        break;
                    case ArithmeticOprator.MUL:
                        _model.DisplayBuffer[row, _model.DisplayBufferFillIndex] = valueA * valueB;
                        break;
                    case ArithmeticOprator.DIV:
                        // Only an exact zero divisor is caught; it yields InvalidValue instead of
                        // infinity or NaN.
                        if (valueB == 0.0)
                        {
                            _model.DisplayBuffer[row, _model.DisplayBufferFillIndex] = InvalidValue;
                        }
                        else
                        {
                            _model.DisplayBuffer[row, _model.DisplayBufferFillIndex] = valueA / valueB;
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Calculates the total number of samples.
        /// </summary>
        /// <returns>total number of samples</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private int GetTotalNumberOfSamples()
        {
            // Each completed buffer file holds DataBufferLength samples per signal, plus the
            // in-memory fill; 3 files of 1000 and a fill of 250 give 3250.
            return _model.NumberOfFiles * DataBufferLength + _model.DataBufferFillIndex;
        }

        /// <summary>
        /// Gets the length of the measurement in seconds.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public double GetMeasurementTimeInSeconds()
        {
            // Divides by one million to get seconds; an interval of 100 over 3250 samples gives
            // 0.325.
            return (double)_model.MonitorSettings.SampleInterval * GetTotalNumberOfSamples() / 1000000.0;
        }

        /// <summary>
        /// Generates the path of a buffer file.
        /// </summary>
        /// <param name="inputPath">The input path.</param>
        /// <param name="fileIndex">The file index.</param>
        /// <param name="signalIndex">The signal index.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string GenerateFilePath(string inputPath, int fileIndex, int signalIndex)
        {
            // Builds inputPath\<FileNameDate>_<fileIndex>_<signalIndex>.bin, for example fileIndex
            // 2 and signalIndex 5 give "..._2_5.bin" in inputPath.
            return inputPath + @"\" + FileNameDate + "_" + fileIndex + "_" + signalIndex + ".bin";
        }

        /// <summary>
        /// Determines whether the specified path is valid.
        /// </summary>
        /// <param name="path">The path.</param>
        /// <returns>
        /// 	<c>true</c> if [is valid path] [the specified path]; otherwise, <c>false</c>.
        /// </returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool IsValidPath(string path)
        {
            // FileNameDate may appear anywhere in the path, not only in the file name.
            if (!path.Contains(FileNameDate))
            {
                return false;
            }

            // the filename must contain at least 17 symbols
            if (path.Length - path.LastIndexOf(@"\") < 17)
            {
                // The measured span includes the backslash, so "\123_4_5.bin" gives 12 and is
                // rejected.
                return false;
            }

            // take only the filename
            int filenameIndex = path.LastIndexOf(@"\") + 1;

            // Every character from after the last backslash up to the first '.' must be a digit or
            // '_'; a path with no dot is scanned to its end.
            while (filenameIndex < path.Length && path[filenameIndex] != '.')
            {
                char digitChar = path[filenameIndex];
                switch (digitChar)
                {
                    case '0':
                    case '1':
                    case '2':
                    case '3':
                    case '4':
                    case '5':
                    case '6':
                    case '7':
                    case '8':
                    case '9':
                    case '_':
                        break;
                    default:
                        return false;
                }

                filenameIndex++;
            }

            return true;
        }

        [SuppressMessage("ReSharper", "UnusedVariable")]
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SaveFile()
        {
            // Progress starts at 0 and, for each signal, is reported at 50 and then 100 percent
            // scaled by the signal's position.
            OnConvertFileChanged(0);
            // FileMode.Create overwrites an existing file; the finally block disposes the writer,
            // which also closes this stream.
            BinaryWriter writer = new BinaryWriter(new FileStream(_model.NameOfFileToSave, FileMode.Create));
            try
            {
                if (_model.MonVersion == ComposerVersion.Entry)
                {
                    // BinaryWriter writes this marker as a length-prefixed string, and the marker
                    // depends on the version.
                    writer.Write("XYZ0");
                }
                else
                {
                    writer.Write("XYZ1");
                }

                int measurementLength = 0;
                // A negative AlignmentCount shortens the measurement; total 3250 with -10 gives
                // 3240, because the first 10 samples of the aligned signals are dropped later.
                if (_model.AlignmentCount < 0)
                {
                    measurementLength = GetTotalNumberOfSamples() + _model.AlignmentCount;
                }
                else
                {
                    measurementLength = GetTotalNumberOfSamples();
                }

                // Clamped so that an alignment larger than the data gives an empty measurement and
                // not a negative count.
                if (measurementLength < 0)
                {
                    measurementLength = 0;
                }

                // The header fields follow in a fixed order: length, start time as ToBinary long,
                // signal count, arithmetic count, interval as double.
                writer.Write(measurementLength);
                writer.Write(_model.StartTime.ToBinary());
                writer.Write(_model.Signals.Count);
                writer.Write(_model.ArithmeticSignals.Count);
                writer.Write((double)_model.MonitorSettings.SampleInterval);

                for (int j = 0; j < _model.Signals.Count; j++)
                {
                    writer.Write(_model.Signals[j].Name);
                    writer.Write(_model.Signals[j].Mask);
                    writer.Write(_model.Signals[j].Group);
                    // The color is stored as the decimal string of its ARGB integer, not as raw
                    // bytes.
                    writer.Write(_model.Signals[j].SignalPen.Color.ToArgb().ToString());
                    writer.Write((int)_model.Signals[j].SignalPen.DashStyle);
                    writer.Write(_model.Signals[j].SignalPen.Width);

                    // The checkbox lists share the row order of DisplayBuffer, so arithmetic
                    // signals use index Signals.Count + i further down.
                    writer.Write(_model.CheckBoxShowSignal[j].Checked);
                    writer.Write(_model.CheckBoxScaleValue[j].Checked);
                    writer.Write(_model.Signals[j].MaxValue);
                    writer.Write(_model.Signals[j].MinValue);
                    writer.Write(_model.AutoScale);
                    writer.Write(_model.Signals[j].Unit);
                    // A null BitNames list is written as count 0, the same as an empty list.
                    if (_model.Signals[j].BitNames == null)
                    {
                        writer.Write(0);
                    }
                    else
                    {
                        writer.Write(_model.Signals[j].BitNames.Count);
                        for (int k = 0; k < _model.Signals[j].BitNames.Count; k++)
                        {
                            writer.Write(_model.Signals[j].BitNames[k]);
                        }
                    }
                }

                for (int i = 0; i < _model.ArithmeticSignals.Count; i++)
                {
                    writer.Write(_model.ArithmeticSignals[i].Name);

                    // Stores the index of the first matching signal; if nothing matches, no index
                    // is written for that operand.
                    for (int j = 0; j < _model.Signals.Count; j++)
                    {
                        if (_model.ArithmeticSignals[i].SignalA == _model.Signals[j])
                        {
                            writer.Write(j);
                            break;
                        }
                    }

                    for (int j = 0; j < _model.Signals.Count; j++)
                    {
                        if (_model.ArithmeticSignals[i].SignalB == _model.Signals[j])
                        {
                            writer.Write(j);
                            break;
                        }
                    }

                    writer.Write(_model.ArithmeticSignals[i].ArithmeticOper.ToString());
                    writer.Write(_model.ArithmeticSignals[i].SignalPen.Color.ToArgb().ToString());
                    writer.Write((int)_model.ArithmeticSignals[i].SignalPen.DashStyle);
                    writer.Write(_model.ArithmeticSignals[i].SignalPen.Width);
                    writer.Write(_model.CheckBoxShowSignal[_model.Signals.Count + i].Checked);
                    writer.Write(_model.CheckBoxScaleValue[_model.Signals.Count + i].Checked);
                }

                for (int j = 0; j < _model.Signals.Count; j++)
                {
                    // Tracks the output position; a sample is written only while the position is
                    // between 0 and measurementLength.
                    int measurementIndex = 0;
                    // Alignment applies only to signals from FirstSignalToAlign to
                    // LastSignalToAlign inclusive.
                    if (j >= _model.FirstSignalToAlign && j <= _model.LastSignalToAlign)
                    {
                        if (_model.AlignmentCount < 0)
                        {
                            // A negative start makes the first |AlignmentCount| samples be read
                            // but not written; -10 skips 10.
                            measurementIndex = _model.AlignmentCount;
                        }

                        // A positive AlignmentCount writes that many InvalidValue entries first;
                        // since measurementLength is unchanged, the same number of samples at the
                        // end are not written.
                        for (int i = 0; i < _model.AlignmentCount; i++)
                        {
                            writer.Write(InvalidValue);
                            measurementIndex++;
                        }
                    }

                    for (int i = 0; i < _model.NumberOfFiles; i++)
                    {
                        // Each buffer file is opened read-only and disposed before the next one; a
                        // missing file throws, and FileSavingThread logs the failure.
                        using (var br = new BinaryReader(new FileStream(GenerateFilePath(_model.FileDirectory, i, j), FileMode.Open, FileAccess.Read)))
                        {
                            for (int k = 0; k < DataBufferLength && measurementIndex < measurementLength; k++)
                            {
                                if (measurementIndex < 0)
                                {
                                    br.ReadDouble();
                                }
                                else
                                {
                                    writer.Write(br.ReadDouble());
                                }

                                measurementIndex++;
                            }
                        }
                    }

                    // Integer arithmetic: for signal 1 of 3 this reports 50 * 1 / 3 = 16.
                    OnConvertFileChanged(50 * (j + 1) / _model.Signals.Count);

                    // The samples still in memory follow the file data, starting at
                    // DataBuffer[j][0]; they are skipped while the position is negative.
                    for (int i = 0; i < _model.DataBufferFillIndex && measurementIndex < measurementLength; measurementIndex++, i++)
                    {
                        if (measurementIndex >= 0)
                        {
                            writer.Write(_model.DataBuffer[j][i]);
                        }
                    }

                    int tempMeasurementLength = GetTotalNumberOfSamples();

                    // If the data ran out early, InvalidValue fills the signal up to
                    // measurementLength.
                    for (; measurementIndex < measurementLength; measurementIndex++)
                    {
                        writer.Write(InvalidValue);
                    }

                    OnConvertFileChanged(100 * (j + 1) / _model.Signals.Count);
                }

                // The trigger time comes after all sample blocks, as the last field.
                writer.Write(_model.TriggerTimeInSeconds);
                writer.Flush();
            }
            finally
            {
                writer?.Dispose();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void FileSavingThread()
        {
            try
            {
                // Runs on its own thread; an abort deletes the partial file and is rethrown by the
                // runtime at the end of that catch, so the pause is skipped.
                SaveFile();
            }
            catch (ThreadAbortException)
            {
                _logger.Info("Task has been cancelled");
                try
                {
                    _fileSystem.File.Delete(_model.NameOfFileToSave);
                }
                catch (Exception ex)
                {
                    _logger.Error("Failed to delete file " + _model.NameOfFileToSave + "|" + ex.Message);
                }

                return;
            }
            catch (Exception e)
            {
                _logger.Error("Failed to store file " + _model.NameOfFileToSave + "|" + e.Message);
                // Other failures leave the file in place and store the exception in
                // _model.FileSavingException.
                _model.FileSavingException = e;
            }
            // After a save or an ordinary failure, the thread waits three seconds before it ends.
            Thread.Sleep(3000);
        }

        #endregion methods
    }
}
