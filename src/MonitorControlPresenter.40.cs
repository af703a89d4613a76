using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Core.Lib.UserControls.MessageWindowServices;
// ReSharper disable CommentTypo

namespace MonCtrlLib
{
    /// <summary>
    /// Presenter of the monitor control.
    /// </summary>
    // ReSharper disable once ClassTooBig
    public partial class MonitorControlPresenter : IMonitorControlPresenter, IDisposable
    {
        #region Private Methods
        /// <summary>
        /// Loads the specified configuration.
        /// </summary>
        /// <param name="c">The monitor configuration to be loaded.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        // ReSharper disable once CognitiveComplexity
        private int Load(IMonitorConfiguration c)
        {
            if (VnowwtT27x == null)
            {
                return -1;
            }

            M5kwR2JPqD.Signals.Clear();
            M5kwR2JPqD.ArithmeticSignals.Clear();

            // Settings, style and start time
            M5kwR2JPqD.MonitorSettings = c.MonitorSettings;
            M5kwR2JPqD.MonCtrlStyle.Restore(c.MonCtrlStyle);
            M5kwR2JPqD.StartTime = c.StartTime;

            // Check boxes of the legend
            for (int i = 0; i < M5kwR2JPqD.MaxNumberOfSignals; i++)
            {
                M5kwR2JPqD.CheckBoxShowSignal[i].Checked = c.CheckBoxShowSignal[i].Checked;
                M5kwR2JPqD.CheckBoxScaleValue[i].Checked = c.CheckBoxScaleValue[i].Checked;
            }

            M5kwR2JPqD.ArithmeticSignals = c.ArithmeticSignals;

            // Signals
            foreach (ISignal s in c.Signals)
            {
                if (s == null)
                {
                    continue;
                }

                if (yRmOMaSXZM(true) == System.Windows.MessageBoxResult.Cancel)
                {
                    return -1;
                }

                if (M5kwR2JPqD.MonitorMode == MonitorMode.FileData)
                {
                    wj1wIKuZ2c.ShowDialog
                    (
                        DialogType.Question
                        , new DialogConfiguration
                        (
                            string.Concat
                            (
                                "Continue to other signals: "
                                , Environment.NewLine + Environment.NewLine
                                , "?"
                            )
                            , "Load configuration"
                            , new Guid("00000000-0000-0000-0000-000000000001")
                            , System.Windows.MessageBoxButton.YesNo
                            , null
                            , null
                            , ContentDisplayMethod.Text
                            , null
                            , null
                        )
                        , null
                        , null
                    );

                    if (wj1wIKuZ2c.Result == System.Windows.MessageBoxResult.No)
                    {
                        return -1;
                    }

                    M5kwR2JPqD.Signals.Clear();
                    M5kwR2JPqD.ArithmeticSignals.Clear();

                    M5kwR2JPqD.MonitorMode = MonitorMode.OnLineData;
                    WbAOPIjTIq();
                }

                M5kwR2JPqD.MonitorSettings.StartCondition = StartStopCondition.byHand;
                M5kwR2JPqD.MonitorState = MonitorState.idle;

                MonitorMode monitorMode = M5kwR2JPqD.MonitorMode;
                M5kwR2JPqD.MonitorMode = MonitorMode.OnLineData;

                if (monitorMode != M5kwR2JPqD.MonitorMode)
                {
                    WbAOPIjTIq();
                }

                if (CheckAndDisplayExcessSignalsAddition())
                {
                    return -1;
                }

                M5kwR2JPqD.Signals.Add(s);
                M5kwR2JPqD.ActualMin[M5kwR2JPqD.Signals.Count - 1] = s.MinValue;
                M5kwR2JPqD.ActualMax[M5kwR2JPqD.Signals.Count - 1] = s.MaxValue;

                VnowwtT27x.comboActiveSignal.Items.Add
                (
                    new KeyValuePair<string, string>
                    (
                        $"Signal{M5kwR2JPqD.Signals.Count - 1}"
                        , $"{M5kwR2JPqD.Signals.Count - 1}: {s.Name}"
                    )
                );

                if (M5kwR2JPqD.Signals.Count == 1)
                {
                    VnowwtT27x.comboActiveSignal.SelectedIndex = 0;
                    M5kwR2JPqD.ActiveSignal = 0;
                }

                M5kwR2JPqD.MonitorSettings.StartCondition = StartStopCondition.byHand;
                M5kwR2JPqD.MonitorSettings.StopCondition = StartStopCondition.byHand;
                M5kwR2JPqD.MonitorState = MonitorState.idle;
            }

            return 0;
        }
        #endregion

