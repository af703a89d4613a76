/*
 * Provides a Windows Forms user control that works only as a view over an
 * IMonitorControlPresenter, which holds the monitor's state and logic. The constructor hands the
 * control to the presenter with Attach, subscribes to the presenter's MonitorUpdated and then
 * builds the widgets. Nearly every public property and method passes straight through to the
 * presenter and returns its result unchanged. The private Handle methods pass the widgets' sender
 * and event arguments on without changes. Apart from Logger, every member reads the presenter
 * field, so the control needs a non-null presenter before anything else is called on it.
 */
#region Using Directives

using Core.Lib.BaseClass;
using Core.Lib.Interface;
using Core.Lib.Utils;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using System.IO.Abstractions;
using System.Threading;
using System.Windows;
using System.Windows.Forms;
using System.Xml.Schema;
using System.Xml.Serialization;
using static ClassLibService;

#endregion

#region Class MonitorControl

namespace MonCtrlLib
{
    public partial class MonitorControl : UserControl, IMonitorControl
    {

        /// <summary>
        /// Assigned only in the constructor, and only when the argument is not null; every
        /// forwarding member goes through this reference.
        /// </summary>
        private MonitorControlPresenter presenter;
        /// <summary>
        /// Backing delegate for the public MonitorUpdated event; OnPresenterMonitorUpdated is the
        /// only place that raises it.
        /// </summary>
        private event EventHandler<MonitorUpdatedEventArgs> monitorUpdated;


        /// <summary>
        /// Only stored and returned through Logger; no code in this class writes to it.
        /// </summary>
        private ICustomLogger _logger;

        #region Default Windows Form Stuff

        /// <summary>
        /// The widgets are internal rather than private, so other types in this assembly can read
        /// and drive them directly, while outside code sees only the scroll bars through HScrollBar
        /// and VScrollBar.
        /// </summary>
        internal PictureBox chartCtrl;
        internal System.Windows.Forms.Timer paintTimer;
        internal HScrollBar hScrollBar;
        internal PictureBox horzScale;
        internal PictureBox cursorCtrl;
        internal TextBox textBoxMaxValue;
        internal TextBox textBoxMinValue;
        internal VScrollBar vScrollBar;
        internal PictureBox vertScaleLeft;
        internal TextBox textBoxAlarmLow;
        internal TextBox textBoxAlarmHigh;
        internal ListView listViewLegend;
        internal PictureBox splitCtrl;
        internal Panel panelToolbox;
        internal ToolboxButton toolboxButtonOpenFile;
        internal ToolboxButton toolboxButtonSaveFile;
        internal ToolboxButton toolboxButtonChartConfiguration;
        internal ToolboxButton toolboxButtonMonitorConfiguration;
        internal ToolboxButton toolboxButtonArithmeticSignals;
        internal ToolboxButton toolboxButtonStartMonitor;
        internal ToolboxButton toolboxButtonPauseMonitor;
        internal ToolboxButton toolboxButtonStopMonitor;
        internal ToolboxButton toolboxButtonShowMeasuringPoints;
        internal ToolboxButton toolboxButtonShowValues;
        internal ToolboxButton toolboxButtonResetZoom;
        internal ToolboxButton toolboxButtonCopyToClipboard;
        internal ToolboxButton toolboxButtonOpenLegend;
        internal ToolboxButton toolboxButtonCloseLegend;
        internal ComboBox comboActiveSignal;
        internal Label labelActiveSignal;
        internal PictureBox vertScaleRight;
        internal ToolboxButton toolboxButtonAutoScale;
        internal Label labelLeftCursor;
        internal Label labelRightCursor;
        internal Panel panelMonitorControls;
        internal Panel panelActiveSignal;
        internal Label labelSearch;
        internal ToolboxButton toolboxButtonSearchForwards;
        internal ToolboxButton toolboxButtonSearchBackwards;
        internal ComboBox comboBoxSearch;
        internal TextBox textBoxLevel;
        internal Label labelScaleX;
        internal ComboBox comboSignal;
        internal ComboBox comboLineStyle;
        internal ComboBox comboLineWidth;
        internal Panel signalPanel;
        internal CheckBox checkBoxSignalVisible;
        internal Label labelSignalY2Y1;
        internal Label labelSignalY2;
        internal Label labelSignalY1;
        internal Label labelSignalAlarmHigh;
        internal Label labelSignalAlarmLow;
        internal Label labelSignalMax;
        internal Label labelSignalMin;
        internal ComboBox comboColor;
        internal Label labelLeftCursor2;
        internal Label labelRightCursor2;
        internal ToolboxButton toolboxButtonSignalList;
        internal Label labelScaleXUnit;
        internal ToolboxButton toolboxButtonAddSignal;
        internal Label labelTitle;
        internal ToolboxButton toolboxButtonExport;
        internal ToolboxButton toolboxButtonHideControls;
        internal ToolboxButton toolboxButtonShowControls;
        internal Panel panelScaleX;
        internal Panel panelMiniToolbox;
        internal ToolboxButton miniToolboxButtonStopMonitor;
        internal ToolboxButton miniToolboxButtonPauseMonitor;
        internal ToolboxButton miniToolboxButtonStartMonitor;
        internal ToolboxButton miniToolboxButtonResetZoom;
        internal Label labelSignalX2X1;
        internal ToolboxButton toolboxAlignSignals;
        internal CheckBox checkBoxDisablePolling;
        internal ToolboxButton toolboxButtonZoom;
        internal ToolboxButton toolboxButtonChangeDrive;
        internal TextBox textBoxScaleX;

