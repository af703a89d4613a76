/*
 * Handles the monitor toolbar's stop, reset-zoom, save and open clicks, and adds helpers that read
 * a binary monitor file header and compute a common divisor. Each click handler does nothing once
 * the presenter is disposed or while the model's FreezeMonitor flag is set. Opening asks about
 * unsaved data, shows a file dialog, picks a monitor mode from file suffixes, then replaces or
 * appends data and finally refreshes the toolbar, chart and legend. Saving makes the saved file
 * the only entry in FilesOnMonitor. The model's FilePath, FilesOnMonitor, MonitorMode and
 * FreezeMonitor are the state these paths share.
 */
using Core.Lib.Interface;
using System;
using System.IO;
using System.Windows.Forms;
using Core.Lib.UserControls.MessageWindowServices;
using System.Runtime.CompilerServices;
using Core.Lib;
using Color = System.Drawing.Color;
using MessageBox = System.Windows.Forms.MessageBox;
using System.Windows;
using System.IO.Abstractions;

namespace MonCtrlLib
{
    public partial class MonitorControlPresenter: IMonitorControlPresenter, IDisposable
    {
        #region Supporting controls and UI handling

        /// <summary>
        /// Stops the monitor only when not disposed and not frozen; OpenFileWithDialog sets
        /// FreezeMonitor while it loads, so stop clicks are ignored during that time.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]// DO NOT REMOVE
        public void miniToolboxButtonStopMonitor_Click(object sender, EventArgs e)
        {
            if (this._disposed) return;
            if (!this._model.FreezeMonitor) ButtonStopMonitor();
        }

        /// <summary>
        /// Resets the zoom by reloading the monitor data through RefreshMonitorData, under the same
        /// disposed and freeze guards as the other handlers.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]// DO NOT REMOVE
        public void miniToolboxButtonResetZoom_Click(object sender, EventArgs e)
        {
            if (this._disposed) return;
            if (!this._model.FreezeMonitor) RefreshMonitorData();
        }

        /// <summary>
        /// Saves only when the control exists, the presenter is live, the monitor is not frozen and
        /// the Save toolbar button is enabled, so the button's state also gates this handler.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]// DO NOT REMOVE
        public void toolboxButtonSave_Click(object sender, EventArgs e)
        {
            // Check that we have something to save
            if (this.monitorControl == null) return;
            if (this._disposed) return;
            if (this._model.FreezeMonitor) return;

            if (this.monitorControl.ToolboxButtonSaveFile.Enabled) SaveDataToFile();
        }

        /// <summary>
        /// Returns false when the dialog is not confirmed or gives an empty name, and otherwise
        /// returns SaveFile's result; the finally block disposes the dialog on every path, early
        /// returns included.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]// DO NOT REMOVE
        private bool SaveDataToFile()
        {
            bool result;

            SaveFileDialog SaveFileDialog = new SaveFileDialog();
            try
            {
                if (ComposerVersion == ComposerVersion.Entry)
                {
                    SaveFileDialog.Filter = CHART_STRINGS.PatientMonFileNameConfig;
                }
                else
                {
                    SaveFileDialog.Filter = CHART_STRINGS.PatientMonFileNameConfig;
                }

                SaveFileDialog.Title = CHART_STRINGS.Monitor_FileDialog_Save_Title;
                // OpenFileWithDialog stores only the bare file name in FilePath, so this prefill
                // suggests the last name without its folder.
                if (!string.IsNullOrEmpty(this._model.FilePath))
                {
                    SaveFileDialog.FileName = this._model.FilePath;
                }

                if (SaveFileDialog.ShowDialog() == DialogResult.OK)
                {
                    if (string.IsNullOrEmpty(SaveFileDialog.FileName))
                    {
                        return false;
                    }

                    result = SaveFile(SaveFileDialog.FileName, 0, 0, 0);
                    if (result)
                    {
                        this._logger.Info($"{CHART_STRINGS.Monitor_MessageBox_Save_SaveSuccess}");
                        MessageBox.Show(CHART_STRINGS.Monitor_MessageBox_Save_SaveSuccess, CHART_STRINGS.Monitor_MessageBox_Save_SaveSuccess_Title, MessageBoxButtons.OK, MessageBoxIcon.Information);

                        // After a successful save the saved file becomes the monitor's single
                        // source; a later append in OpenFileWithDialog checks new names against
                        // this list.
                        this._model.FilesOnMonitor.Clear();
                        this._model.FilesOnMonitor.Add(SaveFileDialog.FileName);
                        this._model.MonitorState = MonitorState.idle;
                        this._model.LoggerDataSaved = true;
                    }
                }
                else
                {
                    return false;
                }
            }
            finally
            {
                if (SaveFileDialog != null) SaveFileDialog.Dispose();
            }

            return result;
        }


