/*
 * Other names for model members, as the export, align, data logger and change-drive parts of the
 * presenter (MonitorControlPresenter.46 - .50) write them: each stands for the declared member.
 */
namespace MonCtrlLib
{
	public partial interface IMonitorControlModel
	{
		int IntervalInMicroSeconds { get; }
		int TimeRange { get; set; }
	}

	public partial class MonitorControlModel
	{
		/// <summary>Sample interval in microseconds (MonitorSettings.SampleInterval).</summary>
		public int IntervalInMicroSeconds => MonitorSettings.SampleInterval;

		/// <summary>Seconds shown on the time scale (MonCtrlStyle.TimeScaleLength).</summary>
		public int TimeRange { get => MonCtrlStyle.TimeScaleLength; set => MonCtrlStyle.TimeScaleLength = value; }

		// The dialogs kept by the model.
	}
}