        /// <summary>
        /// Splits the control mouse move.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="MouseEventArgs"/> instance containing the event data.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        // ReSharper disable once CognitiveComplexity
        public void splitCtrl_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e) //MonitorControl
        {
            if (VnowwtT27x == null || hG8wK8s3FD || e == null)
            {
                return;
            }

            Point p = new Point(e.X, e.Y);

            if (e.Button != System.Windows.Forms.MouseButtons.Left)
            {
                VnowwtT27x.Splitter.Cursor = Cursors.HSplit;
                return;
            }

            ListView signalListView = VnowwtT27x.listViewLegend;

            if (p.Y > 0)
            {
                if (signalListView.Items.Count > 0)
                {
                    Size s = signalListView.Size;

                    if (s.Height > 5 + (signalListView.Items.Count + 1) * signalListView.Items[0].Bounds.Height)
                    {
                        p.Y = 0;
                    }
                }
                else if (signalListView.Height > 30)
                {
                    p.Y = 0;
                }
            }
            else if (signalListView.Height < 19)
            {
                p.Y = 0;
                OpenLegend(false);
            }

            int k = signalListView.Height + p.Y;

            if (k > 192)
            {
                k = 192;
            }

            signalListView.Height = k;

            if (VnowwtT27x.Splitter.Top == signalListView.Bottom)
            {
                return;
            }

            VnowwtT27x.Splitter.Top = signalListView.Bottom;
            signalListView.Invalidate();
            VnowwtT27x.Splitter.Invalidate();
        }

        /// <summary>
        /// Splits the control paint.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="PaintEventArgs"/> instance containing the event data.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        // ReSharper disable once CognitiveComplexity
        public void splitCtrl_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            if (VnowwtT27x == null || hG8wK8s3FD || e == null)
            {
                return;
            }

            Control splitter = VnowwtT27x.Splitter;
            splitter.Enabled = M5kwR2JPqD.Signals.Count != 0;

            Pen pen = new Pen(Color.DarkGray);
            Pen linePen;

            if (M5kwR2JPqD.SplitCtrlActive)
            {
                linePen = new Pen(Color.YellowGreen);
            }
            else
            {
                linePen = new Pen(Color.Black);
            }

            for (int n = 0; n < 4; n++)
            {
                e.Graphics.DrawLine
                (
                    linePen
                    , 0
                    , splitter.Height / 2 - 1 + n
                    , splitter.Width
                    , splitter.Height / 2 - 1 + n
                );
            }

            // Grip circles in the center of the splitter
            e.Graphics.DrawEllipse(pen, splitter.Width / 2, 0, splitter.Height - 1, splitter.Height - 1);
            e.Graphics.DrawEllipse(pen, splitter.Width / 2 - splitter.Height, 0, splitter.Height - 1, splitter.Height - 1);
            e.Graphics.DrawEllipse(pen, splitter.Width / 2 + splitter.Height, 0, splitter.Height - 1, splitter.Height - 1);

            pen.Dispose();
            linePen.Dispose();
        }

        /// <summary>
        /// Splits the control mouse enter.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void splitCtrl_MouseEnter(object sender, EventArgs e)
        {
            if (VnowwtT27x == null || hG8wK8s3FD)
            {
                return;
            }

            M5kwR2JPqD.SplitCtrlActive = true;
            VnowwtT27x.Splitter.Invalidate();
        }
    }
}
