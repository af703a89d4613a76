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
        private const double InvalidValue = 9.87654321e+09;

        private const double OverflowValue = 1.122334455667789e+17;

        #region methods

        /// <summary>
        /// Implementation of the addition / subtraction / multiplication of Signals.
        /// </summary>
        /// <param name="dataBuffer">The belrorexXlab data.</param>
        /// <param name="belrorexXlabDataLength">The belrorexXlab data length.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SignalArithmeticCalculation(double[] dataBuffer, int belrorexXlabDataLength)
        {
            if (VnowwtT27x == null)
            {
                return;
            }

            if (M5kwR2JPqD.MonitorMode != MonitorMode.OnLineData)
            {
                return;
            }

            if (M5kwR2JPqD.MonitorState != MonitorState.running)
            {
                return;
            }

            M5kwR2JPqD.DataAccessIndex = M5kwR2JPqD.DataAccessIndex + 1;

            if (M5kwR2JPqD.DataAccessIndex >= M5kwR2JPqD.DisplayBufferLen)
            {
                M5kwR2JPqD.DataAccessIndex = 0;
            }

            if (M5kwR2JPqD.DisplayBufferDataCounter < M5kwR2JPqD.DisplayBufferLen)
            {
                M5kwR2JPqD.DisplayBufferDataCounter = M5kwR2JPqD.DisplayBufferDataCounter + 1;
            }

            for (int t = 0; t < belrorexXlabDataLength && t < M5kwR2JPqD.Signals.Count && t <= M5kwR2JPqD.MeasurementBuffer.GetUpperBound(0); t++)
            {
                if (M5kwR2JPqD.Signals[t].Bits == uint.MaxValue || dataBuffer[t] == InvalidValue || dataBuffer[t] == OverflowValue)
                {
                    M5kwR2JPqD.MeasurementBuffer[t, M5kwR2JPqD.DataAccessIndex] = dataBuffer[t];
                }
                else
                {
                    M5kwR2JPqD.MeasurementBuffer[t, M5kwR2JPqD.DataAccessIndex] = (uint)dataBuffer[t] & M5kwR2JPqD.Signals[t].Bits;
                }
            }

            for (int i = 0; i < M5kwR2JPqD.ArithmeticSignals.Count; i++)
            {
                int row = M5kwR2JPqD.Signals.Count + i;
                if (row > M5kwR2JPqD.MeasurementBuffer.GetUpperBound(0))
                {
                    return;
                }

                int indexA = 0;
                int indexB = 0;

                for (int j = 0; j < M5kwR2JPqD.Signals.Count; j++)
                {
                    if (M5kwR2JPqD.ArithmeticSignals[i].SignalA == M5kwR2JPqD.Signals[j])
                    {
                        indexA = j;
                    }

                    if (M5kwR2JPqD.ArithmeticSignals[i].SignalB == M5kwR2JPqD.Signals[j])
                    {
                        indexB = j;
                    }
                }

                if (dataBuffer[indexA] == InvalidValue || dataBuffer[indexB] == InvalidValue)
                {
                    M5kwR2JPqD.MeasurementBuffer[row, M5kwR2JPqD.DataAccessIndex] = InvalidValue;
                    continue;
                }

                if (dataBuffer[indexA] == OverflowValue || dataBuffer[indexB] == OverflowValue)
                {
                    M5kwR2JPqD.MeasurementBuffer[row, M5kwR2JPqD.DataAccessIndex] = OverflowValue;
                    continue;
                }

                double valueA = dataBuffer[indexA];
                double valueB = dataBuffer[indexB];
                switch (M5kwR2JPqD.ArithmeticSignals[i].Operator)
                {
                    case ArithmeticOprator.ADD:
                        M5kwR2JPqD.MeasurementBuffer[row, M5kwR2JPqD.DataAccessIndex] = valueA + valueB;
                        break;
                    case ArithmeticOprator.SUB:
                        M5kwR2JPqD.MeasurementBuffer[row, M5kwR2JPqD.DataAccessIndex] = valueA - valueB;
                        break;
                    case ArithmeticOprator.MUL:
                        M5kwR2JPqD.MeasurementBuffer[row, M5kwR2JPqD.DataAccessIndex] = valueA * valueB;
                        break;
                    case ArithmeticOprator.DIV:
                        if (valueB == 0.0)
                        {
                            M5kwR2JPqD.MeasurementBuffer[row, M5kwR2JPqD.DataAccessIndex] = InvalidValue;
                        }
                        else
                        {
                            M5kwR2JPqD.MeasurementBuffer[row, M5kwR2JPqD.DataAccessIndex] = valueA / valueB;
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
            return M5kwR2JPqD.NumberOfFiles * DataBufferLength + M5kwR2JPqD.DataBufferFillIndex;
        }

        /// <summary>
        /// Gets the length of the measurement in seconds.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public double GetMeasurementTimeInSeconds()
        {
            return (double)M5kwR2JPqD.MonitorSettings.SampleInterval * GetTotalNumberOfSamples() / 1000000.0;
        }

        /// <summary>
        /// Generates the path of a buffer file.
        /// </summary>
        /// <param name="inputPath">The input path.</param>
        /// <param name="isFinished">The is finished.</param>
        /// <param name="j">The j.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string GenerateFilePath(string inputPath, int isFinished, int j)
        {
            return inputPath + @"\" + FileNameDate + "_" + isFinished + "_" + j + ".bin";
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
            if (!path.Contains(FileNameDate))
            {
                return false;
            }

            // the filename must contain at least 17 symbols
            if (path.Length - path.LastIndexOf(@"\") < 17)
            {
                return false;
            }

            // take only the filename
            int filenameIndex = path.LastIndexOf(@"\") + 1;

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
            OnConvertFileChanged(0);
            BinaryWriter bwZip = new BinaryWriter(new FileStream(M5kwR2JPqD.NameOfFileToSave, FileMode.Create));
            try
            {
                if (M5kwR2JPqD.MonVersion == ComposerVersion.Entry)
                {
                    bwZip.Write("XYZ0");
                }
                else
                {
                    bwZip.Write("XYZ1");
                }

                int measurementLength = 0;
                if (M5kwR2JPqD.SkipMeasurementEnd < 0)
                {
                    measurementLength = GetTotalNumberOfSamples() + M5kwR2JPqD.SkipMeasurementEnd;
                }
                else
                {
                    measurementLength = GetTotalNumberOfSamples();
                }

                if (measurementLength < 0)
                {
                    measurementLength = 0;
                }

                bwZip.Write(measurementLength);
                bwZip.Write(M5kwR2JPqD.StartTime.ToBinary());
                bwZip.Write(M5kwR2JPqD.Signals.Count);
                bwZip.Write(M5kwR2JPqD.ArithmeticSignals.Count);
                bwZip.Write((double)M5kwR2JPqD.MonitorSettings.SampleInterval);

                for (int j = 0; j < M5kwR2JPqD.Signals.Count; j++)
                {
                    bwZip.Write(M5kwR2JPqD.Signals[j].Name);
                    bwZip.Write(M5kwR2JPqD.Signals[j].Bits);
                    bwZip.Write(M5kwR2JPqD.Signals[j].Group);
                    bwZip.Write(M5kwR2JPqD.Signals[j].SignalPen.Color.ToArgb().ToString());
                    bwZip.Write((int)M5kwR2JPqD.Signals[j].SignalPen.DashStyle);
                    bwZip.Write(M5kwR2JPqD.Signals[j].SignalPen.Width);

                    bwZip.Write(M5kwR2JPqD.CheckBoxShowSignal[j].Checked);
                    bwZip.Write(M5kwR2JPqD.CheckBoxScaleValue[j].Checked);
                    bwZip.Write(M5kwR2JPqD.Signals[j].MaxValue);
                    bwZip.Write(M5kwR2JPqD.Signals[j].MinValue);
                    bwZip.Write(M5kwR2JPqD.AutoScale);
                    bwZip.Write(M5kwR2JPqD.Signals[j].Unit);
                    if (M5kwR2JPqD.Signals[j].BitNames == null)
                    {
                        bwZip.Write(0);
                    }
                    else
                    {
                        bwZip.Write((int)M5kwR2JPqD.Signals[j].BitNames.Count);
                        for (int k = 0; k < M5kwR2JPqD.Signals[j].BitNames.Count; k++)
                        {
                            bwZip.Write(M5kwR2JPqD.Signals[j].BitNames[k]);
                        }
                    }
                }

                for (int i = 0; i < M5kwR2JPqD.ArithmeticSignals.Count; i++)
                {
                    bwZip.Write(M5kwR2JPqD.ArithmeticSignals[i].Name);

                    for (int j = 0; j < M5kwR2JPqD.Signals.Count; j++)
                    {
                        if (M5kwR2JPqD.ArithmeticSignals[i].SignalA == M5kwR2JPqD.Signals[j])
                        {
                            bwZip.Write(j);
                            break;
                        }
                    }

                    for (int j = 0; j < M5kwR2JPqD.Signals.Count; j++)
                    {
                        if (M5kwR2JPqD.ArithmeticSignals[i].SignalB == M5kwR2JPqD.Signals[j])
                        {
                            bwZip.Write(j);
                            break;
                        }
                    }

                    bwZip.Write(M5kwR2JPqD.ArithmeticSignals[i].Operator.ToString());
                    bwZip.Write(M5kwR2JPqD.ArithmeticSignals[i].SignalPen.Color.ToArgb().ToString());
                    bwZip.Write((int)M5kwR2JPqD.ArithmeticSignals[i].SignalPen.DashStyle);
                    bwZip.Write(M5kwR2JPqD.ArithmeticSignals[i].SignalPen.Width);
                    bwZip.Write(M5kwR2JPqD.CheckBoxShowSignal[M5kwR2JPqD.Signals.Count + i].Checked);
                    bwZip.Write(M5kwR2JPqD.CheckBoxScaleValue[M5kwR2JPqD.Signals.Count + i].Checked);
                }

                for (int j = 0; j < M5kwR2JPqD.Signals.Count; j++)
                {
                    int measurementIndex = 0;
                    if (j >= M5kwR2JPqD.FirstSignalToAlign && j <= M5kwR2JPqD.LastSignalToAlign)
                    {
                        if (M5kwR2JPqD.SkipMeasurementEnd < 0)
                        {
                            measurementIndex = M5kwR2JPqD.SkipMeasurementEnd;
                        }

                        for (int i = 0; i < M5kwR2JPqD.SkipMeasurementEnd; i++)
                        {
                            bwZip.Write(InvalidValue);
                            measurementIndex++;
                        }
                    }

                    for (int i = 0; i < M5kwR2JPqD.NumberOfFiles; i++)
                    {
                        using (var br = new BinaryReader(new FileStream(GenerateFilePath(M5kwR2JPqD.FileDirectory, i, j), FileMode.Open, FileAccess.Read)))
                        {
                            for (int k = 0; k < DataBufferLength && measurementIndex < measurementLength; k++)
                            {
                                if (measurementIndex < 0)
                                {
                                    br.ReadDouble();
                                }
                                else
                                {
                                    bwZip.Write(br.ReadDouble());
                                }

                                measurementIndex++;
                            }
                        }
                    }

                    OnConvertFileChanged(50 * (j + 1) / M5kwR2JPqD.Signals.Count);

                    for (int i = 0; i < M5kwR2JPqD.DataBufferFillIndex && measurementIndex < measurementLength; measurementIndex++, i++)
                    {
                        if (measurementIndex >= 0)
                        {
                            bwZip.Write(M5kwR2JPqD.DataBuffer[j][i]);
                        }
                    }

                    int tempMeasurementLength = GetTotalNumberOfSamples();

                    for (; measurementIndex < measurementLength; measurementIndex++)
                    {
                        bwZip.Write(InvalidValue);
                    }

                    OnConvertFileChanged(100 * (j + 1) / M5kwR2JPqD.Signals.Count);
                }

                bwZip.Write(M5kwR2JPqD.TriggerTimeInSeconds);
                bwZip.Flush();
            }
            finally
            {
                bwZip?.Dispose();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void FileSavingThread()
        {
            try
            {
                SaveFile();
            }
            catch (ThreadAbortException)
            {
                GdSwGeEhmU.Info("Task has been cancelled");
                try
                {
                    c43wBlxPJP.File.Delete(M5kwR2JPqD.NameOfFileToSave);
                }
                catch (Exception ex)
                {
                    GdSwGeEhmU.Error("Failed to delete file " + M5kwR2JPqD.NameOfFileToSave + "|" + ex.Message);
                }

                return;
            }
            catch (Exception e)
            {
                GdSwGeEhmU.Error("Failed to store file " + M5kwR2JPqD.NameOfFileToSave + "|" + e.Message);
                M5kwR2JPqD.FileSavingException = e;
            }
            Thread.Sleep(3000);
        }

        #endregion methods
    }
}