        #endregion

        /// <summary>
        /// Sends the same dictionary first to the presenter and then to the static
        /// MonitorControlConfigurationProvider, so the configuration side is updated along with the
        /// chart.
        /// </summary>
        public void ChangeTranslations(Dictionary<string, string> translations)
        {
            presenter.ChangeTranslations(translations);
            MonitorControlConfigurationProvider.ChangeTranslations(translations);
        }

        /// <summary>
        /// Looks the key up in the dictionary given to ChangeTranslations, as the presenter does;
        /// a key without a translation gives the key itself.
        /// </summary>
        internal static string GetLangString(string sKey)
        {
            return MonitorControlPresenter.GetLangString(sKey);
        }

        public ComposerVersion ComposerVersion { get => presenter.ComposerVersion; set => presenter.ComposerVersion = value; }

        /// <summary>
        /// Explicit accessors keep subscribers on this control's own delegate rather than on the
        /// presenter's event; presenter notifications reach them through OnPresenterMonitorUpdated.
        /// </summary>
        public event EventHandler<MonitorUpdatedEventArgs> MonitorUpdated
        {
            add { monitorUpdated += value; }
            remove { monitorUpdated -= value; }
        }
        public bool IsDemoOrOffline { get => presenter.IsDemoOrOffline; set => presenter.IsDemoOrOffline = value; }
        public IServer OPCServer { get => presenter.OPCServer; set => presenter.OPCServer = value; }
        public LaunchSelectionDialog LaunchDialog { get => presenter.LaunchDialog; set => presenter.LaunchDialog = value; }

        /// <summary>
        /// Returns the presenter's decision unchanged; the control adds no checks of its own before
        /// closing.
        /// </summary>
        public bool CanClose()
        {
            return presenter.CanClose();
        }

        public bool PauseDataReading { get => presenter.PauseDataReading; set => presenter.PauseDataReading = value; }

        public void ShutDown()
        {
            presenter.ShutDown();
        }

        public void HostSizeChanged()
        {
            presenter.HostSizeChanged();
        }

        /// <summary>
        /// The boolean result comes straight from the presenter; this control takes no action of
        /// its own on failure.
        /// </summary>
        public bool InitialiseMonitor()
        {
            return presenter.InitialiseMonitor();

        }

        public void OpenMonitorFile()
        {
            presenter.OpenMonitorFile();
        }
        public bool LockMonitor(bool lockState)
        {
            return presenter.LockMonitor(lockState);
        }

        public void DrivesReconnected()
        {
            presenter.DrivesReconnected();
        }

        /// <summary>
        /// Read-only here; the length is whatever the presenter reports at the time of the call.
        /// </summary>
        public int DataBufferLength => presenter.DataBufferLength;

        public void FetchDataIntoDisplayBuffer(int signal)
        {
            presenter.FetchDataIntoDisplayBuffer(signal);
        }

        public double GetMeasurementTimeInSeconds()
        {
            return presenter.GetMeasurementTimeInSeconds();
        }

