/*
 * Handles the toolbar clicks of the monitor presenter: toggling auto-scale, filling a numeric
 * signal list window, showing or hiding the controls panel, starting or pausing monitoring, and
 * saving or reading the default layout file. Every click handler ignores the click once the
 * presenter is disposed or the model is locked. Handlers change model state, then invalidate the
 * affected views so they repaint. The signal list walks the circular display buffer backward from
 * its fill index, one row per sample. Each row's time counts down from the chart's right edge.
 */
#pragma warning disable IDE0051

using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.IO.Abstractions;
using System.Windows.Forms;

namespace MonCtrlLib
{
    public partial class MonitorControlPresenter : IMonitorControlPresenter, IDisposable
    {
        #region IMonitorControl Members

        /// <summary>
        /// The main toolbars auto-scale button has been clicked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void toolboxButtonAutoScale_Click(System.Object sender, System.EventArgs e)
        {
            if (monitorControl == null || _disposed || _model.IsLocked)
            {
                return;
            }
            // A disabled button does not toggle anything here: auto-scale is forced off and the
            // vertical scrollbar is re-enabled for manual scrolling.
            if (!monitorControl.toolboxButtonAutoScale.Enabled)
            {
                monitorControl.toolboxButtonAutoScale.Image = Properties.Resources.AutoScaleDisabled;
                _model.AutoScale = false;
                monitorControl.VScrollBar.Enabled = true;
                return;
            }
            _model.AutoScale = !_model.AutoScale;
            // The scrollbar is enabled only in manual mode, because auto-scale sets the vertical
            // range itself.
            monitorControl.VScrollBar.Enabled = !_model.AutoScale;
            if (_model.AutoScale)
            {
                monitorControl.toolboxButtonAutoScale.Image = Properties.Resources.AutoScaleOn;
                // Vertical zoom is reset to 1 before UpdateActualRanges, so the recomputed ranges
                // start from an unzoomed view.
                ZoomDialog.ZoomFactorY = 1d;
                UpdateActualRanges();
                _model.ToolTip.SetToolTip(monitorControl.toolboxButtonAutoScale, Translator.Translate(""));
                monitorControl.ChartCtrl.Invalidate();
            }
            else
            {
                monitorControl.toolboxButtonAutoScale.Image = Properties.Resources.AutoScaleOff;
                _model.ToolTip.SetToolTip(monitorControl.toolboxButtonAutoScale, Translator.Translate(""));
            }
            // The scales, legend and split layout are refreshed in both branches so they repaint
            // with the new scaling mode.
            monitorControl.VertScaleLeft.Invalidate();
            monitorControl.HorzScale.Invalidate();
            OpenLegend(true);
            AdjustSplitResult();
            monitorControl.ListViewLegend.Invalidate();
            monitorControl.VertScaleRight.Invalidate();
        }

