/*
 * Other names for legend colours of the style, as the legend part of the presenter
 * (MonitorControlPresenter.35) writes them. Not shown in the chart settings.
 */
using System.ComponentModel;
using System.Drawing;

namespace MonCtrlLib
{
	public partial interface IMonCtrlStyle
	{
	}

	internal partial class MonCtrlStyle
	{
	}
}
