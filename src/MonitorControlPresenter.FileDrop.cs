/*
 * Handles files dragged onto the monitor control. DragEnter accepts a drop only for file lists,
 * and only when the monitor is not frozen, paused or running. DragDrop may save current data, asks
 * whether to keep file data that is already loaded, then loads or appends each dropped file,
 * resets scroll and zoom, and rebuilds the legend. FreezeMonitor is set while files load and
 * cleared at the end, and both drag handlers return early while it is set. InitLegend rebuilds the
 * legend list with one row per signal, then one per arithmetic signal.
 */
using System;
using System.Collections.Generic;
using System.IO.Abstractions;
using System.Windows.Forms;
using MessageBoxButton = System.Windows.MessageBoxButton;
using MessageBoxResult = System.Windows.MessageBoxResult;

namespace MonCtrlLib
{
    public partial class MonitorControlPresenter : IMonitorControlPresenter, IDisposable
    {
        public void MonitorControl_DragEnter(object sender, DragEventArgs e)
        {
            if (this._disposed)
            {
                return;
            }

            if (this._model.FreezeMonitor)
            {
                return;
            }

            if (e == null)
            {
                return;
            }

            // A paused or running monitor refuses the drop; setting None shows the no-drop cursor.
            if (this._model.MonitorState == MonitorState.paused || this._model.MonitorState == MonitorState.running)
            {
                e.Effect = DragDropEffects.None;
                return;
            }

            // Only a file-list payload gets Copy; any other payload, such as text, gets None, so
            // WinForms raises no DragDrop for it.
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                e.Effect = DragDropEffects.Copy;
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }
        }

        public void MonitorControl_DragDrop(object sender, DragEventArgs e)
        {
            // Returning here skips the legend rebuild and the FreezeMonitor reset at the end.
            if (this.monitorControl == null || this._disposed || this._model.FreezeMonitor || e == null)
            {
                return;
            }

            // Controls each file's handling: true appends it with AddNextFile, false closes
            // everything and loads it with LoadFile.
            bool updateSignals = false;

            try
            {

                string[] droppedFiles;

                // If no file list is present, loading is skipped, but the scroll and zoom reset
                // and the legend rebuild below still run.
                if (e.Data.GetDataPresent(DataFormats.FileDrop, false))
                {
                    droppedFiles = (string[])e.Data.GetData(DataFormats.FileDrop);

                    // Cancel returns from inside the try, so the steps after the catch do not run;
                    // FreezeMonitor has not been set yet.
                    if (this.AskToSaveMonitorData(true) == MessageBoxResult.Cancel)
                    {
                        return;
                    }

                    if (this._model.MonitorMode == MonitorMode.FileData)
                    {
                        // The user is asked only when file data is already shown. Yes keeps those
                        // files and appends; No closes them first. In online mode updateSignals
                        // stays false, so the first file replaces whatever is loaded.
                        this._messageWindowService.ShowDialog(Core.Lib.UserControls.MessageWindowServices.DialogType.YesNoCancelDialog, new Core.Lib.UserControls.MessageWindowServices.DialogConfiguration("Open Log Files",
                            "Leave monitor control data as is?",
                            new Guid("94FCC001-61DE-4EA8-8844-AE84868ADF49"),
                            MessageBoxButton.YesNoCancel));

                        MessageBoxResult userChoice = this._messageWindowService.Result;

                        if (userChoice == MessageBoxResult.Cancel)
                        {
                            return;
                        }

                        if (userChoice == MessageBoxResult.Yes)
                        {
                            updateSignals = true;
                        }
                        else if (userChoice == MessageBoxResult.No)
                        {
                            this.CloseFiles();
                            updateSignals = false;
                        }
                    }

                    // Set before loading so both drag handlers ignore new events until it is
                    // cleared after the catch.
                    this._model.FreezeMonitor = true;

                    // Example: dropping a.log and b.log in online mode closes files and loads
                    // a.log, sets updateSignals to true, then appends b.log with AddNextFile.
                    for (int i = 0; i < droppedFiles.Length; i++)
                    {
                        string fileName = droppedFiles[i];
                        bool loaded;

                        if (updateSignals)
                        {
                            loaded = this.AddNextFile(fileName);
                        }
                        else
                        {
                            this.CloseFiles();
                            loaded = this.LoadFile(fileName);
                        }

                        // A failed load closes all files, including any loaded earlier in this
                        // drop, switches to online mode and stops the loop.
                        if (!loaded)
                        {
                            this.UpdateToolbarStates();
                            this.CloseFiles();
                            this._model.MonitorMode = MonitorMode.OnLineData;
                            break;
                        }

                        updateSignals = true;
                    }

                    if (this._model.MonitorMode == MonitorMode.FileData)
                    {
                        this.OnMonitorModeChanged();
                    }
                    else
                    {
                        this.ClearDisplayBuffer();
                    }
                }

                // The scroll position and both zoom factors are reset for every drop that gets
                // this far, whether or not files were loaded.
                this.monitorControl.hScrollBar.Value = 0;
                this.GetChartZoom().ZoomFactorX = 1d;
                this.GetChartZoom().ZoomFactorY = 1d;
                this.UpdateToolbarStates();
                this.FetchDataIntoDisplayBuffer(-1);

            }
            catch (Exception ex)
            {
                // Exceptions are logged and shown in an error dialog, then execution continues to
                // the final steps, so FreezeMonitor is still cleared.
                this._logger.Error(ex.ToString());
                this._messageWindowService.ShowDialog(Core.Lib.UserControls.MessageWindowServices.DialogType.Error, new Core.Lib.UserControls.MessageWindowServices.DialogConfiguration(ex.Message, "Open Log Files",
                    Guid.NewGuid(), MessageBoxButton.OK));
            }

            // Runs after success or a caught exception, but not after the early returns inside the
            // try.
            this.InitLegend();
            this.UpdateToolbarStates();
            this.OpenLegend(true);
            this._model.FreezeMonitor = false;

        }

