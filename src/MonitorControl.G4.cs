/*
 * Other names that the presenter parts P.19-P.23 use for widgets of the view: each one returns the
 * widget declared in MonitorControl.cs.
 */
using System.Windows.Forms;

namespace MonCtrlLib
{
    public partial interface IMonitorControl
    {
        /// <summary>
        /// The chart picture box (ChartCtrl) under the name P.19 uses through the interface.
        /// </summary>
        PictureBox Chart { get; }
    }

    public partial class MonitorControl
    {
        public PictureBox Chart => ChartCtrl;

        /// <summary>
        /// The chart picture box, as the cursor handlers of P.22 name it.
        /// </summary>
        internal PictureBox SceneCtrl => chartCtrl;

        /// <summary>
        /// The two read-out labels of the left cursor (name and time, value) and of the right
        /// cursor, as P.23 names them.
        /// </summary>
        internal Label CursorNameLabel => labelLeftCursor;
        internal Label CursorValueLabel => labelLeftCursor2;
        internal Label NeedleNameLabel => labelRightCursor;
        internal Label NeedleValueLabel => labelRightCursor2;
    }
}
