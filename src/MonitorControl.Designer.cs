namespace MonCtrlLib
{
    using System;
    using System.Windows.Forms;
    using System.Runtime.CompilerServices;

    public partial class MonitorControl : System.Windows.Forms.UserControl, IMonitorControl
    {
        #region local methods

        private void HandleMouse1(object sender, MouseEventArgs e)
        {
            controller.HandleMouse1(sender, e);
        }

        private void HandlePaint1(object sender, PaintEventArgs e)
        {
            controller.HandlePaint1(sender, e);
        }

        private void HandleMouse2(object sender, MouseEventArgs e)
        {
            controller.HandleMouse2(sender, e);
        }

        private void HandleMouse3(object sender, MouseEventArgs e)
        {
            controller.HandleMouse3(sender, e);
        }

        private void HandleEvent1(object sender, EventArgs e)
        {
            controller.HandleEvent1(sender, e);
        }

        private void HandleMouse4(object sender, MouseEventArgs e)
        {
            controller.HandleMouse4(sender, e);
        }

        private void HandlePaint2(object sender, PaintEventArgs e)
        {
            controller.HandlePaint2(sender, e);
        }

        private void HandleMouse5(object sender, MouseEventArgs e)
        {
            controller.HandleMouse5(sender, e);
        }

        private void HandleMouse6(object sender, MouseEventArgs e)
        {
            controller.HandleMouse6(sender, e);
        }

        private void HandleEvent2(object sender, EventArgs e)
        {
            controller.HandleEvent2(sender, e);
        }

        private void HandleEvent3(object sender, EventArgs e)
        {
            controller.HandleEvent3(sender, e);
        }

        private void HandlePaint3(object sender, PaintEventArgs e)
        {
            controller.HandlePaint3(sender, e);
        }

        private void HandleMouse7(object sender, MouseEventArgs e)
        {
            controller.HandleMouse7(sender, e);
        }

        private void HandlePaint4(object sender, PaintEventArgs e)
        {
            controller.HandlePaint4(sender, e);
        }

        private void HandleEvent4(object sender, EventArgs e)
        {
            controller.HandleEvent4(sender, e);
        }

        private void HandleEvent5(object sender, EventArgs e)
        {
            controller.HandleEvent5(sender, e);
        }

        private void HandleEvent6(object sender, EventArgs e)
        {
            controller.HandleEvent6(sender, e);
        }

        private void HandleEvent7(object sender, EventArgs e)
        {
            controller.HandleEvent7(sender, e);
        }

        private void HandleEvent8(object sender, EventArgs e)
        {
            controller.HandleEvent8(sender, e);
        }

        private void HandleEvent9(object sender, EventArgs e)
        {
            controller.HandleEvent9(sender, e);
        }

        private void HandleKeyPress1(object sender, KeyPressEventArgs e)
        {
            controller.HandleKeyPress1(sender, e);
        }

        private void HandleKey(object sender, KeyEventArgs e)
        {
            controller.HandleKey(sender, e);
        }

        private void HandleEvent10(object sender, EventArgs e)
        {
            controller.HandleEvent10(sender, e);
        }

        private void HandleEvent11(object sender, EventArgs e)
        {
            controller.HandleEvent11(sender, e);
        }

        private void HandleEvent12(object sender, EventArgs e)
        {
            controller.HandleEvent12(sender, e);
        }

        private void HandleDrawItem(object sender, DrawItemEventArgs e)
        {
            controller.HandleDrawItem(sender, e);
        }

        private void HandleEvent13(object sender, EventArgs e)
        {
            controller.HandleEvent13(sender, e);
        }

        private void HandleEvent14(object sender, EventArgs e)
        {
            controller.HandleEvent14(sender, e);
        }

        private void HandleEvent15(object sender, EventArgs e)
        {
            controller.HandleEvent15(sender, e);
        }

        private void HandleEvent16(object sender, EventArgs e)
        {
            controller.HandleEvent16(sender, e);
        }

        private void HandleEvent17(object sender, EventArgs e)
        {
            controller.HandleEvent17(sender, e);
        }

        private void HandleEvent18(object sender, EventArgs e)
        {
            controller.HandleEvent18(sender, e);
        }

        private void HandleEvent19(object sender, EventArgs e)
        {
            controller.HandleEvent19(sender, e);
        }

        private void HandleEvent20(object sender, EventArgs e)
        {
            controller.HandleEvent20(sender, e);
        }

        private void HandleEvent21(object sender, EventArgs e)
        {
            controller.HandleEvent21(sender, e);
        }

        private void HandleEvent22(object sender, EventArgs e)
        {
            controller.HandleEvent22(sender, e);
        }

        private void HandleEvent23(object sender, EventArgs e)
        {
            controller.HandleEvent23(sender, e);
        }

        private void HandleEvent24(object sender, EventArgs e)
        {
            controller.HandleEvent24(sender, e);
        }

        private void HandleEvent25(object sender, EventArgs e)
        {
            controller.HandleEvent25(sender, e);
        }

        private void HandleEvent26(object sender, EventArgs e)
        {
            controller.HandleEvent26(sender, e);
        }

        private void HandleEvent27(object sender, EventArgs e)
        {
            controller.HandleEvent27(sender, e);
        }

        private void HandleEvent28(object sender, EventArgs e)
        {
            controller.HandleEvent28(sender, e);
        }

        private void HandleEvent29(object sender, EventArgs e)
        {
            controller.HandleEvent29(sender, e);
        }

        private void HandleEvent30(object sender, EventArgs e)
        {
            controller.HandleEvent30(sender, e);
        }

        private void HandleEvent31(object sender, EventArgs e)
        {
            controller.HandleEvent31(sender, e);
        }

        private void HandleEvent32(object sender, EventArgs e)
        {
            controller.HandleEvent32(sender, e);
        }

        private void HandleEvent33(object sender, EventArgs e)
        {
            controller.HandleEvent33(sender, e);
        }

        private void HandleEvent34(object sender, EventArgs e)
        {
            controller.HandleEvent34(sender, e);
        }

        private void HandlePaint5(object sender, PaintEventArgs e)
        {
            controller.HandlePaint5(sender, e);
        }

        private void HandleEvent35(object sender, EventArgs e)
        {
            controller.HandleEvent35(sender, e);
        }

        private void HandleScroll(object sender, ScrollEventArgs e)
        {
            controller.HandleScroll(sender, e);
        }

        private void HandleEvent36(object sender, EventArgs e)
        {
            controller.HandleEvent36(sender, e);
        }

        private void HandleKeyPress2(object sender, KeyPressEventArgs e)
        {
            controller.HandleKeyPress2(sender, e);
        }

        private void HandleEvent37(object sender, EventArgs e)
        {
            controller.HandleEvent37(sender, e);
        }

        private void HandleKeyPress3(object sender, KeyPressEventArgs e)
        {
            controller.HandleKeyPress3(sender, e);
        }

        private void HandleEvent38(object sender, EventArgs e)
        {
            controller.HandleEvent38(sender, e);
        }

        private void HandleEvent39(object sender, EventArgs e)
        {
            controller.HandleEvent39(sender, e);
        }

        private void HandleKeyPress4(object sender, KeyPressEventArgs e)
        {
            controller.HandleKeyPress4(sender, e);
        }

        private void HandleEvent40(object sender, EventArgs e)
        {
            controller.HandleEvent40(sender, e);
        }

        private void HandleKeyPress5(object sender, KeyPressEventArgs e)
        {
            controller.HandleKeyPress5(sender, e);
        }

        private void HandleEvent41(object sender, EventArgs e)
        {
            controller.HandleEvent41(sender, e);
        }

        private void HandleDrawColumnHeader(object sender, DrawListViewColumnHeaderEventArgs e)
        {
            controller.HandleDrawColumnHeader(sender, e);
        }

        private void HandleDrawSubItem(object sender, DrawListViewSubItemEventArgs e)
        {
            controller.HandleDrawSubItem(sender, e);
        }

        private void HandleItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            controller.HandleItemSelectionChanged(sender, e);
        }

        private void HandleMouse8(object sender, MouseEventArgs e)
        {
            controller.HandleMouse8(sender, e);
        }

        private void HandleMouse9(object sender, MouseEventArgs e)
        {
            controller.HandleMouse9(sender, e);
        }

        private void HandleEvent42(object sender, EventArgs e)
        {
            controller.HandleEvent42(sender, e);
        }

        private void HandleEvent43(object sender, EventArgs e)
        {
            controller.HandleEvent43(sender, e);
        }

        private void HandleEvent44(object sender, EventArgs e)
        {
            controller.HandleEvent44(sender, e);
        }

        private void HandleEvent45(object sender, EventArgs e)
        {
            controller.HandleEvent45(sender, e);
        }

        private void HandleEvent46(object sender, EventArgs e)
        {
            controller.HandleEvent46(sender, e);
        }

        private void HandleEvent47(object sender, EventArgs e)
        {
            controller.HandleEvent47(sender, e);
        }

        private void HandleEvent48(object sender, EventArgs e)
        {
            controller.HandleEvent48(sender, e);
        }

        private void HandleEvent49(object sender, EventArgs e)
        {
            controller.HandleEvent49(sender, e);
        }

        private void HandleEvent50(object sender, EventArgs e)
        {
            controller.HandleEvent50(sender, e);
        }

        public void SetStyle(System.Windows.Forms.ControlStyles userPaint, bool value)
        {
            // Call the base class method
            base.SetStyle(userPaint, value);
        }

        #endregion

        public Timer PaintTimer
        {
            get { return paintTimer; }
        }

        public PictureBox HorzScale
        {
            get { return horzScale; }
        }

        public PictureBox CursorCtrl
        {
            get { return cursorCtrl; }
        }

        public TextBox TextBoxMaxValue
        {
            get { return textBoxMaxValue; }
        }

        public TextBox TextBoxMinValue
        {
            get { return textBoxMinValue; }
        }

        public PictureBox VertScaleLeft
        {
            get { return vertScaleLeft; }
        }

        public TextBox TextBoxAlarmLow
        {
            get { return textBoxAlarmLow; }
        }

        public TextBox TextBoxAlarmHigh
        {
            get { return textBoxAlarmHigh; }
        }

        public ListView ListViewLegend
        {
            get { return listViewLegend; }
        }

        public PictureBox SplitCtrl
        {
            get { return splitCtrl; }
        }

        public Panel PanelToolbox
        {
            get { return panelToolbox; }
        }

        public ToolboxButton ToolboxButtonOpenFile
        {
            get { return toolboxButtonOpenFile; }
        }

        public ToolboxButton ToolboxButtonSaveFile
        {
            get { return toolboxButtonSaveFile; }
        }

        public ToolboxButton ToolboxButtonChartConfiguration
        {
            get { return toolboxButtonChartConfiguration; }
        }

        public ToolboxButton ToolboxButtonMonitorConfiguration
        {
            get { return toolboxButtonMonitorConfiguration; }
        }

        public ToolboxButton ToolboxButtonArithmeticSignals
        {
            get { return toolboxButtonArithmeticSignals; }
        }

        public ToolboxButton ToolboxButtonStartMonitor
        {
            get { return toolboxButtonStartMonitor; }
        }

        public ToolboxButton ToolboxButtonPauseMonitor
        {
            get { return toolboxButtonPauseMonitor; }
        }

        public ToolboxButton ToolboxButtonStopMonitor
        {
            get { return toolboxButtonStopMonitor; }
        }

        public ToolboxButton ToolboxButtonShowMeasuringPoints
        {
            get { return toolboxButtonShowMeasuringPoints; }
        }

        public ToolboxButton ToolboxButtonShowValues
        {
            get { return toolboxButtonShowValues; }
        }

        public ToolboxButton ToolboxButtonResetZoom
        {
            get { return toolboxButtonResetZoom; }
        }

        public ToolboxButton ToolboxButtonCopyToClipboard
        {
            get { return toolboxButtonCopyToClipboard; }
        }

        public ToolboxButton ToolboxButtonOpenLegend
        {
            get { return toolboxButtonOpenLegend; }
        }

        public ToolboxButton ToolboxButtonCloseLegend
        {
            get { return toolboxButtonCloseLegend; }
        }

        public ComboBox ComboActiveSignal
        {
            get { return comboActiveSignal; }
        }

        public PictureBox VertScaleRight
        {
            get { return vertScaleRight; }
        }

        public ToolboxButton ToolboxButtonAutoScale
        {
            get { return toolboxButtonAutoScale; }
        }

        public Label LabelLeftCursor
        {
            get { return labelLeftCursor; }
        }

        public Label LabelRightCursor
        {
            get { return labelRightCursor; }
        }

        public Panel PanelMonitorControls
        {
            get { return panelMonitorControls; }
        }

        public Panel PanelActiveSignal
        {
            get { return panelActiveSignal; }
        }

        public ToolboxButton ToolboxButtonSearchForwards
        {
            get { return toolboxButtonSearchForwards; }
        }

        public ToolboxButton ToolboxButtonSearchBackwards
        {
            get { return toolboxButtonSearchBackwards; }
        }

        public ComboBox ComboBoxSearch
        {
            get { return comboBoxSearch; }
        }

        public TextBox TextBoxLevel
        {
            get { return textBoxLevel; }
        }
    }
}
