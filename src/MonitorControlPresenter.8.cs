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
        private bool SaveFile(string fileName, int fileNumber, int fileSplitSize, int dataBufferLength)
        {
            M5kwR2JPqD.FileSavingException = null;
            if (c43wBlxPJP.DriveInfo.New(fileName).AvailableFreeSpace / (1024d * 1024d) - GetTotalSizeOfTemporaryFilesMB() < 100d)
            {
                GdSwGeEhmU.Error(string.Concat(new string[] { Translate("File "), "", Translate(""), "", fileName }));
                wj1wIKuZ2c.ShowDialog(DialogType.Error,
                    new DialogConfiguration(string.Concat(Translate(""), "", fileName, ""), Translate("File "),
                        new Guid("00000000-0000-0000-0000-000000000000"), MessageBoxButton.OK, null, null, default(ContentDisplayMethod), null, null),
                    null, null);
                return false;
            }
            M5kwR2JPqD.FirstSignalToAlign = fileNumber;
            M5kwR2JPqD.LastSignalToAlign = fileSplitSize;
            M5kwR2JPqD.AlignmentCount = dataBufferLength;
            M5kwR2JPqD.MonVersion = this.ComposerVersion;
            M5kwR2JPqD.SaveFileName = fileName;
            GetFileWorker().IsEnabled = true;
            GetFileWorker().Title = Translate("");
            GetFileWorker().Start(new ThreadStart(FileSavingThread));
            if (GetFileWorker().IsCancelled)
            {
                return false;
            }
            if (M5kwR2JPqD.FileSavingException == null)
            {
                return true;
            }
            GdSwGeEhmU.Error(string.Concat(new string[] { Translate(""), "", M5kwR2JPqD.FileSavingException?.ToString(), "", M5kwR2JPqD.SaveFileName }));
            wj1wIKuZ2c.ShowDialog(DialogType.Error,
                new DialogConfiguration(string.Concat(new string[] { Translate(""), "", M5kwR2JPqD.SaveFileName, "", Translate(""), "", M5kwR2JPqD.FileSavingException.ToString() }), Translate(""),
                    new Guid("00000000-0000-0000-0000-000000000000"), MessageBoxButton.OK, null, null, default(ContentDisplayMethod), null, null),
                null, null);
            return false;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void FileReading()
        {
            M5kwR2JPqD.FileReadingError = 0;
            GetFileWorker().ReportProgress(0);
            using (BinaryReader br = new BinaryReader(System.IO.File.Open(M5kwR2JPqD.NameOfFileToRead, FileMode.Open, FileAccess.Read)))
            {
                string version = br.ReadString();
                if (version != "" && version != "" && version != "" && version != "" && version != "" && version != "" && version != "")
                {
                    M5kwR2JPqD.FileReadingError = 1;
                    return;
                }
                int cnt = br.ReadInt32();
                br.ReadSingle();
                int signalNumber = br.ReadInt32();
                int arithmeticSignalNumber = br.ReadInt32();
                br.ReadInt32();
                M5kwR2JPqD.Signals.Clear();
                M5kwR2JPqD.ArithmeticSignals.Clear();
                for (int i = 0; i < signalNumber; i++)
                {
                    Signal signal = new Signal(br.ReadString(), 0d, 0d, null, wj1wIKuZ2c);
                    br.ReadInt32();
                    br.ReadInt32();
                    signal.Unit = br.ReadString();
                    signal.DisplayFormat = (DisplayFormat)br.ReadInt32();
                    signal.Pen.Color = GetColorfromString(br.ReadString());
                    signal.Pen.DashStyle = (DashStyle)br.ReadInt32();
                    signal.Pen.Width = (float)br.ReadDouble();
                    signal.AlarmLimitHigh = br.ReadDouble();
                    signal.AlarmLimitLow = br.ReadDouble();
                    signal.MaxValue = br.ReadDouble();
                    signal.MinValue = br.ReadDouble();
                    br.ReadString();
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
                    M5kwR2JPqD.Signals.Add(signal);
                }
                for (int k = 0; k < arithmeticSignalNumber; k++)
                {
                    ArithmeticSignal signal = new ArithmeticSignal(wj1wIKuZ2c);
                    signal.Name = br.ReadString();
                    signal.SignalA = M5kwR2JPqD.Signals[br.ReadInt32()];
                    signal.SignalB = M5kwR2JPqD.Signals[br.ReadInt32()];
                    string oprString = br.ReadString();
                    if (oprString == ArithmeticOprator.ADD.ToString())
                        signal.Oprator = ArithmeticOprator.ADD;
                    else if (oprString == ArithmeticOprator.SUB.ToString())
                        signal.Oprator = ArithmeticOprator.SUB;
                    else if (oprString == ArithmeticOprator.DIV.ToString())
                        signal.Oprator = ArithmeticOprator.DIV;
                    else
                        signal.Oprator = ArithmeticOprator.MUL;
                    signal.Pen.Color = GetColorfromString(br.ReadString());
                    signal.Pen.DashStyle = (DashStyle)br.ReadInt32();
                    signal.Pen.Width = (float)br.ReadDouble();
                    signal.AlarmHigh = br.ReadDouble();
                    signal.AlarmLow = br.ReadDouble();
                    signal.MaxValue = br.ReadDouble();
                    signal.MinValue = br.ReadDouble();
                    M5kwR2JPqD.ArithmeticSignals.Add(signal);
                }
                DeleteTemporaryFiles();
                InitializeSaveItemList();
                ResetTraceBuffers();
                for (int l = 0; l < M5kwR2JPqD.Signals.Count; l++)
                {
                    int remainingSample = cnt;
                    int chunk = 0;
                    while (remainingSample > DataBufferLength)
                    {
                        using (BinaryWriter writer = new BinaryWriter(new FileStream(GetTemporaryFilePath(M5kwR2JPqD.FileDirectory, chunk, l), FileMode.Create)))
                        {
                            for (int m = 0; m < DataBufferLength; m++)
                            {
                                writer.Write(br.ReadDouble());
                                GetFileWorker().ReportProgress((int)(100.0 * (l * cnt + chunk * DataBufferLength + m) / (M5kwR2JPqD.Signals.Count * cnt)));
                            }
                        }
                        remainingSample -= DataBufferLength;
                        chunk++;
                    }
                    for (int o = 0; o < remainingSample; o++)
                    {
                        M5kwR2JPqD.DataBuffer[l][o] = br.ReadDouble();
                    }
                    M5kwR2JPqD.NumberOfFiles = chunk;
                    M5kwR2JPqD.DataBufferFillIndex = remainingSample;
                }
                if (version == "" || version == "" || version == "" || version == "")
                {
                    M5kwR2JPqD.TriggerTimeInSeconds = br.ReadDouble();
                }
                else
                {
                    M5kwR2JPqD.TriggerTimeInSeconds = 0;
                }
                GetFileWorker().ReportProgress(100);
            }
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private System.Drawing.Color GetColorfromString(string colorValueOrName)
        {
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
            M5kwR2JPqD.ReadingException = null;
            try
            {
                FileReading();
            }
            catch (ThreadAbortException)
            {
                GdSwGeEhmU.Error("");
                return;
            }
            catch (Exception exp)
            {
                GdSwGeEhmU.Error(string.Concat("", M5kwR2JPqD.NameOfFileToRead, "", exp.ToString()));
                M5kwR2JPqD.ReadingException = exp;
            }
            Thread.Sleep(3000);
        }
    }
}
