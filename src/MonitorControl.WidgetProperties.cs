/*
 * Exposes the control's child widgets to outside code, such as the presenter, through read-only
 * properties, and makes the protected SetStyle callable from outside. Each getter returns the
 * field's current instance, so a caller works on the same widget the user sees. Outside code can
 * change a widget's state or hook its events, but it cannot replace the widget.
 */
namespace MonCtrlLib
{
    using System;
    using System.Windows.Forms;
    using System.Runtime.CompilerServices;

    public partial class MonitorControl : System.Windows.Forms.UserControl, IMonitorControl
    {
        #region local methods

        /// <summary>
        /// The new modifier hides the protected Control.SetStyle with a public method of the same
        /// signature, so outside code can set control style flags on this control; the call goes
        /// straight to the base implementation.
        /// </summary>
        public new void SetStyle(System.Windows.Forms.ControlStyles flag, bool value)
        {
            // Call the base class method
            base.SetStyle(flag, value);
        }

        #endregion

        /// <summary>
        /// Returns the control's paint timer itself, so a caller that starts, stops or retimes it
        /// affects the timer this control owns.
        /// </summary>
        public Timer PaintTimer
        {
            get { return paintTimer; }
        }

        /// <summary>
        /// Scale and cursor areas are returned as PictureBox, so callers can invalidate them or
        /// hook their paint and mouse events without a cast.
        /// </summary>
        public PictureBox HorzScale
        {
            get { return horzScale; }
        }

        public PictureBox CursorCtrl
        {
            get { return cursorCtrl; }
        }

        /// <summary>
        /// Text boxes are returned raw; parsing and range checks on their text are left to the
        /// reader, as the presenter's Leave handlers do for the max value and alarm boxes.
        /// </summary>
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

        /// <summary>
        /// The presenter shows and hides the alarm boxes through these properties and reads their
        /// Text when editing ends.
        /// </summary>
        public TextBox TextBoxAlarmLow
        {
            get { return textBoxAlarmLow; }
        }

        public TextBox TextBoxAlarmHigh
        {
            get { return textBoxAlarmHigh; }
        }

        /// <summary>
        /// The legend ListView is exposed whole, so callers can fill and select its items directly.
        /// </summary>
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

        /// <summary>
        /// ToolboxButton properties are typed as ToolboxButton, so callers get that type's members
        /// without casting from a Windows Forms base class.
        /// </summary>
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

        /// <summary>
        /// The active signal combo box holds one entry per added signal; the presenter adds those
        /// entries through this property.
        /// </summary>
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

        /// <summary>
        /// The cursor labels are plain Labels, so callers set their text to show cursor readings.
        /// </summary>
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

        /// <summary>
        /// The search combo box and level text box are exposed separately, so a caller reads each
        /// value on its own.
        /// </summary>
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
