/*
 * Other names for model members, as the legend, limit-box, cursor read-out and search parts of the
 * presenter (MonitorControlPresenter.31 - .38) write them: each stands for the declared member.
 */
using System.Windows.Forms;

namespace MonCtrlLib
{
	public partial interface IMonitorControlModel
	{
		double[,] Values { get; }
		int BufferLength { get; }
		int CurrentSignalIndex { get; set; }
		int CurrentLine { get; set; }
		int SelectedIndex { get; set; }
		int ChartIndex { get; }
		int ComputingSignalIndex { get; }
		bool JustDoIt { get; }
		CheckBox[] Column2Controls { get; }
		CheckBox[] Column4Controls { get; }
		Label[] Column7Controls { get; }
		Label[] Column8Controls { get; }
		Label[] Column9Controls { get; }
		Label[] Column10Controls { get; }
		bool IsAutoScale { get; }
		bool IsRunning { get; }
		bool IsRecording { get; }
		bool IsSearching { get; set; }
		int CursorPosition { get; set; }
		bool IsDisposed { get; }
	}

	public partial class MonitorControlModel
	{
		public double[,] Values => DisplayBuffer;
		public int BufferLength => DisplayBufferLen;

		// The signal of the legend row last clicked or selected.
		public int CurrentSignalIndex { get => SelectedSignal; set => SelectedSignal = value; }
		public int CurrentLine { get => SelectedSignal; set => SelectedSignal = value; }
		public int SelectedIndex { get => SelectedSignal; set => SelectedSignal = value; }
		public int ChartIndex => SelectedSignal;
		public int ComputingSignalIndex => SelectedSignal;

		public bool JustDoIt => IsLocked;

		// The per-row controls of the legend columns 2, 4 and 7 - 10.
		public CheckBox[] Column2Controls => CheckBoxShowSignal;
		public CheckBox[] Column4Controls => CheckBoxScaleValue;
		public Label[] Column7Controls => LabelY1;
		public Label[] Column8Controls => LabelY2;
		public Label[] Column9Controls => LabelY2Y1;
		public Label[] Column10Controls => LabelX2X1;

		public bool IsAutoScale => AutoScale;
		public bool IsRunning => MonitorState == MonitorState.running;
		public bool IsRecording => MonitorState == MonitorState.running;
		public bool IsSearching { get => SearchingInProgress; set => SearchingInProgress = value; }
		public int CursorPosition { get => OldCursorPosition; set => OldCursorPosition = value; }

		bool IMonitorControlModel.IsDisposed => IsDisposed;
	}
}
