/*
 * Other names, used by the presenter parts P.39 - P.45, for widgets of the monitor control.
 */
using System.Windows.Forms;

namespace MonCtrlLib
{
    public partial interface IMonitorControl
    {
    }

    public partial class MonitorControl
    {
        // Text box of the X scale (time range) and the time scale.

        // Search widgets.

        // Signal panel combos.

        // Layout: chart, scales, scroll bars, legend and its splitter, tool boxes.
    }
}
