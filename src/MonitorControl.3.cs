using System.IO.Abstractions;
using System.Windows.Forms;
using System.Drawing.Imaging;
using ArithmeticLib;
using Core.Lib;
using Core.Lib.WinForms;
using static MonCtrlLib.UiUtility;


namespace MonCtrlLib
{
    public partial class MonitorControl : UserControl, IMonitorControl
    {
    }
}
