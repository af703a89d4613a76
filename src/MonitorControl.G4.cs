/*
 * Other names that the presenter parts P.19-P.23 use for widgets of the view: each one returns the
 * widget declared in MonitorControl.cs.
 */
using System.Windows.Forms;

namespace MonCtrlLib
{
    public partial interface IMonitorControl
    {
    }

    public partial class MonitorControl
    {
    }
}
