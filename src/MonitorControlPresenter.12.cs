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

            if (VnowwtT27x == null)
            {
                return;
            }

            if (hG8wK8s3FD)
            {
                return;
            }

            if (M5kwR2JPqD.IsInitialized)
            {
                return;
            }

            if (M5kwR2JPqD.PanCursor == null)
            {
                M5kwR2JPqD.PanCursor = Properties.Resources.cursor_pan;
            }

            M5kwR2JPqD.MonitorMode = MonitorMode.OnLineData;

            M5kwR2JPqD.Samples = new MonitorSampleList();

            // 基本参数设置
            M5kwR2JPqD.FilePath = "";
            M5kwR2JPqD.PointNoZooming = new Point(-1, -1);
            M5kwR2JPqD.PointZoomStart = M5kwR2JPqD.PointNoZooming;
            M5kwR2JPqD.PointZooming = M5kwR2JPqD.PointNoZooming;
            M5kwR2JPqD.PointZoomEnd = M5kwR2JPqD.PointNoZooming;
            M5kwR2JPqD.PointNoMoving = new Point(-1, -1);
            M5kwR2JPqD.PointMovingStart = M5kwR2JPqD.PointNoMoving;
            M5kwR2JPqD.PointMovingEnd = M5kwR2JPqD.PointNoMoving;

            VnowwtT27x.SetStyle(ControlStyles.UserPaint, true);
            VnowwtT27x.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            VnowwtT27x.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            VnowwtT27x.SetStyle(ControlStyles.ResizeRedraw, true);

            VnowwtT27x.horzScale.BorderStyle = BorderStyle.None;
            VnowwtT27x.chartCtrl.BorderStyle = BorderStyle.Fixed3D;
            VnowwtT27x.vertScaleLeft.BorderStyle = BorderStyle.None;
            VnowwtT27x.vertScaleRight.BorderStyle = BorderStyle.None;
            VnowwtT27x.hScrollBar.Value = 0;
            VnowwtT27x.vScrollBar.Value = 0;

            // 布置数据显示空间
            M5kwR2JPqD.PC_list_checkBox = new CheckBox[M5kwR2JPqD.CURRENT_CHANNEL_NUMBER];
            M5kwR2JPqD.PC_list_selectBox = new CheckBox[M5kwR2JPqD.CURRENT_CHANNEL_NUMBER];
            M5kwR2JPqD.PC_list_channelNumber = new Label[M5kwR2JPqD.CURRENT_CHANNEL_NUMBER];
            M5kwR2JPqD.PC_list_signalName = new Label[M5kwR2JPqD.CURRENT_CHANNEL_NUMBER];
            M5kwR2JPqD.PC_list_value = new Label[M5kwR2JPqD.CURRENT_CHANNEL_NUMBER];
            M5kwR2JPqD.PC_list_unit = new Label[M5kwR2JPqD.CURRENT_CHANNEL_NUMBER];
            M5kwR2JPqD.PC_list_format = new Label[M5kwR2JPqD.CURRENT_CHANNEL_NUMBER];
            M5kwR2JPqD.PC_list_maxValue = new Label[M5kwR2JPqD.CURRENT_CHANNEL_NUMBER];
            M5kwR2JPqD.PC_list_minValue = new Label[M5kwR2JPqD.CURRENT_CHANNEL_NUMBER];
            M5kwR2JPqD.PC_list_height = new double[M5kwR2JPqD.CURRENT_CHANNEL_NUMBER];
            M5kwR2JPqD.PC_list_change = new double[M5kwR2JPqD.CURRENT_CHANNEL_NUMBER];
            M5kwR2JPqD.PC_list_rate = new double[M5kwR2JPqD.CURRENT_CHANNEL_NUMBER];
            M5kwR2JPqD.PC_list_average = new double[M5kwR2JPqD.CURRENT_CHANNEL_NUMBER];
            M5kwR2JPqD.PC_list_checkBox = new CheckBox[M5kwR2JPqD.CURRENT_CHANNEL_NUMBER];
            M5kwR2JPqD.PC_list_selectBox = new CheckBox[M5kwR2JPqD.CURRENT_CHANNEL_NUMBER];

            // 数据列表的行内容
            for (i = 0; i < M5kwR2JPqD.CURRENT_CHANNEL_NUMBER; i++)
            {
                M5kwR2JPqD.PC_list_checkBox[i] = new CheckBox
                {
                    Text = (i + 1).ToString()
                };
                M5kwR2JPqD.PC_list_checkBox[i].Top = -30;
                M5kwR2JPqD.PC_list_checkBox[i].Left = 14;
                M5kwR2JPqD.PC_list_checkBox[i].Height = 14;
                M5kwR2JPqD.PC_list_checkBox[i].Checked = true;
                M5kwR2JPqD.PC_list_checkBox[i].Parent = VnowwtT27x.panelChannels;
                M5kwR2JPqD.PC_list_checkBox[i].CheckedChanged += checkBoxSignal_CheckedChanged;
                M5kwR2JPqD.PC_list_checkBox[i].AutoSize = true;

                M5kwR2JPqD.PC_list_selectBox[i] = new CheckBox
                {
                    Text = (i + 1).ToString()
                };
                M5kwR2JPqD.PC_list_selectBox[i].Top = -30;
                M5kwR2JPqD.PC_list_selectBox[i].Left = 14;
                M5kwR2JPqD.PC_list_selectBox[i].Height = 14;
                M5kwR2JPqD.PC_list_selectBox[i].Checked = true;
                M5kwR2JPqD.PC_list_selectBox[i].Parent = VnowwtT27x.panelChannels;
                M5kwR2JPqD.PC_list_selectBox[i].CheckedChanged += control_Changed;
                M5kwR2JPqD.PC_list_selectBox[i].AutoSize = true;

                M5kwR2JPqD.PC_list_channelNumber[i] = new Label
                {
                    Parent = VnowwtT27x.panelChannels,
                    TextAlign = ContentAlignment.MiddleCenter
                };
                M5kwR2JPqD.PC_list_channelNumber[i].MouseDown += ChannelLabel_MouseDown;

                M5kwR2JPqD.PC_list_signalName[i] = new Label
                {
                    Parent = VnowwtT27x.panelChannels,
                    TextAlign = ContentAlignment.MiddleCenter
                };
                M5kwR2JPqD.PC_list_signalName[i].MouseDown += ChannelLabel_MouseDown;

                M5kwR2JPqD.PC_list_value[i] = new Label
                {
                    Parent = VnowwtT27x.panelChannels,
                    TextAlign = ContentAlignment.MiddleCenter
                };
                M5kwR2JPqD.PC_list_value[i].MouseDown += ChannelLabel_MouseDown;

                M5kwR2JPqD.PC_list_unit[i] = new Label
                {
                    Parent = VnowwtT27x.panelChannels,
                    TextAlign = ContentAlignment.MiddleCenter
                };
                M5kwR2JPqD.PC_list_unit[i].MouseDown += ChannelLabel_MouseDown;

                M5kwR2JPqD.PC_list_format[i] = new Label
                {
                    Parent = VnowwtT27x.panelStatistic,
                    TextAlign = ContentAlignment.MiddleLeft
                };

                M5kwR2JPqD.PC_list_maxValue[i] = new Label
                {
                    Parent = VnowwtT27x.panelStatistic,
                    TextAlign = ContentAlignment.MiddleLeft
                };

                M5kwR2JPqD.PC_list_minValue[i] = new Label
                {
                    Parent = VnowwtT27x.panelStatistic,
                    TextAlign = ContentAlignment.MiddleLeft
                };

                M5kwR2JPqD.PC_list_height[i] = 0d;
                M5kwR2JPqD.PC_list_change[i] = 0d;
                M5kwR2JPqD.PC_list_height[i] = 0d;
                M5kwR2JPqD.PC_list_change[i] = 0d;
                M5kwR2JPqD.PC_list_rate[i] = 0d;
                M5kwR2JPqD.PC_list_average[i] = 0d;
                M5kwR2JPqD.PC_list_rate[i] = 0d;
                M5kwR2JPqD.PC_list_average[i] = 0d;
            }

            VnowwtT27x.checkBoxSignalVisible.Checked = true;

            M5kwR2JPqD.TitleLabel.BackColor = Color.Transparent;
            M5kwR2JPqD.TitleLabel.Font = new Font("", 10f, FontStyle.Bold);
            M5kwR2JPqD.TitleLabel.TextAlign = ContentAlignment.MiddleLeft;
            M5kwR2JPqD.TitleLabel.BringToFront();

            fill_combo_line_style();
            fill_combo_line_width();
            fill_combo_color();
            fill_combo_search();
            InitLegend();
            Start();
            PrivateRepaint(true);

            // ------------ 设置自定义监控和数据统计的监听事件
            var thread = new Thread(MonitorDataLoop);
            thread.Priority = ThreadPriority.Normal;
            M5kwR2JPqD.DataReadingThread = thread;

            VnowwtT27x.labelScaleXUnit.Text = GetLangString("");

            if (M5kwR2JPqD.ComposerVersion == ComposerVersion.Pro)
            {
                M5kwR2JPqD.UseMonitorLogger = OnLoadDataLoggerProperties();
            }
            else
            {
                M5kwR2JPqD.UseMonitorLogger = false;
            }

            M5kwR2JPqD.DataReadingThread.Start();
            M5kwR2JPqD.IsInitialized = true;

            ZoomDialog.MonitorCtrl = VnowwtT27x;
            ZoomDialog.Show();
            ZoomDialog.Hide();

            VnowwtT27x.paintTimer.Enabled = true;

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

            foreach (IDeviceDrive driver in DeviceDrives)
            {
                cur_drive = driver;
                if (driver.Properties.NumberOfDataloggers > 0)
                {
                    break;
                }
            }

            M5kwR2JPqD.DataLogger = cur_drive.GetDataLogger();

            // 如果没有采集器
            if (M5kwR2JPqD.DataLogger == null)
            {
                return OPCServer.InitMonitoringBuffers(0u);
            }

            if (cur_drive.Properties.NumberOfDataloggers == 0)
            {
                return OPCServer.InitMonitoringBuffers(0u);
            }

            return OPCServer.InitMonitoringBuffers(cur_drive.Properties.NumberOfDataloggers);
        }

        #endregion
    }
}