        /// <summary>
        /// The main toolboxes show signal list button has been pressed.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void toolboxButtonSignalList_Click(System.Object sender, System.EventArgs e)
        {
            if (monitorControl == null || _disposed || _model.IsLocked)
            {
                return;
            }

            // One more row than the visible samples, rounded up, covers both ends of the visible
            // interval. With 12.3 visible samples this gives 1 + 13 = 14 rows, cut to 10 if only
            // 10 samples have been collected.
            int rows = 1 + (int)Math.Ceiling(GetViewableSampleCount());
            if (_model.DisplayBufferDataCounter < rows)
            {
                rows = _model.DisplayBufferDataCounter;
            }

            // The time of the chart's right edge labels the newest row; each later row steps back
            // one sample interval.
            double time = TimeAtPosition(monitorControl.ChartCtrl.Width);
            // With no collected data, it returns before any window is opened or cleared.
            if (rows < 1)
            {
                return;
            }

            // ListView.Clear removes columns as well as items, which is why the columns are added
            // again below on every call.
            if (refreshingSignalList)
            {
                // the open window is filled again (paint timer)
                _model.NumericSignals.ListViewSignals.Clear();
            }
            else
            {
                // Any earlier window is disposed and a new one is opened, with a wait cursor
                // placed at its centre while the list is built.
                if (_model.NumericSignals != null)
                {
                    _model.NumericSignals.Dispose();
                }
                _model.NumericSignals = new NumericSignalList();
                _model.NumericSignals.Show();
                _model.NumericSignals.Cursor = Cursors.WaitCursor;
                Cursor.Position = new System.Drawing.Point(_model.NumericSignals.Left + _model.NumericSignals.Width / 2, _model.NumericSignals.Top + _model.NumericSignals.Height / 2);
            }

            System.Windows.Forms.ListView v = _model.NumericSignals.ListViewSignals;
            _model.NumericSignals.Text = Translator.Translate("");

            // The first column holds the time. Then comes one column per signal: plain signals
            // first, then arithmetic ones, the same order used to index DisplayBuffer.
            v.Columns.Add(Translator.Translate("SigName"), 70, HorizontalAlignment.Left);
            for (int idx = 0; idx < _model.Signals.Count + _model.ArithmeticSignals.Count; idx++)
            {
                // With 3 plain and 2 arithmetic signals, idx 3 maps to ArithmeticSignals[0] and
                // idx 4 to ArithmeticSignals[1].
                v.Columns.Add(idx < _model.Signals.Count ? _model.Signals[idx].Name : _model.ArithmeticSignals[idx - _model.Signals.Count].Name, 100, HorizontalAlignment.Left);
            }

            // The button stays disabled while the rows are built and is enabled again once they
            // are added.
            monitorControl.toolboxButtonSignalList.Enabled = false;

            System.Windows.Forms.ListViewItem[] items = new System.Windows.Forms.ListViewItem[rows];
            int row = 0;
            // DisplayBuffer is read as a ring: the index starts at the fill index and moves
            // backward, wrapping from 0 to DisplayBufferLen - 1.
            int sample = _model.DisplayBufferFillIndex;

            while (rows > 0)
            {
                items[row] = new System.Windows.Forms.ListViewItem("");
                items[row].SubItems.Add("");

                // The time format is picked by the largest power of ten that divides the sample
                // interval. An interval of 250000 fails the 1000000 and 100000 tests and passes
                // the 10000 test, so the third branch is used.
                long period = _model.MonitorSettings.SampleInterval;
                string format;
                if (period % 1000000 == 0)
                {
                    format = "";
                }
                else if (period % 100000 == 0)
                {
                    format = "";
                }
                else if (period % 10000 == 0)
                {
                    format = "";
                }
                else if (period % 1000 == 0)
                {
                    format = "";
                }
                else if (period % 100 == 0)
                {
                    format = "";
                }
                else if (period % 10 == 0)
                {
                    format = "";
                }
                else
                {
                    format = "";
                }
                // SubItems[0] is the item's own text, shown in the time column.
                items[row].SubItems[0].Text = time.ToString(format);

                // A negative time means the walk has passed the start of the recording. The array
                // is cut to the rows filled so far, for example 5 of 14 planned, and the loop
                // ends.
                if (items[row].SubItems[0].Text[0] == '-')
                {
                    Array.Resize(ref items, row);
                    break;
                }

                for (int sig = 0; sig < _model.Signals.Count + _model.ArithmeticSignals.Count; sig++)
                {
                    // Signals beyond the first dimension of DisplayBuffer have no stored values,
                    // so the row stops there.
                    if (sig > _model.DisplayBuffer.GetUpperBound(0))
                    {
                        break;
                    }
                    items[row].SubItems.Add("");
                    double value = _model.DisplayBuffer[sig, sample];
                    // Cells holding the NO_DATA or DATA_MISSING marker are shown blank instead of
                    // being formatted.
                    if (value == MonitorControlModel.NO_DATA || value == MonitorControlModel.DATA_MISSING)
                    {
                        items[row].SubItems[sig + 1].Text = "";
                    }
                    else
                    {
                        // Each value is formatted by the signal that owns its column, using the
                        // same plain-then-arithmetic mapping as the headers.
                        items[row].SubItems[sig + 1].Text = sig < _model.Signals.Count ? _model.Signals[sig].GetValueAsString(value) : _model.ArithmeticSignals[sig - _model.Signals.Count].GetValueAsString(value);
                    }
                }

                row++;
                // The sample interval is in microseconds, so an interval of 20000 moves the time
                // back by 0.02 seconds.
                time -= _model.MonitorSettings.SampleInterval / 1e6;
                sample--;
                if (sample < 0)
                {
                    sample = _model.DisplayBufferLen - 1;
                }
                rows--;
            }

            // All rows are added in one AddRange call after the loop, not one item at a time.
            v.Items.AddRange(items);
            _model.NumericSignals.Cursor = Cursors.Default;
            monitorControl.toolboxButtonSignalList.Enabled = true;
        }

