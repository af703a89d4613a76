/*
 * Saves and loads recorded monitor traces through a background file worker, passing settings,
 * results and errors through fields on the shared model instead of return values. SaveFile refuses
 * to save when the drive is too short of space, stores the alignment settings and target name on
 * the model, runs FileSavingThread on the worker and then reports any exception that thread left
 * behind. FileReadingThread wraps FileReading, which parses a binary file in a fixed order: a
 * version string, header counts, display settings for each signal, arithmetic signal definitions,
 * and then the sample data for each signal. Samples beyond one buffer length go to temporary chunk
 * files, and the remainder stays in the in-memory buffer.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.IO;
using System.IO.Abstractions;
using System.Linq;
using System.Threading;
using System.Windows;
using Core.Lib.Interface;
using Core.Lib.UserControls.MessageWindowServices;
using System.Drawing.Drawing2D;
namespace MonCtrlLib
{
    public partial class MonitorControlPresenter : IMonitorControlPresenter, IDisposable
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool SaveFile(string fileName, int firstSignalToAlign, int lastSignalToAlign, int alignmentCount)
        {
            // Cleared before the run so that an exception left by an earlier save is not taken as
            // a failure of this one.
            _model.FileSavingException = null;
            // Free bytes are converted to MB, and the value from GetTotalSizeOfTemporaryFilesMB is
            // subtracted. For example, 500 MB free with 450 MB reported leaves 50, which is below
            // 100, so the save is refused.
            if (_fileSystem.DriveInfo.New(fileName).AvailableFreeSpace / (1024d * 1024d) - GetTotalSizeOfTemporaryFilesMB() < 100d)
            {
                _logger.Error(string.Concat(new string[] { Translate("File "), "", Translate(""), "", fileName }));
                _messageWindowService.ShowDialog(DialogType.Error,
                    new DialogConfiguration(string.Concat(Translate(""), "", fileName, ""), Translate("File "),
                        new Guid("00000000-0000-0000-0000-000000000000"), MessageBoxButton.OK, null, null, default(ContentDisplayMethod), null, null),
                    null, null);
                return false;
            }
            // FileSavingThread reads these model fields, so they must be set before the worker
            // starts.
            _model.FirstSignalToAlign = firstSignalToAlign;
            _model.LastSignalToAlign = lastSignalToAlign;
            _model.AlignmentCount = alignmentCount;
            _model.MonVersion = this.ComposerVersion;
            _model.NameOfFileToSave = fileName;
            GetFileWorker().IsEnabled = true;
            GetFileWorker().Title = Translate("");
            // The outcome is read as soon as Start returns. Cancellation returns false with no
            // dialog, and a null FileSavingException means the save succeeded.
            GetFileWorker().Start(new ThreadStart(FileSavingThread));
            if (GetFileWorker().IsCancelled)
            {
                return false;
            }
            if (_model.FileSavingException == null)
            {
                return true;
            }
            _logger.Error(string.Concat(new string[] { Translate(""), "", _model.FileSavingException?.ToString(), "", _model.NameOfFileToSave }));
            _messageWindowService.ShowDialog(DialogType.Error,
                new DialogConfiguration(string.Concat(new string[] { Translate(""), "", _model.NameOfFileToSave, "", Translate(""), "", _model.FileSavingException.ToString() }), Translate(""),
                    new Guid("00000000-0000-0000-0000-000000000000"), MessageBoxButton.OK, null, null, default(ContentDisplayMethod), null, null),
                null, null);
            return false;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void FileReading()
        {
            // 0 means no error. A value of 1 marks an unsupported version, and in that case the
            // method returns before the signal lists are touched.
            _model.FileReadingError = 0;
            GetFileWorker().ReportProgress(0);
            using (BinaryReader br = new BinaryReader(System.IO.File.Open(_model.NameOfFileToRead, FileMode.Open, FileAccess.Read)))
            {
                // The length-prefixed version string decides which optional sections are read
                // later: the bit-name list for each signal and the trailing trigger time.
                string version = br.ReadString();
                if (version != "" && version != "" && version != "" && version != "" && version != "" && version != "" && version != "")
                {
                    _model.FileReadingError = 1;
                    return;
                }
                // The header holds the sample count per signal, a discarded single, the signal
                // count, the arithmetic signal count and a discarded int. Every read must keep
                // this exact order, because a skipped field would shift all later values.
                int sampleCount = br.ReadInt32();
                br.ReadSingle();
                int signalNumber = br.ReadInt32();
                int arithmeticSignalNumber = br.ReadInt32();
                br.ReadInt32();
                // Both lists are cleared only after the version is accepted, so a rejected file
                // leaves the previous signals in place.
                _model.Signals.Clear();
                _model.ArithmeticSignals.Clear();
                for (int i = 0; i < signalNumber; i++)
                {
                    Signal signal = new Signal(br.ReadString(), 0d, 0d, null, _messageWindowService);
                    br.ReadInt32();
                    br.ReadInt32();
                    signal.Unit = br.ReadString();
                    signal.DisplayFormat = (DisplayFormat)br.ReadInt32();
                    signal.SignalPen.Color = GetColorfromString(br.ReadString());
                    signal.SignalPen.DashStyle = (DashStyle)br.ReadInt32();
                    signal.SignalPen.Width = (float)br.ReadDouble();
                    signal.AlarmLimitHigh = br.ReadDouble();
                    signal.AlarmLimitLow = br.ReadDouble();
                    signal.MaxValue = br.ReadDouble();
                    signal.MinValue = br.ReadDouble();
                    br.ReadString();
                    // Only some versions carry a bit-name list. When the list is absent or its
                    // count is zero, BitNames keeps whatever the constructor set.
                    if (version == "" || version == "")
                    {
                        int BitNameNumbers = br.ReadInt32();
                        if (BitNameNumbers > 0)
                        {
                            List<string> SignalNames = new List<string>();
                            for (int j = 0; j < BitNameNumbers; j++)
                            {
                                string Name = br.ReadString();
                                SignalNames.Add(Name);
                            }
                            signal.BitNames = SignalNames;
                        }
                    }
                    _model.Signals.Add(signal);
                }
                for (int k = 0; k < arithmeticSignalNumber; k++)
                {
                    ArithmeticSignal signal = new ArithmeticSignal(_messageWindowService);
                    signal.Name = br.ReadString();
                    // Operand indices point into the Signals list just loaded, so plain signals
                    // must be read first. An out-of-range index throws, and FileReadingThread
                    // catches it.
                    signal.SignalA = _model.Signals[br.ReadInt32()];
                    signal.SignalB = _model.Signals[br.ReadInt32()];
                    string oprString = br.ReadString();
                    // Any operator text other than ADD, SUB or DIV is treated as MUL.
                    if (oprString == ArithmeticOprator.ADD.ToString())
                        signal.ArithmeticOper = ArithmeticOprator.ADD;
                    else if (oprString == ArithmeticOprator.SUB.ToString())
                        signal.ArithmeticOper = ArithmeticOprator.SUB;
                    else if (oprString == ArithmeticOprator.DIV.ToString())
                        signal.ArithmeticOper = ArithmeticOprator.DIV;
                    else
                        signal.ArithmeticOper = ArithmeticOprator.MUL;
                    signal.SignalPen.Color = GetColorfromString(br.ReadString());
                    signal.SignalPen.DashStyle = (DashStyle)br.ReadInt32();
                    signal.SignalPen.Width = (float)br.ReadDouble();
                    signal.AlarmHigh = br.ReadDouble();
                    signal.AlarmLow = br.ReadDouble();
                    signal.MaxValue = br.ReadDouble();
                    signal.MinValue = br.ReadDouble();
                    _model.ArithmeticSignals.Add(signal);
                }
                DeleteTemporaryFiles();
                InitializeSaveItemList();
                ResetTraceBuffers();
                for (int l = 0; l < _model.Signals.Count; l++)
                {
                    int remainingSample = sampleCount;
                    int chunk = 0;
                    // Each signal's samples are stored one after another. For example, with 2500
                    // samples and a DataBufferLength of 1000, chunks 0 and 1 get 1000 samples each
                    // and 500 stay in DataBuffer[l]. Because the test is strict, exactly 1000
                    // samples are all kept in memory and no chunk file is written.
                    while (remainingSample > DataBufferLength)
                    {
                        using (BinaryWriter writer = new BinaryWriter(new FileStream(GenerateFilePath(_model.FileDirectory, chunk, l), FileMode.Create)))
                        {
                            for (int m = 0; m < DataBufferLength; m++)
                            {
                                writer.Write(br.ReadDouble());
                                // Progress is the position of the current sample among all samples
                                // of all signals. The in-memory remainder loop does not report
                                // progress.
                                GetFileWorker().ReportProgress((int)(100.0 * (l * sampleCount + chunk * DataBufferLength + m) / (_model.Signals.Count * sampleCount)));
                            }
                        }
                        remainingSample -= DataBufferLength;
                        chunk++;
                    }
                    for (int o = 0; o < remainingSample; o++)
                    {
                        _model.DataBuffer[l][o] = br.ReadDouble();
                    }
                    // Overwritten for every signal, so the last signal's values remain. Every
                    // signal shares the same sampleCount, so these values are the same for each
                    // signal anyway.
                    _model.NumberOfFiles = chunk;
                    _model.DataBufferFillIndex = remainingSample;
                }
                // Only these versions have a trigger time after the sample data, and other
                // versions get 0.
                if (version == "" || version == "" || version == "" || version == "")
                {
                    _model.TriggerTimeInSeconds = br.ReadDouble();
                }
                else
                {
                    _model.TriggerTimeInSeconds = 0;
                }
                GetFileWorker().ReportProgress(100);
            }
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private System.Drawing.Color GetColorfromString(string colorValueOrName)
        {
            // An empty string or text that is not an integer falls back to NextChannelColor(1). An
            // integer string is read as a packed ARGB value.
            if (string.IsNullOrEmpty(colorValueOrName))
                return NextChannelColor(1);
            int argb;
            if (int.TryParse(colorValueOrName, out argb))
                return System.Drawing.Color.FromArgb(argb);
            return NextChannelColor(1);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected void FileReadingThread()
        {
            // Reset so that the caller sees only an exception from this run.
            _model.ReadingException = null;
            try
            {
                FileReading();
            }
            catch (ThreadAbortException)
            {
                // On abort the method returns at once and skips the pause at the end.
                _logger.Error("");
                return;
            }
            catch (Exception exp)
            {
                // Other failures, such as a truncated file, are logged with the file name and
                // stored for the caller, not rethrown.
                _logger.Error(string.Concat("", _model.NameOfFileToRead, "", exp.ToString()));
                _model.ReadingException = exp;
            }
            // A three-second pause after a normal finish or a caught error, before the thread
            // ends.
            Thread.Sleep(3000);
        }
    }
}
