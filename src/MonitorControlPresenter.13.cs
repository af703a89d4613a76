using System;
using System.Windows.Forms;
using Core.Lib.Extensions;

namespace MonCtrlLib
{
  public partial class MonitorControlPresenter : IMonitorControlPresenter, IDisposable
  {
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private void Start()
    {
      if (VnowwtT27x == null)
      {
        return;
      }

      M5kwR2JPqD.ToolTip.AutoPopDelay = 5000;
      M5kwR2JPqD.ToolTip.InitialDelay = 1000;
      M5kwR2JPqD.ToolTip.ReshowDelay = 500;
      M5kwR2JPqD.ToolTip.ShowAlways = true;
      M5kwR2JPqD.ToolTip.RemoveAll();

      M5kwR2JPqD.ToolTip.SetToolTip(VnowwtT27x.toolboxButtonOpenFile, "".Translate());
      M5kwR2JPqD.ToolTip.SetToolTip(VnowwtT27x.toolboxButtonAutoScale, "".Translate());
      M5kwR2JPqD.ToolTip.SetToolTip(VnowwtT27x.toolboxButtonSignalList, "".Translate());
      M5kwR2JPqD.ToolTip.SetToolTip(VnowwtT27x.comboActiveSignal, "".Translate());
      M5kwR2JPqD.ToolTip.SetToolTip(VnowwtT27x.comboLineWidth, "".Translate());
      M5kwR2JPqD.ToolTip.SetToolTip(VnowwtT27x.comboLineStyle, "".Translate());
      M5kwR2JPqD.ToolTip.SetToolTip(VnowwtT27x.toolboxButtonZoom, "".Translate());
      M5kwR2JPqD.ToolTip.SetToolTip(VnowwtT27x.miniToolboxButtonResetZoom, "".Translate());
      M5kwR2JPqD.ToolTip.SetToolTip(VnowwtT27x.toolboxButtonResetZoom, "".Translate());
      M5kwR2JPqD.ToolTip.SetToolTip(VnowwtT27x.toolboxButtonPauseMonitor, "".Translate());
      M5kwR2JPqD.ToolTip.SetToolTip(VnowwtT27x.toolboxButtonSearchBackwards, "".Translate());
      M5kwR2JPqD.ToolTip.SetToolTip(VnowwtT27x.toolboxButtonSearchForwards, "".Translate());
      M5kwR2JPqD.ToolTip.SetToolTip(VnowwtT27x.toolboxButtonOpenLegend, "".Translate());
      M5kwR2JPqD.ToolTip.SetToolTip(VnowwtT27x.toolboxButtonCloseLegend, "".Translate());
      M5kwR2JPqD.ToolTip.SetToolTip(VnowwtT27x.toolboxButtonStopMonitor, "".Translate());
      M5kwR2JPqD.ToolTip.SetToolTip(VnowwtT27x.toolboxButtonSaveFile, "".Translate());
      M5kwR2JPqD.ToolTip.SetToolTip(VnowwtT27x.toolboxButtonMonitorConfiguration, "".Translate());
      M5kwR2JPqD.ToolTip.SetToolTip(VnowwtT27x.toolboxButtonChartConfiguration, "".Translate());
      M5kwR2JPqD.ToolTip.SetToolTip(VnowwtT27x.toolboxButtonShowMeasuringPoints, "".Translate());
      M5kwR2JPqD.ToolTip.SetToolTip(VnowwtT27x.toolboxButtonShowValues, "".Translate());
      M5kwR2JPqD.ToolTip.SetToolTip(VnowwtT27x.comboSignal, "".Translate());
      M5kwR2JPqD.ToolTip.SetToolTip(VnowwtT27x.toolboxButtonArithmeticSignals, "".Translate());
      M5kwR2JPqD.ToolTip.SetToolTip(VnowwtT27x.toolboxButtonChangeDrive, "".Translate());
      M5kwR2JPqD.ToolTip.SetToolTip(VnowwtT27x.toolboxButtonCopyToClipboard, "".Translate());
      M5kwR2JPqD.ToolTip.SetToolTip(VnowwtT27x.toolboxButtonExport, "".Translate());
      M5kwR2JPqD.ToolTip.SetToolTip(VnowwtT27x.toolboxButtonAddSignal, "".Translate());
      M5kwR2JPqD.ToolTip.SetToolTip(VnowwtT27x.toolboxButtonStartMonitor, "".Translate());
      M5kwR2JPqD.ToolTip.SetToolTip(VnowwtT27x.miniToolboxButtonStartMonitor, "".Translate());
      M5kwR2JPqD.ToolTip.SetToolTip(VnowwtT27x.miniToolboxButtonPauseMonitor, "".Translate());
      M5kwR2JPqD.ToolTip.SetToolTip(VnowwtT27x.miniToolboxButtonStopMonitor, "".Translate());
    }
    
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void MonitorControl_Paint(Object sender, PaintEventArgs e)
    {
      if (VnowwtT27x == null || hG8wK8s3FD || M5kwR2JPqD.IsLocked)
      {
        return;
      }

      if (e == null)
      {
        return;
      }

      if (M5kwR2JPqD.BackgroundBrush == null)
      {
        M5kwR2JPqD.BackgroundBrush = new System.Drawing.SolidBrush(System.Drawing.Color.Black);
      }

      e.Graphics.FillRectangle
      (
        M5kwR2JPqD.BackgroundBrush,
        0,
        0,
        VnowwtT27x.Width,
        VnowwtT27x.Height
      );
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void panelToolbox_Click(Object sender, EventArgs e)
    {
      if (VnowwtT27x == null)
      {
        return;
      }

      if (hG8wK8s3FD || M5kwR2JPqD.IsLocked)
      {
        return;
      }

      VnowwtT27x.panelToolbox.Focus();
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void panelMonitorControls_Click(Object sender, EventArgs e)
    {
      if (VnowwtT27x == null)
      {
        return;
      }

      if (hG8wK8s3FD || M5kwR2JPqD.IsLocked)
      {
        return;
      }

      VnowwtT27x.panelMonitorControls.Focus();
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void panelActiveSignal_Click(Object sender, EventArgs e)
    {
      if (VnowwtT27x == null)
      {
        return;
      }

      if (hG8wK8s3FD || M5kwR2JPqD.IsLocked)
      {
        return;
      }

      VnowwtT27x.panelActiveSignal.Focus();
    }



    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void MonitorControl_MouseDown(Object sender, MouseEventArgs e)
    {
      if (hG8wK8s3FD)
      {
        return;
      }

      if (M5kwR2JPqD.IsLocked)
      {
        return;
      }
      VnowwtT27x.panelMonitorControls.Focus();
    }

    public int XAxisLength
    {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      get => M5kwR2JPqD.XAxisLength;
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      set => M5kwR2JPqD.XAxisLength = value;
    }
  }
}
