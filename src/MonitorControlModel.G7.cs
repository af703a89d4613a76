/*
 * Other names, used by the presenter parts P.39 - P.45, for members of the model.
 */
using System.Collections.Generic;

namespace MonCtrlLib
{
    public partial interface IMonitorControlModel
    {
        List<ISignal> SelectedSignals { get; }
        IMonitorSetting TriggerSettings { get; }
        bool SuppressKeyPress { get; set; }
    }

    public partial class MonitorControlModel
    {
        /// <summary>The signals chosen for monitoring.</summary>
        public List<ISignal> SelectedSignals => Signals;

        /// <summary>The start / stop conditions live in the monitor settings.</summary>
        public IMonitorSetting TriggerSettings => MonitorSettings;

        /// <summary>Set by a key-down that the key-press handler is to swallow.</summary>
        public bool SuppressKeyPress { get => NonNumberEntered; set => NonNumberEntered = value; }
    }
}
