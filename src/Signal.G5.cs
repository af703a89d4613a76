/*
 * Other names that the presenter parts P.24-P.30 use for members of a signal.
 */
using Core.Lib.BaseClass;

namespace MonCtrlLib
{
	public partial interface ISignal
	{
	}

	internal partial class Signal
	{
	}
}
