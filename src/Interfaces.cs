/*
 * The interfaces that the concrete classes of this library implement: each one lists the public
 * members of its class that the presenter, the view and the dialogs call.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using Core.Lib.BaseClass;
using Core.Lib.Interface;

namespace MonCtrlLib
{
	public partial interface IMonitorControlModel : IDisposable
	{
		/// <summary>
		/// Every member here is a read-write property except MaxNumberOfSignals, so any holder of
		/// the model can replace buffers, threads, dialogs and control arrays, and nothing in the
		/// interface keeps related members consistent with one another.
		/// </summary>
		bool UseMonitorLogger { get; set; }
		DataLogger DataLogger { get; set; }
		ushort LoggerId { get; set; }
		Thread DataSavingThread { get; set; }
		bool IfApplicationIsShuttingDown { get; set; }
		/// <summary>
		/// An AutoResetEvent releases one waiting thread per Set and then resets itself, so several
		/// Sets made before anyone waits count as a single wake-up.
		/// </summary>
		AutoResetEvent DataSavingEvent { get; set; }
		bool IsComposerReadyToRun { get; set; }
		ComposerVersion ComposerVersion { get; set; }
		bool IsDemoOrOffLine { get; set; }
		IServer OPCServer { get; set; }
		LaunchSelectionDialog LaunchDialog { get; set; }
		bool PauseDataReading { get; set; }
		int SizeChanging { get; set; }
		bool IsLocked { get; set; }
		/// <summary>
		/// A rectangular array, so every row has the same length and changing any length means
		/// allocating a new array; DataBuffer below is jagged, so its rows can differ in length and
		/// be replaced one by one.
		/// </summary>
		double[,] DisplayBuffer { get; set; }
		int DisplayBufferFillIndex { get; set; }
		int DisplayBufferDataCounter { get; set; }
		int DisplayBufferLen { get; set; }
		bool LoggerDataSaved { get; set; }
		double[][] DataBuffer { get; set; }
		int DataBufferFillIndex { get; set; }
		int NumberOfFiles { get; set; }
		string FileDirectory { get; set; }
		int NumberOfMeasurements { get; set; }
		bool FreeDiskSpaceAlarm { get; set; }
		bool RemoveDirectoryInUse { get; set; }
		List<List<double>> SaveItemList { get; set; }
		/// <summary>
		/// A lock statement excludes only threads that lock the very same instance, so every thread
		/// sharing the buffers has to read the same object from this property.
		/// </summary>
		object DatabufferLock { get; set; }
		int LevelToConvertInto { get; set; }
		Exception TimeLevelConvertingException { get; set; }
		int CounterOfEnlargedData { get; set; }
		Exception DataEnlargingException { get; set; }
		string NameOfFileToAdd { get; set; }
		int FileAddingError { get; set; }
		Exception AddException { get; set; }
		string NameOfFileToSave { get; set; }
		int FirstSignalToAlign { get; set; }
		int LastSignalToAlign { get; set; }
		int AlignmentCount { get; set; }
		ComposerVersion MonVersion { get; set; }
		Exception FileSavingException { get; set; }
		string NameOfFileToRead { get; set; }
		ComposerVersion MonVersion_ { get; set; }
		int FileReadingError { get; set; }
		Exception ReadingException { get; set; }
		string NameOfFileToConvert { get; set; }
		string NameOfConvertedFile { get; set; }
		Exception FileConvertingException { get; set; }
		int CursorSelected { get; set; }
		double CursorLeftPercent { get; set; }
		double CursorRightPercent { get; set; }
		Point PointNoZooming { get; set; }
		Point PointZoomStart { get; set; }
		Point PointZooming { get; set; }
		Point PointZoomEnd { get; set; }
		Point PointMovingStart { get; set; }
		Point PointMovingEnd { get; set; }
		Point PointNoMoving { get; set; }
		double MouseDragX { get; set; }
		double MovePositionX { get; set; }
		double MovePositionY { get; set; }
		int SelectedSignal { get; set; }
		int AlarmedSignal { get; set; }
		/// <summary>
		/// These arrays hold WinForms controls, which may be touched only from the thread that
		/// created them, wherever the model is read from.
		/// </summary>
		CheckBox[] CheckBoxShowSignal { get; set; }
		CheckBox[] CheckBoxScaleValue { get; set; }
		Label[] LabelY1 { get; set; }
		Label[] LabelY2 { get; set; }
		Label[] LabelY2Y1 { get; set; }
		Label[] LabelX2X1 { get; set; }
		Label[] LabelMin { get; set; }
		Label[] LabelMax { get; set; }
		Label[] LabelAvg { get; set; }
		int ActiveSignal { get; set; }
		double[] ActualMin { get; set; }
		double[] ActualMax { get; set; }
		bool AutoScale { get; set; }
		double[] SignalMin { get; set; }
		double[] SignalMax { get; set; }
		bool ShowMeasuringPoints { get; set; }
		bool ShowMeasuringPointValues { get; set; }
		bool FreezeMonitor { get; set; }
		int SignalToRemove { get; set; }
		/// <summary>
		/// idle is value zero of MonitorState, so it is what an unassigned MonitorState field
		/// holds.
		/// </summary>
		MonitorState MonitorState { get; set; }
		MonitorMode MonitorMode { get; set; }
		IDialogZoom DialogZoom { get; set; }
		List<string> FilesOnMonitor { get; set; }
		DateTime StartTime { get; set; }
		IMonCtrlStyle MonCtrlStyle { get; set; }
		IMonitorSetting MonitorSettings { get; set; }
		/// <summary>
		/// The only read-only member of the model, while IMonitorConfiguration declares the same
		/// name with a setter.
		/// </summary>
		int MaxNumberOfSignals { get; }
		bool StopDataReadingThread { get; set; }
		Label MessageLabel { get; set; }
		IDialogWait WaitDialog { get; set; }
		List<ISignal> Signals { get; set; }
		List<IArithmeticSignal> ArithmeticSignals { get; set; }
		string FilePath { get; set; }
		int CurWidthOnLeft { get; set; }
		int CurWidthOnRight { get; set; }
		bool LanguageChanged { get; set; }
		int AskedToSearch { get; set; }
		Thread DataReadingThread { get; set; }
		ToolTip ToolTip { get; set; }
		Cursor PanCursor { get; set; }
		MonitorSampleList Samples { get; set; }
		bool IsInitialized { get; set; }
		SolidBrush MonitorBackBrush { get; set; }
		int LastAlarmedSignal { get; set; }
		bool FirstTime { get; set; }
		int XAxisLength { get; set; }
		int HScrollChart { get; set; }
		int TimeScalelength { get; set; }
		PerformanceMeasure PrfMeas { get; set; }
		int OldHeight { get; set; }
		double OldSecondsLeft { get; set; }
		int OldCursorLeft { get; set; }
		double OldSecondsRight { get; set; }
		int OldCursorRight { get; set; }
		IDialogArithmeticSignals DlgArithmeticSignals { get; set; }
		NumericSignalList NumericSignals { get; set; }
		int MenuSignalIndex { get; set; }
		Rectangle ListViewRect { get; set; }
		int ListViewHeight { get; set; }
		int ListViewWidth { get; set; }
		int NumberOfListViewRows { get; set; }
		int OldSelectedSignal { get; set; }
		bool SearchingInProgress { get; set; }
		bool AbortSearching { get; set; }
		int OldCursorPosition { get; set; }
		IDialogSearchData DlgSearchData { get; set; }
		IDeviceDrive DriveOfSignals { get; set; }
		bool SplitCtrlActive { get; set; }
		Font ComboColor_DrawItem_Font { get; set; }
		bool NonNumberEntered { get; set; }
		bool AlignmentRunning { get; set; }
		double AlignmentPosition1 { get; set; }
		double AlignmentPosition2 { get; set; }
		IDialogAlignSignals DlgAlignSignals { get; set; }
		IDataLoggerData DataLoggerData { get; set; }
		double TriggerTimeInSeconds { get; set; }
		bool DlogDataRead_running { get; set; }
	}

	public partial interface ISignal
	{
		double AlarmLimitHigh { get; set; }
		double AlarmLimitLow { get; set; }
		AppParameterDTO AppParameterDto { get; set; }
		List<string> BitNames { get; set; }
		int Channel { get; }
		DisplayFormat DisplayFormat { get; set; }
		int DriveNode { get; set; }
		string FaceName { get; set; }
		int Group { get; set; }
		int Index { get; set; }
		uint Mask { get; set; }
		double MaxValue { get; set; }
		double MinValue { get; set; }
		string Name { get; set; }
		int Node { get; }
		/// <summary>
		/// Channel, Node and NumberOfDecimals are read-only here, while the neighbouring members
		/// can be set; IArithmeticSignal, by contrast, lets NumberOfDecimals be set.
		/// </summary>
		int NumberOfDecimals { get; }
		ParameterDTO ParameterDto { get; set; }
		ParDataType ParDataType { get; set; }
		/// <summary>
		/// A ChartPen behind this ignores a transparent colour, so setting SignalPen.Color to one
		/// leaves the previous colour in place.
		/// </summary>
		IChartPen SignalPen { get; set; }
		string Unit { get; set; }
		UserDisplayFormat UserDisplayFormat { get; set; }
		double ConvertRawValueToReal(uint rawData);
		/// <summary>
		/// value is an out parameter, so C# requires the method to assign it before any normal
		/// return, whatever int it returns.
		/// </summary>
		int GetStringAsValue(string s, out double value);
		string GetValueAsString(double value);
	}

	public partial interface IArithmeticSignal
	{
		double AlarmHigh { get; set; }
		double AlarmLow { get; set; }
		/// <summary>
		/// ArithmeticOprator numbers ADD, SUB, MUL and DIV from 0 to 3, with ADD as the zero
		/// default.
		/// </summary>
		ArithmeticOprator ArithmeticOper { get; set; }
		double MaxValue { get; set; }
		double MinValue { get; set; }
		string Name { get; set; }
		int NumberOfDecimals { get; set; }
		ISignal SignalA { get; set; }
		ISignal SignalB { get; set; }
		IChartPen SignalPen { get; set; }
		int GetStringAsValue(string s, out double value);
		string GetValueAsString(double value);
	}

	public partial interface IMonitorSetting
	{
		long GetFreeDiskSpaceForTemporaryFilesMB();
		int MeasurementDurationInSeconds { get; set; }
		int MinimumFreeDiskSpace { get; set; }
		string PathOfTemporaryFiles { get; set; }
		int SampleInterval { get; set; }
		/// <summary>
		/// Both conditions use StartStopCondition, whose zero value byHand is what an unassigned
		/// field holds; byTime is the only other choice.
		/// </summary>
		StartStopCondition StartCondition { get; set; }
		DateTime StartTime { get; set; }
		StartStopCondition StopCondition { get; set; }
		/// <summary>
		/// TriggerDirection has just two members: FromLowToHigh as zero and FromHighToLow as one.
		/// </summary>
		TriggerDirection TriggerDirectionToStart { get; set; }
		TriggerDirection TriggerDirectionToStop { get; set; }
		double TriggerLevelStart { get; set; }
		double TriggerLevelStop { get; set; }
		int TriggerSignalStart { get; set; }
		int TriggerSignalStop { get; set; }
		bool UseAutoInterval { get; set; }
	}

	public partial interface IMonitorConfiguration
	{
		/// <summary>
		/// Each of these eight members has a namesake of the same type in IMonitorControlModel, so
		/// a configuration can be moved member by member into a model; only MaxNumberOfSignals is
		/// settable here but read-only there.
		/// </summary>
		DateTime StartTime { get; set; }
		IMonCtrlStyle MonCtrlStyle { get; set; }
		IMonitorSetting MonitorSettings { get; set; }
		List<ISignal> Signals { get; set; }
		int MaxNumberOfSignals { get; set; }
		List<IArithmeticSignal> ArithmeticSignals { get; set; }
		CheckBox[] CheckBoxShowSignal { get; set; }
		CheckBox[] CheckBoxScaleValue { get; set; }
	}

	public partial interface IMonitorControlConfigurationProvider
	{
		/// <summary>
		/// Every method takes the model as an argument, so one provider, built by the host with a
		/// logger, the message window service and a file system, can serve any model it is handed.
		/// </summary>
		IMonitorConfiguration GetMonitorConfiguration(IMonitorControlModel model);
		IMonitorConfiguration ProcessConfiguration(string serializedConfiguration, IMonitorControlModel model);
		IMonitorConfiguration ReadConfiguration(string sFileName, bool reportErrorToUser, IMonitorControlModel model);
		/// <summary>
		/// Saving is the only one of the four that answers with a bool instead of an
		/// IMonitorConfiguration.
		/// </summary>
		bool SaveConfiguration(string fileName, IMonitorControlModel model, bool saveWhenNoSignals);
	}

	public partial interface IDataLoggerData
	{
		/// <summary>
		/// These three lowercase members have namesakes among the parameters of
		/// IMonitorControl.ShowDataloggerData, which takes them separately rather than as an
		/// IDataLoggerData.
		/// </summary>
		uint sampleInterval_us { get; set; }
		DataloggerConfiguration conf { get; set; }
		DataloggerSampleSets samplesets { get; set; }
	}

	public partial interface IMonCtrlStyle
	{
		IChartPen AlarmedSignalPen { get; set; }
		Color ChartBackGroundColor { get; set; }
		Color CursorActiveHandleColor { get; set; }
		Color CursorControlBackgroundColor { get; set; }
		Color CursorControlRectColor { get; set; }
		Color CursorHandleColor { get; set; }
		IChartPen CursorPen1 { get; set; }
		IChartPen CursorPen2 { get; set; }
		int HorizontalGridLines { get; set; }
		IChartPen HorizontalGridPen { get; set; }
		Color LegendBackGroundColor { get; set; }
		Color LegendGridColor { get; set; }
		Color LegendSelectedSignalBackgroundColor { get; set; }
		Color LegendSelectedSignalTextColor { get; set; }
		Color LegendTextColor { get; set; }
		Font LegendTextFont { get; set; }
		Font LegendTitleFont { get; set; }
		Color MeasuringValueMarkColor { get; set; }
		Color MeasuringValueTextColor { get; set; }
		Font MeasuringValueTextFont { get; set; }
		Color TimeScaleBackgroundColor { get; set; }
		Font TimeScaleFont { get; set; }
		int TimeScaleLength { get; set; }
		IChartPen TimeScaleLinePen { get; set; }
		Color TimeScaleTextColor { get; set; }
		IChartPen TriggerPen { get; set; }
		int VerticalGridLines { get; set; }
		IChartPen VerticalGridPen { get; set; }
		Color YScaleBackgroundColor { get; set; }
		Font YScaleFont { get; set; }
		/// <summary>
		/// DialogChartSetting hands the Clone to its property grid and, on OK, calls Restore on the
		/// original with the edited clone, ignoring the returned style; the grid edits pens in
		/// place through their ExpandableObjectConverter, so Cancel leaves the style unchanged only
		/// when Clone gives the clone its own IChartPen objects.
		/// </summary>
		IMonCtrlStyle Clone();
		IMonCtrlStyle Restore(IMonCtrlStyle clone);
	}

	public partial interface IMonitorControl
	{
		void ChangeTranslations(Dictionary<string, string> translations);
		ComposerVersion ComposerVersion { get; set; }
		event EventHandler<MonitorUpdatedEventArgs> MonitorUpdated;
		bool IsDemoOrOffline { get; set; }
		IServer OPCServer { get; set; }
		/// <summary>
		/// The host assigns a method that takes the current selection and returns the new one; the
		/// example returns the list it was given when its dialog ends with anything but OK, so a
		/// cancelled choice changes nothing.
		/// </summary>
		LaunchSelectionDialog LaunchDialog { get; set; }
		/// <summary>
		/// The host calls this from FormClosing and cancels the close when it returns false;
		/// ShutDown is called only after a true result.
		/// </summary>
		bool CanClose();
		bool PauseDataReading { get; set; }
		void ShutDown();
		/// <summary>
		/// The example host calls this from its own SizeChanged event.
		/// </summary>
		void HostSizeChanged();
		/// <summary>
		/// The example host calls this once from Shown, after adding the drive's parameters when
		/// Signals is still empty, and ignores the bool result.
		/// </summary>
		bool InitialiseMonitor();
		void OpenMonitorFile();
		bool LockMonitor(bool lockState);
		void DrivesReconnected();
		int DataBufferLength { get; }
		void FetchDataIntoDisplayBuffer(int signal);
		double GetMeasurementTimeInSeconds();
		double GetTemporaryFileSizeMB();
		double[] ActualMin { get; set; }
		double[] ActualMax { get; set; }
		bool ShowMeasuringPoints { get; set; }
		bool ShowMeasuringPointValues { get; set; }
		MonitorState MonitorState { get; set; }
		MonitorMode MonitorMode { get; set; }
		int MaxNumberOfSignals { get; }
		List<ISignal> Signals { get; set; }
		List<IArithmeticSignal> ArithmeticSignals { get; set; }
		HScrollBar HScrollBar { get; }
		VScrollBar VScrollBar { get; }
		void SaveConfiguration(string fileName);
		ICustomLogger Logger { get; set; }
		int XAxisLength { get; set; }
		/// <summary>
		/// The host sets this to its server's first drive; its parameter dialog reads the Name
		/// through a null-conditional and falls back to the first drive when no drive matches, null
		/// included.
		/// </summary>
		IDeviceDrive DriveOfSignals { get; set; }
		void ProcessConfiguration(string monitorConfiguration);
		IMonitorSetting MonitorSettings { get; set; }
		/// <summary>
		/// DialogSearchData's Abort button sets this to true and does nothing more.
		/// </summary>
		bool AbortSearching { get; set; }
		void AddParameters(List<ParameterBaseDTO> parameterDtoList);
		/// <summary>
		/// parSource defaults to null, so a caller can add one parameter with two arguments;
		/// AddParameters above takes a whole list.
		/// </summary>
		ISignal AddParameter(ParameterBaseDTO parameterBaseDTO, bool saveConfiguration, IDriveParameterSource parSource = null);
		void SetSignals(List<ISignal> signalList);
		/// <summary>
		/// DialogAlignSignals calls the four alignment members: the two Select methods from its
		/// position buttons, Align followed by AlignCancelled from its Align button, and
		/// AlignCancelled alone from Cancel and from a user close of the window.
		/// </summary>
		void AlignCancelled();
		void SelectAlignmentPosition1();
		void SelectAlignmentPosition2();
		/// <summary>
		/// The three data arguments are ref, so the method may assign new objects to the caller's
		/// variables, and the caller sees them after the call.
		/// </summary>
		bool ShowDataloggerData(uint sampleInterval_us, ref DataloggerConfiguration conf, ref DataloggerSampleSets samplesets, DateTime startTime);
		void Align();
		void StopMonitorExternal();
		ComboBox ComboSignal { get; }
		ComboBox ComboLineStyle { get; }
		ComboBox ComboLineWidth { get; }
		Panel SignalPanel { get; }
		CheckBox CheckBoxSignalVisible { get; }
		Label LabelSignalY2Y1 { get; }
		Label LabelSignalY2 { get; }
		Label LabelSignalY1 { get; }
		Label LabelSignalAlarmHigh { get; }
		Label LabelSignalAlarmLow { get; }
		Label LabelSignalMax { get; }
		Label LabelSignalMin { get; }
		ComboBox ComboColor { get; }
		Label LabelLeftCursor2 { get; }
		Label LabelRightCursor2 { get; }
		ToolboxButton ToolboxButtonSignalList { get; }
		Label LabelScaleXUnit { get; }
		ToolboxButton ToolboxButtonAddSignal { get; }
		Label LabelTitle { get; }
		ToolboxButton ToolboxButtonExport { get; }
		ToolboxButton ToolboxButtonHideControls { get; }
		ToolboxButton ToolboxButtonShowControls { get; }
		Panel PanelScaleX { get; }
		Panel PanelMiniToolbox { get; }
		ToolboxButton MiniToolboxButtonStopMonitor { get; }
		ToolboxButton MiniToolboxButtonPauseMonitor { get; }
		ToolboxButton MiniToolboxButtonStartMonitor { get; }
		ToolboxButton MiniToolboxButtonResetZoom { get; }
		Label LabelSignalX2X1 { get; }
		ToolboxButton ToolboxAlignSignals { get; }
		CheckBox CheckBoxDisablePolling { get; }
		ToolboxButton ToolboxButtonZoom { get; }
		/// <summary>
		/// The example host makes this button visible after placing the control.
		/// </summary>
		ToolboxButton ToolboxButtonChangeDrive { get; }
		TextBox TextBoxScaleX { get; }
		PictureBox ChartCtrl { get; }
		Label LabelActiveSignal { get; }
		Label LabelSearch { get; }
		Label LabelScaleX { get; }
		/// <summary>
		/// Control.SetStyle is protected, so exposing it here lets a holder of the interface change
		/// the control's styles from outside.
		/// </summary>
		void SetStyle(System.Windows.Forms.ControlStyles flag, bool value);
		/// <summary>
		/// A WinForms Timer raises Tick on the thread of the message loop that owns it, so its
		/// handlers may touch the controls directly.
		/// </summary>
		System.Windows.Forms.Timer PaintTimer { get; }
		PictureBox HorzScale { get; }
		PictureBox CursorCtrl { get; }
		TextBox TextBoxMaxValue { get; }
		TextBox TextBoxMinValue { get; }
		PictureBox VertScaleLeft { get; }
		TextBox TextBoxAlarmLow { get; }
		TextBox TextBoxAlarmHigh { get; }
		ListView ListViewLegend { get; }
		PictureBox SplitCtrl { get; }
		Panel PanelToolbox { get; }
		ToolboxButton ToolboxButtonOpenFile { get; }
		ToolboxButton ToolboxButtonSaveFile { get; }
		ToolboxButton ToolboxButtonChartConfiguration { get; }
		ToolboxButton ToolboxButtonMonitorConfiguration { get; }
		ToolboxButton ToolboxButtonArithmeticSignals { get; }
		ToolboxButton ToolboxButtonStartMonitor { get; }
		ToolboxButton ToolboxButtonPauseMonitor { get; }
		ToolboxButton ToolboxButtonStopMonitor { get; }
		ToolboxButton ToolboxButtonShowMeasuringPoints { get; }
		ToolboxButton ToolboxButtonShowValues { get; }
		ToolboxButton ToolboxButtonResetZoom { get; }
		ToolboxButton ToolboxButtonCopyToClipboard { get; }
		ToolboxButton ToolboxButtonOpenLegend { get; }
		ToolboxButton ToolboxButtonCloseLegend { get; }
		ComboBox ComboActiveSignal { get; }
		PictureBox VertScaleRight { get; }
		ToolboxButton ToolboxButtonAutoScale { get; }
		Label LabelLeftCursor { get; }
		Label LabelRightCursor { get; }
		Panel PanelMonitorControls { get; }
		Panel PanelActiveSignal { get; }
		ToolboxButton ToolboxButtonSearchForwards { get; }
		ToolboxButton ToolboxButtonSearchBackwards { get; }
		ComboBox ComboBoxSearch { get; }
		TextBox TextBoxLevel { get; }
		/// <summary>
		/// From here to the end, each member has the same name and signature as a public member of
		/// System.Windows.Forms.Control, so a control implementing the interface gets them from its
		/// base class; DialogChartSetting relies on this by casting the IMonitorControl to Control.
		/// </summary>
		int Height { get; }
		int Width { get; }
		bool Enabled { get; set; }
		bool Visible { get; set; }
		int Left { get; }
		int Right { get; }
		Point PointToScreen(Point point);
		/// <summary>
		/// DialogChartSetting does not use this overload and invalidates child controls recursively
		/// instead.
		/// </summary>
		void Invalidate(bool invalidateChildren);
		Cursor Cursor { get; set; }
		Rectangle ClientRectangle { get; }
		Font Font { get; set; }
	}

	public partial interface IDialogWait : IDisposable
	{
		bool Aborted { get; set; }
		bool AbortPossible { get; set; }
		string InfoMessage { get; set; }
		int Progress { get; set; }
		bool Running { get; set; }
		/// <summary>
		/// ThreadStart is a parameterless delegate that returns nothing, so the work handed in gets
		/// its inputs only from the state it captures.
		/// </summary>
		void ShowModeless(ThreadStart tsDelegate);
		DialogResult ShowDialog();
		void Show();
		void Hide();
		void Close();
	}

	public partial interface IDlgWait : IDisposable
	{
		Point Location { get; set; }
		void SetWaitText(string text);
		DialogResult ShowDialog();
		void Show();
		void Hide();
	}

	public partial interface IDialogZoom : IDisposable
	{
		Point Location { get; set; }
		ComboBox ComboZoomY { get; }
		IMonitorControl MonitorCtrl { get; set; }
		double ZoomFactorX { get; set; }
		double ZoomFactorY { get; set; }
		void ResetZoom();
		DialogResult ShowDialog();
		void Show();
		void Hide();
	}

	public partial interface IDialogExportGraph : IDisposable
	{
		RadioButton RadioButtonAllSamples { get; }
		RadioButton RadioButtonVisibleSamples { get; }
		TextBox TextBoxComment { get; }
		DialogResult ShowDialog();
		void Show();
		void Hide();
	}

	public partial interface IDialogSignalMask : IDisposable
	{
		FormStartPosition StartPosition { get; set; }
		Point Location { get; set; }
		DialogResult ShowDialog();
		void Show();
		void Hide();
	}

	public partial interface IDialogArithmeticSignals : IDisposable
	{
		void UpdateSignals();
		DialogResult ShowDialog();
	}

	public partial interface IDialogAlignSignals : IDisposable
	{
		/// <summary>
		/// DialogAlignSignals also writes each value into its label, as seconds with three
		/// decimals, when it is set.
		/// </summary>
		double Position1 { get; set; }
		double Position2 { get; set; }
		void Show();
		void Hide();
	}

	public partial interface IDialogSearchData : IDisposable
	{
		/// <summary>
		/// DialogSearchData takes both from Form without declaring them.
		/// </summary>
		void Show();
		void Hide();
	}

	public partial interface IDialogChartSetting : IDisposable
	{
		IMonCtrlStyle MonCtrlStyle { get; set; }
		/// <summary>
		/// SetupDialog stores the monitor and then clones MonCtrlStyle into the grid, so
		/// MonCtrlStyle must be assigned first; SelectPropertyGrid can also be called alone to load
		/// a different style.
		/// </summary>
		void SetupDialog(IMonitorControl monitorControl);
		void SetMonitorControl(IMonitorControl monitorControl);
		void SelectPropertyGrid(IMonCtrlStyle style);
		DialogResult ShowDialog();
	}

	/// <summary>A pen of the chart style; the chart settings grid unfolds it into its members.</summary>
	[System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
	public partial interface IChartPen
	{
		Color Color { get; set; }
		System.Drawing.Drawing2D.DashStyle DashStyle { get; set; }
		float Width { get; set; }
		/// <summary>
		/// Pen has no setter: ChartPen creates it once in its constructor, so holders share that
		/// one object and may change it, but cannot replace it.
		/// </summary>
		Pen Pen { get; }
	}
}
