using System.Windows.Forms;

namespace MonCtrlLib
{
	public partial class MonitorControl
	{
	}
}
