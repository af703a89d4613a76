/*
 * Sets up the monitor control's view behaviour: tooltip timing and per-control tooltip texts on
 * the shared model tooltip, the background fill in the paint handler, and keyboard focus moves
 * when panels or the control are clicked. The tooltip, the background brush and the IsLocked flag
 * all live on _model, so this code reads and reuses state held there. The paint and click handlers
 * return early when the view is null, the presenter is disposed or the model is locked, while the
 * mouse-down handler checks only the last two. XAxisLength forwards straight to the model.
 */
using System;
using System.Windows.Forms;
using Core.Lib.Extensions;

namespace MonCtrlLib
{
  public partial class MonitorControlPresenter : IMonitorControlPresenter, IDisposable
  {
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private void InitToolTips()
    {
      // Without an attached view there are no controls to register, so the shared tooltip is left
      // unchanged.
      if (monitorControl == null)
      {
        return;
      }

      // Delays are in milliseconds: a tip appears after hovering 1000 ms, disappears after 5000
      // ms, and moving to a neighbouring control shows its tip after 500 ms. ShowAlways lets tips
      // appear even when the form is not active.
      _model.ToolTip.AutoPopDelay = 5000;
      _model.ToolTip.InitialDelay = 1000;
      _model.ToolTip.ReshowDelay = 500;
      _model.ToolTip.ShowAlways = true;
      // Clearing first means a repeated call leaves only the controls listed below registered,
      // rather than keeping earlier registrations on other controls.
      _model.ToolTip.RemoveAll();

      // Each text comes from the Translate extension. The list covers the main toolbox buttons,
      // the three combo boxes and the mini-toolbox copies of reset zoom, start, pause and stop.
      _model.ToolTip.SetToolTip(monitorControl.toolboxButtonOpenFile, "".Translate());
      _model.ToolTip.SetToolTip(monitorControl.toolboxButtonAutoScale, "".Translate());
      _model.ToolTip.SetToolTip(monitorControl.toolboxButtonSignalList, "".Translate());
      _model.ToolTip.SetToolTip(monitorControl.comboActiveSignal, "".Translate());
      _model.ToolTip.SetToolTip(monitorControl.comboLineWidth, "".Translate());
      _model.ToolTip.SetToolTip(monitorControl.comboLineStyle, "".Translate());
      _model.ToolTip.SetToolTip(monitorControl.toolboxButtonZoom, "".Translate());
      _model.ToolTip.SetToolTip(monitorControl.miniToolboxButtonResetZoom, "".Translate());
      _model.ToolTip.SetToolTip(monitorControl.toolboxButtonResetZoom, "".Translate());
      _model.ToolTip.SetToolTip(monitorControl.toolboxButtonPauseMonitor, "".Translate());
      _model.ToolTip.SetToolTip(monitorControl.toolboxButtonSearchBackwards, "".Translate());
      _model.ToolTip.SetToolTip(monitorControl.toolboxButtonSearchForwards, "".Translate());
      _model.ToolTip.SetToolTip(monitorControl.toolboxButtonOpenLegend, "".Translate());
      _model.ToolTip.SetToolTip(monitorControl.toolboxButtonCloseLegend, "".Translate());
      _model.ToolTip.SetToolTip(monitorControl.toolboxButtonStopMonitor, "".Translate());
      _model.ToolTip.SetToolTip(monitorControl.toolboxButtonSaveFile, "".Translate());
      _model.ToolTip.SetToolTip(monitorControl.toolboxButtonMonitorConfiguration, "".Translate());
      _model.ToolTip.SetToolTip(monitorControl.toolboxButtonChartConfiguration, "".Translate());
      _model.ToolTip.SetToolTip(monitorControl.toolboxButtonShowMeasuringPoints, "".Translate());
      _model.ToolTip.SetToolTip(monitorControl.toolboxButtonShowValues, "".Translate());
      _model.ToolTip.SetToolTip(monitorControl.comboSignal, "".Translate());
      _model.ToolTip.SetToolTip(monitorControl.toolboxButtonArithmeticSignals, "".Translate());
      _model.ToolTip.SetToolTip(monitorControl.toolboxButtonChangeDrive, "".Translate());
      _model.ToolTip.SetToolTip(monitorControl.toolboxButtonCopyToClipboard, "".Translate());
      _model.ToolTip.SetToolTip(monitorControl.toolboxButtonExport, "".Translate());
      _model.ToolTip.SetToolTip(monitorControl.toolboxButtonAddSignal, "".Translate());
      _model.ToolTip.SetToolTip(monitorControl.toolboxButtonStartMonitor, "".Translate());
      _model.ToolTip.SetToolTip(monitorControl.miniToolboxButtonStartMonitor, "".Translate());
      _model.ToolTip.SetToolTip(monitorControl.miniToolboxButtonPauseMonitor, "".Translate());
      _model.ToolTip.SetToolTip(monitorControl.miniToolboxButtonStopMonitor, "".Translate());
    }
    
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void MonitorControl_Paint(Object sender, PaintEventArgs e)
    {
      if (monitorControl == null || _disposed || _model.IsLocked)
      {
        return;
      }

      if (e == null)
      {
        return;
      }

      // The brush is created lazily on the first paint and stored on the model, so later paints
      // reuse the same black brush instead of allocating a new one.
      if (_model.MonitorBackBrush == null)
      {
        _model.MonitorBackBrush = new System.Drawing.SolidBrush(System.Drawing.Color.Black);
      }

      // The rectangle runs from the origin to the control's current size, so an 800 by 600 control
      // is filled from (0,0) to (800,600), covering the whole surface.
      e.Graphics.FillRectangle
      (
        _model.MonitorBackBrush,
        0,
        0,
        monitorControl.Width,
        monitorControl.Height
      );
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void panelToolbox_Click(Object sender, EventArgs e)
    {
      if (monitorControl == null)
      {
        return;
      }

      if (_disposed || _model.IsLocked)
      {
        return;
      }

      // Focusing the panel itself pulls focus away from whichever child control held it, such as
      // an open combo box.
      monitorControl.panelToolbox.Focus();
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void panelMonitorControls_Click(Object sender, EventArgs e)
    {
      if (monitorControl == null)
      {
        return;
      }

      if (_disposed || _model.IsLocked)
      {
        return;
      }

      // Same pattern as the toolbox panel: the click is ignored while locked or disposed.
      monitorControl.panelMonitorControls.Focus();
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void panelActiveSignal_Click(Object sender, EventArgs e)
    {
      if (monitorControl == null)
      {
        return;
      }

      if (_disposed || _model.IsLocked)
      {
        return;
      }

      // Gives keyboard focus to the active-signal panel on click, subject to the same guards.
      monitorControl.panelActiveSignal.Focus();
    }



    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void MonitorControl_MouseDown(Object sender, MouseEventArgs e)
    {
      if (_disposed)
      {
        return;
      }

      if (_model.IsLocked)
      {
        return;
      }
      // Any press on the control's own surface sends focus to the controls panel, matching a
      // direct click on that panel.
      monitorControl.panelMonitorControls.Focus();
    }

    /// <summary>
    /// Neither accessor validates or clamps the value, so any int, including zero or a negative
    /// number, is stored on the model as given.
    /// </summary>
    public int XAxisLength
    {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      get => _model.XAxisLength;
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      set => _model.XAxisLength = value;
    }
  }
}
