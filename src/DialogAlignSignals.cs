/*
 * A small tool window with no alignment logic of its own: each button only forwards to the
 * IMonitorControl given to the constructor, and the monitor feeds the two picked times back
 * through Position1 and Position2, whose setters also refresh the labels. A close from the title
 * bar is refused and reported as AlignCancelled, so the form object survives and can be shown
 * again.
 */
using System.Drawing;
using System.Windows.Forms;

namespace MonCtrlLib
{
    /// <summary>
    /// Aligns the signals: the user takes position 1 and position 2 from the chart (the left
    /// cursor, through the monitor's SelectAlignmentPosition1/2), then Align shifts the data by
    /// their distance; Cancel leaves it unchanged.
    /// </summary>
    internal class DialogAlignSignals : Form, IDialogAlignSignals
    {
        private readonly Label labelPosition1;
        private readonly Label labelPosition2;
        /// <summary>
        /// The backing fields start at 0 while the labels start empty, so the labels show nothing
        /// until the monitor first assigns a position.
        /// </summary>
        private double position1;
        private double position2;

        internal DialogAlignSignals(IMonitorControl monitorControl)
        {
            Text = MonitorControl.GetLangString("Align signals");
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            ShowInTaskbar = false;
            TopMost = true;
            ClientSize = new Size(260, 110);

            Button buttonPosition1 = new Button { Text = MonitorControl.GetLangString("Position 1"), Location = new Point(10, 10), Width = 90 };
            Button buttonPosition2 = new Button { Text = MonitorControl.GetLangString("Position 2"), Location = new Point(10, 40), Width = 90 };
            Button buttonAlign = new Button { Text = MonitorControl.GetLangString("Align"), Location = new Point(10, 75), Width = 90 };
            Button buttonCancel = new Button { Text = MonitorControl.GetLangString("Cancel"), Location = new Point(110, 75), Width = 90 };
            labelPosition1 = new Label { Location = new Point(110, 14), AutoSize = true };
            labelPosition2 = new Label { Location = new Point(110, 44), AutoSize = true };
            buttonPosition1.Click += (s, e) => monitorControl.SelectAlignmentPosition1();
            buttonPosition2.Click += (s, e) => monitorControl.SelectAlignmentPosition2();
            buttonAlign.Click += (s, e) =>
            {
                // aligned: the alignment ends and the dialog closes as on Cancel
                monitorControl.Align();
                // Align has to run before AlignCancelled, because AlignCancelled is the same call
                // Cancel makes to end the alignment, so it comes last.
                monitorControl.AlignCancelled();
            };
            buttonCancel.Click += (s, e) => monitorControl.AlignCancelled();
            FormClosing += (s, e) =>
            {
                // Only closes that WinForms reports as UserClosing, such as the title-bar button,
                // become a cancel; closes for other reasons, such as application exit, still go
                // through.
                if (e.CloseReason == CloseReason.UserClosing)
                {
                    e.Cancel = true;
                    monitorControl.AlignCancelled();
                }
            };
            Controls.AddRange(new Control[] { buttonPosition1, buttonPosition2, buttonAlign, buttonCancel, labelPosition1, labelPosition2 });
        }

        public double Position1
        {
            get { return position1; }
            // The custom format prints three decimals and copies the trailing s literally, so
            // 1.23456 shows as 1.235 s, with the current culture's decimal separator.
            set { position1 = value; labelPosition1.Text = value.ToString("0.000 s"); }
        }

        public double Position2
        {
            get { return position2; }
            set { position2 = value; labelPosition2.Text = value.ToString("0.000 s"); }
        }
    }
}