        /// <summary>
        /// Starts the open flow unless the presenter is disposed or the monitor is frozen.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]// DO NOT REMOVE
        public void toolboxButtonOpen_Click(object sender, EventArgs e)
        {
            if (this._disposed) return;

            if (!this._model.FreezeMonitor)
            {
                OpenFileWithDialog();
            }
        }


        /// <summary>
        /// Aborts before any dialog when the control is missing, the Open button is disabled, or
        /// the user cancels the prompt to save current data.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]// DO NOT REMOVE
        private void OpenFileWithDialog()
        {
            if (this.monitorControl == null) return;
            if (!this.monitorControl.ToolboxButtonOpenFile.Enabled) return;
            if (AskToSaveMonitorData(true) == MessageBoxResult.Cancel) return;

            var OpenFileDialog = new OpenFileDialog();
            try
            {
                if (this.ComposerVersion == ComposerVersion.Entry)
                {
                    OpenFileDialog.Filter = CHART_STRINGS.PatientMonFileNameConfig;
                }
                else
                {
                    OpenFileDialog.Filter = "Mon files (old)|*_Chart_00*|All Files|*.*";
                }

                OpenFileDialog.Title = CHART_STRINGS.Monitor_FileDialog_Open_Title;
                if (!string.IsNullOrEmpty(this._model.FilePath))
                {
                    OpenFileDialog.FileName = this._model.FilePath;
                }

                if (OpenFileDialog.ShowDialog() == DialogResult.OK)
                {
                    // The mode is chosen in steps: the Entry version, a selected file ending in
                    // FILE_ONLINE_SUFFIX, or a first monitored file ending in it each force
                    // OnLineData. Only the last six characters are compared; if none of these
                    // match, the previous mode stands, and FileData leads to the add-or-replace
                    // question.
                    if (this.ComposerVersion == ComposerVersion.Entry)
                    {
                        this._model.MonitorMode = MonitorMode.OnLineData;
                    }

                    var selectedFile = OpenFileDialog.FileName;
                    if (selectedFile.Substring(selectedFile.Length - 6, 6) == CONSTANTS.FILE_ONLINE_SUFFIX)
                    {
                        this._model.MonitorMode = MonitorMode.OnLineData;
                    }

                    if (this._model.FilesOnMonitor.Count > 0)
                    {
                        var firstFile = this._model.FilesOnMonitor[0];
                        if (firstFile.Substring(firstFile.Length - 6, 6) == CONSTANTS.FILE_ONLINE_SUFFIX)
                        {
                            this._model.MonitorMode = MonitorMode.OnLineData;
                        }
                    }

                    // OnLineData and LoggerData both replace what is shown; only OnLineData stops
                    // the timer and clears the buffer and charts before LoadFile, while LoggerData
                    // loads over the existing display state.
                    switch (this._model.MonitorMode)
                    {
                        case MonitorMode.OnLineData:
                        case MonitorMode.LoggerData:
                            this._model.FreezeMonitor = true;
                            if (this._model.MonitorMode != MonitorMode.LoggerData)
                            {
                                StopTimerOnlineData();
                                ClearDisplayBuffer();
                                ClearCharts();
                            }
                            LoadFile(OpenFileDialog.FileName);
                            InitLegend();
                            break;
                        case MonitorMode.FileData:
                            // Cancel returns before any model change, so the toolbar, chart and
                            // legend refresh after the finally block is skipped.
                            this._messageWindowService.ShowDialog(DialogType.Question,
                                new DialogConfiguration("Open Monitor File",
                                    "Do you want to add this file to the data already on the monitor?",
                                    new Guid("00000000-0000-0000-0000-000000000001"),
                                    MessageBoxButton.YesNoCancel));
                            var answer = this._messageWindowService.Result;
                            if (answer == MessageBoxResult.Cancel)
                            {
                                return;
                            }

                            // Appending adds the file only if it is not already listed, switching
                            // to OnLineData while AddNextFile runs. The scroll position and both
                            // zoom factors are reset either way, the buffer is refilled with
                            // FetchDataIntoDisplayBuffer(-1), and the mode returns to FileData.
                            if (answer == MessageBoxResult.Yes)
                            {
                                this._model.FreezeMonitor = true;
                                if (!this._model.FilesOnMonitor.Contains(OpenFileDialog.FileName))
                                {
                                    StopTimerOnlineData();
                                    this._model.MonitorMode = MonitorMode.OnLineData;
                                    AddNextFile(OpenFileDialog.FileName);
                                }

                                this.monitorControl.HScrollBar.Value = 0;
                                GetChartZoom().ZoomFactorX = 1d;
                                GetChartZoom().ZoomFactorY = 1d;
                                ClearDisplayBuffer();
                                FetchDataIntoDisplayBuffer(-1);
                                this._model.MonitorMode = MonitorMode.FileData;
                            }
                            else if (answer == MessageBoxResult.No)
                            {
                                this._model.FilesOnMonitor.Clear();
                                this._model.FreezeMonitor = true;
                                if (this._model.MonitorMode != MonitorMode.LoggerData)
                                {
                                    StopTimerOnlineData();
                                    ClearDisplayBuffer();
                                    ClearCharts();
                                }
                                LoadFile(OpenFileDialog.FileName);
                                InitLegend();
                            }
                            break;
                    }

                    // Keeps only the name, so a selection such as C:\data\run1.mon is stored as
                    // run1.mon; FileData mode then raises OnMonitorModeChanged.
                    this._model.FilePath = this._fileSystem.Path.GetFileName(OpenFileDialog.FileName);
                    if (this._model.MonitorMode == MonitorMode.FileData)
                    {
                        OnMonitorModeChanged();
                    }
                }
            }
            finally
            {
                if (OpenFileDialog != null) OpenFileDialog.Dispose();
            }

            // Runs when the dialog is dismissed and after every completed load or append. It
            // clears the FreezeMonitor flag set above, so the click handlers respond again.
            UpdateToolbarStates();
            this.monitorControl.ChartCtrl.Invalidate();
            OpenLegend(true);
            this._model.FreezeMonitor = false;
        }

