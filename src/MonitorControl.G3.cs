/*
 * Other names for widgets of the control, as the presenter parts P.12 and P.18 write them.
 */
using System.Windows.Forms;

namespace MonCtrlLib
{
	public partial class MonitorControl
	{
		internal PictureBox ChartControl => chartCtrl;

		/// <summary>
		/// The left value scale; hides the inherited protected ScaleControl(SizeF, BoundsSpecified)
		/// for name look-up only (Windows Forms still calls the base method).
		/// </summary>
		internal new PictureBox ScaleControl => vertScaleLeft;

		/// <summary>The per-signal check boxes and labels are placed on the legend rows.</summary>
		internal ListView panelChannels => listViewLegend;

		/// <summary>The max/mid/min labels of the signals beside the chart (placed by vertScaleRight_Paint, P.21).</summary>
		internal PictureBox panelStatistic => vertScaleRight;
	}
}
