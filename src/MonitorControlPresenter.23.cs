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
            get { return _model.DriveOfSignals; }
            set { _model.DriveOfSignals = value; }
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
            if (monitorControl == null)
                return;

            if (_disposed || _model.MonitorState == MonitorState.running)
                return;

            if (!monitorControl.ToolboxButtonArithmeticSignals.Enabled)
                return;

            ArithmeticSignalsDialog.UpdateSignals();
            if (ArithmeticSignalsDialog.ShowDialog() == DialogResult.OK)
            {
                ApplyOperatorSelection();
                this.FetchDataIntoDisplayBuffer(-1);
            }

            monitorControl.ChartCtrl.Invalidate();
            InitLegend();
        }

        #region Displays
        private void UpdateDisplay(bool forceRefresh)
        {
            double cursorTime, needleTime;
            int left, labelWidth, resolution;
            string buf;
            DateTime time;

            if (monitorControl == null)
                return;

            monitorControl.CursorNameLabel.Font = monitorControl.Font;
            monitorControl.CursorValueLabel.Font = monitorControl.Font;
            monitorControl.NeedleNameLabel.Font = monitorControl.Font;
            monitorControl.NeedleValueLabel.Font = monitorControl.Font;

            // first cursor
            cursorTime = TimeAtPosition(GetLeftCursorPosition());
            if (GetLeftCursorPosition() < 0)
            {
                monitorControl.CursorNameLabel.Visible = false;
                monitorControl.CursorValueLabel.Visible = false;
            }
            else
            {
                if (forceRefresh || cursorTime != _model.OldSecondsLeft || GetLeftCursorPosition() != _model.OldCursorLeft)
                {
                    buf = "";
                    if (_model.Signals.Count > 0)
                    {
                        if (_model.SelectedSignalIndex < _model.Signals.Count)
                            buf = _model.Signals[_model.SelectedSignalIndex].Name;
                        else
                            buf = _model.ArithmeticSignals[_model.SelectedSignalIndex - _model.Signals.Count].Name;
                        time = _model.StartTime.AddSeconds(cursorTime);
                        buf = buf + " " + time.ToShortDateString() + " " + time.ToLongTimeString();
                    }
                    monitorControl.CursorNameLabel.Text = buf;
                    monitorControl.CursorNameLabel.Top = 0;
                    monitorControl.CursorNameLabel.Visible = true;
                    monitorControl.CursorNameLabel.BackColor = SystemColors.Info;
                    monitorControl.CursorNameLabel.BorderStyle = BorderStyle.None;

                    monitorControl.CursorValueLabel.Top = monitorControl.CursorNameLabel.Height;
                    monitorControl.CursorValueLabel.Visible = true;
                    monitorControl.CursorValueLabel.BackColor = SystemColors.Info;
                    monitorControl.CursorValueLabel.BorderStyle = BorderStyle.None;

                    resolution = Convert.ToInt32(_model.MonitorSettings.SampleInterval);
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
                    buf = buf + " : " + _model.LabelY1[_model.SelectedSignalIndex].Text;
                    monitorControl.CursorValueLabel.Text = buf;
                }

                if (monitorControl.CursorNameLabel.Width > monitorControl.CursorValueLabel.Width)
                    left = _model.ChartLeft + GetLeftCursorPosition() - 10 - monitorControl.CursorNameLabel.Width;
                else
                    left = _model.ChartLeft + GetLeftCursorPosition() - 10 - monitorControl.CursorValueLabel.Width;
                if (left < 0)
                    left = 0;
                monitorControl.CursorNameLabel.Left = left;
                monitorControl.CursorValueLabel.Left = left;
            }

            // second cursor
            needleTime = TimeAtPosition(GetRightCursorPosition());
            if (GetRightCursorPosition() >= monitorControl.ChartCtrl.Width)
            {
                monitorControl.NeedleNameLabel.Visible = false;
                monitorControl.NeedleValueLabel.Visible = false;
            }
            else
            {
                if (forceRefresh || needleTime != _model.OldSecondsRight || cursorTime != _model.OldSecondsLeft
                    || GetLeftCursorPosition() != _model.OldCursorLeft || GetRightCursorPosition() != _model.OldCursorRight)
                {
                    buf = "";
                    if (_model.Signals.Count > 0)
                    {
                        if (_model.SelectedSignalIndex < _model.Signals.Count)
                            buf = _model.Signals[_model.SelectedSignalIndex].Name;
                        else
                            buf = _model.ArithmeticSignals[_model.SelectedSignalIndex - _model.Signals.Count].Name;
                        time = _model.StartTime.AddSeconds(needleTime);
                        buf = buf + " " + time.ToShortDateString() + " " + time.ToLongTimeString();
                    }
                    monitorControl.NeedleNameLabel.Text = buf;
                    monitorControl.NeedleNameLabel.Top = 0;
                    monitorControl.NeedleNameLabel.Visible = true;
                    monitorControl.NeedleNameLabel.BackColor = SystemColors.Info;
                    monitorControl.NeedleNameLabel.BorderStyle = BorderStyle.None;

                    monitorControl.NeedleValueLabel.Top = monitorControl.NeedleNameLabel.Height;
                    monitorControl.NeedleValueLabel.Visible = true;
                    monitorControl.NeedleValueLabel.BackColor = SystemColors.Info;
                    monitorControl.NeedleValueLabel.BorderStyle = BorderStyle.None;

                    resolution = Convert.ToInt32(_model.MonitorSettings.SampleInterval);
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
                    buf = buf + " : " + _model.LabelY2[_model.SelectedSignalIndex].Text;
                    monitorControl.NeedleValueLabel.Text = buf;
                }

                labelWidth = monitorControl.NeedleValueLabel.Width;
                if (monitorControl.NeedleNameLabel.Width > monitorControl.NeedleValueLabel.Width)
                    labelWidth = monitorControl.NeedleNameLabel.Width;

                if (_model.CurWidthOnRight + monitorControl.ChartCtrl.Width - GetRightCursorPosition() - 20 >= labelWidth)
                    monitorControl.NeedleNameLabel.Left = _model.ChartLeft + GetRightCursorPosition() + 10;
                else if (GetRightCursorPosition() - GetLeftCursorPosition() - 20 >= labelWidth)
                    monitorControl.NeedleNameLabel.Left = _model.ChartLeft + GetRightCursorPosition() - 10 - labelWidth;
                else
                    monitorControl.NeedleNameLabel.Left = _model.ChartLeft + GetRightCursorPosition() + 10;
                monitorControl.NeedleValueLabel.Left = monitorControl.NeedleNameLabel.Left;
            }

            _model.OldSecondsLeft = cursorTime;
            _model.OldSecondsRight = needleTime;
            _model.OldCursorLeft = GetLeftCursorPosition();
            _model.OldCursorRight = GetRightCursorPosition();
        }
        #endregion
    }
}