        /// <summary>
        /// The main toolbars show controls/configure button has been preessed to allow user to launch any control/composer or run-time location/def. dialogs.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void toolboxButtonShowControls_Click(System.Object sender, System.EventArgs e)
        {
            // With no view, or after disposal, the click does nothing. Otherwise the panel is
            // shown and AdjustSplitResult re-lays out the split around it.
            if (monitorControl == null || _disposed)
            {
            }
            else if (_model.IsLocked)
            {
                return;
            }
            else
            {
                monitorControl.PanelMonitorControls.Visible = true;
                AdjustSplitResult();
            }
        }

        /// <summary>
        /// The main toolbars hide controls/configure button has been pressed to hide control/composer run-time location/def. dialogs.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void toolboxButtonHideControls_Click(System.Object sender, System.EventArgs e)
        {
            // Mirrors the show handler; AdjustSplitResult gives the freed space back to the other
            // panes.
            if (monitorControl == null || _disposed)
            {
            }
            else if (_model.IsLocked)
            {
                return;
            }
            else
            {
                monitorControl.PanelMonitorControls.Visible = false;
                AdjustSplitResult();
            }
        }

        /// <summary>
        /// The mini toolboxes start monitoring button has been pressed to allow user to start monitor data activity...
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void miniToolboxButtonStartMonitor_Click(object sender, System.EventArgs e)
        {
            if (_disposed)
            {
            }
            else if (_model.IsLocked)
            {
            }
            else
            {
                // Monitoring is started only through ConfirmSaveBeforeMonitoring, never directly
                // from this handler.
                ConfirmSaveBeforeMonitoring();
            }
        }
        /// <summary>
        /// The mini toolboxes pause control/composer button has been pressed to allow user to stop monitor data activity.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void miniToolboxButtonPauseMonitor_Click(object sender, System.EventArgs e)
        {
            if (_disposed)
            {
            }
            else if (_model.IsLocked)
            {
            }
            else
            {
                ButtonPauseMonitor();
            }
        }

        /// <summary>
        /// Entry and Pro write different default file names in the layout folder; any other
        /// ComposerVersion saves nothing.
        /// </summary>
        public void SaveDefaultConfiguration(bool saveWhenNoSignals)
        {
            string defFile;
            if (ComposerVersion == ComposerVersion.Entry)
            {
                defFile = _fileSystem.Path.Combine(Properties.Settings.Default.LayoutFolder, "Default_DLM_Layout.xml");
                SaveConfiguration(defFile, saveWhenNoSignals);
            }
            else if (ComposerVersion == ComposerVersion.Pro)
            {
                defFile = _fileSystem.Path.Combine(Properties.Settings.Default.LayoutFolder, "Default_DCM_Layout.xml");
                SaveConfiguration(defFile, saveWhenNoSignals);
            }
        }

        /// <summary>
        /// Returns the result of ReadConfiguration for Pro or Entry, and 0 without reading any file
        /// for any other version.
        /// </summary>
        private int ReadDefaultConfiguration()
        {
            string defFile;
            if (ComposerVersion == ComposerVersion.Pro)
            {
                defFile = _fileSystem.Path.Combine(Properties.Settings.Default.LayoutFolder, "Default_DCM_Layout.xml");
                return ReadConfiguration(defFile, false);
            }
            else if (ComposerVersion == ComposerVersion.Entry)
            {
                defFile = _fileSystem.Path.Combine(Properties.Settings.Default.LayoutFolder, "Default_DLM_Layout.xml");
                return ReadConfiguration(defFile, false);
            }
            return 0;
        }
        #endregion
    }
}
