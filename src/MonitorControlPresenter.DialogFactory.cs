/*
 * Acts as a factory for the chart control's dialogs: each Get method builds a fresh dialog on
 * every call and returns it only through its interface, so callers depend on the interface rather
 * than the concrete form. No dialog is cached or shared, and the methods keep no state, so they
 * may be called in any order.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;

using Core.Lib;
using Core.Lib.BaseClass;
using Core.Lib.UserControls.MessageWindowServices;

namespace MonCtrlLib
{
    public partial class MonitorControlPresenter : IMonitorControlPresenter, IDisposable
    {
        #region Public Methods

        public IDialogExportGraph GetDialogExportGraph(bool         allowSelectionAllSamples)
        {
            // The flag passes unchanged to the constructor, which decides whether an all-samples
            // choice is offered.
            return new DialogExportGraph(allowSelectionAllSamples);
        }

        public IDialogSignalMask GetDialogSignalMask(IMonitorControl view, int row)
        {
            // View and row pass straight through; row gets no range check here.
            return new DialogSignalMask(view, row);
        }

        public IDialogSelecetDrive GetDialogSelectDrive()
        {
            return new DialogSelecetDrive();
        }

        public IDlgWait GetDlgWait()
        {
            return new DlgWait();
        }

        public IDialogAlignSignals GetDialogAlignSignals(IMonitorControl view)
        {
            return new DialogAlignSignals(view);
        }

        public IDialogSearchData GetDialogSearchData(IMonitorControl view)
        {
            return new DialogSearchData(view);
        }

        public IDialogArithmeticSignals GetDialogArithmeticSignals(IMonitorControl view
                                                                 , IMessageWindowService messageWindowService)
        {
            return new DialogArithmeticSignals(view, messageWindowService);
        }

        public IDialogMonitorSettings GetDialogMonitorSettings(IMessageWindowService messageWindowService)
        {
            return new DialogMonitorSettings(messageWindowService);
        }

        public IDialogChartSetting GetDialogChartSetting()
        {
            return new DialogChartSetting();
        }

        public IDialogWait GetDialogWait(IMessageWindowService messageWindowService)
        {
            // Unlike GetDlgWait, this wait dialog receives the message window service.
            return new DialogWait(messageWindowService);
        }

        public IDialogZoom GetDialogZoom(IMessageWindowService messageWindowService)
        {
            return new DialogZoom(messageWindowService);
        }

        #endregion Public Methods
    }
}