        /// <summary>
        /// Does nothing when no control is attached. Items are cleared on every call, but the
        /// thirteen columns are added only when none exist yet.
        /// </summary>
        public void InitLegend()
        {
            if (this.monitorControl == null)
            {
                return;
            }

            ListViewItem[] newTempView;
            int j;

            this.monitorControl.ListViewLegend.Items.Clear();

            if (this.monitorControl.ListViewLegend.Columns.Count == 0)
            {
                this.monitorControl.ListViewLegend.Columns.Add(MonitorControlStrings.FILE, 300, HorizontalAlignment.Center);
                this.monitorControl.ListViewLegend.Columns.Add(MonitorControlStrings.TYPE, 50, HorizontalAlignment.Center);
                this.monitorControl.ListViewLegend.Columns.Add(MonitorControlStrings.SAMPLE_RATE, 50, HorizontalAlignment.Center);
                this.monitorControl.ListViewLegend.Columns.Add(MonitorControlStrings.CHANNEL, 100, HorizontalAlignment.Center);
                this.monitorControl.ListViewLegend.Columns.Add(MonitorControlStrings.UNIT_OF_MEASURE, 50, HorizontalAlignment.Center);
                this.monitorControl.ListViewLegend.Columns.Add(MonitorControlStrings.LABEL, 100, HorizontalAlignment.Center);
                this.monitorControl.ListViewLegend.Columns.Add(MonitorControlStrings.SCALE, 100, HorizontalAlignment.Center);
                this.monitorControl.ListViewLegend.Columns.Add(MonitorControlStrings.VALUE_1, 100, HorizontalAlignment.Center);
                this.monitorControl.ListViewLegend.Columns.Add(MonitorControlStrings.VALUE_2, 100, HorizontalAlignment.Center);
                this.monitorControl.ListViewLegend.Columns.Add(MonitorControlStrings.VALUE_3, 100, HorizontalAlignment.Center);
                this.monitorControl.ListViewLegend.Columns.Add(MonitorControlStrings.VALUE_4, 100, HorizontalAlignment.Center);
                this.monitorControl.ListViewLegend.Columns.Add(MonitorControlStrings.MIN, 100, HorizontalAlignment.Center);
                this.monitorControl.ListViewLegend.Columns.Add(MonitorControlStrings.MAX, 100, HorizontalAlignment.Center);
            }

            // Regular signals come first, then arithmetic signals indexed by j minus
            // Signals.Count. Example: 3 signals and 2 arithmetic signals give 5 rows, where j=3
            // and j=4 read arithmetic signals 0 and 1.
            newTempView = new ListViewItem[this._model.Signals.Count + this._model.ArithmeticSignals.Count];

            for (j = 0; j < this._model.Signals.Count + this._model.ArithmeticSignals.Count; j++)
            {
                if (j < this._model.Signals.Count)
                {
                    ISignal tmpSignal = this._model.Signals[j];
                    newTempView[j] = new ListViewItem(tmpSignal.FaceName);
                }
                else
                {
                    IArithmeticSignal newTempSignal = this._model.ArithmeticSignals[j - this._model.Signals.Count];
                    newTempView[j] = new ListViewItem(newTempSignal.Name);
                }

                // Twelve empty sub-items plus the item text fill the thirteen columns; the value
                // cells start blank.
                for (int k = 0; k < 12; k++)
                {
                    newTempView[j].SubItems.Add("");
                }
            }

            // UpdateSignalLists and FillParametersBoxes run only after the new rows are in the
            // list.
            this.monitorControl.ListViewLegend.Items.AddRange(newTempView);
            UpdateSignalLists();
            FillParametersBoxes();

        }

    }
}
