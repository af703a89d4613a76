/*
 * Other names that the presenter parts P.24-P.30 use for members of a signal.
 */
using Core.Lib.BaseClass;

namespace MonCtrlLib
{
	public partial interface ISignal
	{
		ParameterDTO Parameter { get; }
		AppParameterDTO Variable { get; }
		int NumberStation { get; }
		int NumberPLC { get; }
	}

	internal partial class Signal
	{
		/// <summary>The drive parameter of the signal (= ParameterDto).</summary>
		public ParameterDTO Parameter => ParameterDto;

		/// <summary>The application (PLC) variable of the signal (= AppParameterDto).</summary>
		public AppParameterDTO Variable => AppParameterDto;

		/// <summary>The channel of the drive (= Channel).</summary>
		public int NumberStation => Channel;

		/// <summary>The node of the drive (= DriveNode).</summary>
		public int NumberPLC => DriveNode;
	}
}
