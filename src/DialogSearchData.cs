/*
 * A fixed progress window with no control box, so its title bar offers no way to close it; its
 * only action is Abort, which sets the monitor's AbortSearching flag and does nothing else,
 * leaving the search and the hiding of the window to whoever calls Show and Hide.
 */
using System.Windows.Forms;

namespace MonCtrlLib
{
    /// <summary>
    /// Shown while a search runs; Abort asks the monitor to stop searching.
    /// </summary>
    internal class DialogSearchData : Form, IDialogSearchData
    {
        internal DialogSearchData(IMonitorControl monitorControl)
        {
            Text = MonitorControl.GetLangString("Searching");
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ControlBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new System.Drawing.Size(220, 70);
            Controls.Add(new Label { Text = MonitorControl.GetLangString("Searching..."), Location = new System.Drawing.Point(10, 10), AutoSize = true });
            Button buttonAbort = new Button { Text = MonitorControl.GetLangString("Abort"), Location = new System.Drawing.Point(70, 36) };
            buttonAbort.Click += (s, e) => monitorControl.AbortSearching = true;
            Controls.Add(buttonAbort);
        }
    }
}
