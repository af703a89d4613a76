/*
 * Other names that the presenter parts P.24-P.30 use for members of the model.
 */
namespace MonCtrlLib
{
	public partial interface IMonitorControlModel
	{
		bool IsUsingNonSelectableModeWithNoReturn { get; }
		ushort DataloggerName { get; }
		bool DisplayTimer { get; set; }
		NumericSignalList SignalListForm { get; set; }
		bool TransferringFrames { get; set; }
		bool Opened { get; set; }
		string FileName { get; set; }
	}

	public partial class MonitorControlModel
	{

		/// <summary>The host has locked the monitor (= IsLocked).</summary>
		public bool IsUsingNonSelectableModeWithNoReturn => IsLocked;

		/// <summary>The node of the data logger (= LoggerId).</summary>
		public ushort DataloggerName => LoggerId;

		/// <summary>The values at the measuring points are shown (= ShowMeasuringPointValues).</summary>
		public bool DisplayTimer
		{
			get => ShowMeasuringPointValues;
			set => ShowMeasuringPointValues = value;
		}

		/// <summary>The numeric signal list window (= NumericSignals).</summary>
		public NumericSignalList SignalListForm
		{
			get => NumericSignals;
			set => NumericSignals = value;
		}

		/// <summary>A file is being read in (= FreezeMonitor).</summary>
		public bool TransferringFrames
		{
			get => FreezeMonitor;
			set => FreezeMonitor = value;
		}

		/// <summary>Dropped files are being opened (= FreezeMonitor).</summary>
		public bool Opened
		{
			get => FreezeMonitor;
			set => FreezeMonitor = value;
		}

		/// <summary>The file last opened or saved (= FilePath).</summary>
		public string FileName
		{
			get => FilePath;
			set => FilePath = value;
		}
	}
}
