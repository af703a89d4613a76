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
                    GdSwGeEhmU.Error(Resources.Strings.ErrorInvalidParameters + Resources.Strings.LogMonitorParameters + Resources.Strings.ErrorInformationHeaderText);

                    /// Pop up message for invalid data
                    wj1wIKuZ2c.ShowDialog(DialogType.Error, new DialogConfiguration(Resources.Strings.ErrorInformationHeaderText, Resources.Strings.ErrorInvalidParameters, new Guid(Resources.Application_EntryViewTest.WhatisThisDialogGUIDValue), MessageBoxButton.OK, null, null, ContentDisplayMethod.None, null, null));

                    /// Clearing the the query
                    ClearReadQueue();
                }
            }

            while (searchAgain)
            {
                searchAgain = false;

                for (i = 0; i < M5kwR2JPqD.Signals.Count; i++)
                {
                    /// Signal still available on the server
                    if (OPCServer.FindSignal(M5kwR2JPqD.Signals[i].RackName, M5kwR2JPqD.Signals[i].NodeName) != null)
                    {
                        continue;
                    }

                    if (this.ComposerVersion == ComposerVersion.Entry)
                    {
                        if (M5kwR2JPqD.TraceState == MonitorState.running || M5kwR2JPqD.TraceState == MonitorState.paused)
                        {
                            /// Write data onto log file
                            GdSwGeEhmU.Error(Resources.Strings.ErrorInvalidParameters + Resources.Strings.LogMonitorParameters + Resources.Strings.ErrorInformationHeaderText);

                            /// Pop up message for invalid data
                            wj1wIKuZ2c.ShowDialog(DialogType.Error, new DialogConfiguration(Resources.Strings.ErrorInformationHeaderText, Resources.Strings.ErrorInvalidParameters, new Guid(Resources.Application_EntryViewTest.WhatisThisDialogGUIDValue), MessageBoxButton.OK, null, null, ContentDisplayMethod.None, null, null));

                            /// Clearing the the query
                            ClearReadQueue();
                        }
                    }

                    if (M5kwR2JPqD.TraceState == MonitorState.stopped)
                    {
                        ResetTraceState(false);
                        M5kwR2JPqD.TraceState = MonitorState.idle;
                    }

                    M5kwR2JPqD.MonitorMode = MonitorMode.OnLineData;

                    /// Remove the signal which is not available anymore
                    M5kwR2JPqD.Signals.RemoveAt(i);
                    signalRemoved = true;

                    /// Shift the node indexes of the remaining signals and arithmetic signals
                    for (j = M5kwR2JPqD.FirstNodeIndex; j < M5kwR2JPqD.SignalNodes.Length - 1; j++)
                    {
                        M5kwR2JPqD.SignalNodes[j].NodeIndex = M5kwR2JPqD.SignalNodes[j + 1].NodeIndex;
                        M5kwR2JPqD.ArithmeticNodes[j].NodeIndex = M5kwR2JPqD.ArithmeticNodes[j + 1].NodeIndex;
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

            VnowwtT27x.GetMCtrl().ClearTraceLines();
            ConfigureTraceLines();

            /// Once all the lines are configured, they directed to resume mode
            ResumeTraceLines();

            /// Configure the signals and arithmetic signals again
            InitLegend();
            OpenLegend(true);

            /// Set the caption on control to default
            SetMainTracerDefaultCaption();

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
                GdSwGeEhmU.Error(Resources.Strings.LogMonitorParameters + Resources.Strings.LogFileSize + sFile + Resources.Strings.LogExceptionOccurred + ex.ToString());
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
            return M5kwR2JPqD.Signals.Count * (M5kwR2JPqD.NSavedFiles + 1) * GetTemporaryFileSizeMB();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ResetTraceBuffers()
        {
            int t = 0, i;

            /// Setting seconds and milliseconds to 0
            M5kwR2JPqD.ElapsedSeconds = 0;
            M5kwR2JPqD.ElapsedMilliseconds = 0;

            /// Frame time depends on the style frame time and the time range of the control
            M5kwR2JPqD.FrameTime = 30 + 1000000 * this.MonCtrlStyle.FrameTime / M5kwR2JPqD.Settings.MonCtrlCtlTimeRange;

            /// Creates XY array for storing signal parameters
            M5kwR2JPqD.TraceValues = new double[M5kwR2JPqD.Signals.Count + M5kwR2JPqD.ArithmeticSignals.Count, M5kwR2JPqD.WindowLength];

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

            M5kwR2JPqD.SavedSampleCount = 0;
            M5kwR2JPqD.SaveBuffers = new double[M5kwR2JPqD.NChannels][];
            M5kwR2JPqD.BufferWriteIndex = 0;

            for (i = 0; i < M5kwR2JPqD.NChannels; i++)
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
            CheckandDeleteTemporaryFiles(false, true);
            DeleteTemporaryFolder();
            try
            {
                /// This is gives path for saving everything in Local Computer
                c43wBlxPJP.Directory.CreateDirectory(DumpDirectoryPath);
            }
            catch (Exception ex)
            {
                /// Write data onto log file
                GdSwGeEhmU.Error(Resources.Strings.LogMonitorParameters + Resources.Strings.LogFilePathCreate + DumpDirectoryPath + Resources.Strings.LogExceptionOccurred + ex.ToString());
                wj1wIKuZ2c.ShowDialog(DialogType.Error, new DialogConfiguration(string.Concat(Core.Lib.CommonUtils.Strings.LogCaption, ':', DumpDirectoryPath), Core.Lib.CommonUtils.Strings.InfoFileNotCreated, new Guid(Core.Lib.CommonUtils.Application_Core.ErrorDialogGuidValue), MessageBoxButton.OK));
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
            SS = string.Concat(new string[] { DumpDirectoryPath, d.Year.ToString(),Core.Lib.CommonUtils.Strings.BackSlash, 
                                                                          d.Month.ToString(Core.Lib.CommonUtils.Strings.ValueFormatter), Core.Lib.CommonUtils.Strings.BackSlash, 
                                                                          d.Day.ToString(Core.Lib.CommonUtils.Strings.ValueFormatter), Core.Lib.CommonUtils.Strings.BackSlash, 
                                                                          d.Hour.ToString(Core.Lib.CommonUtils.Strings.ValueFormatter), Core.Lib.CommonUtils.Strings.BackSlash,
                                                                          d.Minute.ToString(Core.Lib.CommonUtils.Strings.ValueFormatter),Core.Lib.CommonUtils.Strings.BackSlash, 
                                                                          d.Second.ToString(Core.Lib.CommonUtils.Strings.ValueFormatter)});
            while (c43wBlxPJP.Directory.Exists(SS))
            {
                SS = string.Concat(SS, Core.Lib.CommonUtils.Strings.BackSlash);
            }
            try
            {
                c43wBlxPJP.Directory.CreateDirectory(SS);
            }
            catch (Exception ex)
            {
                /// Write data onto log file
                GdSwGeEhmU.Error(Resources.Strings.LogMonitorParameters + Resources.Strings.LogFilePathCreate + DumpDirectoryPath + Resources.Strings.LogExceptionOccurred + ex.ToString());

                /// Cannot create the file folder pop up message 
                wj1wIKuZ2c.ShowDialog(DialogType.Error, new DialogConfiguration(string.Concat(Core.Lib.CommonUtils.Strings.LogCaption, ':', DumpDirectoryPath), Core.Lib.CommonUtils.Strings.InfoFileNotCreated, new Guid(Core.Lib.CommonUtils.Application_Core.ErrorDialogGuidValue), MessageBoxButton.OK));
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
                GdSwGeEhmU.Error(Resources.Strings.LogMonitorParameters + Resources.Strings.LogTemporaryFilesDelete + M5kwR2JPqD.TemporaryFilePath + Resources.Strings.LogExceptionOccurred + ex.ToString());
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
                return M5kwR2JPqD.Settings.DumpFilesDirectory;
            }
        }
    }
}
