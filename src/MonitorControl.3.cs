using System.IO.Abstractions;
using System.Windows.Forms;
using System.Drawing.Imaging;
using Core.Lib;


namespace MonCtrlLib
{
    public partial class MonitorControl : UserControl, IMonitorControl
    {
    }
}
