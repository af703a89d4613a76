using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using Core.Lib.UserControls.MessageWindowServices;
using Core.Lib.Interface;
using System.Runtime.CompilerServices;

namespace MonCtrlLib
{
    public partial class MonitorControlPresenter : IMonitorControlPresenter, IDisposable
    {
        /// <summary>
        /// When drives are reconnected the signals which are no longer available are removed
        /// and the style, legend and memory are restored
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DrivesReconnected()
        {
            bool signalRemoved = false, searchAgain = true;
            int i, j;

            if (VnowwtT27x == null)
            {
                return;
            }

            /// Checking the composer version is pro or not
            if (M5kwR2JPqD.ComposerVersion == ComposerVersion.Pro)
            {
                if (M5kwR2JPqD.TraceState == MonitorState.running || M5kwR2JPqD.TraceState == MonitorState.paused)
                {
                    /// Write data onto log file
                    GdSwGeEhmU.Error(Strings.ErrorInvalidParameters + Strings.LogMonitorParameters + Strings.ErrorInformationHeaderText);

                    /// Pop up message for invalid data
                    wj1wIKuZ2c.ShowDialog(DialogType.Error, new DialogConfiguration(Strings.ErrorInformationHeaderText, Strings.ErrorInvalidParameters, new Guid("00000000-0000-0000-0000-000000000001"), MessageBoxButton.OK, null, null, ContentDisplayMethod.None, null, null));

                    /// Clearing the the query
                    StopDataReading();
                }
            }

            while (searchAgain)
            {
                searchAgain = false;

                for (i = 0; i < M5kwR2JPqD.Signals.Count; i++)
                {
                    /// Signal still available on the server
                    if (OPCServer.GetDrive(M5kwR2JPqD.Signals[i].Channel, M5kwR2JPqD.Signals[i].Node) != null)
                    {
                        continue;
                    }

                    if (this.ComposerVersion == ComposerVersion.Entry)
                    {
                        if (M5kwR2JPqD.TraceState == MonitorState.running || M5kwR2JPqD.TraceState == MonitorState.paused)
                        {
                            /// Write data onto log file
                            GdSwGeEhmU.Error(Strings.ErrorInvalidParameters + Strings.LogMonitorParameters + Strings.ErrorInformationHeaderText);

                            /// Pop up message for invalid data
                            wj1wIKuZ2c.ShowDialog(DialogType.Error, new DialogConfiguration(Strings.ErrorInformationHeaderText, Strings.ErrorInvalidParameters, new Guid("00000000-0000-0000-0000-000000000001"), MessageBoxButton.OK, null, null, ContentDisplayMethod.None, null, null));

                            /// Clearing the the query
                            StopDataReading();
                        }
                    }

                    if (M5kwR2JPqD.TraceState == MonitorState.stopped)
                    {
                        M5kwR2JPqD.TraceState = MonitorState.idle;
                    }

                    M5kwR2JPqD.MonitorMode = MonitorMode.OnLineData;

                    /// Remove the signal which is not available anymore
                    M5kwR2JPqD.Signals.RemoveAt(i);
                    signalRemoved = true;

                    /// Shift the node indexes of the remaining signals and arithmetic signals
                    for (j = i; j < M5kwR2JPqD.CheckBoxShowSignal.Length - 1; j++)
                    {
                        M5kwR2JPqD.CheckBoxShowSignal[j].Checked = M5kwR2JPqD.CheckBoxShowSignal[j + 1].Checked;
                        M5kwR2JPqD.CheckBoxScaleValue[j].Checked = M5kwR2JPqD.CheckBoxScaleValue[j + 1].Checked;
                    }

                    searchAgain = true;
                    break;
                }
            }

            if (!signalRemoved)
            {
                return;
            }

            /// Release the trace memory
            ResetTraceBuffers();
            M5kwR2JPqD.ArithmeticSignals.Clear();
            UpdateSignalLists();
            dF5Os0bAk2();

            VnowwtT27x.PanelActiveSignal.Invalidate();

            /// Configure the signals and arithmetic signals again
            InitLegend();
            OpenLegend(true);

            /// Save the configuration
            SaveDefaultConfiguration(true);
        }

