/*
 * The presenter's parts were written with other names for the same fields: each name here stands
 * for the declared field of MonitorControlPresenter.cs (or, for the view, the control itself, whose
 * widgets are internal to this assembly).
 */
using System;
using System.Collections.Generic;
using System.IO.Abstractions;
using System.Threading;
using Core.Lib.Interface;
using Core.Lib.UsageAnalytics;
using Core.Lib.UserControls.MessageWindowServices;

namespace MonCtrlLib
{
    public partial class MonitorControlPresenter
    {
        private IMonitorControlModel M5kwR2JPqD => _model;
        private MonitorControl VnowwtT27x => (MonitorControl)_view;
        private IMessageWindowService wj1wIKuZ2c => _messageWindowService;
        private ICustomLogger GdSwGeEhmU => _logger;
        private IFileSystem c43wBlxPJP => _fileSystem;
        private IMonitorControlConfigurationProvider y2CwUeJoYw => _configurationProvider;
        private Mutex PTcwtlpw6X => _m;
        private IUsageAnalyticsCollector uJOwir2dvd => _usageAnalyticsCollector;
        private EventHandler<MonitorUpdatedEventArgs> r3Zw1RcoO1 => MonitorUpdated;

        // Other parts name the same model, view, logger and message window service again.
        private IMonitorControlModel model => _model;
        private IMonitorControlModel _monitor => _model;
        private IMonitorControlModel monitorControlModel => _model;
        private MonitorControl view => VnowwtT27x;
        private MonitorControl monitorControl => VnowwtT27x;
        private MonitorControl monitorControlView => VnowwtT27x;
        private MonitorControl _monitorContrl => VnowwtT27x;
        private ICustomLogger logger => _logger;
        private IMessageWindowService messageWindowService => _messageWindowService;
        private IMessageWindowService _infoMessageBoxService => _messageWindowService;
        private IMessageWindowService _messageWindow => _messageWindowService;

        private static int a4dOiUTApC(int first, int second) => GreatestCommonDivisor(first, second);

        private static Dictionary<string, string> YP9woUkKhJ
        {
            get => _languageTranslations;
            set => _languageTranslations = value;
        }

        /// <summary>
        /// Set once the presenter is disposed; every handler returns at once after that.
        /// </summary>
        private bool hG8wK8s3FD;
        private bool _disposed { get => hG8wK8s3FD; set => hG8wK8s3FD = value; }
        private bool isDisposed { get => hG8wK8s3FD; set => hG8wK8s3FD = value; }
        private bool _isShownInitially { get => hG8wK8s3FD; set => hG8wK8s3FD = value; }
    }
}
