using System;
using System.Windows.Forms;

namespace MonCtrlLib
{
    /// <summary>
    /// Edits the chart style in a property grid. The grid works on a copy of the style; OK copies
    /// the edited values back into the style and redraws the monitor, Cancel leaves the style as
    /// it was.
    /// </summary>
    internal class DialogChartSetting : Form, IDialogChartSetting
    {
        private readonly PropertyGrid propertyGrid;
        private IMonitorControl monitorControl;
        private IMonCtrlStyle editedStyle;

        internal DialogChartSetting()
        {
            Text = MonitorControl.GetLangString("Chart configuration");
            Size = new System.Drawing.Size(420, 560);
            StartPosition = FormStartPosition.CenterParent;

            propertyGrid = new PropertyGrid { Dock = DockStyle.Fill };
            Button buttonOk = new Button { Text = MonitorControl.GetLangString("OK"), DialogResult = DialogResult.OK, Dock = DockStyle.Right };
            Button buttonCancel = new Button { Text = MonitorControl.GetLangString("Cancel"), DialogResult = DialogResult.Cancel, Dock = DockStyle.Right };
            Panel panelButtons = new Panel { Dock = DockStyle.Bottom, Height = 30 };
            panelButtons.Controls.Add(buttonOk);
            panelButtons.Controls.Add(buttonCancel);
            Controls.Add(propertyGrid);
            Controls.Add(panelButtons);
            AcceptButton = buttonOk;
            CancelButton = buttonCancel;
            buttonOk.Click += (s, e) =>
            {
                MonCtrlStyle.Restore(editedStyle);
                InvalidateAll(monitorControl as Control);
            };
        }

        /// <summary>
        /// Repaints the control and every control inside it (Mono's Invalidate(true) reaches the
        /// direct children only, not the chart and scales further down).
        /// </summary>
        private static void InvalidateAll(Control control)
        {
            if (control == null)
            {
                return;
            }

            control.Invalidate();
            foreach (Control child in control.Controls)
            {
                InvalidateAll(child);
            }
        }

        /// <summary>
        /// The monitor's style: the dialog edits a copy of it.
        /// </summary>
        public IMonCtrlStyle MonCtrlStyle { get; set; }

        public void SetupDialog(IMonitorControl monitorControl)
        {
            SetMonitorControl(monitorControl);
            SelectPropertyGrid(MonCtrlStyle);
        }

        public void SetMonitorControl(IMonitorControl monitorControl)
        {
            this.monitorControl = monitorControl;
        }

        public void SelectPropertyGrid(IMonCtrlStyle style)
        {
            editedStyle = style.Clone();
            propertyGrid.SelectedObject = editedStyle;
        }
    }
}
