/*
 * Plain enumerations of the monitor library; apart from the explicit zeros on UserDisplayFormat
 * and DisplayFormat, every member is numbered from zero in the order written.
 */
namespace MonCtrlLib
{
	public enum MonitorState { idle, running, paused, stopped }

	public enum MonitorMode { OnLineData, FileData, LoggerData }

	public enum ComposerVersion { Demo, Entry, Pro }

	public enum ArithmeticOprator { ADD, SUB, MUL, DIV }

	public enum UserDisplayFormat { default_format = 0, float_format, hexa_format, binary_format }

	/// <summary>
	/// INT0..INT10 are the number of decimals (Signal casts the decimals to this type).
	/// </summary>
	public enum DisplayFormat
	{
		/// <summary>
		/// INT0 to INT10 take the values 0 to 10, so BIPOLAR is 11 and is no decimal count.
		/// </summary>
		INT0 = 0, INT1, INT2, INT3, INT4, INT5, INT6, INT7, INT8, INT9, INT10,
		BIPOLAR, BIPOLAR_16384, BIPOLAR_20000, BIPOLAR_PERCENT,
		UNIPOLAR, UNIPOLAR_16384, UNIPOLAR_20000, UNIPOLAR_PERCENT,
		Binary, Signed, Standard
	}

	public enum StartStopCondition { byHand, byTime }

	public enum TriggerDirection { FromLowToHigh, FromHighToLow }
}
