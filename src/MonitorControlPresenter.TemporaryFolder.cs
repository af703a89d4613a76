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

            if (monitorControl == null)
            {
                return;
            }

            /// Checking the composer version is pro or not
            if (_model.ComposerVersion == ComposerVersion.Pro)
            {
                if (_model.MonitorState == MonitorState.running || _model.MonitorState == MonitorState.paused)
                {
                    /// Write data onto log file
                    _logger.Error(Strings.ErrorInvalidParameters + Strings.LogMonitorParameters + Strings.ErrorInformationHeaderText);

                    /// Pop up message for invalid data
                    _messageWindowService.ShowDialog(DialogType.Error, new DialogConfiguration(Strings.ErrorInformationHeaderText, Strings.ErrorInvalidParameters, new Guid("00000000-0000-0000-0000-000000000001"), MessageBoxButton.OK, null, null, ContentDisplayMethod.None, null, null));

                    /// Clearing the the query
                    StopDataReading();
                }
            }

            while (searchAgain)
            {
                searchAgain = false;

                for (i = 0; i < _model.Signals.Count; i++)
                {
                    /// Signal still available on the server
                    if (OPCServer.GetDrive(_model.Signals[i].Channel, _model.Signals[i].Node) != null)
                    {
                        continue;
                    }

                    if (this.ComposerVersion == ComposerVersion.Entry)
                    {
                        if (_model.MonitorState == MonitorState.running || _model.MonitorState == MonitorState.paused)
                        {
                            /// Write data onto log file
                            _logger.Error(Strings.ErrorInvalidParameters + Strings.LogMonitorParameters + Strings.ErrorInformationHeaderText);

                            /// Pop up message for invalid data
                            _messageWindowService.ShowDialog(DialogType.Error, new DialogConfiguration(Strings.ErrorInformationHeaderText, Strings.ErrorInvalidParameters, new Guid("00000000-0000-0000-0000-000000000001"), MessageBoxButton.OK, null, null, ContentDisplayMethod.None, null, null));

                            /// Clearing the the query
                            StopDataReading();
                        }
                    }

                    if (_model.MonitorState == MonitorState.stopped)
                    {
                        _model.MonitorState = MonitorState.idle;
                    }

                    _model.MonitorMode = MonitorMode.OnLineData;

                    /// Remove the signal which is not available anymore
                    _model.Signals.RemoveAt(i);
                    signalRemoved = true;

                    /// Shift the node indexes of the remaining signals and arithmetic signals
                    for (j = i; j < _model.CheckBoxShowSignal.Length - 1; j++)
                    {
                        _model.CheckBoxShowSignal[j].Checked = _model.CheckBoxShowSignal[j + 1].Checked;
                        _model.CheckBoxScaleValue[j].Checked = _model.CheckBoxScaleValue[j + 1].Checked;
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
            _model.ArithmeticSignals.Clear();
            UpdateSignalLists();
            ReadyForDisplay();

            monitorControl.PanelActiveSignal.Invalidate();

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
                if (_model.ComposerVersion == ComposerVersion.Entry)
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
            double estimatedSize = 0;
            string sFile;
            double fileSize = 0;

            estimatedSize = 0.782 * DataBufferLength / 100000;
            sFile = GenerateFilePath(_model.FileDirectory, 0, 0);
            fileSize = GetFileSizeMB(sFile);
            if (fileSize < 0.001)
            {
                return estimatedSize;
            }
            return fileSize;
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
                _logger.Error(Strings.LogMonitorParameters + Strings.LogFileSize + sFile + Strings.LogExceptionOccurred + ex.ToString());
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
            return _model.Signals.Count * (_model.NumberOfFiles + 1) * GetTemporaryFileSizeMB();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ResetTraceBuffers()
        {
            int t = 0, i;

            /// Setting seconds and milliseconds to 0
            _model.DisplayBufferFillIndex = 0;
            _model.DisplayBufferDataCounter = 0;

            /// Frame time depends on the style frame time and the time range of the control
            _model.DisplayBufferLen = 30 + 1000000 * this.MonCtrlStyle.TimeScaleLength / _model.MonitorSettings.SampleInterval;

            /// Creates XY array for storing signal parameters
            _model.DisplayBuffer = new double[_model.Signals.Count + _model.ArithmeticSignals.Count, _model.DisplayBufferLen];

            for (t = 0; t <= _model.DisplayBuffer.GetUpperBound(0); t++)
            {
                for (i = 0; i <= _model.DisplayBuffer.GetUpperBound(1); i++)
                {
                    /// Marking every value as not recorded
                    _model.DisplayBuffer[t, i] = MonitorControlModel.NO_DATA;
                }
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitializeSaveItemList()
        {
            int x, i, j;

            if (_model.SaveItemList != null)
            {
                _model.SaveItemList.Clear();
            }
            else
            {
                _model.SaveItemList = new List<List<double>>();
            }

            /// Save item list initializing with nsignal as a list of double to store measured values for offline process
            for (j = 0; j < _model.Signals.Count; j++)
            {
                _model.SaveItemList.Add(new List<double>());
            }

            _model.DataBufferFillIndex = 0;
            _model.DataBuffer = new double[_model.MaxNumberOfSignals][];
            _model.NumberOfFiles = 0;

            for (i = 0; i < _model.MaxNumberOfSignals; i++)
            {
                if (i < _model.Signals.Count)
                {
                    /// Each signal saves its values into its own buffer
                    _model.DataBuffer[i] = new double[DataBufferLength];

                    for (x = 0; x < DataBufferLength; x++)
                    {
                        /// Each value for per signal
                        _model.DataBuffer[i][x] = MonitorControlModel.NO_DATA;
                    }
                }
                else
                {
                    _model.DataBuffer[i] = null;
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void PrepareTemporaryFolder()
        {
            /// Deleting all monitor temporary file if exist 
            RemoveTemporaryFiles(false, true);
            DeleteTemporaryFolder();
            try
            {
                /// This is gives path for saving everything in Local Computer
                _fileSystem.Directory.CreateDirectory(DumpDirectoryPath);
            }
            catch (Exception ex)
            {
                /// Write data onto log file
                _logger.Error(Strings.LogMonitorParameters + Strings.LogFilePathCreate + DumpDirectoryPath + Strings.LogExceptionOccurred + ex.ToString());
                _messageWindowService.ShowDialog(DialogType.Error, new DialogConfiguration(string.Concat(Strings.LogCaption, ':', DumpDirectoryPath), Strings.InfoFileNotCreated, new Guid("00000000-0000-0000-0000-000000000001"), MessageBoxButton.OK));
            }
            _model.FileDirectory = CreateTemporaryFilePath();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private string CreateTemporaryFilePath()
        {
            DateTime d;
            string directoryPath;

            d = DateTime.Now;
            
            //Save file as dump directory + year + / + month + / + day + / + hour + / + minute + / + second 
            directoryPath = Path.Combine(new string[] { DumpDirectoryPath, d.Year.ToString(),
                                                                          d.Month.ToString(Strings.ValueFormatter),
                                                                          d.Day.ToString(Strings.ValueFormatter),
                                                                          d.Hour.ToString(Strings.ValueFormatter),
                                                                          d.Minute.ToString(Strings.ValueFormatter),
                                                                          d.Second.ToString(Strings.ValueFormatter)});
            while (_fileSystem.Directory.Exists(directoryPath))
            {
                directoryPath = string.Concat(directoryPath, "_");
            }
            try
            {
                _fileSystem.Directory.CreateDirectory(directoryPath);
            }
            catch (Exception ex)
            {
                /// Write data onto log file
                _logger.Error(Strings.LogMonitorParameters + Strings.LogFilePathCreate + DumpDirectoryPath + Strings.LogExceptionOccurred + ex.ToString());

                /// Cannot create the file folder pop up message 
                _messageWindowService.ShowDialog(DialogType.Error, new DialogConfiguration(string.Concat(Strings.LogCaption, ':', DumpDirectoryPath), Strings.InfoFileNotCreated, new Guid("00000000-0000-0000-0000-000000000001"), MessageBoxButton.OK));
            }
            return directoryPath;
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DeleteTemporaryFolder()
        {
            /// If all signal file path is empty
            if (string.IsNullOrEmpty(_model.FileDirectory))
            {
                return;
            }
            try
            {
                /// Delete allsignal file which available at the path
                if (_fileSystem.Directory.Exists(_model.FileDirectory))
                {
                    _fileSystem.Directory.Delete(_model.FileDirectory, true);
                }
            }
            catch (Exception ex)
            {
                /// Write data onto log file
                _logger.Error(Strings.LogMonitorParameters + Strings.LogTemporaryFilesDelete + _model.FileDirectory + Strings.LogExceptionOccurred + ex.ToString());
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
                return _model.MonitorSettings.PathOfTemporaryFiles;
            }
        }
    }
}
