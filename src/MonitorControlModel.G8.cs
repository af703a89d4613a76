/*
 * Other names for model members, as the export, align, data logger and change-drive parts of the
 * presenter (MonitorControlPresenter.46 - .50) write them: each stands for the declared member.
 */
namespace MonCtrlLib
{
	public partial interface IMonitorControlModel
	{
		int IntervalInMicroSeconds { get; }
		double[,] SignalTimeValues { get; }
		bool bSignalAligned { get; set; }
		double AlignmentTime1 { get; set; }
		double AlignmentTime2 { get; set; }
		bool IsLoadingLoggerData { get; set; }
		bool IsUpdateSuspended { get; set; }
		int TimeRange { get; set; }
		IDialogAlignSignals AlignSignalsDialog { get; set; }
		IDialogArithmeticSignals ArithmeticSignalsDialog { get; set; }
		IDialogSearchData SearchDataDialog { get; set; }
		IDialogZoom ZoomDialog { get; set; }
	}

	public partial class MonitorControlModel
	{
		/// <summary>Sample interval in microseconds (MonitorSettings.SampleInterval).</summary>
		public int IntervalInMicroSeconds => MonitorSettings.SampleInterval;

		/// <summary>Values per signal and sample (DisplayBuffer).</summary>
		public double[,] SignalTimeValues => DisplayBuffer;

		/// <summary>The align dialog is open (AlignmentRunning).</summary>
		public bool bSignalAligned { get => AlignmentRunning; set => AlignmentRunning = value; }

		/// <summary>Times of the two alignment positions (AlignmentPosition1/2).</summary>
		public double AlignmentTime1 { get => AlignmentPosition1; set => AlignmentPosition1 = value; }
		public double AlignmentTime2 { get => AlignmentPosition2; set => AlignmentPosition2 = value; }

		/// <summary>Data logger data are being read into the monitor (DlogDataRead_running).</summary>
		public bool IsLoadingLoggerData { get => DlogDataRead_running; set => DlogDataRead_running = value; }

		/// <summary>The display does not follow the data meanwhile (FreezeMonitor).</summary>
		public bool IsUpdateSuspended { get => FreezeMonitor; set => FreezeMonitor = value; }

		/// <summary>Seconds shown on the time scale (MonCtrlStyle.TimeScaleLength).</summary>
		public int TimeRange { get => MonCtrlStyle.TimeScaleLength; set => MonCtrlStyle.TimeScaleLength = value; }

		// The dialogs kept by the model.
		public IDialogAlignSignals AlignSignalsDialog { get => DlgAlignSignals; set => DlgAlignSignals = value; }
		public IDialogArithmeticSignals ArithmeticSignalsDialog { get => DlgArithmeticSignals; set => DlgArithmeticSignals = value; }
		public IDialogSearchData SearchDataDialog { get => DlgSearchData; set => DlgSearchData = value; }
		public IDialogZoom ZoomDialog { get => DialogZoom; set => DialogZoom = value; }
	}
}
