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
    public bool AbortSearching
    {
        [MethodImpl(MethodImplOptions.NoInlining)] get => M5kwR2JPqD.AbortSearching;

        [MethodImpl(MethodImplOptions.NoInlining)] set => M5kwR2JPqD.AbortSearching = value;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void textBoxMinValue_KeyPress(object sender, KeyPressEventArgs e)
    {
        if (VnowwtT27x == null || hG8wK8s3FD || M5kwR2JPqD.IsLocked || e == null)
        {
            return;
        }

        if (e.KeyChar == '\r')
        {
            textBoxMinValue_Leave(sender, e);
        }

        if (e.KeyChar == 27)
        {
            VnowwtT27x.TextBoxMinValue.Visible = false;
            FillParametersBoxes();
            VnowwtT27x.ChartCtrl.Refresh();
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void textBoxMinValue_Leave(object sender, EventArgs e)
    {
        if (VnowwtT27x == null || hG8wK8s3FD || M5kwR2JPqD.IsLocked)
        {
            return;
        }

        var result = 0.0;
        if (M5kwR2JPqD.ComputingSignalIndex >= M5kwR2JPqD.Signals.Count)
        {
            var arithmeticSignal = M5kwR2JPqD.ArithmeticSignals[M5kwR2JPqD.ComputingSignalIndex - M5kwR2JPqD.Signals.Count];
            if (arithmeticSignal.GetStringAsValue(VnowwtT27x.TextBoxMinValue.Text, out result) != 0)
            {
                GdSwGeEhmU.Log(Resources.MonitorControlPresenter_textBoxMinValue_Leave_Invalid_value_ ?? "");

                this.wj1wIKuZ2c.ShowDialog(DialogType.MessageDialog,
                                           new DialogConfiguration(
                                               Resources.MonitorControlPresenter_textBoxMinValue_Leave_Invalid_value_,
                                               "Error".Translate(),
                                               MessageBoxId.InvalidValue_msg,
                                               MessageBoxButton.OK));
                return;
            }

            if (result >= arithmeticSignal.MaxValue)
            {
                GdSwGeEhmU.Log(Resources.MonitorControlPresenter_textBoxMinValue_Leave_Value_less_than_min_ ?? "");

                this.wj1wIKuZ2c.ShowDialog(DialogType.MessageDialog,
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
            var signal = M5kwR2JPqD.Signals[M5kwR2JPqD.ComputingSignalIndex];
            if (signal.GetStringAsValue(VnowwtT27x.TextBoxMinValue.Text, out result) != 0)
            {
                GdSwGeEhmU.Log(Resources.MonitorControlPresenter_textBoxMinValue_Leave_Invalid_value_ ?? "");

                this.wj1wIKuZ2c.ShowDialog(DialogType.MessageDialog,
                                           new DialogConfiguration(
                                               Resources.MonitorControlPresenter_textBoxMinValue_Leave_Invalid_value_,
                                               "Error".Translate(),
                                               MessageBoxId.InvalidValue_msg,
                                               MessageBoxButton.OK));
                return;
            }

            if (result >= signal.MaxValue)
            {
                GdSwGeEhmU.Log(Resources.MonitorControlPresenter_textBoxMinValue_Leave_Value_less_than_min_ ?? "");

                this.wj1wIKuZ2c.ShowDialog(DialogType.MessageDialog,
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

        if (!M5kwR2JPqD.IsAutoScale)
        {
            M5kwR2JPqD.ActualMin[M5kwR2JPqD.ComputingSignalIndex] = result;
        }

        VnowwtT27x.TextBoxMinValue.Visible = false;
        FillParametersBoxes();
        VnowwtT27x.ChartCtrl.Refresh();
        VnowwtT27x.ListViewLegend.Refresh();
    }
}
