/*
 * Group G1: names that the presenter parts .5 and .7 use for members an arithmetic signal
 * already has.
 */
namespace MonCtrlLib
{
	public partial interface IArithmeticSignal
	{
		IChartPen Pen { get; set; }
		ArithmeticOprator Operator { get; set; }
	}

	internal partial class ArithmeticSignal
	{
		public IChartPen Pen { get => SignalPen; set => SignalPen = value; }
		public ArithmeticOprator Operator { get => ArithmeticOper; set => ArithmeticOper = value; }
	}
}
