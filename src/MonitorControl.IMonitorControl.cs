/*
 * Hands the control's size, edges, visibility, enabled state, screen mapping and redraw to the
 * monitor interface, each member forwarding to the inherited Windows Forms member.
 */
using System.Drawing;
using System.Windows.Forms;

using System.IO.Abstractions;
using System.Xml.Xsl;
using Core.Lib.Interface;
using Core.Lib.Properties;
using Core.Lib.Utils;

namespace MonCtrlLib
{
    public partial class MonitorControl : UserControl, IMonitorControl
    {
        /// <summary>
        /// Explicit members are reachable only through an IMonitorControl reference.
        /// </summary>
        int IMonitorControl.Height => this.Height;
        int IMonitorControl.Width => this.Width;
        bool IMonitorControl.Enabled
        {
            get => base.Enabled;
            set => base.Enabled = value;
        }
        bool IMonitorControl.Visible
        {
            get => base.Visible;
            set => base.Visible = value;
        }
        int IMonitorControl.Left => Left;
        int IMonitorControl.Right => Right;
        Point IMonitorControl.PointToScreen(Point point) => PointToScreen(point);
        /// <summary>
        /// The flag is Invalidate's invalidate-children argument, so true also repaints child
        /// controls; painting is queued, not immediate.
        /// </summary>
        void IMonitorControl.Invalidate(bool invalidateChildren) => Invalidate(invalidateChildren);
    }
}
