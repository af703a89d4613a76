/*
 * Group G1: names that the presenter parts .5 and .7 use for members a signal already has.
 */
namespace MonCtrlLib
{
	public partial interface ISignal
	{
		IChartPen Pen { get; set; }
		uint Bits { get; set; }
	}

	internal partial class Signal
	{
		public IChartPen Pen { get => SignalPen; set => SignalPen = value; }
		public uint Bits { get => Mask; set => Mask = value; }
	}
}
