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
            string newDirectory = CreateTemporaryFilePath();
            int factor = M5kwR2JPqD.MonitorSettings.SampleInterval / M5kwR2JPqD.LevelToConvertInto;
            BinaryWriter writer = null;
            double value = 0d;
            WaitDialog.Progress = 0;
            for (int fileIndex = 0; fileIndex < M5kwR2JPqD.TemporaryFileCount; fileIndex++)
            {
                for (int signalIndex = 0; signalIndex < M5kwR2JPqD.Signals.Count; signalIndex++)
                {
                    BinaryReader reader = new BinaryReader(File.Open(GetTemporaryFilePath(M5kwR2JPqD.TemporaryDataDirectory, fileIndex, signalIndex), FileMode.Open, FileAccess.Read));
                    int newFileIndex = 0;
                    for (int sample = 0; sample < DataBufferLength * factor; sample++)
                    {
                        if (sample % DataBufferLength == 0)
                        {
                            if (writer != null)
                            {
                                writer.Close();
                                writer = null;
                            }
                            string path = GetTemporaryFilePath(newDirectory, factor * fileIndex + newFileIndex, signalIndex);
                            newFileIndex++;
                            writer = new BinaryWriter(File.Open(path, FileMode.Create));
                        }
                        if (writer != null)
                        {
                            if (sample % factor == 0)
                            {
                                value = reader.ReadDouble();
                                writer.Write(value);
                            }
                            else
                            {
                                writer.Write(1.122334455667789e+17);
                            }
                        }
                        WaitDialog.Progress = (int)(100d * (fileIndex * M5kwR2JPqD.Signals.Count * DataBufferLength + signalIndex * DataBufferLength + sample / factor) / (M5kwR2JPqD.TemporaryFileCount * M5kwR2JPqD.Signals.Count * DataBufferLength));
                    }
                    reader.Close();
                }
            }
            if (writer != null)
            {
                writer.Close();
                writer = null;
            }
            M5kwR2JPqD.TemporaryDataDirectory = newDirectory;
            M5kwR2JPqD.TemporaryFileCount = factor * M5kwR2JPqD.TemporaryFileCount;

            double[][] remainingBuffers = new double[M5kwR2JPqD.Signals.Count][];
            for (int signalIndex = 0; signalIndex < M5kwR2JPqD.Signals.Count; signalIndex++)
            {
                remainingBuffers[signalIndex] = new double[DataBufferLength];
                for (int sample = 0; sample < DataBufferLength; sample++)
                {
                    remainingBuffers[signalIndex][sample] = 9.87654321e+09;
                }
            }

            int appendedFiles = 0;
            for (int signalIndex = 0; signalIndex < M5kwR2JPqD.Signals.Count; signalIndex++)
            {
                appendedFiles = 0;
                for (int sample = 0; sample < M5kwR2JPqD.BufferPosition * factor; sample++)
                {
                    if (sample % DataBufferLength == 0)
                    {
                        if (writer != null)
                        {
                            writer.Close();
                            writer = null;
                        }
                        if (M5kwR2JPqD.BufferPosition * factor - sample >= DataBufferLength)
                        {
                            string path = GetTemporaryFilePath(M5kwR2JPqD.TemporaryDataDirectory, M5kwR2JPqD.TemporaryFileCount + appendedFiles, signalIndex);
                            appendedFiles++;
                            writer = new BinaryWriter(File.Open(path, FileMode.Create));
                        }
                    }
                    if (writer != null)
                    {
                        if (sample % factor == 0)
                        {
                            writer.Write(M5kwR2JPqD.DataBuffers[signalIndex][sample / factor]);
                        }
                        else
                        {
                            writer.Write(1.122334455667789e+17);
                        }
                    }
                    else
                    {
                        if (sample % factor == 0)
                        {
                            remainingBuffers[signalIndex][sample % DataBufferLength] = M5kwR2JPqD.DataBuffers[signalIndex][sample / factor];
                        }
                        else
                        {
                            remainingBuffers[signalIndex][sample % DataBufferLength] = 1.122334455667789e+17;
                        }
                    }
                }
            }
            M5kwR2JPqD.TemporaryFileCount = M5kwR2JPqD.TemporaryFileCount + appendedFiles;
            if (writer != null)
            {
                writer.Close();
                writer = null;
            }

            for (int signalIndex = 0; signalIndex < M5kwR2JPqD.Signals.Count; signalIndex++)
            {
                for (int sample = 0; sample < DataBufferLength; sample++)
                {
                    M5kwR2JPqD.DataBuffers[signalIndex][sample] = remainingBuffers[signalIndex][sample];
                }
            }
            M5kwR2JPqD.BufferPosition = M5kwR2JPqD.BufferPosition * factor % DataBufferLength;
            for (int signalIndex = 0; signalIndex < M5kwR2JPqD.Signals.Count; signalIndex++)
            {
                for (int sample = 0; sample < M5kwR2JPqD.BufferPosition; sample++)
                {
                    M5kwR2JPqD.DataBuffers[signalIndex][sample] = remainingBuffers[signalIndex][sample];
                }
            }
            M5kwR2JPqD.MonitorSettings.SampleInterval = M5kwR2JPqD.LevelToConvertInto;
            FetchDataIntoDisplayBuffer(-1);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void MonitorDataTimeLevelConvertingThread()
        {
            M5kwR2JPqD.TimeLevelConvertingException = null;
            try
            {
                ConvertDataToLowerTimeLevel();
            }
            catch (ThreadAbortException)
            {
                GdSwGeEhmU.Log("The thread for converting the time level of all data into 1 has been stopped by the thread.");
                return;
            }
            catch (Exception ex)
            {
                GdSwGeEhmU.Log("The thread for converting the time level of all data into 1 has been stopped by an exception: " + ex.ToString());
                M5kwR2JPqD.TimeLevelConvertingException = ex;
            }
            Thread.Sleep(3000);
        }

        // return false while cancelled
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool ChangeToLowerTimeLevel(int timeLevel)
        {
            if (timeLevel > M5kwR2JPqD.MonitorSettings.SampleInterval)
            {
                return false;
            }
            if (timeLevel == M5kwR2JPqD.MonitorSettings.SampleInterval)
            {
                return true;
            }
            if (M5kwR2JPqD.MonitorSettings.SampleInterval % timeLevel != 0)
            {
                return false;
            }
            double estimatedSizeMB = GetTotalSizeOfTemporaryFilesMB() * M5kwR2JPqD.MonitorSettings.SampleInterval / timeLevel; // estimated total files size after time level converting
            if (M5kwR2JPqD.MonitorSettings.GetFreeDiskSpaceForTemporaryFilesMB() - estimatedSizeMB < M5kwR2JPqD.MonitorSettings.MinimumFreeDiskSpace)
            {
                GdSwGeEhmU.Log("The new time level is too small to store the temporary files, there is not enough disk space available." + ": " + "Not enough space!");
                wj1wIKuZ2c.ShowDialog(DialogType.ERROR, new DialogConfiguration("The new time level is too small to store the temporary files, there is not enough disk space available.", "Not enough space!", new Guid("00000000-0000-0000-0000-000000000001"), MessageBoxButton.OK, null, null, default(ContentDisplayMethod), null, null), null, null);
                return false;
            }
            M5kwR2JPqD.LevelToConvertInto = timeLevel;
            WaitDialog.AbortPossible = true;
            WaitDialog.InfoMessage = "Converting the time level" + "...";
            WaitDialog.ShowModeless(new ThreadStart(MonitorDataTimeLevelConvertingThread));
            if (WaitDialog.Aborted)
            {
                return false;
            }
            if (M5kwR2JPqD.TimeLevelConvertingException != null)
            {
                GdSwGeEhmU.Log("Error occurred while attempting to convert the time level" + ": " + M5kwR2JPqD.TimeLevelConvertingException?.ToString());
                wj1wIKuZ2c.ShowDialog(DialogType.ERROR, new DialogConfiguration(string.Concat(new string[] { "Error occurred while attempting to convert the time level", ". ", "The converting thread has been aborted. Please retry", ": ", M5kwR2JPqD.TimeLevelConvertingException.ToString() }), "Warning", new Guid("00000000-0000-0000-0000-000000000002"), MessageBoxButton.OK, null, null, default(ContentDisplayMethod), null, null), null, null);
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
                dataBuffer[s] = 9.87654321e+09;
            }
            WaitDialog.Progress = 0;
            nfiles = M5kwR2JPqD.CounterOfEnlargedData - M5kwR2JPqD.NumberOfFiles;
            int created = 0;
            while (M5kwR2JPqD.NumberOfFiles < M5kwR2JPqD.CounterOfEnlargedData)
            {
                CreateTemporaryFile(dataBuffer, M5kwR2JPqD.Signals.Count, true);
                created++;
                WaitDialog.Progress = (int)(100d * created / nfiles);
            }
            WaitDialog.Progress = 100;
        }

        // the main process of the enlarging thread
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void MonitorDataEnlargingThread()
        {
            M5kwR2JPqD.EnlargingException = null;
            try
            {
                EnlargeTemporaryFiles();
            }
            catch (ThreadAbortException)
            {
                GdSwGeEhmU.Log("The enlarging thread for converting the time level of all data into 1 has been stopped by the thread.");
            }
            catch (Exception ex)
            {
                GdSwGeEhmU.Log("The enlarging thread for converting the time level of all data into 1 has been stopped by an exception: " + ex.ToString());
                M5kwR2JPqD.EnlargingException = ex;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool EnlargeData(int fileCount)
        {
            M5kwR2JPqD.CounterOfEnlargedData = fileCount;
            WaitDialog.AbortPossible = true;
            WaitDialog.InfoMessage = "There is a data readout operation in progress. Please wait for this operation to finish first.";
            WaitDialog.ShowModeless(new ThreadStart(MonitorDataEnlargingThread));
            if (WaitDialog.Aborted)
            {
                return false;
            }
            if (M5kwR2JPqD.EnlargingException == null)
            {
                return true;
            }
            GdSwGeEhmU.Log("Error occurred while attempting to convert the time level" + ": " + M5kwR2JPqD.EnlargingException?.ToString());
            wj1wIKuZ2c.ShowDialog(DialogType.ERROR, new DialogConfiguration(string.Concat(new string[] { "Error occurred while attempting to convert the time level", ". ", "The converting thread has been aborted. Please retry", ": ", M5kwR2JPqD.EnlargingException.ToString() }), "Warning", new Guid("00000000-0000-0000-0000-000000000002"), MessageBoxButton.OK, null, null, default(ContentDisplayMethod), null, null), null, null);
            return false;
        }
    }
}
