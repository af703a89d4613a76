/*
 * A small always-on-top WinForms dialog for setting horizontal and vertical zoom of a monitor
 * chart as percentages. Typing or picking a value in either combo box raises TextChanged; the
 * handler parses it, stores the factor and pushes it to the assigned IMonitorControl by adjusting
 * its scroll bars and redrawing. The X handler also refetches display data. The ZoomFactor setters
 * only store a value and show it in the box. ResetZoom returns the chart to 100% and restores each
 * signal's full value range. MonitorCtrl must be set first, because every handler returns early
 * while it is null.
 */
using Core.Lib.Extensions;
using Core.Lib.UserControls.MessageWindowServices;
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Forms;

namespace MonCtrlLib
{
    internal class DialogZoom : Form, IDialogZoom
    {
        /// <summary>
        /// Shows the critical message when a zoom below 100% is entered.
        /// </summary>
        private readonly IMessageWindowService _messageService;

        private IContainer components;
        private Label label_ZoomFactorX;
        private ComboBox comboBox_ZoomX;
        private Label label_ZoomFactorY;
        private ComboBox comboBox_ZoomY;
        private Button btOK;
        /// <summary>
        /// Zoom factors as plain ratios, so 1.0 means 100% and 1.5 means 150%.
        /// </summary>
        private double _zoomFactorX;
        private double _zoomFactorY;
        /// <summary>
        /// The chart this dialog drives. While it is null, the handlers and ResetZoom do nothing.
        /// </summary>
        private IMonitorControl _monitorCtrl;

        internal DialogZoom(IMessageWindowService messageWindowService)
        {
            _zoomFactorX = 1.0;
            _zoomFactorY = 1.0;

            _messageService = messageWindowService;

            InitializeComponent();

            comboBox_ZoomX.Items.AddRange(new object[] {
                "10%",
                "20%",
                "40%",
                "60%",
                "80%",
                "100%",
                "150%",
                "200%",
                "300%",
                "400%"});

            comboBox_ZoomY.Items.AddRange(new object[] {
                "10%",
                "20%",
                "40%",
                "60%",
                "80%",
                "100%",
                "150%",
                "200%",
                "300%",
                "400%"});

            // Index 5 is "100%", matching the initial factors of 1.0. The TextChanged this raises
            // changes nothing, because MonitorCtrl is still null here.
            comboBox_ZoomX.SelectedIndex = 5;
            comboBox_ZoomY.SelectedIndex = 5;
        }

        public ComboBox ComboZoomY { get => comboBox_ZoomY; }

        System.Drawing.Point IDialogZoom.Location { get => this.Location; set => this.Location = value; }

        public IMonitorControl MonitorCtrl { get => _monitorCtrl; set => _monitorCtrl = value; }

        public double ZoomFactorX
        {
            get { return _zoomFactorX; }
            set
            {
                _zoomFactorX = value;

                // Writes the whole percentage with no "%" sign, for example 1.5 gives 150 and
                // shows "150". Because the sign is missing, the TextChanged handler returns early,
                // so only the field and the colour change and the chart is not touched.
                comboBox_ZoomX.Text = Convert.ToString((int)(_zoomFactorX * 100.0) / 1.0);

                if (_zoomFactorX >= 1000.0)
                    comboBox_ZoomX.BackColor = System.Drawing.Color.Red;
                else
                    comboBox_ZoomX.BackColor = System.Drawing.Color.White;
            }
        }

        public double ZoomFactorY
        {
            get { return _zoomFactorY; }
            set
            {
                _zoomFactorY = value;

                comboBox_ZoomY.Text = Convert.ToString((int)(_zoomFactorY * 100.0) / 1.0);

                if (_zoomFactorY >= 1000.0)
                    comboBox_ZoomY.BackColor = System.Drawing.Color.Red;
                else
                    comboBox_ZoomY.BackColor = System.Drawing.Color.White;
            }
        }

