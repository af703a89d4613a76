/*
 * Members of the model that the presenter reads as values derived from the declared state: the
 * buffer files of a monitor file, the cursor control, the monitor state and the time axis.
 */

namespace MonCtrlLib
{
	public partial interface IMonitorControlModel
	{
		int Files { get; set; }

		/// <summary>Sample interval in microseconds, which sets the decimals of time texts (MonitorSettings.SampleInterval).</summary>
		int HorzDivSize { get; }

		/// <summary>The monitor is locked: the cursor handlers do nothing (IsLocked).</summary>
		bool IsInvertedColours();

		/// <summary>Width of the cursor control left of the chart (CurWidthOnLeft).</summary>
		int GetLeftMargin();

		/// <summary>Width of the cursor control right of the chart (CurWidthOnRight).</summary>
		int GetRightMargin();

		/// <summary>Cursor handle under the mouse: 0 none, 1 left, 2 right (CursorSelected).</summary>
		int GetMouseOnCursorCtrl();

		/// <summary>Sets the cursor handle under the mouse (CursorSelected).</summary>
		void SetMouseOnCursorCtrl(int cursor);

		bool IsRunning { get; }
		bool IsRecording { get; }
		bool IsDisposed { get; }

		int IntervalInMicroSeconds { get; }
		int TimeRange { get; set; }
	}

	public partial class MonitorControlModel
	{
		// the buffer files the data on the monitor fills, the data buffer counted as the last one
		// (as GetFileCount counts them for a monitor file)
		public int Files { get => NumberOfFiles + 1; set => NumberOfFiles = value - 1; }

		public int HorzDivSize => MonitorSettings.SampleInterval;
		public bool IsInvertedColours() => IsLocked;
		public int GetLeftMargin() => CurWidthOnLeft;
		public int GetRightMargin() => CurWidthOnRight;
		public int GetMouseOnCursorCtrl() => CursorSelected;
		public void SetMouseOnCursorCtrl(int cursor) => CursorSelected = cursor;

		public bool IsRunning => MonitorState == MonitorState.running;
		public bool IsRecording => MonitorState == MonitorState.running;
		bool IMonitorControlModel.IsDisposed => IsDisposed;

		/// <summary>Sample interval in microseconds (MonitorSettings.SampleInterval).</summary>
		public int IntervalInMicroSeconds => MonitorSettings.SampleInterval;

		/// <summary>Seconds shown on the time scale (MonCtrlStyle.TimeScaleLength).</summary>
		public int TimeRange { get => MonCtrlStyle.TimeScaleLength; set => MonCtrlStyle.TimeScaleLength = value; }
	}
}
