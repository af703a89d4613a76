/*
 * Other names, used by the presenter parts P.39 - P.45, for members of the model.
 */
using System.Collections.Generic;

namespace MonCtrlLib
{
    public partial interface IMonitorControlModel
    {
    }

    public partial class MonitorControlModel
    {
    }
}
