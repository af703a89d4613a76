namespace MonCtrlLib
{
	internal partial class ArithmeticSignal
	{
	}
}
