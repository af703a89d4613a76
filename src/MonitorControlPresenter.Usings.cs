using System;

using System.IO.Abstractions;
using System.IO.Ports;
using System.Windows;
using System.Windows.Forms;


using Core.Lib.UserControls;
using Core.Lib.UserControls.MessageWindowServices;




namespace MonCtrlLib
{
    public partial class MonitorControlPresenter : IMonitorControlPresenter, IDisposable
    {
    }
}
