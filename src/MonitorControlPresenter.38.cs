using MonCtrlLib;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace MonCtrlLib
{
    /// <summary>
    /// https://en.wikipedia.org/wiki/Model%E2%80%93view%E2%80%93presenter
    /// </summary>
    public partial class MonitorControlPresenter : IMonitorControlPresenter, IDisposable
    {
        private const double NoDataValue = 9.87654321e+09;

        #region Methods

        /// <summary>
        /// Finds the next crossing of the given level in the signal, scrolling the view
        /// until a crossing is found, the end of the data is reached or the search is cancelled.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SearchData(
            bool backwards,
            int iSignal,
            double dLevel,
            int trigger)
        {
            if (VnowwtT27x == null)
                return;

            if (M5kwR2JPqD.IsSearching)
                return;

            if (iSignal > M5kwR2JPqD.DisplayBuffer.GetUpperBound(0))
                return;

            if (!VnowwtT27x.HScrollBar.Visible)
                return;

            M5kwR2JPqD.IsSearching = true;
            M5kwR2JPqD.AbortSearching = false;

            while (true)
            {
                if (M5kwR2JPqD.AbortSearching)
                {
                    GetHostForm().Invalidate();
                    M5kwR2JPqD.IsSearching = false;
                    FetchDataIntoDisplayBuffer(-1);
                    VnowwtT27x.SignalPanel.Invalidate();
                    return;
                }

                ScrollBar scrollBar = VnowwtT27x.HScrollBar;
                double[,] data = M5kwR2JPqD.DisplayBuffer;
                // the display buffer is a ring: index 0 is its oldest sample, BufferLength - 1 the newest (DisplayBufferFillIndex)
                double Sample(int index) => data[iSignal, (M5kwR2JPqD.DisplayBufferFillIndex + 1 + index) % M5kwR2JPqD.BufferLength];

                // number of samples per pixel of the signal panel
                double samplesPerPixel = StepSize();

                int samplesRightOfCursor = (int)((VnowwtT27x.ChartCtrl.Width - 1 - DcVOSxvlrZ())
                    * samplesPerPixel);

                // data index below the cursor
                int cursorIndex = M5kwR2JPqD.BufferLength - 1 - samplesRightOfCursor;
                if (cursorIndex < 1)
                    cursorIndex = 1;
                if (cursorIndex >= M5kwR2JPqD.BufferLength)
                    cursorIndex = M5kwR2JPqD.BufferLength - 1;

                // data index of left hand side of view port
                int viewStart = M5kwR2JPqD.BufferLength - 1
                    - (int)(samplesPerPixel * VnowwtT27x.ChartCtrl.Width);
                if (viewStart < 0)
                    viewStart = 0;

                if (backwards)
                {
                    double previous = Sample(cursorIndex);

                    for (int index = cursorIndex - 1; index > viewStart; index--)
                    {
                        if (index > data.GetUpperBound(1))
                            continue;

                        double value = Sample(index);
                        if (value == OverflowValue || value == NoDataValue)
                            continue;

                        if (previous == NoDataValue)
                            previous = value;

                        if (IsLevelCrossing(value, previous, dLevel, trigger))
                        {
                            int position = (int)((index + 1 - viewStart) / samplesPerPixel);
                            if (position != M5kwR2JPqD.CursorPosition)
                            {
                                //found match, exit
                                ShowSearchResult(position);
                                return;
                            }
                        }

                        previous = value;
                    }

                    int scrollStep = (int)GetScrollStep();
                    int maxScrollValue = scrollBar.Maximum - scrollBar.LargeChange + scrollBar.SmallChange;

                    if (scrollBar.Value + scrollStep < maxScrollValue)
                    {
                        scrollBar.Value = scrollBar.Value + scrollStep;
                        SetCursorPosition(VnowwtT27x.ChartCtrl.Width);
                    }
                    else if (scrollBar.Value != maxScrollValue)
                    {
                        SetCursorPosition((int)((maxScrollValue - scrollBar.Value) / samplesPerPixel));
                        scrollBar.Value = maxScrollValue;
                    }
                    else
                    {
                        // start of data reached
                        M5kwR2JPqD.IsSearching = false;
                        FetchDataIntoDisplayBuffer(-1);
                        VnowwtT27x.SignalPanel.Invalidate();
                        SetCursorPosition(-1);
                        VnowwtT27x.CursorPanel.Invalidate();
                        GetHostForm().Invalidate();
                        return;
                    }
                }
                else
                {
                    double previous = Sample(cursorIndex);

                    for (int index = cursorIndex + 1; index < M5kwR2JPqD.BufferLength; index++)
                    {
                        if (index > data.GetUpperBound(1))
                            continue;

                        double value = Sample(index);
                        if (value == OverflowValue || value == NoDataValue)
                            continue;

                        if (previous == NoDataValue)
                            previous = value;

                        if (IsLevelCrossing(previous, value, dLevel, trigger))
                        {
                            int position = (int)((index - viewStart) / samplesPerPixel);
                            if (position != M5kwR2JPqD.CursorPosition)
                            {
                                //found match, exit
                                ShowSearchResult(position);
                                return;
                            }
                        }

                        previous = value;
                    }

                    int scrollStep = (int)GetScrollStep();

                    if (scrollBar.Value >= scrollStep)
                    {
                        scrollBar.Value = scrollBar.Value - scrollStep;
                        SetCursorPosition(0);
                    }
                    else if (scrollBar.Value > 0)
                    {
                        SetCursorPosition(VnowwtT27x.ChartCtrl.Width - (int)(scrollBar.Value / samplesPerPixel));
                        scrollBar.Value = 0;
                    }
                    else
                    {
                        // end of data reached
                        M5kwR2JPqD.IsSearching = false;
                        FetchDataIntoDisplayBuffer(-1);
                        SetCursorPosition(-1);
                        VnowwtT27x.SignalPanel.Invalidate();
                        VnowwtT27x.CursorPanel.Invalidate();
                        GetHostForm().Invalidate();
                        return;
                    }
                }

                VnowwtT27x.HorzScale.Invalidate();
                FetchDataIntoDisplayBuffer(iSignal);
                GetHostForm().Update();
                Application.DoEvents();

                if (hG8wK8s3FD)
                    return;

                if (M5kwR2JPqD.IsRecording)
                    return;
            }
        }

        /// <summary>
        /// Checks whether the step from previous to value crosses the level in the
        /// direction selected by trigger (0: upwards, 1: downwards, 2: both).
        /// </summary>
        private static bool IsLevelCrossing(double previous, double value, double dLevel, int trigger)
        {
            bool upwards = previous <= dLevel && value > dLevel ||
                previous < dLevel && value >= dLevel;
            bool downwards = previous >= dLevel && value < dLevel ||
                previous > dLevel && value <= dLevel;

            return upwards && (trigger == 0 || trigger == 2) ||
                downwards && (trigger == 1 || trigger == 2);
        }

        /// <summary>
        /// Moves the cursor to the found position and redraws the display.
        /// </summary>
        private void ShowSearchResult(int position)
        {
            M5kwR2JPqD.CursorPosition = position;
            SetCursorPosition(position);
            M5kwR2JPqD.IsSearching = false;
            FetchDataIntoDisplayBuffer(-1);
            VnowwtT27x.SignalPanel.Invalidate();
            VnowwtT27x.CursorPanel.Invalidate();
            GetHostForm().Invalidate();
        }

        /// <summary>
        /// Search backwards on button toolboxButtonSearchBackwards
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void toolboxButtonSearchBackwards_Click(object sender,
            EventArgs e)
        {
            if (VnowwtT27x == null)
                return;

            if (hG8wK8s3FD)
                return;

            if (M5kwR2JPqD.IsRecording)
                return;

            if (VnowwtT27x.ToolboxButtonSearchBackwards.Enabled)
                M5kwR2JPqD.AskedToSearch = 2;
        }

        /// <summary>
        /// Search forwards on button toolboxButtonSearchForwards
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void toolboxButtonSearchForwards_Click(object sender,
            EventArgs e)
        {
            if (VnowwtT27x == null)
                return;

            if (hG8wK8s3FD)
                return;

            if (M5kwR2JPqD.IsRecording)
                return;

            if (VnowwtT27x.ToolboxButtonSearchForwards.Enabled)
                M5kwR2JPqD.AskedToSearch = 1;
        }

        #endregion Methods
    }
}
