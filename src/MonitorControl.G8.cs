/*
 * Other names for widgets of the control, as the align part of the presenter
 * (MonitorControlPresenter.48) writes them: each stands for the declared widget.
 */
using System.Windows.Forms;

namespace MonCtrlLib
{
	public partial class MonitorControl
	{
	}
}
