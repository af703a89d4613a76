/*
 * Other names that the presenter parts P.19-P.23 use for members of the model: each one reads or
 * writes the declared member named beside it.
 */
using System.Drawing;

namespace MonCtrlLib
{
    public partial interface IMonitorControlModel
    {
        /// <summary>Start of a zoom selection with the left mouse button (PointZoomStart).</summary>
        Point LeftMouseDownPosition { get; set; }

        /// <summary>End of a zoom selection (PointZoomEnd).</summary>
        Point LeftMouseUpPosition { get; set; }

        /// <summary>No zoom selection (PointNoZooming).</summary>
        Point UnsetLeftPosition { get; }

        /// <summary>Start of a pan drag with the right mouse button (PointMovingStart).</summary>
        Point RightMouseDownPosition { get; set; }

        /// <summary>End of a pan drag (PointMovingEnd).</summary>
        Point RightMouseUpPosition { get; set; }

        /// <summary>No pan drag (PointNoMoving).</summary>
        Point UnsetRightPosition { get; }

        /// <summary>Fraction of a pixel left over by a vertical pan (MovePositionY).</summary>
        double VerticalOffset { get; set; }

        /// <summary>The monitor state (MonitorState).</summary>
        MonitorState State { get; set; }

        /// <summary>The signal shown on the left Y scale and in the active signal combo (ActiveSignal).</summary>
        int ActiveSignalIndex { get; set; }

        /// <summary>The active signal, as the zoom names it (ActiveSignal).</summary>
        int SelectedChannel { get; }

        /// <summary>The active signal, as the left Y scale names it (ActiveSignal).</summary>
        int Current { get; }

        /// <summary>The signal selected in the legend (SelectedSignal).</summary>
        int SelectedSignalIndex { get; set; }

        /// <summary>Sample interval in microseconds, which sets the decimals of time texts (MonitorSettings.SampleInterval).</summary>
        int HorzDivSize { get; }

        /// <summary>Left offset of the cursor control in front of the chart (CurWidthOnLeft).</summary>
        int ChartLeft { get; }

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
        public Point LeftMouseDownPosition { get => PointZoomStart; set => PointZoomStart = value; }
        public Point LeftMouseUpPosition { get => PointZoomEnd; set => PointZoomEnd = value; }
        public Point UnsetLeftPosition => PointNoZooming;
        public Point RightMouseDownPosition { get => PointMovingStart; set => PointMovingStart = value; }
        public Point RightMouseUpPosition { get => PointMovingEnd; set => PointMovingEnd = value; }
        public Point UnsetRightPosition => PointNoMoving;
        public double VerticalOffset { get => MovePositionY; set => MovePositionY = value; }
        public MonitorState State { get => MonitorState; set => MonitorState = value; }
        public int ActiveSignalIndex { get => ActiveSignal; set => ActiveSignal = value; }
        public int SelectedChannel => ActiveSignal;
        public int Current => ActiveSignal;
        public int SelectedSignalIndex { get => SelectedSignal; set => SelectedSignal = value; }
        public int HorzDivSize => MonitorSettings.SampleInterval;
        public int ChartLeft => CurWidthOnLeft;
        public bool IsInvertedColours() => IsLocked;
        public int GetLeftMargin() => CurWidthOnLeft;
        public int GetRightMargin() => CurWidthOnRight;
        public int GetMouseOnCursorCtrl() => CursorSelected;
        public void SetMouseOnCursorCtrl(int cursor) => CursorSelected = cursor;
    }
}
