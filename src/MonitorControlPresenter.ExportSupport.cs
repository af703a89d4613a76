/*
 * The keys of the texts the export shows, the paint timer handler, and the small methods of the
 * export, align and datalogger handlers.
 */
using System;
using System.Globalization;
using System.Windows.Forms;

namespace MonCtrlLib
{
    public partial class MonitorControlPresenter
    {
        /// <summary>
        /// Keys of the monitor file headers that the export accepts; MonCtrl12 and MonCtrl10 are the
        /// headers the file writer (SaveFile) writes, for a Pro and for an Entry edition.
        /// </summary>
        private static class ApplicationName
        {
            internal const string MonCtrl38 = "MonCtrl38";
            internal const string MonCtrl30 = "MonCtrl30";
            internal const string MonCtrl16 = "MonCtrl16";
            internal const string MonCtrl12 = "XYZ1";
            internal const string MonCtrl10 = "XYZ0";
            internal const string MonCtrl08 = "MonCtrl08";
            internal const string MonCtrl07 = "MonCtrl07";
        }

        /// <summary>
        /// Encoded text number n: decodes nothing, gives the number as text.
        /// </summary>
        private static string SanitizeResultFiles(int n)
        {
            return n.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The paint timer of the view (20 ms): carries out a search asked for by the search
        /// buttons (1 forwards, 2 backwards), shows the datalogger data a host handed in
        /// (ShowDataloggerData), redraws the chart and the scales and fills an open signal list
        /// again while data arrive, and lays the control out again once the size reported by the
        /// host stays; starts and stops a recording by the start time and the measurement duration of
        /// the monitor settings.
        /// </summary>
        public void PaintTimer_Tick(object sender, EventArgs e)
        {
            if (monitorControl == null || _disposed)
                return;

            if (_model.AskedToSearch != 0)
            {
                bool backwards = _model.AskedToSearch == 2;
                _model.AskedToSearch = 0;
                SearchFromLevel(backwards);
            }

            if (_model.DataLoggerData != null)
                HandleDataloggerData();

            // the host reported a new size (HostSizeChanged): the layout follows once the size stays
            if (_model.SizeChanging > 0 && --_model.SizeChanging == 0)
            {
                MonitorControl_Resize(this, EventArgs.Empty);
                monitorControl.Invalidate(true);
            }

            // start at the start time, stop after the measurement duration; each condition then goes back to "by hand"
            object settings = _model.MonitorSettings;
            if (MonitorStart(settings) == StartStopCondition.byTime && zeitVergleichen(DateTime.Now, MonitorStartTime(settings)))
            {
                SetzeMonitorStart(settings, StartStopCondition.byHand);
                toolboxButtonStartMonitor_Click(this, EventArgs.Empty);
            }
            if (_model.MonitorState == MonitorState.running && MonitorKonfigStop(settings) == StartStopCondition.byTime
                && zeitVergleichen(DateTime.Now, _model.StartTime.AddSeconds(MonitorKonfigMessdauerInSekunden(settings))))
            {
                SetzeMonitorKonfigStop(settings, StartStopCondition.byHand);
                toolboxButtonStopMonitor_Click(this, EventArgs.Empty);
            }

            if (_model.MonitorState != MonitorState.running || _model.FreezeMonitor)
                return;

            if (_model.AutoScale)
                UpdateActualRanges();
            monitorControl.ChartCtrl?.Invalidate();
            monitorControl.HorzScale?.Invalidate();
            monitorControl.VertScaleLeft?.Invalidate();
            monitorControl.VertScaleRight?.Invalidate();

            // an open signal list follows the recording: filled again for each new sample
            NumericSignalList list = _model.NumericSignals;
            if (list != null && !list.IsDisposed && list.Visible && signalListCounter != _model.DisplayBufferFillIndex)
            {
                signalListCounter = _model.DisplayBufferFillIndex;
                refreshingSignalList = true;
                try
                {
                    toolboxButtonSignalList_Click(this, EventArgs.Empty);
                }
                finally
                {
                    refreshingSignalList = false;
                }
            }
        }

        /// <summary>Set while the paint timer fills the open signal list again (toolboxButtonSignalList_Click).</summary>
        private bool refreshingSignalList;

        /// <summary>The display buffer's fill index at which the paint timer last filled the signal list.</summary>
        private int signalListCounter;

        /// <summary>Culture of the numbers written by the export.</summary>
        private CultureInfo GetCultureInfo() => CultureInfo.CurrentCulture;

        /// <summary>
        /// Index of the sample under the left cursor: its time over the sample interval.
        /// </summary>
        private int GetCursorSample()
        {
            return (int)(1e+06 * TimeAtPosition(GetLeftCursorPosition()) / _model.MonitorSettings.SampleInterval);
        }

    }

    /// <summary>
    /// Texts shown by the export, looked up by key through the translation table; a key without a
    /// translation is shown as it is.
    /// </summary>
    internal static partial class Localization
    {
        internal static string MonitorExportGraphTo => MonitorControlPresenter.GetLangString(nameof(MonitorExportGraphTo));
        internal static string ExportWrongFileFormat => MonitorControlPresenter.GetLangString(nameof(ExportWrongFileFormat));
        internal static string ExportError => MonitorControlPresenter.GetLangString(nameof(ExportError));
        internal static string ExportErrorDetails => MonitorControlPresenter.GetLangString(nameof(ExportErrorDetails));
    }
}
