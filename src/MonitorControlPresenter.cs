/*
 * Presents a monitor view on top of a model, and most of its properties simply read and write the
 * model, so the model holds the state the background threads share. The constructor starts a
 * data-saving thread on Logging, tied to an AutoResetEvent on the model. ShutDown sets that event,
 * flags reading to stop, waits briefly for the update thread, then closes the monitor and saves
 * the default configuration. A view is set by Attach and cleared by Detach. Closing or opening a
 * file while the monitor is running or paused first asks or tells the user.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using Core.Lib.Interface;
using Core.Lib.UserControls.MessageWindowServices;
using Core.Lib.Utils;
using System.IO.Abstractions;
using Core.Lib.UserControls.Dialog.SelectDrive;
using Core.Lib.UsageAnalytics;

namespace MonCtrlLib
{
	public interface IMonitorControlPresenter
	{
		ComposerVersion ComposerVersion { get; set; }
		event EventHandler<MonitorUpdatedEventArgs> MonitorUpdated;
		MonitorState MonitorState { get; set; }
		bool IsDemoOrOffline { get; set; }
		IServer OPCServer { get; set; }
		LaunchSelectionDialog LaunchDialog { get; set; }
		void Attach(IMonitorControl view);
		void Detach();
		void ChangeTranslations(Dictionary<string, string> translations);
		bool CanClose();
		bool PauseDataReading { get; set; }
		void ShutDown();
		void HostSizeChanged();
		bool InitialiseMonitor();
		void OpenMonitorFile();
		bool LockMonitor(bool lockState);
    }

	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public partial class MonitorControlPresenter : IMonitorControlPresenter, IDisposable
	{
        /// <summary>
        /// Static, so one translation table serves every presenter instance and the last
        /// ChangeTranslations call wins for all of them.
        /// </summary>
        private static Dictionary<string, string> _languageTranslations;

		private IMonitorControl _view;

        private readonly IMonitorControlModel _model;

		private readonly IMonitorControlConfigurationProvider _configurationProvider;
		private readonly IMessageWindowService _messageWindowService;
		private readonly IFileSystem _fileSystem;
		private readonly IUsageAnalyticsCollector _usageAnalyticsCollector;
		private readonly ICustomLogger _logger;

		/// <summary>
		/// Being static, this single mutex is shared by every presenter in the process.
		/// </summary>
		private static readonly Mutex _stopDataReadingMutex = new Mutex();

		public event EventHandler<MonitorUpdatedEventArgs> MonitorUpdated;


		#region IOC Delegates

        /// <summary>
        /// Dialogs are built through these delegate fields rather than with new at each call site,
        /// so each construction lives in one replaceable place.
        /// </summary>
        private Func<bool, IDialogExportGraph> _createDialogExportGraph = b => new DialogExportGraph(b);

        private Func<IMonitorControl, int, IDialogSignalMask> _createDialogSignalMask =
                        (p, m) => new DialogSignalMask(p, m);

        private Func<IDialogSelecetDrive> _createDialogSelecetDrive = () => new DialogSelecetDrive();

        private Func<IDlgWait> _createDialogWait = () => new DlgWait();

        private Func<IMonitorControl, IDialogAlignSignals> _createDialogAlignSignals =
                        (p) => new DialogAlignSignals(p);

        private Func<IMonitorControl, IDialogSearchData> _createDialogSearchData = 
                        (p) => new DialogSearchData(p);

        private Func<IMonitorControl, IMessageWindowService,
                    IDialogArithmeticSignals> _createDialogArithmeticSignals =
                        (p, m) => new DialogArithmeticSignals(p, m);

        private Func<IMessageWindowService, IDialogMonitorSettings> _createDialogMonitorSettings = 
                         (m) => new DialogMonitorSettings(m);

        private Func<IDialogChartSetting> _createDialogChartSettings = () => new DialogChartSetting();

        private Func<IMessageWindowService, IDialogWait> _createWaitDialog = (m) => new DialogWait(m);

        private Func<IMessageWindowService, IDialogZoom> _createDialogZoom = (m) => new DialogZoom(m);


        #endregion

        public ComposerVersion ComposerVersion
        {
            get { return _model.ComposerVersion; }
            set { _model.ComposerVersion = value; }
        }

        private bool _demoDisabled;
		/// <summary>
		/// Default c'tor that injects a mocked/actual collaborator into the class
		/// </summary>
		/// <param name="logger"></param>
		/// <param name="messageWindowService"></param>
		/// <param name="model"></param>
		/// <param name="configurationProvider"></param>
		/// <param name="fileSystem"></param>
		/// <param name="usageAnalyticsCollector"></param>
		public MonitorControlPresenter(ICustomLogger logger,
			IMessageWindowService messageWindowService, IMonitorControlModel model, 
			IMonitorControlConfigurationProvider configurationProvider, 
			IFileSystem fileSystem, IUsageAnalyticsCollector usageAnalyticsCollector)
		{
			_logger = logger;

			_messageWindowService = messageWindowService;
            _model = model;

			_configurationProvider = configurationProvider;

			_fileSystem = fileSystem;

			_usageAnalyticsCollector = usageAnalyticsCollector;

			// With a null model no saving thread is started, but the other members use _model
			// without a check, so only construction tolerates null.
			if (_model != null)
			{
                // The event is created unsignalled and assigned before the thread starts, so
                // Logging can find it; ShutDown later calls Set on it.
                _model.DataSavingEvent = new AutoResetEvent(false);
				_model.DataSavingThread = new Thread(Logging);
				_model.DataSavingThread.Start();
			}
        }

		public void Attach(IMonitorControl view)
		{
			_view = view;
		}

		public void Detach()
		{
			_view = null;
		}


        public void ChangeTranslations(Dictionary<string, string> translations)
        {
            _languageTranslations = translations;
            // Only flags the model; nothing in this method refreshes any displayed text.
            _model.LanguageChanged = true;            
        }

        /// <summary>
        /// Look string up in dictionary and send back translated value
        /// </summary>
        /// <param name="sKey"> String to be translated </param>
        /// <returns> Translated string </returns>
        internal static string GetLangString(string sKey)
        {
            if (_languageTranslations != null)
            {
                // A missing key falls back to the key itself, so GetLangString("Close") with no
                // entry returns "Close". A null key throws here when a table is loaded, but is
                // returned as null when none is.
                return _languageTranslations.ContainsKey(sKey) ? _languageTranslations[sKey] : sKey;
            }

            return sKey;
        }

		public IServer OPCServer
		{
			get { return _model.OPCServer; }
			set { _model.OPCServer = value; }
		}

		public LaunchSelectionDialog LaunchDialog
		{
			get { return _model.LaunchDialog; }
			set { _model.LaunchDialog = value; }
		}

		public bool CanClose()
		{
			// Only running or paused needs confirmation; a stopped monitor closes at once but
			// still has its input disabled.
			if (_model.MonitorState == MonitorState.running || _model.MonitorState == MonitorState.paused)
			{
				_messageWindowService.ShowDialog(DialogType.Question,
					new DialogConfiguration(GetLangString(LoggerText.MsgBoxContentConfirmMonitorClose),
											GetLangString(LoggerText.MsgCaptionConfirmClose),
											new Guid("00000000-0000-0000-0000-000000000001"),
											MessageBoxButton.YesNo));

				// Answering No returns false with the state unchanged and input still enabled.
				if (_messageWindowService.Result == MessageBoxResult.No)
				{
					return false;
				}

				// The state is set to stopped before StopDataReading is called.
				_model.MonitorState = MonitorState.stopped;
				StopDataReading();
			}

			SetInputEnabled(false);
			return true;
		}

		public bool PauseDataReading
		{
			get { return _model.PauseDataReading; }
			set { _model.PauseDataReading = value; }
		}

		public bool IsDemoOrOffline
		{
			get { return _model.IsDemoOrOffLine; }
			set
			{
				// Only a change from true to false calls LeaveOfflineMode, and it runs before the
				// flag is cleared, so it still sees the offline state.
				if (_model.IsDemoOrOffLine && !value)
				{
					LeaveOfflineMode();
				}
				_model.IsDemoOrOffLine = value;
			}
		}

		public void ShutDown()
		{
			// The shutdown flag and Set come first, releasing the saving thread, before the
			// reading thread is told to stop.
			_model.IfApplicationIsShuttingDown = true;
			_model.DataSavingEvent.Set();
			_model.StopDataReadingThread = true;

			// Polls at most 30 times with 100 ms sleeps, so the wait ends after about 3 seconds
			// even if the thread keeps running.
			int i = 0;
			while (IsUpdateThreadRunning() && i < 30)
			{
				i++;
				Thread.Sleep(100);
			}

            if (_model.DataReadingThread != null) 
			{
                // Abort is called on any non-null reading thread, whether or not the wait above
                // saw it finish.
                _model.DataReadingThread.Abort();
			}

			CloseMonitor(false, true);
			SaveDefaultConfiguration(false);
		}

		/// <summary>
		///  Configures the monitor size to meet the host windows reported size.
		/// </summary>
		public void HostSizeChanged() 
		{
			if (_view != null)
			{
				// Raises SizeChanging to at least 10 and never lowers it: 4 becomes 10, while 15
				// stays 15. Nothing happens without an attached view.
				if (_model.SizeChanging < 10)
				{
					_model.SizeChanging = 10;
				}
			}
		}

		/// <summary>
		/// Initialise monitor and return true on success.
		/// </summary>
		/// <returns></returns>	
		public bool InitialiseMonitor()
		{
			// Always reports success; it only marks the composer ready.
			_model.IsComposerReadyToRun = true;

			return true;
		}

        public void OpenMonitorFile()
		{
			// Same states as CanClose, but here the user is only informed with an OK box after the
			// message is logged, and the monitor keeps running.
			if (_model.MonitorState == MonitorState.paused || _model.MonitorState == MonitorState.running)
			{
				_logger.Log(string.Concat(GetLangString(LoggerText.MsgMonitorFileOpenWhileRunning), ": ",
					GetLangString(LoggerText.MsgBoxContentConfirmMonitorClose)));

				_messageWindowService.ShowDialog(DialogType.Information, 
					new DialogConfiguration(
						GetLangString(LoggerText.MsgBoxContentConfirmMonitorClose), 
						GetLangString(LoggerText.MsgMonitorFileOpenWhileRunning),
						new Guid("00000000-0000-0000-0000-000000000002"),
						MessageBoxButton.OK));
				return;
			}

			OpenFileWithDialog();
		}

        public bool LockMonitor(Boolean lockState)
		{
            // Returns the value read back from the model rather than lockState.
            _model.IsLocked = lockState;
			return _model.IsLocked;
		}
	}
}