        public double GetTemporaryFileSizeMB()
        {
            return presenter.GetTemporaryFileSizeMB();
        }
        public double[] ActualMin { get => presenter.ActualMin; set => presenter.ActualMin = value; }
        public double[] ActualMax { get => presenter.ActualMax; set => presenter.ActualMax = value; }
        public bool ShowMeasuringPoints { get => presenter.ShowMeasuringPoints; set => presenter.ShowMeasuringPoints = value; }
        public bool ShowMeasuringPointValues { get => presenter.ShowMeasuringPointValues; set => presenter.ShowMeasuringPointValues = value; }
        public MonitorState MonitorState { get => presenter.MonitorState; set => presenter.MonitorState = value; }
        public MonitorMode MonitorMode { get => presenter.MonitorMode; set => presenter.MonitorMode = value; }
        public int MaxNumberOfSignals => presenter.MaxNumberOfSignals;

        public List<ISignal> Signals { get => presenter.Signals; set => presenter.Signals = value; }
        public List<IArithmeticSignal> ArithmeticSignals { get => presenter.ArithmeticSignals; set => presenter.ArithmeticSignals = value; }

        /// <summary>
        /// These read-only properties give the host the scroll bar instances while the fields stay
        /// internal.
        /// </summary>
        public HScrollBar HScrollBar => hScrollBar;
        public VScrollBar VScrollBar => vScrollBar;

        /// <summary>
        /// Attach runs before the subscription, so the presenter already knows its view by the
        /// time it can raise MonitorUpdated. With a null presenter, the wiring is skipped but the
        /// widgets are still built.
        /// </summary>
        public MonitorControl(IMonitorControlPresenter presenter)
        {
            if (presenter != null)
            {
                this.presenter = (MonitorControlPresenter)presenter;
                presenter.Attach(this);
                // Removing the handler before adding it means the same handler is not attached
                // twice, provided the presenter's event combines delegates in the standard way.
                presenter.MonitorUpdated -= OnPresenterMonitorUpdated;
                presenter.MonitorUpdated += OnPresenterMonitorUpdated;
            }

            // Builds the widgets. comboActiveSignal has to exist before the KeyPress handler below
            // is attached, so this call must come first.
            InitializeComponent();
            comboActiveSignal.KeyPress += new KeyPressEventHandler(this.comboActiveSignal_KeyPress);
        }
        /// <summary>
        /// Replacing the character with '\0' discards every typed character, so the selected signal
        /// cannot be changed by typing text. Keys that produce no character, such as the arrow
        /// keys, raise no KeyPress and are not affected.
        /// </summary>
        private void comboActiveSignal_KeyPress(object c, KeyPressEventArgs e)
        {
            e.KeyChar = '\0';
        }

        /// <summary>
        /// Always passes true as the presenter's second argument, so hosts calling through the
        /// control cannot choose the other value.
        /// </summary>
        public void SaveConfiguration(string fileName) => presenter.SaveConfiguration(fileName, true);

        /// <summary>
        /// Passes on the sender the presenter supplied, not this control, so subscribers see the
        /// original source. With no subscribers, the null-conditional call does nothing.
        /// </summary>
        private void OnPresenterMonitorUpdated(object c, MonitorUpdatedEventArgs e)
        {
            monitorUpdated?.Invoke(c, e);
        }

        /// <summary>
        /// The only member kept in this class rather than in the presenter; it works even when no
        /// presenter was supplied.
        /// </summary>
        public ICustomLogger Logger { get => _logger; set => _logger = value; }
        public int XAxisLength { get => presenter.XAxisLength; set => presenter.XAxisLength = value; }
        public IDeviceDrive DriveOfSignals { get => presenter.DriveOfSignals; set => presenter.DriveOfSignals = value; }
        /// <summary>
        /// The configuration text is handed over as given; any parsing and applying happen in the
        /// presenter.
        /// </summary>
        public void ProcessConfiguration(string monitorConfiguration) => presenter.ProcessConfiguration(monitorConfiguration);
        public IMonitorSetting MonitorSettings { get => presenter.MonitorSettings; set => presenter.MonitorSettings = value; }
        public bool AbortSearching { get => presenter.AbortSearching; set => presenter.AbortSearching = value; }

        public void AddParameters(List<ParameterBaseDTO> parameterDtoList)
        {
            presenter.AddParameters(parameterDtoList);
        }

        /// <summary>
        /// parSource defaults to null and is passed on as is; the returned signal is the
        /// presenter's result.
        /// </summary>
        public ISignal AddParameter(ParameterBaseDTO parameterBaseDTO, bool saveConfiguration, IDriveParameterSource parSource = null)
        {
            return presenter.AddParameter(parameterBaseDTO, saveConfiguration, parSource);
        }

        public void SetSignals(List<ISignal> signalList)
        {
            presenter.SetSignals(signalList);
        }

