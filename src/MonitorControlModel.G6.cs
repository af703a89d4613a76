/*
 * Other names for model members, as the legend, limit-box, cursor read-out and search parts of the
 * presenter (MonitorControlPresenter.31 - .38) write them: each stands for the declared member.
 */
using System.Windows.Forms;

namespace MonCtrlLib
{
	public partial interface IMonitorControlModel
	{
		bool IsRunning { get; }
		bool IsRecording { get; }
		bool IsDisposed { get; }
	}

	public partial class MonitorControlModel
	{

		// The signal of the legend row last clicked or selected.

		// The per-row controls of the legend columns 2, 4 and 7 - 10.
		public bool IsRunning => MonitorState == MonitorState.running;
		public bool IsRecording => MonitorState == MonitorState.running;

		bool IMonitorControlModel.IsDisposed => IsDisposed;
	}
}
