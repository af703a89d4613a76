namespace MonCtrlLib
{
    public partial class MonitorControlPresenter
    {
        /// <summary>
        /// The attached view as the control itself, whose widgets are internal to this assembly.
        /// </summary>
        private MonitorControl monitorControl => (MonitorControl)_view;

        /// <summary>
        /// Set once the presenter is disposed; every handler returns at once after that.
        /// </summary>
        private bool _disposed;
    }
}
