/*
 * Error codes, the clipboard copy, and the updates of the signal lists, axes, pens, font and
 * monitor mode that the configuration, splitter, signal panel and signal-adding handlers call.
 */
using System;
using System.Drawing;
using System.Windows;

namespace MonCtrlLib
{
    public partial class MonitorControlPresenter
    {
        /// <summary>
        /// Message ids of the dialogs shown by the configuration, search and copy handlers.
        /// </summary>
        private static class ErrorCodes
        {
            internal const string IdSignalSearchFailed = "6F1C3A52-2B7E-4C0D-9E51-3A8D0B7C4E21";
            internal const string CopyToClipboardFailure = "0B9E4D17-5A3C-4F62-8D2E-7C1A9B5E3F48";
            internal const string ConfigurationWhileMonitoring = "A47D2C85-1E9B-4B3F-A6C0-5D8E2F1B7C93";
        }

        /// <summary>Set while a signal is being placed at the top of the lists; the combo handlers wait.</summary>
        private bool isSignalGoingToAddedToTopPlace;

        /// <summary>Set while the X-scale text box is being filled by code; its key handlers wait.</summary>
        private bool _lastTextBoxIsFine;

        /// <summary>
        /// Puts the bitmap on the clipboard; false when the clipboard could not be reached.
        /// </summary>
        private static bool CopyBitmapToClipboard(Bitmap bitmap)
        {
            try
            {
                System.Windows.Forms.Clipboard.SetImage(bitmap);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Fills the active-signal combo and the signal combo of the signal panel again.
        /// </summary>
        private void UpdateSignalLists()
        {
            FillActiveSignalCombo();
            FillComboBoxWithSignalNames();
        }

        /// <summary>
        /// Shows every signal in its own range, from its minimum to its maximum (as a reset of the
        /// zoom does), or fitted to the measured values when auto scale is on.
        /// </summary>
        private void UpdateAxes()
        {
            if (_model.AutoScale)
            {
                UpdateActualRanges();
                return;
            }

            for (int n = 0; n < _model.Signals.Count; n++)
            {
                _model.ActualMin[n] = _model.Signals[n].MinValue;
                _model.ActualMax[n] = _model.Signals[n].MaxValue;
            }

            for (int i = 0; i < _model.ArithmeticSignals.Count; i++)
            {
                _model.ActualMin[_model.Signals.Count + i] = _model.ArithmeticSignals[i].MinValue;
                _model.ActualMax[_model.Signals.Count + i] = _model.ArithmeticSignals[i].MaxValue;
            }
        }

        /// <summary>
        /// Sizes the display buffer for the current signals, fetches the visible data again and
        /// repaints the chart and the legend.
        /// </summary>
        private void RedrawSignals()
        {
            ResetTraceBuffers();
            FetchDataIntoDisplayBuffer(-1);
            PrivateRepaint(true);
        }

        /// <summary>
        /// Called after the monitor mode (online, file, logger data) changed: tells the host, updates the toolbar and the file name label.
        /// </summary>
        private void UpdateMonitorMode()
        {
            OnMonitorModeChanged();
            UpdateFileNameLabel();
        }

        /// <summary>Signal of the signal combo whose pen colour the colour combo shows.</summary>
        private int penColorSignal = -1;

        /// <summary>
        /// Shows the pen of the selected signal in the colour combo when another signal was chosen
        /// (a change of the colour combo itself is kept) and repaints the active-signal sample line.
        /// </summary>
        private void UpdateSignalsPenColor()
        {
            if (monitorControl == null)
                return;

            if (penColorSignal != monitorControl.comboSignal.SelectedIndex)
            {
                penColorSignal = monitorControl.comboSignal.SelectedIndex;
                comboColor_update_text();
            }
            monitorControl.panelActiveSignal.Invalidate();
        }

        /// <summary>
        /// Uses the legend font of the style for the legend.
        /// </summary>
        private void AdjustFont()
        {
            if (monitorControl == null || MonCtrlStyle == null)
                return;

            monitorControl.listViewLegend.Font = MonCtrlStyle.LegendTextFont;
        }

        /// <summary>
        /// Fills the display buffer and repaints the chart.
        /// </summary>
        private void ReadyForDisplay()
        {
            FetchDataIntoDisplayBuffer(-1);
            monitorControl?.Invalidate(true);
        }

    }
}
