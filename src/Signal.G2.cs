namespace MonCtrlLib
{
	public partial interface ISignal
	{
		IChartPen Pen { get; }
	}

	internal partial class Signal
	{
		/// <summary>Pen the signal is drawn with.</summary>
		public IChartPen Pen => SignalPen;
	}
}
