/*
 * Other names, used by the presenter parts P.39 - P.45, for widgets of the monitor control.
 */
using System.Windows.Forms;

namespace MonCtrlLib
{
    public partial interface IMonitorControl
    {
        TextBox TextBoxFontSize { get; }
        PictureBox PanelHorizontalScaleBar { get; }
    }

    public partial class MonitorControl
    {
        // Text box of the X scale (time range) and the time scale.
        public TextBox TextBoxFontSize => textBoxScaleX;
        public PictureBox PanelHorizontalScaleBar => horzScale;

        // Search widgets.
        internal ToolboxButton ButtonSearchNext => toolboxButtonSearchForwards;
        internal ToolboxButton ButtonSearchPrevious => toolboxButtonSearchBackwards;
        internal ComboBox ComboSearchMode => comboBoxSearch;

        // Signal panel combos.
        internal ComboBox comboBoxColor => comboColor;
        internal ComboBox comboBoxLineType => comboLineStyle;
        internal ComboBox comboBoxLineWidth => comboLineWidth;

        // Layout: chart, scales, scroll bars, legend and its splitter, tool boxes.
        internal PictureBox ChartPanel => chartCtrl;
        internal PictureBox AxisPanel => vertScaleLeft;
        internal PictureBox RightAxisPanel => vertScaleRight;
        internal PictureBox TopAxisPanel => horzScale;
        internal VScrollBar VerticalScrollBar => vScrollBar;
        internal HScrollBar HorizontalScrollBar => hScrollBar;
        internal PictureBox LegendSplitter => splitCtrl;
        internal PictureBox Splitter => splitCtrl;
        internal Panel ToolbarPanel => panelToolbox;
        internal Panel HeaderPanel => panelMonitorControls;
        internal Label HeaderLabel => labelTitle;
        internal ToolboxButton ButtonShowHeader => toolboxButtonShowControls;
        internal ToolboxButton ButtonHideHeader => toolboxButtonHideControls;
    }
}
