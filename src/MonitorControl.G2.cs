using System.Windows.Forms;

namespace MonCtrlLib
{
	public partial class MonitorControl
	{
		/// <summary>The chart the signals are drawn on.</summary>
		internal PictureBox PlotPanel => chartCtrl;

		/// <summary>The chart the signals are drawn on.</summary>
		internal PictureBox ClientArea => chartCtrl;

		/// <summary>The title label that names the files on the monitor.</summary>
		internal Label FileNameLabel => labelTitle;
	}
}
