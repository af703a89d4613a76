/*
 * Other names for widgets of the control, as the legend, limit-box and search parts of the
 * presenter (MonitorControlPresenter.31 - .38) write them: each stands for the declared widget.
 */
using System.Windows.Forms;

namespace MonCtrlLib
{
	public partial class MonitorControl
	{
		// In-place edit boxes of the legend columns 5, 6, 11 and 12.
		internal TextBox TextBoxColumn5 => textBoxMinValue;
		internal TextBox TextBoxColumn6 => textBoxMaxValue;
		internal TextBox TextBoxColumn11 => textBoxAlarmLow;
		internal TextBox TextBoxColumn12 => textBoxAlarmHigh;
		internal TextBox Column5Control => textBoxMinValue;
		internal TextBox Column6Control => textBoxMaxValue;
		internal TextBox Column11Control => textBoxAlarmLow;
		internal TextBox Column12Control => textBoxAlarmHigh;
		internal TextBox TextBoxLowAlarmValue => textBoxAlarmLow;
		internal TextBox TextBoxHighAlarmValue => textBoxAlarmHigh;

		internal ListView ListLegend => listViewLegend;
		internal ListView LegendPanel => listViewLegend;
		internal PictureBox CursorPanel => cursorCtrl;
	}
}
