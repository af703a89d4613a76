using Core.Lib;
using Core.Lib.BaseClass;
using Core.Lib.Interface;
using Core.Lib.UserControls.MessageWindowServices;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.Windows;
using System.Windows.Forms;
using Point = System.Drawing.Point;


namespace MonCtrlLib
{
    /// <summary>
    /// Mediator for <see cref="MonitorControl"/>.
    /// </summary>
    public partial class MonitorControlPresenter : IMonitorControlPresenter, IDisposable
    {
        #region toolboxButton handlers
        /// <summary>
        /// change server drive and monitoring channel
        /// </summary>
        public void toolboxButtonChangeDrive_Click(object sender, EventArgs e)
        {
            if (VnowwtT27x == null)
            {
                return;
            }
            if (hG8wK8s3FD)
            {
                return;
            }
            if (M5kwR2JPqD.MonitorState == MonitorState.running)
            {
                return;
            }

            int driveKey = 0;
            for (int index = 0; index < M5kwR2JPqD.Signals.Count; index++)
            {
                ISignal signal = M5kwR2JPqD.Signals[index];
                if (signal.ParameterDto == null)
                {
                    continue;
                }
                int signalKey = 1000 * signal.Channel + signal.DriveNode;
                if (driveKey == 0)
                {
                    driveKey = signalKey;
                }
                if (driveKey == signalKey)
                {
                    continue;
                }
                wj1wIKuZ2c.ShowDialog(DialogType.Warning,
                    new DialogConfiguration(GetLangString("MsgSignalsOfDifferentDrives"), GetLangString("Hinweis"), new Guid("00000000-0000-0000-0000-000000000000"),
                        MessageBoxButton.OKCancel, null, null, ContentDisplayMethod.Default, null, null),
                    null, null);
                if (wj1wIKuZ2c.Result == MessageBoxResult.Cancel)
                {
                    return;
                }
                break;
            }

            if (AskToSaveMonitorData(true) == MessageBoxResult.Cancel)
            {
                return;
            }

            IDeviceDrive currentDrive = null;
            IList<IDeviceDrive> drives = OPCServer.GetDrives();
            foreach (IDeviceDrive drive in drives)
            {
                if (M5kwR2JPqD.Signals.Count == 0 || drive.Channel != M5kwR2JPqD.Signals[0].Channel)
                {
                    continue;
                }
                if (drive.DriveNumber != M5kwR2JPqD.Signals[0].DriveNode)
                {
                    continue;
                }
                currentDrive = drive;
                break;
            }

            using (IDialogSelecetDrive dialog = CreateDialogSelecetDrive())
            {
                dialog.Location = VnowwtT27x.PointToScreen(VnowwtT27x.ClientRectangle.Location);
                if (currentDrive != null)
                {
                    dialog.SelectedDrive = currentDrive.Name;
                }
                dialog.DriveList = drives;
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    IDeviceDrive selectedDrive = null;
                    foreach (IDeviceDrive drive in drives)
                    {
                        if (drive.Name == dialog.SelectedDrive)
                        {
                            selectedDrive = drive;
                        }
                    }
                    if (selectedDrive == null)
                    {
                        return;
                    }

                    List<ISignal> signalsToRemove = new List<ISignal>();
                    using (IDlgWait waitDialog = CreateDialogWait())
                    {
                        waitDialog.Location = dialog.Location;
                        waitDialog.SetWaitText("");
                        waitDialog.Show();
                        foreach (ISignal signal in M5kwR2JPqD.Signals)
                        {
                            if (signal.ParameterDto != null)
                            {
                                ParameterDTO parameter = (ParameterDTO)OPCServer.GetParameter(selectedDrive.Channel, selectedDrive.DriveNumber, signal.Group, signal.Index);
                                if (parameter == null)
                                {
                                    signalsToRemove.Add(signal);
                                }
                                else
                                {
                                    signal.ParameterDto = parameter;
                                    signal.DriveNode = parameter.Node;
                                }
                            }
                            else if (signal.AppParameterDto == null)
                            {
                                signalsToRemove.Add(signal);
                            }
                        }
                    }

                    foreach (ISignal signal in signalsToRemove)
                    {
                        M5kwR2JPqD.Signals.Remove(signal);
                    }
                    signalsToRemove.Clear();

                    for (int first = 0; first < M5kwR2JPqD.Signals.Count; first++)
                    {
                        for (int second = first + 1; second < M5kwR2JPqD.Signals.Count; second++)
                        {
                            ISignal firstSignal = M5kwR2JPqD.Signals[first];
                            ISignal secondSignal = M5kwR2JPqD.Signals[second];
                            if (firstSignal.Channel == secondSignal.Channel
                                && firstSignal.DriveNode == secondSignal.DriveNode
                                && firstSignal.Group == secondSignal.Group
                                && firstSignal.Index == secondSignal.Index)
                            {
                                signalsToRemove.Add(secondSignal);
                            }
                        }
                    }

                    foreach (ISignal signal in signalsToRemove)
                    {
                        M5kwR2JPqD.Signals.Remove(signal);
                    }
                    M5kwR2JPqD.DriveOfSignals = selectedDrive;
                }
            }

            M5kwR2JPqD.MonitorMode = MonitorMode.OnLineData;
            RaiseMonitorUpdated();
            M5kwR2JPqD.MonitorState = MonitorState.idle;
            UpdateSignalLists();
            jFKVoXc0vW();
            rVEVJSnvAE();
            dF5Os0bAk2();
            InitLegend();
            OpenLegend(true);
        }

