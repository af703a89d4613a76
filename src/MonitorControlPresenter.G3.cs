/*
 * Presenter members that the parts P.12 (MonitorControl_Load) and P.18 (chart mouse and scroll
 * bars) call under names declared nowhere else.
 */
using System.Windows.Forms;

namespace MonCtrlLib
{
	public partial class MonitorControlPresenter
	{
		/// <summary>A mouse press on a label of a legend row acts as a press on the legend.</summary>
		private void ChannelLabel_MouseDown(object sender, MouseEventArgs e) => listViewLegend_MouseDown(sender, e);

	}
}
