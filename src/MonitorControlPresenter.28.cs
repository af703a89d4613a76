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
            if (VnowwtT27x == null || hG8wK8s3FD || M5kwR2JPqD.IsLocked)
            {
                return;
            }
            if (!VnowwtT27x.toolboxButtonAutoScale.Enabled)
            {
                VnowwtT27x.toolboxButtonAutoScale.Image = Properties.Resources.AutoScaleDisabled;
                M5kwR2JPqD.AutoScale = false;
                VnowwtT27x.VScrollBar.Enabled = true;
                return;
            }
            M5kwR2JPqD.AutoScale = !M5kwR2JPqD.AutoScale;
            VnowwtT27x.VScrollBar.Enabled = !M5kwR2JPqD.AutoScale;
            if (M5kwR2JPqD.AutoScale)
            {
                VnowwtT27x.toolboxButtonAutoScale.Image = Properties.Resources.AutoScaleOn;
                ZoomDialog.ZoomFactorY = 1d;
                UpdateActualRanges();
                M5kwR2JPqD.ToolTip.SetToolTip(VnowwtT27x.toolboxButtonAutoScale, Translator.Translate(""));
                VnowwtT27x.ChartCtrl.Invalidate();
            }
            else
            {
                VnowwtT27x.toolboxButtonAutoScale.Image = Properties.Resources.AutoScaleOff;
                M5kwR2JPqD.ToolTip.SetToolTip(VnowwtT27x.toolboxButtonAutoScale, Translator.Translate(""));
            }
            VnowwtT27x.VertScaleLeft.Invalidate();
            VnowwtT27x.HorzScale.Invalidate();
            OpenLegend(true);
            ResizeMonitorControl();
            VnowwtT27x.ListViewLegend.Invalidate();
            VnowwtT27x.VertScaleRight.Invalidate();
        }

        /// <summary>
        /// The main toolboxes show signal list button has been pressed.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void toolboxButtonSignalList_Click(System.Object sender, System.EventArgs e)
        {
            if (VnowwtT27x == null || hG8wK8s3FD || M5kwR2JPqD.IsLocked)
            {
                return;
            }

            int rows = 1 + (int)Math.Ceiling(GetViewableSampleCount());
            if (M5kwR2JPqD.DisplayBufferDataCounter < rows)
            {
                rows = M5kwR2JPqD.DisplayBufferDataCounter;
            }

            double time = TimeAtPosition(VnowwtT27x.ChartCtrl.Width);
            if (rows < 1)
            {
                return;
            }

            if (refreshingSignalList)
            {
                // the open window is filled again (paint timer)
                M5kwR2JPqD.SignalListForm.ListViewSignals.Clear();
            }
            else
            {
                if (M5kwR2JPqD.SignalListForm != null)
                {
                    M5kwR2JPqD.SignalListForm.Dispose();
                }
                M5kwR2JPqD.SignalListForm = new NumericSignalList();
                M5kwR2JPqD.SignalListForm.Show();
                M5kwR2JPqD.SignalListForm.Cursor = Cursors.WaitCursor;
                Cursor.Position = new System.Drawing.Point(M5kwR2JPqD.SignalListForm.Left + M5kwR2JPqD.SignalListForm.Width / 2, M5kwR2JPqD.SignalListForm.Top + M5kwR2JPqD.SignalListForm.Height / 2);
            }

            System.Windows.Forms.ListView v = (System.Windows.Forms.ListView)M5kwR2JPqD.SignalListForm.ListViewSignals;
            M5kwR2JPqD.SignalListForm.Text = Translator.Translate("");

            v.Columns.Add(Translator.Translate("SigName"), 70, HorizontalAlignment.Left);
            for (int idx = 0; idx < M5kwR2JPqD.Signals.Count + M5kwR2JPqD.ArithmeticSignals.Count; idx++)
            {
                v.Columns.Add(idx < M5kwR2JPqD.Signals.Count ? M5kwR2JPqD.Signals[idx].Name : M5kwR2JPqD.ArithmeticSignals[idx - M5kwR2JPqD.Signals.Count].Name, 100, HorizontalAlignment.Left);
            }

            VnowwtT27x.toolboxButtonSignalList.Enabled = false;

            System.Windows.Forms.ListViewItem[] itms = new System.Windows.Forms.ListViewItem[rows];
            int row = 0;
            int sample = M5kwR2JPqD.DisplayBufferFillIndex;

            while (rows > 0)
            {
                itms[row] = new System.Windows.Forms.ListViewItem("");
                itms[row].SubItems.Add("");

                long period = M5kwR2JPqD.MonitorSettings.SampleInterval;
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
                itms[row].SubItems[0].Text = time.ToString(format);

                if (itms[row].SubItems[0].Text[0] == '-')
                {
                    Array.Resize(ref itms, row);
                    break;
                }

                for (int sig = 0; sig < M5kwR2JPqD.Signals.Count + M5kwR2JPqD.ArithmeticSignals.Count; sig++)
                {
                    if (sig > M5kwR2JPqD.DisplayBuffer.GetUpperBound(0))
                    {
                        break;
                    }
                    itms[row].SubItems.Add("");
                    double value = M5kwR2JPqD.DisplayBuffer[sig, sample];
                    if (value == 9.87654321e+09 || value == 1.122334455667789e+17)
                    {
                        itms[row].SubItems[sig + 1].Text = "";
                    }
                    else
                    {
                        itms[row].SubItems[sig + 1].Text = sig < M5kwR2JPqD.Signals.Count ? M5kwR2JPqD.Signals[sig].GetValueAsString(value) : M5kwR2JPqD.ArithmeticSignals[sig - M5kwR2JPqD.Signals.Count].GetValueAsString(value);
                    }
                }

                row++;
                time -= M5kwR2JPqD.MonitorSettings.SampleInterval / 1e6;
                sample--;
                if (sample < 0)
                {
                    sample = M5kwR2JPqD.DisplayBufferLen - 1;
                }
                rows--;
            }

            v.Items.AddRange(itms);
            M5kwR2JPqD.SignalListForm.Cursor = Cursors.Default;
            VnowwtT27x.toolboxButtonSignalList.Enabled = true;
        }

        /// <summary>
        /// The main toolbars show controls/configure button has been preessed to allow user to launch any control/composer or run-time location/def. dialogs.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void toolboxButtonShowControls_Click(System.Object sender, System.EventArgs e)
        {
            if (VnowwtT27x == null || hG8wK8s3FD)
            {
            }
            else if (M5kwR2JPqD.IsLocked)
            {
                return;
            }
            else
            {
                VnowwtT27x.PanelMonitorControls.Visible = true;
                ResizeMonitorControl();
            }
        }

        /// <summary>
        /// The main toolbars hide controls/configure button has been pressed to hide control/composer run-time location/def. dialogs.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void toolboxButtonHideControls_Click(System.Object sender, System.EventArgs e)
        {
            if (VnowwtT27x == null || hG8wK8s3FD)
            {
            }
            else if (M5kwR2JPqD.IsLocked)
            {
                return;
            }
            else
            {
                VnowwtT27x.PanelMonitorControls.Visible = false;
                ResizeMonitorControl();
            }
        }

        /// <summary>
        /// The mini toolboxes start monitoring button has been pressed to allow user to start monitor data activity...
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void miniToolboxButtonStartMonitor_Click(object sender, System.EventArgs e)
        {
            if (hG8wK8s3FD)
            {
            }
            else if (M5kwR2JPqD.IsLocked)
            {
            }
            else
            {
                StartMonitor();
            }
        }
        /// <summary>
        /// The mini toolboxes pause control/composer button has been pressed to allow user to stop monitor data activity.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void miniToolboxButtonPauseMonitor_Click(object sender, System.EventArgs e)
        {
            if (hG8wK8s3FD)
            {
            }
            else if (M5kwR2JPqD.IsLocked)
            {
            }
            else
            {
                ButtonPauseMonitor();
            }
        }

        public void SaveDefaultConfiguration(bool saveWhenNoSignals)
        {
            string defFile;
            if (ComposerVersion == ComposerVersion.Entry)
            {
                defFile = c43wBlxPJP.Path.Combine(Properties.Settings.Default.LayoutFolder, "Default_DLM_Layout.xml");
                SaveConfiguration(defFile, saveWhenNoSignals);
            }
            else if (ComposerVersion == ComposerVersion.Pro)
            {
                defFile = c43wBlxPJP.Path.Combine(Properties.Settings.Default.LayoutFolder, "Default_DCM_Layout.xml");
                SaveConfiguration(defFile, saveWhenNoSignals);
            }
        }

        private int ReadDefaultConfiguration()
        {
            string defFile;
            if (ComposerVersion == ComposerVersion.Pro)
            {
                defFile = c43wBlxPJP.Path.Combine(Properties.Settings.Default.LayoutFolder, "Default_DCM_Layout.xml");
                return ReadConfiguration(defFile, false);
            }
            else if (ComposerVersion == ComposerVersion.Entry)
            {
                defFile = c43wBlxPJP.Path.Combine(Properties.Settings.Default.LayoutFolder, "Default_DLM_Layout.xml");
                return ReadConfiguration(defFile, false);
            }
            return 0;
        }
        #endregion
    }
}