        /// <summary>
        /// Does nothing when no chart is attached or both factors are already 1.0. Writing "100%"
        /// into both boxes runs the TextChanged handlers, which apply the 100% scroll and redraw
        /// logic before the fields and ranges are reset here.
        /// </summary>
        public void ResetZoom()
        {
            int n;

            if (MonitorCtrl == null)
                return;

            if (_zoomFactorX == 1.0 && _zoomFactorY == 1.0)
                return;

            this.comboBox_ZoomX.Text = "100%";

            this.comboBox_ZoomY.Text = "100%";

            // Keeps the horizontal scroll value below Maximum, or at 0 when Maximum is not
            // positive.
            if (MonitorCtrl.HScrollBar.Value >= MonitorCtrl.HScrollBar.Maximum)
            {
                if (MonitorCtrl.HScrollBar.Maximum > 0)
                    MonitorCtrl.HScrollBar.Value = MonitorCtrl.HScrollBar.Maximum - 1;
                else
                    MonitorCtrl.HScrollBar.Value = 0;
            }

            _zoomFactorX = 1.0;

            _zoomFactorY = 1.0;

            // ActualMin and ActualMax hold the plain signals first and then the arithmetic ones.
            // With 3 signals and 2 arithmetic signals, n = 4 reads ArithmeticSignals[1]. Both
            // arrays need at least the combined count of entries.
            for (n = 0; n < MonitorCtrl.Signals.Count + MonitorCtrl.ArithmeticSignals.Count; ++n)
            {
                if (n < MonitorCtrl.Signals.Count)
                {
                    MonitorCtrl.ActualMin[n] = MonitorCtrl.Signals[n].MinValue;
                    MonitorCtrl.ActualMax[n] = MonitorCtrl.Signals[n].MaxValue;
                }
                else
                {
                    MonitorCtrl.ActualMin[n] = MonitorCtrl.ArithmeticSignals[n - MonitorCtrl.Signals.Count].MinValue;
                    MonitorCtrl.ActualMax[n] = MonitorCtrl.ArithmeticSignals[n - MonitorCtrl.Signals.Count].MaxValue;
                }
            }

            MonitorCtrl.ShowMeasuringPoints = false;
            MonitorCtrl.ShowMeasuringPointValues = false;

            MonitorCtrl.ChartCtrl.Invalidate();
            MonitorCtrl.VertScaleLeft.Invalidate();
            MonitorCtrl.VertScaleRight.Invalidate();
        }

        /// <summary>
        /// Hides instead of closing, so the same instance keeps its state and can be shown again.
        /// </summary>
        private void OnButtonOK_Click(object sender, EventArgs e)
        {
            Hide();
        }

        private void OnComboBox_ZoomX_TextChanged(object sender, EventArgs e)
        {
            string s;
            double factor;

            if (MonitorCtrl == null) { return; }

            // Ignores partial input until it ends in "%", so typing "15" does nothing until "%" is
            // added.
            if (!comboBox_ZoomX.Text.EndsWith("%"))
                return;

            s = comboBox_ZoomX.Text.TrimEnd(new char[] { '%' }).Trim();

            try
            {
                // Text that cannot be parsed is dropped silently, and the previous factor stays in
                // place.
                factor = s.ConvertToDouble() / 100.0;
            }
            catch
            {
                return;
            }

            // Values below 100%, including every preset from 10% to 80%, show the message and fall
            // back to 1.0. Setting the text to "100%" raises this handler again with 1.0.
            if (factor < 1.0)
            {
                _messageService.ShowDialog(DialogType.Critical, new DialogConfiguration(MonitorControl.GetLangString("Error"), MonitorControl.GetLangString("Enter lower value"), new Guid("1AC21754-D1BA-45B7-8834-354807891577")));

                comboBox_ZoomX.Text = "100%";

                factor = 1.0;
            }

            _zoomFactorX = factor;

            if (_zoomFactorX >= 1000.0)
                comboBox_ZoomX.BackColor = System.Drawing.Color.Red;
            else
                comboBox_ZoomX.BackColor = System.Drawing.Color.White;

            // When the measurement time is not longer than XAxisLength, the view scrolls back to
            // the start before the data is refetched.
            if (MonitorCtrl.GetMeasurementTimeInSeconds() <= MonitorCtrl.XAxisLength)
            {
                MonitorCtrl.HScrollBar.Value = 0;
            }

            MonitorCtrl.FetchDataIntoDisplayBuffer(-1);
            MonitorCtrl.ChartCtrl.Invalidate();
            MonitorCtrl.HorzScale.Invalidate();
        }

        /// <summary>
        /// Loads the localized window title and button caption each time the Y box's visibility
        /// changes, for example when the form is shown.
        /// </summary>
        private void OnComboBox_ZoomY_VisibleChanged(object sender, EventArgs e)
        {
            this.Text = MonitorControl.GetLangString("Set Zoom");
            btOK.Text = MonitorControl.GetLangString("OK");
        }

