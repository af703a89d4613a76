/*
 * Loads a measurement file into the monitor's model and fills the chart's display buffer from the
 * stored samples. LoadFile passes the file name to the model and runs FileAddingThread under the
 * wait dialog. It then checks the model's AddException and FileAddingError, and only on success
 * switches to file-data mode and refreshes the axes, buffer and legend. FetchDataIntoDisplayBuffer
 * picks the window of samples that ends at the horizontal scroll offset and has ReadSignalData
 * copy it row by row. It then derives the arithmetic signal rows from pairs of source rows.
 */
using Core.Lib.Interface;
using Core.Lib.UserControls.MessageWindowServices;
using System;
using System.IO;
using System.Threading;
using System.Windows;

namespace MonCtrlLib
{
    public partial class MonitorControlPresenter : IMonitorControlPresenter, IDisposable
    {
        /// <summary>
        /// Returns true only when the adding thread reported no exception, no empty-file error and
        /// no abort; each failure path shows a dialog except the abort.
        /// </summary>
        private bool LoadFile(string fileName)
        {
            _model.NameOfFileToAdd = fileName;
            if (_model.Signals.Count == 0)
            {
                // a first file: a new temporary folder and empty data buffers
                PrepareTemporaryFolder();
                InitializeSaveItemList();
            }
            WaitDialog.AbortPossible = true;
            WaitDialog.InfoMessage = GetLangString("Loading file...");
            // The adding thread reports back only through _model.AddException and
            // _model.FileAddingError, which are read after this call returns.
            WaitDialog.ShowModeless(new ThreadStart(FileAddingThread));

            Exception error = _model.AddException;
            if (error != null)
            {
                // The exception's Data holds the source text at key 0 and a category tag at key 1,
                // and both are cast to string.
                string source = (string)error.Data[0];
                if ((string)error.Data[1] == "InvalidSignals")
                {
                    _logger.Log(source + "\tDetails: " + error.Message);
                    _messageWindowService.ShowDialog(DialogType.Warning, new DialogConfiguration(error.Message, source, new Guid("00000000-0000-0000-0000-000000000001"), MessageBoxButton.OK, null, null, ContentDisplayMethod.None, null, null), null, null);
                    // An invalid-signals failure clears every signal and arithmetic signal and
                    // redraws, so no partial signal set stays on the chart.
                    _model.Signals.Clear();
                    _model.ArithmeticSignals.Clear();
                    InitLegend();
                    PrivateRepaint(true);
                    return false;
                }
                _logger.Log(source + "\tDetails: " + error.Message);
                _messageWindowService.ShowDialog(DialogType.Error, new DialogConfiguration(error.Message, source, new Guid("00000000-0000-0000-0000-000000000002"), MessageBoxButton.OK, null, null, ContentDisplayMethod.None, null, null), null, null);
                return false;
            }
            else if (_model.FileAddingError == 1)
            {
                _logger.Log(GetLangString("Input file is empty.") ?? "");
                _messageWindowService.ShowDialog(DialogType.Warning, new DialogConfiguration(GetLangString("Input file is empty."), GetLangString("Error reading input file"), new Guid("00000000-0000-0000-0000-000000000003"), MessageBoxButton.OK, null, null, ContentDisplayMethod.None, null, null), null, null);
                return false;
            }

            // The abort check comes after the error checks, so an error found before the abort is
            // still reported.
            if (WaitDialog.Aborted)
                return false;

            // the file's data on the chart
            _model.NumberOfMeasurements = GetTotalNumberOfSamples();
            _model.MonitorMode = MonitorMode.FileData;
            ResetTraceBuffers();
            UpdateAxes();
            FetchDataIntoDisplayBuffer(-1);
            InitLegend();
            OpenLegend(true);
            return true;
        }

