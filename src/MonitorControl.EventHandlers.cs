/*
 * Relays every user action and paint request on the monitor control to the presenter. Each handler
 * passes its sender and event-args object through unchanged. The presenter therefore sees which
 * child control raised the event and can write results, such as Handled flags, back into the same
 * args object. InitializeComponent attaches these handlers to the child controls' events. The
 * presenter must be assigned before any event can fire, and that includes the paint timer once it
 * is started.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;

namespace MonCtrlLib
{
    public partial class MonitorControl : UserControl, IMonitorControl
    {
        #region Event Handler methods

        void comboActiveSignal_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // comboActiveSignal has Sorted set, so its SelectedIndex is an alphabetical position,
            // not the order in which signals were added.
            presenter.comboActiveSignal_SelectedIndexChanged(sender, e);
        }

        void comboColor_DrawItem(object sender, System.Windows.Forms.DrawItemEventArgs e)
        {
            // The Graphics and Bounds in e are valid only during this call, so the presenter must
            // finish drawing the item before it returns.
            presenter.comboColor_DrawItem(sender, e);
        }

        void comboColor_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // comboColor also wires TextChanged, so one pick from the list can reach the presenter
            // through both handlers.
            presenter.comboColor_SelectedIndexChanged(sender, e);
        }

        void comboColor_TextChanged(object sender, System.EventArgs e)
        {
            // Typed text arrives here even when it matches no list entry, so the presenter has to
            // cope with unknown values.
            presenter.comboColor_TextChanged(sender, e);
        }

        void comboLineStyle_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            presenter.comboLineStyle_SelectedIndexChanged(sender, e);
        }

        void comboLineStyle_TextChanged(object sender, System.EventArgs e)
        {
            // Like the color box, line style reports both selection and text changes, and one
            // change may arrive twice.
            presenter.comboLineStyle_TextChanged(sender, e);
        }

        void comboLineWidth_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            presenter.comboLineWidth_SelectedIndexChanged(sender, e);
        }

        void comboLineWidth_TextChanged(object sender, System.EventArgs e)
        {
            presenter.comboLineWidth_TextChanged(sender, e);
        }

        void comboSignal_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            presenter.comboSignal_SelectedIndexChanged(sender, e);
        }

        void comboSignal_TextChanged(object sender, System.EventArgs e)
        {
            presenter.comboSignal_TextChanged(sender, e);
        }

        void checkBoxVisible_CheckedChanged(object sender, System.EventArgs e)
        {
            // CheckedChanged also fires when code sets Checked, not only when the user clicks.
            presenter.checkBoxVisible_CheckedChanged(sender, e);
        }

        void textBoxAlarmHigh_Leave(object sender, System.EventArgs e)
        {
            // Leave fires when focus moves away, which makes it the point where typed alarm text
            // is committed.
            presenter.textBoxAlarmHigh_Leave(sender, e);
        }

        void textBoxAlarmHigh_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            // Setting e.Handled in the presenter suppresses the keystroke, because this same args
            // object goes back to the TextBox.
            presenter.textBoxAlarmHigh_KeyPress(sender, e);
        }

        void textBoxAlarmLow_Leave(object sender, System.EventArgs e)
        {
            presenter.textBoxAlarmLow_Leave(sender, e);
        }

        void textBoxAlarmLow_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            presenter.textBoxAlarmLow_KeyPress(sender, e);
        }

        void textBoxMinValue_Leave(object sender, System.EventArgs e)
        {
            // The minimum and maximum boxes commit on Leave and filter on KeyPress, as the alarm
            // boxes do.
            presenter.textBoxMinValue_Leave(sender, e);
        }

        void textBoxMinValue_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            presenter.textBoxMinValue_KeyPress(sender, e);
        }

        void textBoxMaxValue_Leave(object sender, System.EventArgs e)
        {
            presenter.textBoxMaxValue_Leave(sender, e);
        }

        void textBoxMaxValue_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            presenter.textBoxMaxValue_KeyPress(sender, e);
        }

        void textBoxScaleX_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyDown fires before KeyPress for the same key, so keys such as Enter can be acted
            // on here before any character filtering.
            presenter.textBoxScaleX_KeyDown(sender, e);
        }

        void textBoxScaleX_KeyPress(object sender, KeyPressEventArgs e)
        {
            presenter.textBoxScaleX_KeyPress(sender, e);
        }

        void panelActiveSignal_Click(object sender, System.EventArgs e)
        {
            presenter.panelActiveSignal_Click(sender, e);
        }

        void panelActiveSignal_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            // The Graphics in e belongs to this paint pass only, so it must not be stored for
            // later drawing.
            presenter.panelActiveSignal_Paint(sender, e);
        }

        void panelMonitorControls_Click(object sender, System.EventArgs e)
        {
            presenter.panelMonitorControls_Click(sender, e);
        }

        void panelToolbox_Click(object sender, System.EventArgs e)
        {
            presenter.panelToolbox_Click(sender, e);
        }

        void toolboxAlignSignals_Click(object sender, System.EventArgs e)
        {
            presenter.toolboxAlignSignals_Click(sender, e);
        }

        void toolboxButtonAddSignal_Click(object sender, System.EventArgs e)
        {
            presenter.toolboxButtonAddSignal_Click(sender, e);
        }

        void toolboxButtonArithmeticSignals_Click(object sender, System.EventArgs e)
        {
            presenter.toolboxButtonArithmeticSignals_Click(sender, e);
        }

        void toolboxButtonAutoScale_Click(object sender, System.EventArgs e)
        {
            presenter.toolboxButtonAutoScale_Click(sender, e);
        }

        void toolboxButtonChangeDrive_Click(object sender, System.EventArgs e)
        {
            // The change-drive button starts hidden, so it can be clicked only after it is made
            // visible.
            presenter.toolboxButtonChangeDrive_Click(sender, e);
        }

        void toolboxButtonCopyToClipboard_Click(object sender, System.EventArgs e)
        {
            // The copy button starts with Enabled false, so this runs only after something enables
            // it.
            presenter.toolboxButtonCopyToClipboard_Click(sender, e);
        }

        void toolboxButtonChartConfiguration_Click(object sender, System.EventArgs e)
        {
            presenter.toolboxButtonChartConfiguration_Click(sender, e);
        }

        void toolboxButtonExport_Click(object sender, System.EventArgs e)
        {
            presenter.toolboxButtonExport_Click(sender, e);
        }

        void toolboxButtonMonitorConfiguration_Click(object sender, System.EventArgs e)
        {
            presenter.toolboxButtonMonitorConfiguration_Click(sender, e);
        }

        void toolboxButtonOpen_Click(object sender, System.EventArgs e)
        {
            presenter.toolboxButtonOpen_Click(sender, e);
        }

        void toolboxButtonPauseMonitor_Click(object sender, System.EventArgs e)
        {
            // Start, stop and pause are separate buttons. Whether a click is valid in the current
            // run state is left to the presenter.
            presenter.toolboxButtonPauseMonitor_Click(sender, e);
        }

        void toolboxButtonResetZoom_Click(object sender, System.EventArgs e)
        {
            presenter.toolboxButtonResetZoom_Click(sender, e);
        }

        void toolboxButtonSave_Click(object sender, System.EventArgs e)
        {
            presenter.toolboxButtonSave_Click(sender, e);
        }

        void toolboxButtonSearchBackwards_Click(object sender, System.EventArgs e)
        {
            presenter.toolboxButtonSearchBackwards_Click(sender, e);
        }

        void toolboxButtonSearchForwards_Click(object sender, System.EventArgs e)
        {
            presenter.toolboxButtonSearchForwards_Click(sender, e);
        }

        void toolboxButtonShowMeasuringPoints_Click(object sender, System.EventArgs e)
        {
            presenter.toolboxButtonShowMeasuringPoints_Click(sender, e);
        }

        void toolboxButtonShowValues_Click(object sender, System.EventArgs e)
        {
            presenter.toolboxButtonShowValues_Click(sender, e);
        }

        void toolboxButtonSignalList_Click(object sender, System.EventArgs e)
        {
            presenter.toolboxButtonSignalList_Click(sender, e);
        }

        void toolboxButtonStartMonitor_Click(object sender, System.EventArgs e)
        {
            presenter.toolboxButtonStartMonitor_Click(sender, e);
        }

        void toolboxButtonStopMonitor_Click(object sender, System.EventArgs e)
        {
            presenter.toolboxButtonStopMonitor_Click(sender, e);
        }

        void toolboxButtonZoom_Click(object sender, System.EventArgs e)
        {
            presenter.toolboxButtonZoom_Click(sender, e);
        }

        void hScrollBar_Scroll(object sender, ScrollEventArgs e)
        {
            // Scroll fires while the user drags the thumb, with the scroll type and new value in
            // e.
            presenter.hScrollBar_Scroll(sender, e);
        }

        void hScrollBar_ValueChanged(object sender, System.EventArgs e)
        {
            // ValueChanged also fires when code sets Value, so a presenter that moves the bar
            // itself re-enters here.
            presenter.hScrollBar_ValueChanged(sender, e);
        }

        void vScrollBar_ValueChanged(object sender, System.EventArgs e)
        {
            presenter.vScrollBar_ValueChanged(sender, e);
        }

        void listViewLegend_DrawColumnHeader(object sender, DrawListViewColumnHeaderEventArgs e)
        {
            // listViewLegend is owner-drawn, so headers appear only as drawn by this call.
            presenter.listViewLegend_DrawColumnHeader(sender, e);
        }

        void listViewLegend_DrawSubItem(object sender, DrawListViewSubItemEventArgs e)
        {
            // This fires once per cell. e.ColumnIndex 0 to 8 maps to Name, Color, Line Style,
            // Width, Minimum, Maximum, Show Alarm?, Alarm Low and Alarm High.
            presenter.listViewLegend_DrawSubItem(sender, e);
        }

        void listViewLegend_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            presenter.listViewLegend_ItemSelectionChanged(sender, e);
        }

        void listViewLegend_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            presenter.listViewLegend_MouseClick(sender, e);
        }

        void listViewLegend_MouseDown(object sender, MouseEventArgs e)
        {
            // MouseDown arrives before MouseClick for the same press.
            presenter.listViewLegend_MouseDown(sender, e);
        }

        void PaintTimer_Tick(object sender, System.EventArgs e)
        {
            // With Interval 20 the timer ticks at most 50 times a second on the UI thread, so a
            // tick that takes longer than 20 ms delays input handling.
            presenter.PaintTimer_Tick(sender, e);
        }

        #endregion  // Event Handler methods
    }
}
