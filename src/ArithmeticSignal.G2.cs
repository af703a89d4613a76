namespace MonCtrlLib
{
	internal partial class ArithmeticSignal
	{
		/// <summary>Pen the signal is drawn with.</summary>
		public IChartPen Pen => SignalPen;

		/// <summary>Operation that combines SignalA and SignalB.</summary>
		public ArithmeticOprator Oprator { get => ArithmeticOper; set => ArithmeticOper = value; }
	}
}
