/*
 * Presenter members that the parts P.12 (MonitorControl_Load) and P.18 (chart mouse and scroll
 * bars) call under names declared nowhere else.
 */
using System.Windows.Forms;

namespace MonCtrlLib
{
	public partial class MonitorControlPresenter
	{

	}
}