        /// <summary>
        /// Pass a signal index to reload just that row, or -1 to reload every signal and recompute
        /// the arithmetic rows.
        /// </summary>
        public void FetchDataIntoDisplayBuffer(int signal)
        {
            const double InvalidValue = 9.87654321e+09;
            const double MissingValue = 1.122334455667789e+17;

            if (monitorControl == null)
                return;

            // Every cell is reset to InvalidValue first, so positions past the read data stay
            // invalid; with a single index, the other rows are left invalid as well.
            double[,] buffer = _model.DisplayBuffer;
            _model.DisplayBufferFillIndex = 0;
            for (int i = 0; i <= buffer.GetUpperBound(0); i++)
            {
                for (int m = 0; m <= buffer.GetUpperBound(1); m++)
                    buffer[i, m] = InvalidValue;
            }

            int endIndex;
            // Example: 1000 samples, scroll 100 and DisplayBufferLen 500 give endIndex 899 and
            // beginIndex 400, so 500 samples are read, the fill index is 499 and the counter is
            // 500.
            if (monitorControl.HScrollBar.Value > 0)
                endIndex = GetTotalNumberOfSamples() - 1 - monitorControl.HScrollBar.Value;
            else
                endIndex = GetTotalNumberOfSamples() - 1;
            if (endIndex < 0)
                return;

            int beginIndex = endIndex - _model.DisplayBufferLen + 1;
            if (beginIndex < 0)
                beginIndex = 0;

            ReadSignalData(beginIndex, endIndex, signal);

            _model.DisplayBufferFillIndex = endIndex - beginIndex;
            if (_model.DisplayBufferFillIndex >= _model.DisplayBufferLen)
                _model.DisplayBufferFillIndex = 0;
            _model.DisplayBufferDataCounter = endIndex - beginIndex + 1;

            if (signal != -1)
                return;

            int signalCount = _model.Signals.Count;
            // Arithmetic rows follow the plain rows at index signalCount + j; each source index
            // comes from comparing the signals with ==, and it stays 0 if no signal matches.
            for (int j = 0; j < _model.ArithmeticSignals.Count; j++)
            {
                int source1 = 0;
                int source2 = 0;
                for (int i = 0; i < signalCount; i++)
                {
                    if (_model.Signals[i] == _model.ArithmeticSignals[j].SignalA)
                        source1 = i;
                    if (_model.Signals[i] == _model.ArithmeticSignals[j].SignalB)
                        source2 = i;
                }

                int target = signalCount + j;
                // The invalid check runs before the missing check, so a pair with one invalid and
                // one missing value gives InvalidValue.
                for (int m = 0; m < _model.DisplayBufferLen; m++)
                {
                    // if any source signal is invalid, the result is invalid too
                    if (buffer[source1, m] == InvalidValue || buffer[source2, m] == InvalidValue)
                    {
                        buffer[target, m] = InvalidValue;
                        continue;
                    }
                    if (buffer[source1, m] == MissingValue || buffer[source2, m] == MissingValue)
                    {
                        buffer[target, m] = MissingValue;
                        continue;
                    }

                    switch (_model.ArithmeticSignals[j].ArithmeticOper)
                    {
                        case ArithmeticOprator.ADD:
                            buffer[target, m] = buffer[source1, m] + buffer[source2, m];
                            break;
                        case ArithmeticOprator.SUB:
                            buffer[target, m] = buffer[source1, m] - buffer[source2, m];
                            break;
                        case ArithmeticOprator.MUL:
                            buffer[target, m] = buffer[source1, m] * buffer[source2, m];
                            break;
                        case ArithmeticOprator.DIV:
                            // A zero divisor yields InvalidValue rather than an infinity.
                            if (buffer[source2, m] != 0d)
                                buffer[target, m] = buffer[source1, m] / buffer[source2, m];
                            else
                                buffer[target, m] = InvalidValue;
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Writes DisplayBuffer rows from position 0, one value per sample from beginIndex to
        /// endIndex. It reads the value from a per-signal file when one exists for that block, and
        /// otherwise from the in-memory DataBuffer.
        /// </summary>
        private void ReadSignalData(int beginIndex, int endIndex, int signal)
        {
            const double InvalidValue = 9.87654321e+09;
            const double MissingValue = 1.122334455667789e+17;

            BinaryReader reader = null;
            double value = 0d;
            try
            {
                // Load data from the per-signal files, or from the history when no file is available
                for (int i = 0; i < _model.Signals.Count; i++)
                {
                    if (signal != -1 && i != signal)
                        continue;

                    if (reader != null)
                    {
                        reader.Close();
                        reader = null;
                    }

                    int position = 0;
                    for (int line = DataBufferLength * (beginIndex / DataBufferLength); line <= endIndex; line++)
                    {
                        if (line % DataBufferLength == 0)
                        {
                            if (reader != null)
                            {
                                reader.Close();
                                reader = null;
                            }
                            int fileIndex = line / DataBufferLength;
                            // Blocks whose index is not below NumberOfFiles have no reader, and
                            // the values come from DataBuffer at line modulo DataBufferLength.
                            if (fileIndex < _model.NumberOfFiles)
                                reader = new BinaryReader(File.Open(GenerateFilePath(_model.FileDirectory, fileIndex, i), FileMode.Open, FileAccess.Read));
                        }

                        if (reader != null)
                        {
                            if (line < beginIndex)
                            {
                                reader.ReadDouble();
                                continue;
                            }
                            value = reader.ReadDouble();
                        }
                        else
                        {
                            // The in-memory path needs no skipping reads, so the loop jumps
                            // straight to beginIndex.
                            if (line < beginIndex)
                                line = beginIndex;
                            value = _model.DataBuffer[i][line % DataBufferLength];
                        }

                        // A mask other than all ones truncates the value to uint and ANDs it; for
                        // example, 13.7 with mask 6 becomes 13 & 6 = 4. The InvalidValue and
                        // MissingValue markers pass through unmasked.
                        uint mask = _model.Signals[i].Mask;
                        if (mask == uint.MaxValue || value == InvalidValue || value == MissingValue)
                            _model.DisplayBuffer[i, position] = value;
                        else
                            _model.DisplayBuffer[i, position] = (uint)value & mask;
                        position++;
                    }
                }

                if (reader != null)
                    reader.Close();
            }
            catch (Exception ex)
            {
                // On a read error the open file is closed, and the message is logged and shown.
                // Cells not reached keep the InvalidValue set by FetchDataIntoDisplayBuffer.
                reader?.Close();
                _logger.Log(GetLangString("Reading monitor data failed.") + "\nDetails: " + ex.Message);
                _messageWindowService.ShowDialog(DialogType.Warning, new DialogConfiguration(string.Concat(new string[] { GetLangString("Reading monitor data failed."), "\n", GetLangString("This error will now close application."), "\nDetails: ", ex.Message }), GetLangString("Error reading input file"), new Guid("00000000-0000-0000-0000-000000000004"), MessageBoxButton.OK, null, null, ContentDisplayMethod.None, null, null), null, null);
            }
        }
    }
}
