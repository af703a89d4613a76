/*
 * Other names that the presenter parts P.24-P.30 use for members of an arithmetic signal.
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
