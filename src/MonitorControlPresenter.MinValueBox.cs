/*
 * Edits the lower bound of the selected signal through an inline text box on a monitor control,
 * and passes an abort flag through to the model. The key-press handler commits on Enter by running
 * the same path as leaving the box, and cancels on Escape. The leave handler parses the text with
 * the selected signal's own parser and rejects any value that is not below that signal's maximum.
 * On success it stores the new minimum, hides the box and redraws the chart and legend. Every
 * handler returns early when the control is missing, the presenter is disposed or the model is
 * locked.
 */
namespace MonCtrlLib;
using System;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Forms;
using Core.Lib.UserControls.MessageWindowServices;
using MonCtrlLib.Properties;
using Core.Lib.Extensions;

public partial class MonitorControlPresenter : IMonitorControlPresenter, IDisposable
{
    /// <summary>
    /// Holds no state of its own: both accessors read and write the model's flag directly.
    /// </summary>
    public bool AbortSearching
    {
        [MethodImpl(MethodImplOptions.NoInlining)] get => _model.AbortSearching;

        [MethodImpl(MethodImplOptions.NoInlining)] set => _model.AbortSearching = value;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void textBoxMinValue_KeyPress(object sender, KeyPressEventArgs e)
    {
        // A null event argument is ignored here, because KeyChar is read from it below.
        if (monitorControl == null || _disposed || _model.IsLocked || e == null)
        {
            return;
        }

        // Enter reuses the leave handler, so a commit by keyboard runs the same validation as a
        // commit by losing focus.
        if (e.KeyChar == '\r')
        {
            textBoxMinValue_Leave(sender, e);
        }

        // Escape (27) hides the box without writing anything to the model, then refills the boxes
        // and redraws the chart.
        if (e.KeyChar == 27)
        {
            monitorControl.TextBoxMinValue.Visible = false;
            FillParametersBoxes();
            monitorControl.ChartCtrl.Refresh();
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void textBoxMinValue_Leave(object sender, EventArgs e)
    {
        if (monitorControl == null || _disposed || _model.IsLocked)
        {
            return;
        }

        // Shared by both branches and reused below for ActualMin, so it must hold the parsed value
        // on every path that reaches the end.
        var result = 0.0;
        // The selection index runs over plain signals first, then arithmetic ones. With 3 signals
        // and SelectedSignal 4, this reads ArithmeticSignals[1].
        if (_model.SelectedSignal >= _model.Signals.Count)
        {
            var arithmeticSignal = _model.ArithmeticSignals[_model.SelectedSignal - _model.Signals.Count];
            // A nonzero return means the text did not parse. Returning here leaves the box visible
            // so the user can correct the entry.
            if (arithmeticSignal.GetStringAsValue(monitorControl.TextBoxMinValue.Text, out result) != 0)
            {
                _logger.Log(Resources.MonitorControlPresenter_textBoxMinValue_Leave_Invalid_value_ ?? "");

                this._messageWindowService.ShowDialog(DialogType.MessageDialog,
                                           new DialogConfiguration(
                                               Resources.MonitorControlPresenter_textBoxMinValue_Leave_Invalid_value_,
                                               "Error".Translate(),
                                               MessageBoxId.InvalidValue_msg,
                                               MessageBoxButton.OK));
                return;
            }

            // Equality is also rejected, so the minimum stays strictly below the maximum. With
            // MaxValue 10, an input of 10 fails and 9.5 passes.
            if (result >= arithmeticSignal.MaxValue)
            {
                _logger.Log(Resources.MonitorControlPresenter_textBoxMinValue_Leave_Value_less_than_min_ ?? "");

                this._messageWindowService.ShowDialog(DialogType.MessageDialog,
                                           new DialogConfiguration(
                                               Resources.MonitorControlPresenter_textBoxMinValue_Leave_Value_less_than_min_,
                                               "Error".Translate(),
                                               MessageBoxId.WikiPopup_msg,
                                               MessageBoxButton.OK));

                return;
            }

            arithmeticSignal.MinValue = result;
        }
        else
        {
            var signal = _model.Signals[_model.SelectedSignal];
            if (signal.GetStringAsValue(monitorControl.TextBoxMinValue.Text, out result) != 0)
            {
                _logger.Log(Resources.MonitorControlPresenter_textBoxMinValue_Leave_Invalid_value_ ?? "");

                this._messageWindowService.ShowDialog(DialogType.MessageDialog,
                                           new DialogConfiguration(
                                               Resources.MonitorControlPresenter_textBoxMinValue_Leave_Invalid_value_,
                                               "Error".Translate(),
                                               MessageBoxId.InvalidValue_msg,
                                               MessageBoxButton.OK));
                return;
            }

            if (result >= signal.MaxValue)
            {
                _logger.Log(Resources.MonitorControlPresenter_textBoxMinValue_Leave_Value_less_than_min_ ?? "");

                this._messageWindowService.ShowDialog(DialogType.MessageDialog,
                                           new DialogConfiguration(
                                               Resources.MonitorControlPresenter_textBoxMinValue_Leave_Value_less_than_min_,
                                               "Error".Translate(),
                                               MessageBoxId.WikiPopup_msg,
                                               MessageBoxButton.OK));
                return;
            }
            else
            {
                signal.MinValue = result;
            }
        }

        // With autoscale on, only the signal's own MinValue changes. Otherwise the displayed range
        // is pinned too, indexed by the same combined selection index.
        if (!_model.AutoScale)
        {
            _model.ActualMin[_model.SelectedSignal] = result;
        }

        // This step is reached only after a successful store, so the box never disappears while it
        // still holds a rejected value.
        monitorControl.TextBoxMinValue.Visible = false;
        FillParametersBoxes();
        monitorControl.ChartCtrl.Refresh();
        monitorControl.ListViewLegend.Refresh();
    }
}
