/*
 * Other names for widgets of the control, as the presenter parts P.12 and P.18 write them.
 */
using System.Windows.Forms;

namespace MonCtrlLib
{
	public partial class MonitorControl
	{
	}
}
