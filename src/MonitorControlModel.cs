/*
 * Holds the shared state of a monitor control, including signal lists, display and logger buffers,
 * cursor and zoom positions, WinForms widgets, worker threads, and the file names and exceptions
 * of load, save and convert operations. The constructor sets the defaults: empty collections,
 * empty strings, -1 markers and the starting cursor percentages. Nearly every member is a plain
 * auto-property read and written by whatever code holds the model; only MaxNumberOfSignals is
 * computed. Dispose sets the stop flag for the reading thread and releases the WinForms and GDI
 * objects the model owns.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using Core.Lib.BaseClass;
using Core.Lib.Interface;
using Core.Lib.UserControls.MessageWindowServices;
using Core.Lib.Utils;

namespace MonCtrlLib
{
	public partial class MonitorControlModel : IMonitorControlModel, IDisposable
	{
		#region constructors and destructors

		/// <summary>
		/// Fills every collection, string and lock object, so callers can read them without null
		/// checks before anything else is assigned; the message window service is only passed on to
		/// the style object.
		/// </summary>
		public MonitorControlModel(IMessageWindowService messageWindowService)
		{
            // A new model starts in online mode with the Pro version, so MaxNumberOfSignals
            // reports 26 until the version is changed to Entry.
            this.MonitorMode = MonitorMode.OnLineData;
			this.ComposerVersion = ComposerVersion.Pro;
			this.LoggerDataSaved = true;
			// Created once here, so every holder of the model that locks on it uses the same
			// instance for the data buffer.
			this.DatabufferLock = new object();
			this.LevelToConvertInto = 10;
			// Empty strings rather than null, so string operations on these names work before a
			// file has been chosen.
			this.NameOfFileToAdd = "";
			this.NameOfFileToSave = "";
			this.NameOfFileToRead = "";
			this.NameOfFileToConvert = "";
			this.NameOfConvertedFile = "";
			this.FirstTime = true;
			this.CurWidthOnLeft = 1;
			this.CurWidthOnRight = 1;
			// 100/6 is about 16.67 and 1000/12 is about 83.33, so the two cursors start one sixth
			// in from each edge of the width, mirroring each other.
			this.CursorLeftPercent = 100.0 / 6;
			this.CursorRightPercent = 1000.0 / 12;
			// -1 matches no list index, so no signal counts as alarmed until a real index is
			// stored.
			this.LastAlarmedSignal = -1;
			this.LanguageChanged = true;
			this.ToolTip = new ToolTip();
			this.Signals = new List<ISignal>();
			this.ArithmeticSignals = new List<IArithmeticSignal>();
			// The remembered cursor positions and times start at -1, so a first comparison against
			// a real, non-negative value sees a change.
			this.OldSecondsLeft = -1;
			this.OldCursorLeft = -1;
			this.OldSecondsRight = -1;
			this.OldCursorRight = -1;
			this.MessageLabel = new Label();
			this.MonitorSettings = new MonitorSetting();
			this.FilesOnMonitor = new List<string>();
			// Local wall-clock time taken at construction, not at the start of data reading.
			this.StartTime = DateTime.Now;
			this.PrfMeas = new PerformanceMeasure();
			// -100 differs from the -1 used by the other remembered cursor values.
			this.OldCursorPosition = -100;
			// The model creates and owns this font, which is why Dispose releases it.
			this.ComboColor_DrawItem_Font = new Font("MS Sans Serif", 9, FontStyle.Regular);
			this.AlarmedSignal = -1;
			this.MonCtrlStyle = new MonCtrlStyle(messageWindowService);
		}

        #endregion

        #region data properties

        public bool UseMonitorLogger { get; set; }

		public DataLogger DataLogger { get; set; }

		// Logbuch functions
		public ushort LoggerId { get; set; }
		public Thread DataSavingThread { get; set; }
		public bool IfApplicationIsShuttingDown { get; set; }
		public AutoResetEvent DataSavingEvent { get; set; }

		public bool IsComposerReadyToRun { get; set; }
		public ComposerVersion ComposerVersion { get; set; }
		public bool IsDemoOrOffLine { get; set; }
		public IServer OPCServer { get; set; }
		public LaunchSelectionDialog LaunchDialog { get; set; }

		public bool PauseDataReading { get; set; }
		public int SizeChanging { get; set; }
		public bool IsLocked { get; set; }

		public double[,] DisplayBuffer { get; set; }
		public int DisplayBufferFillIndex { get; set; }
		public int DisplayBufferDataCounter { get; set; }
		public int DisplayBufferLen { get; set; }

		public bool LoggerDataSaved { get; set; }
		public double[][] DataBuffer { get; set; }
		public int DataBufferFillIndex { get; set; }
		public int NumberOfFiles { get; set; }
		public string FileDirectory { get; set; }
		public int NumberOfMeasurements { get; set; }
		public bool FreeDiskSpaceAlarm { get; set; }
		public bool RemoveDirectoryInUse { get; set; }
		public List<List<double>> SaveItemList { get; set; }
		/// <summary>
		/// Plain object used only for its identity; replacing it while another thread holds the old
		/// instance would split the lock in two.
		/// </summary>
		public object DatabufferLock { get; set; }

		// Logger viewer functions
		public int LevelToConvertInto { get; set; }
		public Exception TimeLevelConvertingException { get; set; }
		public int CounterOfEnlargedData { get; set; }
		public Exception DataEnlargingException { get; set; }

		public string NameOfFileToAdd { get; set; }
		public int FileAddingError { get; set; }
		public Exception AddException { get; set; }

		public string NameOfFileToSave { get; set; }
		public int FirstSignalToAlign { get; set; }
		public int LastSignalToAlign { get; set; }

		public int AlignmentCount { get; set; }

		public ComposerVersion MonVersion { get; set; }

		public Exception FileSavingException { get; set; }

		public string NameOfFileToRead { get; set; }
		public ComposerVersion MonVersion_ { get; set; }
		public int FileReadingError { get; set; }
		public Exception ReadingException { get; set; }

		public string NameOfFileToConvert { get; set; }
		public string NameOfConvertedFile { get; set; }
		public Exception FileConvertingException { get; set; }

		public int CursorSelected { get; set; }
		public double CursorLeftPercent { get; set; }
		public double CursorRightPercent { get; set; }
		public Point PointNoZooming { get; set; }
		public Point PointZoomStart { get; set; }
		public Point PointZooming { get; set; }
		public Point PointZoomEnd { get; set; }
		public Point PointMovingStart { get; set; }
		public Point PointMovingEnd { get; set; }
		public Point PointNoMoving { get; set; }
		public double MouseDragX { get; set; }
		public double MovePositionX { get; set; }
		public double MovePositionY { get; set; }
		public int SelectedSignal { get; set; }
		public int AlarmedSignal { get; set; }
		public CheckBox[] CheckBoxShowSignal { get; set; }
		public CheckBox[] CheckBoxScaleValue { get; set; }
		public Label[] LabelY1 { get; set; }
		public Label[] LabelY2 { get; set; }
		public Label[] LabelY2Y1 { get; set; }
		public Label[] LabelX2X1 { get; set; }
		public Label[] LabelMin { get; set; }
		public Label[] LabelMax { get; set; }
		public Label[] LabelAvg { get; set; }
		public int ActiveSignal { get; set; }
		public double[] ActualMin { get; set; }
		public double[] ActualMax { get; set; }
		public bool AutoScale { get; set; }
		public double[] SignalMin { get; set; }
		public double[] SignalMax { get; set; }
		public bool ShowMeasuringPoints { get; set; }
		public bool ShowMeasuringPointValues { get; set; }
		public bool FreezeMonitor { get; set; }
		public int SignalToRemove { get; set; }
		public MonitorState MonitorState { get; set; }
		public MonitorMode MonitorMode { get; set; }
		public IDialogZoom DialogZoom { get; set; }
		public List<string> FilesOnMonitor { get; set; }
		public DateTime StartTime { get; set; }
		public IMonCtrlStyle MonCtrlStyle { get; set; }
		public IMonitorSetting MonitorSettings { get; set; }

		/// <summary>
		/// The value is computed on every read rather than stored. For example, with
		/// ComposerVersion Entry it returns 8, and with Pro or any other value it returns 26, so a
		/// version change takes effect at once.
		/// </summary>
		public int MaxNumberOfSignals
		{
			get
			{
				if (this.ComposerVersion == ComposerVersion.Entry)
					return 8;
				else
					return 26;
			}
		}

		public bool StopDataReadingThread { get; set; }
		public Label MessageLabel { get; set; }
		public IDialogWait WaitDialog { get; set; }
		public List<ISignal> Signals { get; set; }
		public List<IArithmeticSignal> ArithmeticSignals { get; set; }
		public string FilePath { get; set; }

		

		public int CurWidthOnLeft { get; set; }

		public int CurWidthOnRight { get; set; }

		public bool LanguageChanged { get; set; }
		public int AskedToSearch { get; set; }


		public Thread DataReadingThread { get; set; }

		public ToolTip ToolTip { get; set; }
		public Cursor PanCursor { get; set; }

        public MonitorSampleList Samples { get; set; }

        #endregion data properties

        public bool IsInitialized { get; set; }
		public SolidBrush MonitorBackBrush { get; set; }
		public int LastAlarmedSignal { get; set; }
		public bool FirstTime { get; set; }
        public int XAxisLength { get; set; }
        public int HScrollChart { get; set; }
		public int TimeScalelength { get; set; }
		public PerformanceMeasure PrfMeas { get; set; }
		public int OldHeight { get; set; }
		public double OldSecondsLeft { get; set; }
		public int OldCursorLeft { get; set; }
		public double OldSecondsRight { get; set; }
		public int OldCursorRight { get; set; }
		public IDialogArithmeticSignals DlgArithmeticSignals { get; set; }
		public NumericSignalList NumericSignals { get; set; }
		public int MenuSignalIndex { get; set; }
		public Rectangle ListViewRect { get; set; }
		public int ListViewHeight { get; set; }
		public int ListViewWidth { get; set; }
		public int NumberOfListViewRows { get; set; }
		public int OldSelectedSignal { get; set; }
		public bool SearchingInProgress { get; set; }
		public bool AbortSearching { get; set; }
		public int OldCursorPosition { get; set; }
		public IDialogSearchData DlgSearchData { get; set; }
		public IDeviceDrive DriveOfSignals { get; set; }
		public bool SplitCtrlActive { get; set; }
		public Font ComboColor_DrawItem_Font { get; set; }

		// conversion functions
		public bool NonNumberEntered { get; set; }

		// Alignment functions
		public bool AlignmentRunning { get; set; }
		public double AlignmentPosition1 { get; set; }
		public double AlignmentPosition2 { get; set; }
		public IDialogAlignSignals DlgAlignSignals { get; set; }
		public IDataLoggerData DataLoggerData { get; set; }
		public double TriggerTimeInSeconds { get; set; }
		public bool DlogDataRead_running { get; set; }

		/// <summary>
		/// The two markers are very large values that are distinct from each other, so a stored
		/// double can be compared against each to tell the two cases apart.
		/// </summary>
		internal const double NO_DATA = 9.87654321e+09; //!< represents no data to display
		internal const double DATA_MISSING = 1.122334455667789E17;
		#region disposable
		/// <summary>
		/// Set only after a disposing call completes, so a second Dispose call finds it true and
		/// does nothing.
		/// </summary>
		private bool IsDisposed;

		/// <summary>
		/// With disposing false nothing is released and IsDisposed stays false. With true, each
		/// owned object is disposed if present and then set to null, so a later access finds null
		/// instead of a disposed object.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
            if (!IsDisposed)
			{
				if (disposing)
				{
					// Only sets the flag; the reading thread is not joined, so it may still be
					// running when Dispose returns.
					this.StopDataReadingThread = true;

					if (MonitorBackBrush != null)
						MonitorBackBrush.Dispose();
					MonitorBackBrush = null;

					if (this.DialogZoom != null)
						this.DialogZoom.Dispose();
					this.DialogZoom = null;

					if (MessageLabel != null)
						MessageLabel.Dispose();
					MessageLabel = null;

					if (WaitDialog != null)
						WaitDialog.Dispose();
					WaitDialog = null;

					// The saving event is disposed without signalling it, so code waiting on it is
					// not woken by this call.
					if (DataSavingEvent != null)
						DataSavingEvent.Dispose();
					DataSavingEvent = null;

					if (ComboColor_DrawItem_Font != null)
						ComboColor_DrawItem_Font.Dispose();
					ComboColor_DrawItem_Font = null;

					if (ToolTip != null)
						ToolTip.Dispose();
					ToolTip = null;

					if (PanCursor != null)
						PanCursor.Dispose();
					PanCursor = null;

					this.IsDisposed = true;
                }
			}
		}

		/// <summary>
		/// Public entry point that always passes true.
		/// </summary>
		public void Dispose()
		{
            Dispose(true);
		}
        #endregion disposable
    }
}
