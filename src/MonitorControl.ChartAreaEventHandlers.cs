/*
 * Relays the events of the widgets that InitializeComponent creates around the chart (cursor
 * strip, scales, splitter, legend and controls buttons, mini toolbox) to the presenter, like the
 * relays of MonitorControl.EventHandlers.cs.
 */
using System;
using System.Windows.Forms;

namespace MonCtrlLib
{
    public partial class MonitorControl : UserControl, IMonitorControl
    {
        /// <summary>
        /// Each handler passes its sender and arguments unchanged to the presenter method of the
        /// same name, so all behaviour lives in the presenter. A null presenter would throw here,
        /// so it must be set before these widgets raise events.
        /// </summary>
        void chartCtrl_SizeChanged(object sender, EventArgs e) => presenter.chartCtrl_SizeChanged(sender, e);

        /// <summary>
        /// PaintEventArgs carries the Graphics of the cursor strip, so the presenter draws straight
        /// onto that widget.
        /// </summary>
        void cursorCtrl_Paint(object sender, PaintEventArgs e) => presenter.cursorCtrl_Paint(sender, e);

        void cursorCtrl_MouseUp(object sender, MouseEventArgs e) => presenter.cursorCtrl_MouseUp(sender, e);

        void cursorCtrl_MouseLeave(object sender, EventArgs e) => presenter.cursorCtrl_MouseLeave(sender, e);

        /// <summary>
        /// The time scale and the left Y scale relay only mouse-down; the left scale relays no
        /// paint here.
        /// </summary>
        void horzScale_MouseDown(object sender, MouseEventArgs e) => presenter.horzScale_MouseDown(sender, e);

        void vertScaleLeft_MouseDown(object sender, MouseEventArgs e) => presenter.vertScaleLeft_MouseDown(sender, e);

        /// <summary>
        /// Of the two Y scales, only the right one relays Paint, along with its mouse-down.
        /// </summary>
        void vertScaleRight_Paint(object sender, PaintEventArgs e) => presenter.vertScaleRight_Paint(sender, e);

        void vertScaleRight_MouseDown(object sender, MouseEventArgs e) => presenter.vertScaleRight_MouseDown(sender, e);

        /// <summary>
        /// The splitter relays paint, enter, move, up and leave; no mouse-down handler for it is
        /// relayed here.
        /// </summary>
        void splitCtrl_Paint(object sender, PaintEventArgs e) => presenter.splitCtrl_Paint(sender, e);

        void splitCtrl_MouseEnter(object sender, EventArgs e) => presenter.splitCtrl_MouseEnter(sender, e);

        void splitCtrl_MouseMove(object sender, MouseEventArgs e) => presenter.splitCtrl_MouseMove(sender, e);

        void splitCtrl_MouseUp(object sender, MouseEventArgs e) => presenter.splitCtrl_MouseUp(sender, e);

        void splitCtrl_MouseLeave(object sender, EventArgs e) => presenter.splitCtrl_MouseLeave(sender, e);

        /// <summary>
        /// Opening and closing the legend are separate buttons, each with its own presenter method,
        /// as are hiding and showing the controls below.
        /// </summary>
        void toolboxButtonOpenLegend_Click(object sender, EventArgs e) => presenter.toolboxButtonOpenLegend_Click(sender, e);

        void toolboxButtonCloseLegend_Click(object sender, EventArgs e) => presenter.toolboxButtonCloseLegend_Click(sender, e);

        void toolboxButtonHideControls_Click(object sender, EventArgs e) => presenter.toolboxButtonHideControls_Click(sender, e);

        void toolboxButtonShowControls_Click(object sender, EventArgs e) => presenter.toolboxButtonShowControls_Click(sender, e);

        /// <summary>
        /// The mini toolbox buttons start, pause and stop monitoring and reset the zoom, all
        /// through the presenter.
        /// </summary>
        void miniToolboxButtonStartMonitor_Click(object sender, EventArgs e) => presenter.miniToolboxButtonStartMonitor_Click(sender, e);

        void miniToolboxButtonPauseMonitor_Click(object sender, EventArgs e) => presenter.miniToolboxButtonPauseMonitor_Click(sender, e);

        void miniToolboxButtonStopMonitor_Click(object sender, EventArgs e) => presenter.miniToolboxButtonStopMonitor_Click(sender, e);

        void miniToolboxButtonResetZoom_Click(object sender, EventArgs e) => presenter.miniToolboxButtonResetZoom_Click(sender, e);
    }
}
