using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Diagnostics.CodeAnalysis;
using Core.Lib;
using Core.Lib.Interface;
using System.IO.Abstractions;

namespace MonCtrlLib
{
    public partial class MonitorControlPresenter : IMonitorControlPresenter, IDisposable
    {
        #region Class Variables & Properties
        public IDeviceDrive DriveOfSignals
        {
            get { return model.DriveOfSignals; }
            set { model.DriveOfSignals = value; }
        }
        #endregion

        /// <summary>
        /// Primary form event thrown when user clicks on arithmetic signals button
        /// allows the user to add/remove signals to/from chart display.
        /// </summary>
        /// <param name="sender">Tool button object</param>
        /// <param name="e">Arguements associated with the tool button clicked event</param>
        public void toolboxButtonArithmeticSignals_Click(object sender, EventArgs e)
        {
            if (view == null)
                return;

            if (_isShownInitially || model.MonitorState == MonitorState.running)
                return;

            if (!view.ToolboxButtonArithmeticSignals.Enabled)
                return;

            ArithmeticSignalsDialog.UpdateSignals();
            if (ArithmeticSignalsDialog.ShowDialog() == DialogResult.OK)
            {
                ApplyOperatorSelection();
                this.FetchDataIntoDisplayBuffer(-1);
            }

            view.ChartCtrl.Invalidate();
            InitLegend();
        }

