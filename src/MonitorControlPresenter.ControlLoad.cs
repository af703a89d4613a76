/*
 * Sets up the monitor control once, when it loads. It resets the zoom and pan state in the
 * presenter's model and switches the control to owner-drawn, double-buffered painting. It then
 * builds one row of check boxes and labels for each possible signal, fills the option combos, and
 * starts the background data-reading thread and the paint timer. Before that thread starts,
 * OnLoadDataLoggerProperties decides whether the monitor logger is used: it picks a device drive
 * from the OPC server and sizes the monitoring buffers to that drive's datalogger count. The
 * model's IsInitialized flag makes later load events return at once.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using Core.Lib;
using Core.Lib.BaseClass;
using Core.Lib.Interface;
using System.Runtime.CompilerServices;

namespace MonCtrlLib
{
    /// <summary>
    /// Monitor控件的View应用类
    /// </summary>
    public partial class MonitorControlPresenter : IMonitorControlPresenter, IDisposable
    {
        #region  //------ 事件响应

        /// <summary>
        ///  控件的载入事件响应函数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void MonitorControl_Load(object sender, EventArgs e)
        {
            int i;

            // The method does nothing when there is no control, when the presenter is disposed, or
            // when an earlier load already finished. The last check keeps a repeated Load event
            // from creating a second set of controls and a second thread.
            if (monitorControl == null)
            {
                return;
            }

            if (_disposed)
            {
                return;
            }

            if (_model.IsInitialized)
            {
                return;
            }

            // A pan cursor already assigned in the model is kept; only a missing one falls back to
            // the built-in resource.
            if (_model.PanCursor == null)
            {
                _model.PanCursor = Properties.Resources.cursor_pan;
            }

            // The control starts in online-data mode, with an empty sample list and no file path.
            _model.MonitorMode = MonitorMode.OnLineData;

            _model.Samples = new MonitorSampleList();

            // 基本参数设置
            _model.FilePath = "";
            // (-1,-1) marks "no point". The zoom start, current and end points all begin equal to
            // it, and the moving start and end points begin equal to the separate moving marker.
            _model.PointNoZooming = new Point(-1, -1);
            _model.PointZoomStart = _model.PointNoZooming;
            _model.PointZooming = _model.PointNoZooming;
            _model.PointZoomEnd = _model.PointNoZooming;
            _model.PointNoMoving = new Point(-1, -1);
            _model.PointMovingStart = _model.PointNoMoving;
            _model.PointMovingEnd = _model.PointNoMoving;

            // UserPaint, AllPaintingInWmPaint and OptimizedDoubleBuffer together make the control
            // draw itself into an off-screen buffer, and only in WM_PAINT, which avoids flicker.
            // ResizeRedraw repaints the whole control on every resize.
            monitorControl.SetStyle(ControlStyles.UserPaint, true);
            monitorControl.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            monitorControl.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            monitorControl.SetStyle(ControlStyles.ResizeRedraw, true);

            monitorControl.horzScale.BorderStyle = BorderStyle.None;
            monitorControl.chartCtrl.BorderStyle = BorderStyle.Fixed3D;
            monitorControl.vertScaleLeft.BorderStyle = BorderStyle.None;
            monitorControl.vertScaleRight.BorderStyle = BorderStyle.None;
            monitorControl.hScrollBar.Value = 0;
            monitorControl.vScrollBar.Value = 0;

            // 布置数据显示空间
            _model.CheckBoxShowSignal = new CheckBox[_model.MaxNumberOfSignals];
            // Every per-signal array has MaxNumberOfSignals slots, indexed by signal number minus
            // one, so all arrays line up row by row.
            _model.CheckBoxScaleValue = new CheckBox[_model.MaxNumberOfSignals];
            _model.LabelY1 = new Label[_model.MaxNumberOfSignals];
            _model.LabelY2 = new Label[_model.MaxNumberOfSignals];
            _model.LabelY2Y1 = new Label[_model.MaxNumberOfSignals];
            _model.LabelX2X1 = new Label[_model.MaxNumberOfSignals];
            _model.LabelAvg = new Label[_model.MaxNumberOfSignals];
            _model.LabelMax = new Label[_model.MaxNumberOfSignals];
            _model.LabelMin = new Label[_model.MaxNumberOfSignals];
            _model.ActualMin = new double[_model.MaxNumberOfSignals];
            _model.ActualMax = new double[_model.MaxNumberOfSignals];
            _model.SignalMin = new double[_model.MaxNumberOfSignals];
            _model.SignalMax = new double[_model.MaxNumberOfSignals];
            _model.CheckBoxShowSignal = new CheckBox[_model.MaxNumberOfSignals];
            _model.CheckBoxScaleValue = new CheckBox[_model.MaxNumberOfSignals];

            // 数据列表的行内容
            for (i = 0; i < _model.MaxNumberOfSignals; i++)
            {
                // Signal i gets the one-based caption i+1; for example, index 0 reads "1".
                _model.CheckBoxShowSignal[i] = new CheckBox
                {
                    Text = (i + 1).ToString()
                };
                // A Top of -30 places the check box above the legend's visible area, so it stays
                // out of view until it is moved. Both check boxes start checked and are children
                // of the legend list.
                _model.CheckBoxShowSignal[i].Top = -30;
                _model.CheckBoxShowSignal[i].Left = 14;
                _model.CheckBoxShowSignal[i].Height = 14;
                _model.CheckBoxShowSignal[i].Checked = true;
                _model.CheckBoxShowSignal[i].Parent = monitorControl.ListViewLegend;
                // Toggling this box calls checkBoxSignal_CheckedChanged, whereas the scale-value
                // box below calls the general control_Changed handler.
                _model.CheckBoxShowSignal[i].CheckedChanged += checkBoxSignal_CheckedChanged;
                _model.CheckBoxShowSignal[i].AutoSize = true;

                _model.CheckBoxScaleValue[i] = new CheckBox
                {
                    Text = (i + 1).ToString()
                };
                _model.CheckBoxScaleValue[i].Top = -30;
                _model.CheckBoxScaleValue[i].Left = 14;
                _model.CheckBoxScaleValue[i].Height = 14;
                _model.CheckBoxScaleValue[i].Checked = true;
                _model.CheckBoxScaleValue[i].Parent = monitorControl.ListViewLegend;
                _model.CheckBoxScaleValue[i].CheckedChanged += control_Changed;
                _model.CheckBoxScaleValue[i].AutoSize = true;

                _model.LabelY1[i] = new Label
                {
                    Parent = monitorControl.ListViewLegend,
                    TextAlign = ContentAlignment.MiddleCenter
                };
                // The four readout labels in the legend all share listViewLegend_MouseDown as
                // their MouseDown handler.
                _model.LabelY1[i].MouseDown += listViewLegend_MouseDown;

                _model.LabelY2[i] = new Label
                {
                    Parent = monitorControl.ListViewLegend,
                    TextAlign = ContentAlignment.MiddleCenter
                };
                _model.LabelY2[i].MouseDown += listViewLegend_MouseDown;

                _model.LabelY2Y1[i] = new Label
                {
                    Parent = monitorControl.ListViewLegend,
                    TextAlign = ContentAlignment.MiddleCenter
                };
                _model.LabelY2Y1[i].MouseDown += listViewLegend_MouseDown;

                _model.LabelX2X1[i] = new Label
                {
                    Parent = monitorControl.ListViewLegend,
                    TextAlign = ContentAlignment.MiddleCenter
                };
                _model.LabelX2X1[i].MouseDown += listViewLegend_MouseDown;

                // The average, maximum and minimum labels sit on the right vertical scale and get
                // no mouse handler.
                _model.LabelAvg[i] = new Label
                {
                    Parent = monitorControl.VertScaleRight,
                    TextAlign = ContentAlignment.MiddleLeft
                };

                _model.LabelMax[i] = new Label
                {
                    Parent = monitorControl.VertScaleRight,
                    TextAlign = ContentAlignment.MiddleLeft
                };

                _model.LabelMin[i] = new Label
                {
                    Parent = monitorControl.VertScaleRight,
                    TextAlign = ContentAlignment.MiddleLeft
                };

                // The actual and signal ranges start at zero for every signal.
                _model.ActualMin[i] = 0d;
                _model.ActualMax[i] = 0d;
                _model.ActualMin[i] = 0d;
                _model.ActualMax[i] = 0d;
                _model.SignalMin[i] = 0d;
                _model.SignalMax[i] = 0d;
                _model.SignalMin[i] = 0d;
                _model.SignalMax[i] = 0d;
            }

            monitorControl.checkBoxSignalVisible.Checked = true;

            // The message label is made transparent, set bold at 10 points, and brought in front
            // of its sibling controls.
            _model.MessageLabel.BackColor = Color.Transparent;
            _model.MessageLabel.Font = new Font("", 10f, FontStyle.Bold);
            _model.MessageLabel.TextAlign = ContentAlignment.MiddleLeft;
            _model.MessageLabel.BringToFront();

            // The combos, legend and tooltips are filled before the first full repaint, which
            // PrivateRepaint(true) forces.
            fill_combo_line_style();
            fill_combo_line_width();
            fill_combo_color();
            fill_combo_search();
            InitLegend();
            InitToolTips();
            PrivateRepaint(true);

            // ------------ 设置自定义监控和数据统计的监听事件
            var thread = new Thread(MonitorDataLoop);
            // The thread that runs MonitorDataLoop is only created and stored here. It is started
            // further down, after UseMonitorLogger has been decided.
            thread.Priority = ThreadPriority.Normal;
            _model.DataReadingThread = thread;

            monitorControl.labelScaleXUnit.Text = GetLangString("");

            // Only the Pro edition asks the OPC server for datalogger support; every other edition
            // turns the logger off.
            if (_model.ComposerVersion == ComposerVersion.Pro)
            {
                _model.UseMonitorLogger = OnLoadDataLoggerProperties();
            }
            else
            {
                _model.UseMonitorLogger = false;
            }

            // IsInitialized is set right after the thread starts; this is the flag the guard at
            // the top of the method checks.
            _model.DataReadingThread.Start();
            _model.IsInitialized = true;

            // Showing and then hiding the zoom dialog makes Windows Forms create its window while
            // leaving it invisible.
            ZoomDialog.MonitorCtrl = monitorControl;
            ZoomDialog.Show();
            ZoomDialog.Hide();

            // The paint timer is enabled only after the data thread is running, and the saved
            // default configuration is read last.
            monitorControl.paintTimer.Enabled = true;

            ReadDefaultConfiguration();
        }

        #endregion

        #region 初始化界面显示信息
        /// <summary>
        /// 载入当前驱动器的数据采集器属性，并设置需要更新的信号数量
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool OnLoadDataLoggerProperties()
        {
            // 如果驱动器列表为空
            if (OPCServer == null)
            {
                // The method returns false, and sets up no buffers, when there is no OPC server,
                // no drive list, no drives, or a null first drive.
                return false;
            }

            IList<IDeviceDrive> DeviceDrives = OPCServer.GetDrives();
            if (DeviceDrives == null)
            {
                return false;
            }

            if (DeviceDrives.Count < 1)
            {
                return false;
            }

            IDeviceDrive cur_drive = DeviceDrives[0];
            if (cur_drive == null)
            {
                return false;
            }

            // The loop keeps the first drive that has any dataloggers. If none has, cur_drive ends
            // as the last drive in the list. For drives with 0, 2 and 3 dataloggers, the second
            // drive is chosen.
            foreach (IDeviceDrive driver in DeviceDrives)
            {
                cur_drive = driver;
                if (driver.Properties.NumberOfDataloggers > 0)
                {
                    break;
                }
            }

            // The chosen drive's logger is stored in the model even when it is null.
            _model.DataLogger = cur_drive.GetDataLogger();

            // 如果没有采集器
            if (_model.DataLogger == null)
            {
                // When there is no logger object, or the drive reports zero dataloggers, the
                // buffers are initialized for 0 loggers and the server's result is returned as it
                // is.
                return OPCServer.InitMonitoringBuffers(0u);
            }

            if (cur_drive.Properties.NumberOfDataloggers == 0)
            {
                return OPCServer.InitMonitoringBuffers(0u);
            }

            // Otherwise the buffer count equals the drive's datalogger count, which is 2 in the
            // example above. The server's bool result becomes UseMonitorLogger in
            // MonitorControl_Load.
            return OPCServer.InitMonitoringBuffers(cur_drive.Properties.NumberOfDataloggers);
        }

        #endregion
    }
}