        private void OnComboBox_ZoomY_TextChanged(object sender, EventArgs e)
        {
            string s;
            double factor;

            if (MonitorCtrl == null) { return; }

            if (!comboBox_ZoomY.Text.EndsWith("%"))
                return;

            s = comboBox_ZoomY.Text.TrimEnd(new char[] { '%' }).Trim();

            try
            {
                factor = s.ConvertToDouble() / 100.0;
            }
            catch
            {
                return;
            }

            if (factor < 1.0)
            {
                _messageService.ShowDialog(DialogType.Critical, new DialogConfiguration(MonitorControl.GetLangString("Information"), MonitorControl.GetLangString("Enter lower value"), new Guid("5B348467-2E11-4094-8FB7-03E8AF9D31EE")));

                comboBox_ZoomY.Text = "100%";

                factor = 1.0;
            }

            // The Y factor is capped at 10.0. Entering "1500%" gives 15.0, which stores 10.0 and
            // turns the box red.
            if (factor > 10.0)
            {
                comboBox_ZoomY.BackColor = System.Drawing.Color.Red;
                _zoomFactorY = 10.0;
            }
            else
            {
                comboBox_ZoomY.BackColor = System.Drawing.Color.White;
                _zoomFactorY = factor;
            }

            // The scroll range scales with the chart height. A factor of 2.0 on a 300-pixel chart
            // gives Maximum 600.
            MonitorCtrl.VScrollBar.Maximum = (int)(_zoomFactorY * MonitorCtrl.ChartCtrl.Height);

            if (_zoomFactorY > 1.0)
            {
                int previousValue = MonitorCtrl.VScrollBar.Value;

                try
                {
                    // Centres the view in the enlarged range, so (600 - 300) / 2 gives 150. If the
                    // scroll bar rejects the value, the previous position is restored and the
                    // error is logged.
                    MonitorCtrl.VScrollBar.Value = (MonitorCtrl.VScrollBar.Maximum - MonitorCtrl.ChartCtrl.Height) / 2;
                }
                catch (Exception ex)
                {
                    MonitorCtrl.VScrollBar.Value = previousValue;
                    Core.Lib.BaseClass.Logger.Instance.Error("Error hscroll is " + ex.Message);
                }
            }
            else
            {
                MonitorCtrl.VScrollBar.Value = 0;
            }

            MonitorCtrl.ChartCtrl.Invalidate();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The explicit IDialogZoom members forward to the Form's own Show, Hide and ShowDialog.
        /// </summary>
        void IDialogZoom.Show()
        {
            Show();
        }

        void IDialogZoom.Hide()
        {
            Hide();
        }

        DialogResult IDialogZoom.ShowDialog()
        {
            return ShowDialog();
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.label_ZoomFactorY = new System.Windows.Forms.Label();
            this.comboBox_ZoomY = new System.Windows.Forms.ComboBox();
            this.label_ZoomFactorX = new System.Windows.Forms.Label();
            this.comboBox_ZoomX = new System.Windows.Forms.ComboBox();
            this.btOK = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label_ZoomFactorY
            // 
            this.label_ZoomFactorY.AutoSize = true;
            this.label_ZoomFactorY.Location = new System.Drawing.Point(19, 46);
            this.label_ZoomFactorY.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label_ZoomFactorY.Name = "label18";
            this.label_ZoomFactorY.Size = new System.Drawing.Size(19, 17);
            this.label_ZoomFactorY.TabIndex = 19;
            this.label_ZoomFactorY.Text = "Y:";
            // 
            // comboBox_ZoomY
            // 
            this.comboBox_ZoomY.FormattingEnabled = true;
            this.comboBox_ZoomY.Location = new System.Drawing.Point(41, 42);
            this.comboBox_ZoomY.Margin = new System.Windows.Forms.Padding(4);
            this.comboBox_ZoomY.Name = "comboBox_ZoomY";
            this.comboBox_ZoomY.Size = new System.Drawing.Size(92, 24);
            this.comboBox_ZoomY.TabIndex = 20;
            this.comboBox_ZoomY.TextChanged += new System.EventHandler(this.OnComboBox_ZoomY_TextChanged);
            this.comboBox_ZoomY.VisibleChanged += new System.EventHandler(this.OnComboBox_ZoomY_VisibleChanged);
            // 
            // label_ZoomFactorX
            // 
            this.label_ZoomFactorX.AutoSize = true;
            this.label_ZoomFactorX.Location = new System.Drawing.Point(19, 13);
            this.label_ZoomFactorX.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label_ZoomFactorX.Name = "label_ZoomFactorX";
            this.label_ZoomFactorX.Size = new System.Drawing.Size(18, 17);
            this.label_ZoomFactorX.TabIndex = 18;
            this.label_ZoomFactorX.Text = "X:";
            // 
            // comboBox_ZoomX
            // 
            this.comboBox_ZoomX.FormattingEnabled = true;
            this.comboBox_ZoomX.Location = new System.Drawing.Point(41, 10);
            this.comboBox_ZoomX.Margin = new System.Windows.Forms.Padding(4);
            this.comboBox_ZoomX.Name = "comboBox_ZoomX";
            this.comboBox_ZoomX.Size = new System.Drawing.Size(92, 24);
            this.comboBox_ZoomX.TabIndex = 17;
            this.comboBox_ZoomX.TextChanged += new System.EventHandler(this.OnComboBox_ZoomX_TextChanged);
            // 
            // btOK
            // 
            this.btOK.Location = new System.Drawing.Point(41, 79);
            this.btOK.Name = "btOK";
            this.btOK.Size = new System.Drawing.Size(92, 23);
            this.btOK.TabIndex = 21;
            this.btOK.Text = "OK";
            this.btOK.UseVisualStyleBackColor = true;
            this.btOK.Click += new System.EventHandler(this.OnButtonOK_Click);
            // 
            // DialogZoom
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(159, 117);
            this.ControlBox = false;
            this.Controls.Add(this.btOK);
            this.Controls.Add(this.label_ZoomFactorY);
            this.Controls.Add(this.label_ZoomFactorX);
            this.Controls.Add(this.comboBox_ZoomX);
            this.Controls.Add(this.comboBox_ZoomY);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DialogZoom";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Set Zoom";
            this.TopMost = true;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