        /// <summary>
        /// Gets the data buffer length of monitor control
        /// </summary>
        public int DataBufferLength
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (M5kwR2JPqD.ComposerVersion == ComposerVersion.Entry)
                {
                    return 80 * 6 * 60;
                }
                else
                {
                    return 500 * 6 * 60;
                }
            }
        }

        /// <summary>
        /// Get the Total Recorded Data File Size 
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public double GetTemporaryFileSizeMB()
        {
            double TotalReccordedSize = 0;
            string sFile;
            double FileSize = 0;

            TotalReccordedSize = 0.782 * DataBufferLength / 100000;
            sFile = GetTemporaryFilePath(M5kwR2JPqD.TemporaryFilePath, 0, 0);
            FileSize = GetFileSizeMB(sFile);
            if (FileSize < 0.001)
            {
                return TotalReccordedSize;
            }
            return FileSize;
        }
        /// <summary>
        ///  Get the File SinglePath and Returning its Size in MB
        /// </summary>
        /// <returns>file size in MB</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public double GetFileSizeMB(string sFile)
        {
            double fileSize = 0.0;
              try
             {
                FileInfo fileInfo = new FileInfo(sFile);
                if (fileInfo.Exists)
                {
                    //Get File Size in MB
                    fileSize = fileInfo.Length / 1048576.0;
                }
             }
            catch (Exception ex)
            {
                /// Write data onto log file
                GdSwGeEhmU.Error(Strings.LogMonitorParameters + Strings.LogFileSize + sFile + Strings.LogExceptionOccurred + ex.ToString());
                fileSize = 0.0;
            }
            return fileSize;
        }

        /// <summary>
        /// Get the Total size of Recorded Temporary File in MB
        /// </summary>
        /// <returns>Total file size</returns> 
        [MethodImpl(MethodImplOptions.NoInlining)]
        public double GetTotalSizeOfTemporaryFilesMB()
        {
            /// Calculating and finding the total size of temporary files
            return M5kwR2JPqD.Signals.Count * (M5kwR2JPqD.NumberOfFiles + 1) * GetTemporaryFileSizeMB();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ResetTraceBuffers()
        {
            int t = 0, i;

            /// Setting seconds and milliseconds to 0
            M5kwR2JPqD.DisplayBufferFillIndex = 0;
            M5kwR2JPqD.DisplayBufferDataCounter = 0;

            /// Frame time depends on the style frame time and the time range of the control
            M5kwR2JPqD.DisplayBufferLen = 30 + 1000000 * this.MonCtrlStyle.TimeScaleLength / M5kwR2JPqD.MonitorSettings.SampleInterval;

            /// Creates XY array for storing signal parameters
            M5kwR2JPqD.TraceValues = new double[M5kwR2JPqD.Signals.Count + M5kwR2JPqD.ArithmeticSignals.Count, M5kwR2JPqD.DisplayBufferLen];

            for (t = 0; t <= M5kwR2JPqD.TraceValues.GetUpperBound(0); t++)
            {
                for (i = 0; i <= M5kwR2JPqD.TraceValues.GetUpperBound(1); i++)
                {
                    /// Marking every value as not recorded
                    M5kwR2JPqD.TraceValues[t, i] = 9.87654321e+09;
                }
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitializeSaveItemList()
        {
            int x, i, j;

            if (M5kwR2JPqD.SaveItemList != null)
            {
                M5kwR2JPqD.SaveItemList.Clear();
            }
            else
            {
                M5kwR2JPqD.SaveItemList = new List<List<double>>();
            }

            /// Save item list initializing with nsignal as a list of double to store measured values for offline process
            for (j = 0; j < M5kwR2JPqD.Signals.Count; j++)
            {
                M5kwR2JPqD.SaveItemList.Add(new List<double>());
            }

            M5kwR2JPqD.DataBufferFillIndex = 0;
            M5kwR2JPqD.SaveBuffers = new double[M5kwR2JPqD.MaxNumberOfSignals][];
            M5kwR2JPqD.NumberOfFiles = 0;

            for (i = 0; i < M5kwR2JPqD.MaxNumberOfSignals; i++)
            {
                if (i < M5kwR2JPqD.Signals.Count)
                {
                    /// Each signal saves its values into its own buffer
                    M5kwR2JPqD.SaveBuffers[i] = new double[DataBufferLength];

                    for (x = 0; x < DataBufferLength; x++)
                    {
                        /// Each value for per signal
                        M5kwR2JPqD.SaveBuffers[i][x] = 9.87654321e+09;
                    }
                }
                else
                {
                    M5kwR2JPqD.SaveBuffers[i] = null;
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void PrepareTemporaryFolder()
        {
            /// Deleting all monitor temporary file if exist 
            tryLogging(false, true);
            DeleteTemporaryFolder();
            try
            {
                /// This is gives path for saving everything in Local Computer
                c43wBlxPJP.Directory.CreateDirectory(DumpDirectoryPath);
            }
            catch (Exception ex)
            {
                /// Write data onto log file
                GdSwGeEhmU.Error(Strings.LogMonitorParameters + Strings.LogFilePathCreate + DumpDirectoryPath + Strings.LogExceptionOccurred + ex.ToString());
                wj1wIKuZ2c.ShowDialog(DialogType.Error, new DialogConfiguration(string.Concat(Strings.LogCaption, ':', DumpDirectoryPath), Strings.InfoFileNotCreated, new Guid("00000000-0000-0000-0000-000000000001"), MessageBoxButton.OK));
            }
            M5kwR2JPqD.TemporaryFilePath = CreateTemporaryFilePath();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private string CreateTemporaryFilePath()
        {
            DateTime d;
            string SS;

            d = DateTime.Now;
            
            //Save file as dump directory + year + / + month + / + day + / + hour + / + minute + / + second 
            SS = Path.Combine(new string[] { DumpDirectoryPath, d.Year.ToString(),
                                                                          d.Month.ToString(Strings.ValueFormatter),
                                                                          d.Day.ToString(Strings.ValueFormatter),
                                                                          d.Hour.ToString(Strings.ValueFormatter),
                                                                          d.Minute.ToString(Strings.ValueFormatter),
                                                                          d.Second.ToString(Strings.ValueFormatter)});
            while (c43wBlxPJP.Directory.Exists(SS))
            {
                SS = string.Concat(SS, "_");
            }
            try
            {
                c43wBlxPJP.Directory.CreateDirectory(SS);
            }
            catch (Exception ex)
            {
                /// Write data onto log file
                GdSwGeEhmU.Error(Strings.LogMonitorParameters + Strings.LogFilePathCreate + DumpDirectoryPath + Strings.LogExceptionOccurred + ex.ToString());

                /// Cannot create the file folder pop up message 
                wj1wIKuZ2c.ShowDialog(DialogType.Error, new DialogConfiguration(string.Concat(Strings.LogCaption, ':', DumpDirectoryPath), Strings.InfoFileNotCreated, new Guid("00000000-0000-0000-0000-000000000001"), MessageBoxButton.OK));
            }
            return SS;
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DeleteTemporaryFolder()
        {
            /// If all signal file path is empty
            if (string.IsNullOrEmpty(M5kwR2JPqD.TemporaryFilePath))
            {
                return;
            }
            try
            {
                /// Delete allsignal file which available at the path
                if (c43wBlxPJP.Directory.Exists(M5kwR2JPqD.TemporaryFilePath))
                {
                    c43wBlxPJP.Directory.Delete(M5kwR2JPqD.TemporaryFilePath, true);
                }
            }
            catch (Exception ex)
            {
                /// Write data onto log file
                GdSwGeEhmU.Error(Strings.LogMonitorParameters + Strings.LogTemporaryFilesDelete + M5kwR2JPqD.TemporaryFilePath + Strings.LogExceptionOccurred + ex.ToString());
            }
        }

        /// <summary>
        ///  Allows to get the dump files directory path
        /// </summary>
        private string DumpDirectoryPath
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return M5kwR2JPqD.MonitorSettings.PathOfTemporaryFiles;
            }
        }
    }
}
