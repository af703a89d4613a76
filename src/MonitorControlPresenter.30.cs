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
            if (this.hG8wK8s3FD)
            {
                return;
            }

            if (this.M5kwR2JPqD.Opened)
            {
                return;
            }

            if (e == null)
            {
                return;
            }

            if (this.M5kwR2JPqD.MonitorState == MonitorState.paused || this.M5kwR2JPqD.MonitorState == MonitorState.running)
            {
                e.Effect = DragDropEffects.None;
                return;
            }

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
            if (this.VnowwtT27x == null || this.hG8wK8s3FD || this.M5kwR2JPqD.Opened || e == null)
            {
                return;
            }

            string[] fileList;
            bool updateSignals = false;

            try
            {

                string[] arrFiles;

                if (e.Data.GetDataPresent(DataFormats.FileDrop, false))
                {
                    arrFiles = (string[])e.Data.GetData(DataFormats.FileDrop);

                    if (this.AskToSaveMonitorData(true) == MessageBoxResult.Cancel)
                    {
                        return;
                    }

                    if (this.M5kwR2JPqD.MonitorMode == MonitorMode.FileData)
                    {
                        this.wj1wIKuZ2c.ShowDialog(Core.Lib.UserControls.MessageWindowServices.DialogType.YesNoCancelDialog, new Core.Lib.UserControls.MessageWindowServices.DialogConfiguration("Open Log Files",
                            "Leave monitor control data as is?",
                            new Guid("94FCC001-61DE-4EA8-8844-AE84868ADF49"),
                            MessageBoxButton.YesNoCancel));

                        MessageBoxResult userChoice = this.wj1wIKuZ2c.Result;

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

                    this.M5kwR2JPqD.Opened = true;

                    fileList = arrFiles;

                    for (int i = 0; i < fileList.Length; i++)
                    {
                        string fileName = fileList[i];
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

                        if (!loaded)
                        {
                            this.UpdateToolbarStates();
                            this.CloseFiles();
                            this.M5kwR2JPqD.MonitorMode = MonitorMode.OnLineData;
                            break;
                        }

                        updateSignals = true;
                    }

                    if (this.M5kwR2JPqD.MonitorMode == MonitorMode.FileData)
                    {
                        this.OnMonitorModeChanged();
                    }
                    else
                    {
                        this.ClearDisplayBuffer();
                    }
                }

                this.VnowwtT27x.hScrollBar.Value = 0;
                this.GetChartZoom().ZoomFactorX = 1d;
                this.GetChartZoom().ZoomFactorY = 1d;
                this.UpdateToolbarStates();
                this.FetchDataIntoDisplayBuffer(-1);

            }
            catch (Exception ex)
            {
                this.GdSwGeEhmU.Error(ex.ToString());
                this.wj1wIKuZ2c.ShowDialog(Core.Lib.UserControls.MessageWindowServices.DialogType.Error, new Core.Lib.UserControls.MessageWindowServices.DialogConfiguration(ex.Message, "Open Log Files",
                    Guid.NewGuid(), MessageBoxButton.OK));
            }

            this.InitLegend();
            this.UpdateToolbarStates();
            this.OpenLegend(true);
            this.M5kwR2JPqD.Opened = false;

        }

        public void InitLegend()
        {
            if (this.VnowwtT27x == null)
            {
                return;
            }

            ListViewItem[] newTempView;
            int j;

            this.VnowwtT27x.lvLegend.Items.Clear();

            if (this.VnowwtT27x.lvLegend.Columns.Count == 0)
            {
                this.VnowwtT27x.lvLegend.Columns.Add(MonitorControlStrings.FILE, 300, HorizontalAlignment.Center);
                this.VnowwtT27x.lvLegend.Columns.Add(MonitorControlStrings.TYPE, 50, HorizontalAlignment.Center);
                this.VnowwtT27x.lvLegend.Columns.Add(MonitorControlStrings.SAMPLE_RATE, 50, HorizontalAlignment.Center);
                this.VnowwtT27x.lvLegend.Columns.Add(MonitorControlStrings.CHANNEL, 100, HorizontalAlignment.Center);
                this.VnowwtT27x.lvLegend.Columns.Add(MonitorControlStrings.UNIT_OF_MEASURE, 50, HorizontalAlignment.Center);
                this.VnowwtT27x.lvLegend.Columns.Add(MonitorControlStrings.LABEL, 100, HorizontalAlignment.Center);
                this.VnowwtT27x.lvLegend.Columns.Add(MonitorControlStrings.SCALE, 100, HorizontalAlignment.Center);
                this.VnowwtT27x.lvLegend.Columns.Add(MonitorControlStrings.VALUE_1, 100, HorizontalAlignment.Center);
                this.VnowwtT27x.lvLegend.Columns.Add(MonitorControlStrings.VALUE_2, 100, HorizontalAlignment.Center);
                this.VnowwtT27x.lvLegend.Columns.Add(MonitorControlStrings.VALUE_3, 100, HorizontalAlignment.Center);
                this.VnowwtT27x.lvLegend.Columns.Add(MonitorControlStrings.VALUE_4, 100, HorizontalAlignment.Center);
                this.VnowwtT27x.lvLegend.Columns.Add(MonitorControlStrings.MIN, 100, HorizontalAlignment.Center);
                this.VnowwtT27x.lvLegend.Columns.Add(MonitorControlStrings.MAX, 100, HorizontalAlignment.Center);
            }

            newTempView = new ListViewItem[this.M5kwR2JPqD.Signals.Count + this.M5kwR2JPqD.ArithmeticSignals.Count];

            for (j = 0; j < this.M5kwR2JPqD.Signals.Count + this.M5kwR2JPqD.ArithmeticSignals.Count; j++)
            {
                if (j < this.M5kwR2JPqD.Signals.Count)
                {
                    ISignal tmpSignal = this.M5kwR2JPqD.Signals[j];
                    newTempView[j] = new ListViewItem(tmpSignal.FaceName);
                }
                else
                {
                    IArithmeticSignal newTempSignal = this.M5kwR2JPqD.ArithmeticSignals[j - this.M5kwR2JPqD.Signals.Count];
                    newTempView[j] = new ListViewItem(newTempSignal.Name);
                }

                for (int k = 0; k < 12; k++)
                {
                    newTempView[j].SubItems.Add("");
                }
            }

            this.VnowwtT27x.lvLegend.Items.AddRange(newTempView);
            UpdateSignalLists();
            FillParametersBoxes();

        }

    }
}