        private IDialogAlignSignals AlignSignalsDialog
        {
            get
            {
                if (M5kwR2JPqD.AlignSignalsDialog == null)
                {
                    M5kwR2JPqD.AlignSignalsDialog = (CreateDialogAlignSignals(VnowwtT27x));
                }
                return (IDialogAlignSignals)M5kwR2JPqD.AlignSignalsDialog;
            }
        }
        private IDialogArithmeticSignals ArithmeticSignalsDialog
        {
            get
            {
                if (M5kwR2JPqD.ArithmeticSignalsDialog == null)
                {
                    M5kwR2JPqD.ArithmeticSignalsDialog = (CreateDialogArithmeticSignals(VnowwtT27x, wj1wIKuZ2c));
                }
                return (IDialogArithmeticSignals)M5kwR2JPqD.ArithmeticSignalsDialog;
            }
        }
        private IDialogSearchData SearchDataDialog
        {
            get
            {
                if (M5kwR2JPqD.SearchDataDialog == null)
                {
                    M5kwR2JPqD.SearchDataDialog = (CreateDialogSearchData(VnowwtT27x));
                }
                return (IDialogSearchData)M5kwR2JPqD.SearchDataDialog;
            }
        }
        private IDialogWait WaitDialog
        {
            get
            {
                if (M5kwR2JPqD.WaitDialog == null)
                {
                    M5kwR2JPqD.WaitDialog = (CreateWaitDialog(wj1wIKuZ2c));
                }
                return (IDialogWait)M5kwR2JPqD.WaitDialog;
            }
        }
        private IDialogZoom ZoomDialog
        {
            get
            {
                if (M5kwR2JPqD.ZoomDialog == null)
                {
                    M5kwR2JPqD.ZoomDialog = (CreateDialogZoom(wj1wIKuZ2c));
                }
                return (IDialogZoom)M5kwR2JPqD.ZoomDialog;
            }
        }
        /// <summary>
        /// Change zoom mode.
        /// </summary>
        public void toolboxButtonZoom_Click(object sender, EventArgs e)
        {
            if (VnowwtT27x == null) { return; }
            if (hG8wK8s3FD) { return; }
            if (M5kwR2JPqD.MonitorState == MonitorState.running) { return; }
            Point location = ZoomDialog.Location;
            if (location.X == 0)
            {
                ZoomDialog.Location = VnowwtT27x.PointToScreen(new Point(0, 0));
            }
            ZoomDialog.Show();
        }
        #endregion toolboxButton handlers
        #region create dialog
        internal Func<bool, IDialogExportGraph> CreateDialogExportGraph { get => vhiwNyEpP7; set => vhiwNyEpP7 = value; }
        internal Func<IMonitorControl, int, IDialogSignalMask> CreateDialogSignalMask { get => OXiwnVWXw3; set => OXiwnVWXw3 = value; }
        internal Func<IDialogSelecetDrive> CreateDialogSelecetDrive { get => EUmwxXAuVN; set => EUmwxXAuVN = value; }
        internal Func<IDlgWait> CreateDialogWait { get => TtcwhkELZx; set => TtcwhkELZx = value; }
        internal Func<IMonitorControl, IDialogAlignSignals> CreateDialogAlignSignals { get => eKXw47Shvc; set => eKXw47Shvc = value; }
        internal Func<IMonitorControl, IDialogSearchData> CreateDialogSearchData { get => kIywjcvyIM; set => kIywjcvyIM = value; }
        internal Func<IMonitorControl, IMessageWindowService, IDialogArithmeticSignals> CreateDialogArithmeticSignals { get => UiOwbdr38v; set => UiOwbdr38v = value; }
        internal Func<IMessageWindowService, IDialogMonitorSettings> CreateDialogMonitorSettings { get => sgew5BalV6; set => sgew5BalV6 = value; }
        internal Func<IDialogChartSetting> CreateDialogChartSettings { get => crmwZo6NO4; set => crmwZo6NO4 = value; }
        internal Func<IMessageWindowService, IDialogWait> CreateWaitDialog { get => kxxwuVJ4lT; set => kxxwuVJ4lT = value; }
        internal Func<IMessageWindowService, IDialogZoom> CreateDialogZoom { get => l2Yw0iw102; set => l2Yw0iw102 = value; }

        #endregion

        #region Helper
        private void RaiseMonitorUpdated()
        {
            System.EventHandler<MonitorUpdatedEventArgs> handler = r3Zw1RcoO1;
            if (handler == null)
            {
                return;
            }
            IMonitorControl control = VnowwtT27x;
            MonitorUpdatedEventArgs args = new MonitorUpdatedEventArgs
            {
                Mode = M5kwR2JPqD.MonitorMode,
                FileNames = null
            };
            handler(control, args);
        }
        private void RaiseMonitorUpdatedWithFiles()
        {
            System.EventHandler<MonitorUpdatedEventArgs> handler = r3Zw1RcoO1;
            if (handler == null)
            {
                return;
            }
            IMonitorControl control = VnowwtT27x;
            MonitorUpdatedEventArgs args = new MonitorUpdatedEventArgs
            {
                Mode = M5kwR2JPqD.MonitorMode,
                FileNames = M5kwR2JPqD.FilesOnMonitor
            };
            handler(control, args);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (hG8wK8s3FD)
            {
                return;
            }
            if (disposing && M5kwR2JPqD != null)
            {
                M5kwR2JPqD.Dispose();
            }
            hG8wK8s3FD = true;
        }
        /// <summary>Implement IDisposable.</summary>
        public void Dispose()
        {
            Dispose(true);
        }
        private bool CheckSignal(ISignal signal)
        {
            return IsMonitorChartSignalsAvailabliInOPCServer(signal);
        }

        #endregion
        #region constructor
        // Initialize static read-only fields in static constructor.
        static MonitorControlPresenter()
        {
            YP9woUkKhJ = null;
        }
        #endregion
    }
}
