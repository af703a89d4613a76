/*
 * Lets callers show or hide the monitor settings dialog; call SetMonitorControl before showing it.
 */
using System.Windows.Forms;

namespace MonCtrlLib
{
    public interface IDialogMonitorSettings
    {
        DialogResult ShowDialog();

        void Show();

        void Hide();

        void SetMonitorControl(IMonitorControl value);
    }
}
