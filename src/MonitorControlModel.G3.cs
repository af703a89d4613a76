/*
 * Other names for model members, as the presenter parts P.12 (MonitorControl_Load) and P.18
 * (scroll bars, chart mouse down/move) write them. Each one reads and writes the declared member.
 */
using System.Drawing;
using System.Windows.Forms;

namespace MonCtrlLib
{
	public partial interface IMonitorControlModel
	{
		// P.18: busy = locked; zoom selection and pan drag points; fractions of a scroll step

		// P.12: the per-signal controls and values of the legend rows
	}

	public partial class MonitorControlModel
	{
	}
}
