/*
 * Group G1: names that the presenter parts .5 and .7 use for members an arithmetic signal
 * already has.
 */
namespace MonCtrlLib
{
	public partial interface IArithmeticSignal
	{
	}

	internal partial class ArithmeticSignal
	{
	}
}
