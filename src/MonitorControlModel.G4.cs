/*
 * Other names that the presenter parts P.19-P.23 use for members of the model: each one reads or
 * writes the declared member named beside it.
 */
using System.Drawing;

namespace MonCtrlLib
{
    public partial interface IMonitorControlModel
    {

        /// <summary>Sample interval in microseconds, which sets the decimals of time texts (MonitorSettings.SampleInterval).</summary>
        int HorzDivSize { get; }

        /// <summary>The monitor is locked: the cursor handlers do nothing (IsLocked).</summary>
        bool IsInvertedColours();

        /// <summary>Width of the cursor control left of the chart (CurWidthOnLeft).</summary>
        int GetLeftMargin();

        /// <summary>Width of the cursor control right of the chart (CurWidthOnRight).</summary>
        int GetRightMargin();

        /// <summary>Cursor handle under the mouse: 0 none, 1 left, 2 right (CursorSelected).</summary>
        int GetMouseOnCursorCtrl();

        /// <summary>Sets the cursor handle under the mouse (CursorSelected).</summary>
        void SetMouseOnCursorCtrl(int cursor);
    }

    public partial class MonitorControlModel
    {
        public int HorzDivSize => MonitorSettings.SampleInterval;
        public bool IsInvertedColours() => IsLocked;
        public int GetLeftMargin() => CurWidthOnLeft;
        public int GetRightMargin() => CurWidthOnRight;
        public int GetMouseOnCursorCtrl() => CursorSelected;
        public void SetMouseOnCursorCtrl(int cursor) => CursorSelected = cursor;
    }
}
