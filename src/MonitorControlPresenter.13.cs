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

      M5kwR2JPqD.ToolTip.SetToolTip(VnowwtT27x.toolboxButton, "".Translate());
      M5kwR2JPqD.ToolTip.SetToolTip(VnowwtT27x.scaleButton, "".Translate());
      M5kwR2JPqD.ToolTip.SetToolTip(VnowwtT27x.signalselectButton, "".Translate());
      M5kwR2JPqD.ToolTip.SetToolTip(VnowwtT27x.checkBoxActiveSignalsOnly, "".Translate());
      M5kwR2JPqD.ToolTip.SetToolTip(VnowwtT27x.trackBarWidth, "".Translate());
      M5kwR2JPqD.ToolTip.SetToolTip(VnowwtT27x.trackBarHeight, "".Translate());
      M5kwR2JPqD.ToolTip.SetToolTip(VnowwtT27x.buttonZoomIn, "".Translate());
      M5kwR2JPqD.ToolTip.SetToolTip(VnowwtT27x.buttonZoomOut, "".Translate());
      M5kwR2JPqD.ToolTip.SetToolTip(VnowwtT27x.buttonReset, "".Translate());
      M5kwR2JPqD.ToolTip.SetToolTip(VnowwtT27x.buttonPause, "".Translate());
      M5kwR2JPqD.ToolTip.SetToolTip(VnowwtT27x.buttonMoveLeft, "".Translate());
      M5kwR2JPqD.ToolTip.SetToolTip(VnowwtT27x.buttonMoveRight, "".Translate());
      M5kwR2JPqD.ToolTip.SetToolTip(VnowwtT27x.buttonMoveUp, "".Translate());
      M5kwR2JPqD.ToolTip.SetToolTip(VnowwtT27x.buttonMoveDown, "".Translate());
      M5kwR2JPqD.ToolTip.SetToolTip(VnowwtT27x.buttonClear, "".Translate());
      M5kwR2JPqD.ToolTip.SetToolTip(VnowwtT27x.buttonSave, "".Translate());
      M5kwR2JPqD.ToolTip.SetToolTip(VnowwtT27x.buttonSettings, "".Translate());
      M5kwR2JPqD.ToolTip.SetToolTip(VnowwtT27x.checkBoxGrid, "".Translate());
      M5kwR2JPqD.ToolTip.SetToolTip(VnowwtT27x.checkBoxAutoScale, "".Translate());
      M5kwR2JPqD.ToolTip.SetToolTip(VnowwtT27x.checkBoxTrigger, "".Translate());
      M5kwR2JPqD.ToolTip.SetToolTip(VnowwtT27x.comboBoxTriggerSignal, "".Translate());
      M5kwR2JPqD.ToolTip.SetToolTip(VnowwtT27x.numericTriggerLevel, "".Translate());
      M5kwR2JPqD.ToolTip.SetToolTip(VnowwtT27x.comboBoxTriggerMode, "".Translate());
      M5kwR2JPqD.ToolTip.SetToolTip(VnowwtT27x.checkBoxCursor, "".Translate());
      M5kwR2JPqD.ToolTip.SetToolTip(VnowwtT27x.buttonExport, "".Translate());
      M5kwR2JPqD.ToolTip.SetToolTip(VnowwtT27x.buttonSelectAll, "".Translate());
      M5kwR2JPqD.ToolTip.SetToolTip(VnowwtT27x.buttonSelectNone, "".Translate());
      M5kwR2JPqD.ToolTip.SetToolTip(VnowwtT27x.labelZoomIn, "".Translate());
      M5kwR2JPqD.ToolTip.SetToolTip(VnowwtT27x.labelZoomOut, "".Translate());
      M5kwR2JPqD.ToolTip.SetToolTip(VnowwtT27x.labelMoveLeft, "".Translate());
      M5kwR2JPqD.ToolTip.SetToolTip(VnowwtT27x.labelXmin, "".Translate());
      M5kwR2JPqD.ToolTip.SetToolTip(VnowwtT27x.buttonSettings, "".Translate());
      M5kwR2JPqD.ToolTip.SetToolTip(VnowwtT27x.labelYmax, "".Translate() + "" + "".Translate() + "");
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
    private void GetSignalValues()
    {
      for (var i = 0 ; i < M5kwR2JPqD.Signals.Count + M5kwR2JPqD.ArithmeticSignals.Count; i++ )
      {
        if (i < M5kwR2JPqD.Signals.Count)
        {
          M5kwR2JPqD.SignalValues[i] = M5kwR2JPqD.Signals[i].GetValue();
          M5kwR2JPqD.SignalScreenValues[i] = M5kwR2JPqD.Signals[i].GetScreenValue();
        }
        else
        {
          M5kwR2JPqD.SignalValues[i] = M5kwR2JPqD.ArithmeticSignals[i - M5kwR2JPqD.Signals.Count].GetValue();
          M5kwR2JPqD.SignalScreenValues[i] = M5kwR2JPqD.ArithmeticSignals[i - M5kwR2JPqD.Signals.Count].GetScreenValue();
        }
      }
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
      VnowwtT27x.monitorPanel.Focus();
    }

    public int XAxisLength
    {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      get => M5kwR2JPqD.Width;
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      set => M5kwR2JPqD.Width = value;
    }
  }
}
