/*
 * Members of the model that the presenter reads as values derived from the declared state: the
 * buffer files of a monitor file and the disposed state.
 */

namespace MonCtrlLib
{
	public partial interface IMonitorControlModel
	{
		int Files { get; set; }
		bool IsDisposed { get; }
	}

	public partial class MonitorControlModel
	{
		// the buffer files the data on the monitor fills, the data buffer counted as the last one
		// (as GetFileCount counts them for a monitor file)
		public int Files { get => NumberOfFiles + 1; set => NumberOfFiles = value - 1; }

		bool IMonitorControlModel.IsDisposed => IsDisposed;
	}
}
