/*
 * Group G1: names that the presenter parts .5 and .7 use for members a signal already has.
 */
namespace MonCtrlLib
{
	public partial interface ISignal
	{
	}

	internal partial class Signal
	{
	}
}