        /// <summary>
        /// Returns 1 when either input is below 1, and otherwise counts down from the smaller value
        /// until both divide evenly. For 12 and 18 it tries 12, 11, 10, 9, 8, 7 and stops at 6, so
        /// the work grows linearly with the smaller input.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]// DO NOT REMOVE
        private static int GreatestCommonDivisor(int first, int second)
        {
            if (first < 1 || second < 1) return 1;

            int divisor = first <= second ? first : second;
            while (first % divisor != 0 || second % divisor != 0)
            {
                divisor--;
            }

            return divisor;
        }

        /// <summary>
        /// Reads a length-prefixed string tag. For a listed tag it reads the frame count into the
        /// out value, skips a double and two Int32 values, and returns the next Int32. Any other
        /// tag logs, shows an error dialog and returns 0 with a frame count of 0. A short file
        /// makes a read throw EndOfStreamException, and disposing the reader in finally also closes
        /// the file stream.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]// DO NOT REMOVE
        private int GetMonitorInfoFromFile(string filePath,out int nFramesMonitorFile)
        {
            int resultValue;
            nFramesMonitorFile = 0;

            var bReader = new BinaryReader(File.Open(filePath, FileMode.Open, FileAccess.Read));
            
            try
            {
                var currLine = bReader.ReadString();
                
                switch (currLine)
                   {
                       case "composer_i":
                       case "composer_ii":
                       case "nEcgChannels":
                       case "nCO2Channels":
                       case "nSpO2Channels":
                       case "nInvasiveChannels":
                       case "nFramesPerChart":
                       {
                           nFramesMonitorFile = bReader.ReadInt32();
                           bReader.ReadDouble();
                           bReader.ReadInt32();
                           bReader.ReadInt32();
                           resultValue = bReader.ReadInt32();
                           break;
                       }
                       default:
                           _logger.Error("Error Check");
                           _messageWindowService.ShowDialog(DialogType.Error, new DialogConfiguration("Error Check", "File is corrupted. Possible Versioning Issue", new Guid("00000000-0000-0000-0000-000000000002"), MessageBoxButton.OK));
                           return 0;
                   }
                 
                return resultValue;
            }
            finally
            {
                if (bReader != null) bReader.Dispose();
            }
        }
        
        #endregion
    }
}
