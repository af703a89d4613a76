/*
 * Other names that the presenter parts P.24-P.30 use for members of an arithmetic signal.
 */
namespace MonCtrlLib
{
	public partial interface IArithmeticSignal
	{
		ISignal FirstOperand { get; set; }
		ISignal SecondOperand { get; set; }
	}

	internal partial class ArithmeticSignal
	{
		/// <summary>The first operand (= SignalA).</summary>
		public ISignal FirstOperand
		{
			get => SignalA;
			set => SignalA = value;
		}

		/// <summary>The second operand (= SignalB).</summary>
		public ISignal SecondOperand
		{
			get => SignalB;
			set => SignalB = value;
		}
	}
}
