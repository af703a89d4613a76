/*
 * Other names that the presenter parts P.24-P.30 use for members of the model.
 */
namespace MonCtrlLib
{
	public partial interface IMonitorControlModel
	{
	}

	public partial class MonitorControlModel
	{
	}
}
