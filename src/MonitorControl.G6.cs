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
	}
}