        /// <summary>
        /// The alignment calls keep no state here; the presenter tracks which position is being
        /// picked and when alignment runs or is cancelled.
        /// </summary>
        public void AlignCancelled() => presenter.AlignCancelled();
        public void SelectAlignmentPosition1() => presenter.SelectAlignmentPosition1();
        public void SelectAlignmentPosition2() => presenter.SelectAlignmentPosition2();

        /// <summary>
        /// Both ref arguments are passed through, so anything the presenter assigns to conf or
        /// samplesets is visible to the caller afterwards. The boolean result is returned
        /// unchanged.
        /// </summary>
        public bool ShowDataloggerData(uint sampleInterval_us, ref DataloggerConfiguration conf, ref DataloggerSampleSets samplesets, DateTime startTime) 
            => presenter.ShowDataloggerData(sampleInterval_us, ref conf, ref samplesets, startTime);

        public void Align() => presenter.Align();

        /// <summary>
        /// Stops through the presenter, the same as the other monitor actions; the control keeps no
        /// monitor state of its own.
        /// </summary>
        public void StopMonitorExternal()
        {
            presenter.StopMonitorExternal();
        }

        /// <summary>
        /// Like the other Handle methods, this passes the original sender and arguments, so the
        /// presenter can tell which widget raised the drag event and can set e.Effect or read
        /// e.Data itself.
        /// </summary>
        private void HandleDragDrop(object c, DragEventArgs e)
        {
            presenter.MonitorControl_DragDrop(c, e);
        }

        private void HandleDragEnter(object c, DragEventArgs e)
        {
            presenter.MonitorControl_DragEnter(c, e);
        }

        /// <summary>
        /// paintTimer is a Windows Forms timer, so its ticks arrive on the UI thread, and the
        /// presenter can touch the widgets directly when handling them.
        /// </summary>
        private void HandleTimerTick(object c, EventArgs e)
        {
            presenter.PaintTimer_Tick(c, e);
        }

        /// <summary>
        /// The presenter draws into e.Graphics itself; this control does no painting of its own.
        /// </summary>
        private void HandleChartPaint(object c, PaintEventArgs e)
        {
            presenter.chartCtrl_Paint(c, e);
        }

        private void HandleChartMouseMove(object c, MouseEventArgs e)
        {
            presenter.chartCtrl_MouseMove(c, e);
        }

        /// <summary>
        /// Resize handling belongs to the presenter, which keeps the scales and chart layout in
        /// step. HostSizeChanged is the separate entry point the host calls for its own size
        /// changes.
        /// </summary>
        private void HandleControlResize(object c, EventArgs e)
        {
            presenter.MonitorControl_Resize(c, e);
        }

        /// <summary>
        /// Scroll value changes go to the presenter, which decides which part of the data buffer to
        /// show.
        /// </summary>
        private void HandleHorizontalScrollValueChanged(object c, EventArgs e)
        {
            presenter.hScrollBar_ValueChanged(c, e);
        }

        private void HandleVerticalScrollValueChanged(object c, EventArgs e)
        {
            presenter.vScrollBar_ValueChanged(c, e);
        }

        private void HandleChartMouseDown(object c, MouseEventArgs e)
        {
            presenter.chartCtrl_MouseDown(c, e);
        }

        private void HandleHorizontalScalePaint(object c, PaintEventArgs e)
        {
            presenter.horzScale_Paint(c, e);
        }

        private void HandleChartMouseUp(object c, MouseEventArgs e)
        {
            presenter.chartCtrl_MouseUp(c, e);
        }

        /// <summary>
        /// The cursor strip has its own mouse handlers, separate from the chart's, so the presenter
        /// can tell cursor dragging apart from chart interaction.
        /// </summary>
        private void HandleCursorMouseDown(object c, MouseEventArgs e)
        {
            presenter.cursorCtrl_MouseDown(c, e);
        }

        private void HandleCursorMouseMove(object c, MouseEventArgs e)
        {
            presenter.cursorCtrl_MouseMove(c, e);
        }

        private void HandleVerticalScalePaint(object c, PaintEventArgs e)
        {
            presenter.vertScaleLeft_Paint(c, e);
        }

        /// <summary>
        /// Load handling also belongs to the presenter, which at that point can fill the widgets
        /// built in the constructor.
        /// </summary>
        private void HandleControlLoad(object c, EventArgs e)
        {
            presenter.MonitorControl_Load(c, e);
        }
    }
}

#endregion
