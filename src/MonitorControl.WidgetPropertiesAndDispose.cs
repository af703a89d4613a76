/*
 * Hands the control's child widgets to outside code as read-only properties, and releases two held
 * objects and one event hookup when disposed. Each property returns the field's current instance,
 * so a caller changes the same widget the user sees. Dispose works in a fixed order: it releases
 * components, then unhooks and releases presenter, then detaches the key handler of
 * comboActiveSignal, and last hands off to the base class.
 */
using System.Windows.Forms;

namespace MonCtrlLib
{
    using System.IO.Abstractions;

    public partial class MonitorControl : UserControl, IMonitorControl
    {
        /// <summary>
        /// Each property has only a getter, so callers can change a widget's state but can never
        /// swap the widget itself.
        /// </summary>
        public System.Windows.Forms.ComboBox ComboSignal
        {
            get { return this.comboSignal; }
        }

        public System.Windows.Forms.ComboBox ComboLineStyle
        {
            get { return this.comboLineStyle; }
        }

        public System.Windows.Forms.ComboBox ComboLineWidth
        {
            get { return this.comboLineWidth; }
        }

        public System.Windows.Forms.Panel SignalPanel
        {
            get { return this.signalPanel; }
        }

        public System.Windows.Forms.CheckBox CheckBoxSignalVisible
        {
            get { return this.checkBoxSignalVisible; }
        }

        public System.Windows.Forms.Label LabelSignalY2Y1
        {
            get { return this.labelSignalY2Y1; }
        }

        public System.Windows.Forms.Label LabelSignalY2
        {
            get { return this.labelSignalY2; }
        }

        public System.Windows.Forms.Label LabelSignalY1
        {
            get { return this.labelSignalY1; }
        }

        public System.Windows.Forms.Label LabelSignalAlarmHigh
        {
            get { return this.labelSignalAlarmHigh; }
        }

        public System.Windows.Forms.Label LabelSignalAlarmLow
        {
            get { return this.labelSignalAlarmLow; }
        }

        public System.Windows.Forms.Label LabelSignalMax
        {
            get { return this.labelSignalMax; }
        }

        public System.Windows.Forms.Label LabelSignalMin
        {
            get { return this.labelSignalMin; }
        }

        public System.Windows.Forms.ComboBox ComboColor
        {
            get { return this.comboColor; }
        }

        public System.Windows.Forms.Label LabelLeftCursor2
        {
            get { return this.labelLeftCursor2; }
        }

        public System.Windows.Forms.Label LabelRightCursor2
        {
            get { return this.labelRightCursor2; }
        }

        /// <summary>
        /// ToolboxButton properties are typed as ToolboxButton, not as a Windows Forms base class,
        /// so callers get that type's members without a cast.
        /// </summary>
        public ToolboxButton ToolboxButtonSignalList
        {
            get { return this.toolboxButtonSignalList; }
        }

        public System.Windows.Forms.Label LabelScaleXUnit
        {
            get { return this.labelScaleXUnit; }
        }

        public ToolboxButton ToolboxButtonAddSignal
        {
            get { return this.toolboxButtonAddSignal; }
        }

        public System.Windows.Forms.Label LabelTitle
        {
            get { return this.labelTitle; }
        }

        public ToolboxButton ToolboxButtonExport
        {
            get { return this.toolboxButtonExport; }
        }

        public ToolboxButton ToolboxButtonHideControls
        {
            get { return this.toolboxButtonHideControls; }
        }

        public ToolboxButton ToolboxButtonShowControls
        {
            get { return this.toolboxButtonShowControls; }
        }

        public System.Windows.Forms.Panel PanelScaleX
        {
            get { return this.panelScaleX; }
        }

        public System.Windows.Forms.Panel PanelMiniToolbox
        {
            get { return this.panelMiniToolbox; }
        }

        /// <summary>
        /// The four mini-toolbox buttons are exposed one by one; this class holds no start, pause
        /// or stop state of its own.
        /// </summary>
        public ToolboxButton MiniToolboxButtonStopMonitor
        {
            get { return this.miniToolboxButtonStopMonitor; }
        }

        public ToolboxButton MiniToolboxButtonPauseMonitor
        {
            get { return this.miniToolboxButtonPauseMonitor; }
        }

        public ToolboxButton MiniToolboxButtonStartMonitor
        {
            get { return this.miniToolboxButtonStartMonitor; }
        }

        public ToolboxButton MiniToolboxButtonResetZoom
        {
            get { return this.miniToolboxButtonResetZoom; }
        }

        public System.Windows.Forms.Label LabelSignalX2X1
        {
            get { return this.labelSignalX2X1; }
        }

        public ToolboxButton ToolboxAlignSignals
        {
            get { return this.toolboxAlignSignals; }
        }

        public System.Windows.Forms.CheckBox CheckBoxDisablePolling
        {
            get { return this.checkBoxDisablePolling; }
        }

        public ToolboxButton ToolboxButtonZoom
        {
            get { return this.toolboxButtonZoom; }
        }

        public ToolboxButton ToolboxButtonChangeDrive
        {
            get { return this.toolboxButtonChangeDrive; }
        }

        /// <summary>
        /// The X-scale text box is exposed raw, so any parsing or range check of its text is up to
        /// the caller.
        /// </summary>
        public System.Windows.Forms.TextBox TextBoxScaleX
        {
            get { return this.textBoxScaleX; }
        }

        /// <summary>
        /// Resources are released only on an explicit Dispose, not on the finalizer path.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Checking IsDisposed makes a second Dispose call skip the release steps, so nothing
            // is disposed twice.
            if (disposing && !this.IsDisposed)
            {
                // Setting the field to null after Dispose leaves no reference to an object that is
                // already released.
                if (this.components != null)
                {
                    this.components.Dispose();
                    this.components = null;
                }

                // The event is unhooked before presenter is disposed, so
                // OnPresenterMonitorUpdated cannot run on a control that is being torn down,
                // and presenter keeps no reference back to this control.
                if (this.presenter != null)
                {
                    this.presenter.MonitorUpdated -= OnPresenterMonitorUpdated;
                    this.presenter.Dispose();
                    this.presenter = null;
                }

                // Only the KeyPress handler is removed here; the combo box itself is not disposed
                // by this method.
                if (this.comboActiveSignal != null)
                {
                    this.comboActiveSignal.KeyPress -= this.comboActiveSignal_KeyPress;
                }
            }

            // Runs on every call, whether disposing is true or false, so the base class always
            // releases its own resources.
            base.Dispose(disposing);
        }

        /// <summary>
        /// Expression-bodied getters, like the ones above, return the same field each time.
        /// </summary>
        public PictureBox ChartCtrl => this.chartCtrl;

        public Label LabelActiveSignal => this.labelActiveSignal;

        public Label LabelSearch => this.labelSearch;

        public Label LabelScaleX => this.labelScaleX;
    }
}
