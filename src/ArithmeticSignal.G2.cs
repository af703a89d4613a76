namespace MonCtrlLib
{
	internal partial class ArithmeticSignal
	{

		/// <summary>Operation that combines SignalA and SignalB.</summary>
		public ArithmeticOprator Oprator { get => ArithmeticOper; set => ArithmeticOper = value; }
	}
}