        #region Displays
        private void UpdateDisplay(bool forceRefresh)
        {
            double cursorTime, needleTime;
            int left, labelWidth, resolution;
            string buf;
            DateTime time;

            if (view == null)
                return;

            view.CursorNameLabel.Font = view.Font;
            view.CursorValueLabel.Font = view.Font;
            view.NeedleNameLabel.Font = view.Font;
            view.NeedleValueLabel.Font = view.Font;

            // first cursor
            cursorTime = TimeAtPosition(DcVOSxvlrZ());
            if (DcVOSxvlrZ() < 0)
            {
                view.CursorNameLabel.Visible = false;
                view.CursorValueLabel.Visible = false;
            }
            else
            {
                if (forceRefresh || cursorTime != model.OldSecondsLeft || DcVOSxvlrZ() != model.OldCursorLeft)
                {
                    buf = "";
                    if (model.Signals.Count > 0)
                    {
                        if (model.SelectedSignalIndex < model.Signals.Count)
                            buf = model.Signals[model.SelectedSignalIndex].Name;
                        else
                            buf = model.ArithmeticSignals[model.SelectedSignalIndex - model.Signals.Count].Name;
                        time = model.StartTime.AddSeconds(cursorTime);
                        buf = buf + " " + time.ToShortDateString() + " " + time.ToLongTimeString();
                    }
                    view.CursorNameLabel.Text = buf;
                    view.CursorNameLabel.Top = 0;
                    view.CursorNameLabel.Visible = true;
                    view.CursorNameLabel.BackColor = SystemColors.Info;
                    view.CursorNameLabel.BorderStyle = BorderStyle.None;

                    view.CursorValueLabel.Top = view.CursorNameLabel.Height;
                    view.CursorValueLabel.Visible = true;
                    view.CursorValueLabel.BackColor = SystemColors.Info;
                    view.CursorValueLabel.BorderStyle = BorderStyle.None;

                    resolution = Convert.ToInt32(model.MonitorSettings.SampleInterval);
                    buf = "t1 = ";
                    if (resolution % 1000000 == 0)
                        buf += cursorTime.ToString();
                    else if (resolution % 100000 == 0)
                        buf += cursorTime.ToString("0.0");
                    else if (resolution % 10000 == 0)
                        buf += cursorTime.ToString("0.00");
                    else if (resolution % 1000 == 0)
                        buf += cursorTime.ToString("0.000");
                    else if (resolution % 100 == 0)
                        buf += cursorTime.ToString("0.0000");
                    else if (resolution % 10 == 0)
                        buf += cursorTime.ToString("0.00000");
                    else
                        buf += cursorTime.ToString("0.000000");
                    buf = buf + " : " + model.LabelY1[model.SelectedSignalIndex].Text;
                    view.CursorValueLabel.Text = buf;
                }

                if (view.CursorNameLabel.Width > view.CursorValueLabel.Width)
                    left = model.ChartLeft + DcVOSxvlrZ() - 10 - view.CursorNameLabel.Width;
                else
                    left = model.ChartLeft + DcVOSxvlrZ() - 10 - view.CursorValueLabel.Width;
                if (left < 0)
                    left = 0;
                view.CursorNameLabel.Left = left;
                view.CursorValueLabel.Left = left;
            }

            // second cursor
            needleTime = TimeAtPosition(GetNeedlePosition());
            if (GetNeedlePosition() >= view.ChartCtrl.Width)
            {
                view.NeedleNameLabel.Visible = false;
                view.NeedleValueLabel.Visible = false;
            }
            else
            {
                if (forceRefresh || needleTime != model.OldSecondsRight || cursorTime != model.OldSecondsLeft
                    || DcVOSxvlrZ() != model.OldCursorLeft || GetNeedlePosition() != model.OldCursorRight)
                {
                    buf = "";
                    if (model.Signals.Count > 0)
                    {
                        if (model.SelectedSignalIndex < model.Signals.Count)
                            buf = model.Signals[model.SelectedSignalIndex].Name;
                        else
                            buf = model.ArithmeticSignals[model.SelectedSignalIndex - model.Signals.Count].Name;
                        time = model.StartTime.AddSeconds(needleTime);
                        buf = buf + " " + time.ToShortDateString() + " " + time.ToLongTimeString();
                    }
                    view.NeedleNameLabel.Text = buf;
                    view.NeedleNameLabel.Top = 0;
                    view.NeedleNameLabel.Visible = true;
                    view.NeedleNameLabel.BackColor = SystemColors.Info;
                    view.NeedleNameLabel.BorderStyle = BorderStyle.None;

                    view.NeedleValueLabel.Top = view.NeedleNameLabel.Height;
                    view.NeedleValueLabel.Visible = true;
                    view.NeedleValueLabel.BackColor = SystemColors.Info;
                    view.NeedleValueLabel.BorderStyle = BorderStyle.None;

                    resolution = Convert.ToInt32(model.MonitorSettings.SampleInterval);
                    buf = "t2 = ";
                    if (resolution % 1000000 == 0)
                        buf += needleTime.ToString();
                    else if (resolution % 100000 == 0)
                        buf += needleTime.ToString("0.0");
                    else if (resolution % 10000 == 0)
                        buf += needleTime.ToString("0.00");
                    else if (resolution % 1000 == 0)
                        buf += needleTime.ToString("0.000");
                    else if (resolution % 100 == 0)
                        buf += needleTime.ToString("0.0000");
                    else if (resolution % 10 == 0)
                        buf += needleTime.ToString("0.00000");
                    else
                        buf += needleTime.ToString("0.000000");
                    buf = buf + " : " + model.LabelY2[model.SelectedSignalIndex].Text;
                    view.NeedleValueLabel.Text = buf;
                }

                labelWidth = view.NeedleValueLabel.Width;
                if (view.NeedleNameLabel.Width > view.NeedleValueLabel.Width)
                    labelWidth = view.NeedleNameLabel.Width;

                if (model.CurWidthOnRight + view.ChartCtrl.Width - GetNeedlePosition() - 20 >= labelWidth)
                    view.NeedleNameLabel.Left = model.ChartLeft + GetNeedlePosition() + 10;
                else if (GetNeedlePosition() - DcVOSxvlrZ() - 20 >= labelWidth)
                    view.NeedleNameLabel.Left = model.ChartLeft + GetNeedlePosition() - 10 - labelWidth;
                else
                    view.NeedleNameLabel.Left = model.ChartLeft + GetNeedlePosition() + 10;
                view.NeedleValueLabel.Left = view.NeedleNameLabel.Left;
            }

            model.OldSecondsLeft = cursorTime;
            model.OldSecondsRight = needleTime;
            model.OldCursorLeft = DcVOSxvlrZ();
            model.OldCursorRight = GetNeedlePosition();
        }
        #endregion
    }
}
