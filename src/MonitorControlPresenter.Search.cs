/*
 * Searches one signal of the display buffer for the next crossing of a level, scrolling the view
 * pass by pass until a crossing turns up, the data ends, the search is aborted or the monitor is
 * running. SearchData scans the samples between the cursor and the edge of the view and tests each
 * pair of valid neighbours with IsLevelCrossing. On a hit it hands the pixel position to
 * ShowSearchResult. The model carries the shared state: SearchingInProgress blocks re-entry,
 * AbortSearching is checked at the top of each pass, and OldCursorPosition stops a repeated search
 * from landing on the same spot. The click handlers only record the requested direction in
 * AskedToSearch.
 */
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
        /// <summary>
        /// Samples equal to this value or to OverflowValue are skipped during the scan.
        /// </summary>
        private const double NoDataValue = MonitorControlModel.NO_DATA;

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
            if (monitorControl == null)
                return;

            // The loop calls Application.DoEvents, so a second request can arrive mid-search; this
            // flag makes that nested call return at once.
            if (_model.SearchingInProgress)
                return;

            if (iSignal > _model.DisplayBuffer.GetUpperBound(0))
                return;

            // Without a visible scroll bar there is nothing to page through.
            if (!monitorControl.HScrollBar.Visible)
                return;

            _model.SearchingInProgress = true;
            // Clearing the abort flag here keeps an earlier abort from ending this new search.
            _model.AbortSearching = false;

            while (true)
            {
                if (_model.AbortSearching)
                {
                    GetHostForm().Invalidate();
                    _model.SearchingInProgress = false;
                    FetchDataIntoDisplayBuffer(-1);
                    monitorControl.SignalPanel.Invalidate();
                    return;
                }

                ScrollBar scrollBar = monitorControl.HScrollBar;
                // Re-read on every pass, because FetchDataIntoDisplayBuffer at the end of the
                // previous pass refills the buffer.
                double[,] data = _model.DisplayBuffer;
                // the display buffer is a ring: index 0 is its oldest sample, BufferLength - 1 the newest (DisplayBufferFillIndex)
                double Sample(int index) => data[iSignal, (_model.DisplayBufferFillIndex + 1 + index) % _model.DisplayBufferLen];

                // number of samples per pixel of the signal panel
                double samplesPerPixel = StepSize();

                // Example: width 500, cursor at pixel 199 and 2 samples per pixel give (500 - 1 -
                // 199) * 2 = 600 samples. With a buffer length of 1000 the cursor index is then
                // 399.
                int samplesRightOfCursor = (int)((monitorControl.ChartCtrl.Width - 1 - GetLeftCursorPosition())
                    * samplesPerPixel);

                // data index below the cursor
                int cursorIndex = _model.DisplayBufferLen - 1 - samplesRightOfCursor;
                // The index is kept within 1 to BufferLength - 1 so the first scanned neighbour
                // stays inside the buffer.
                if (cursorIndex < 1)
                    cursorIndex = 1;
                if (cursorIndex >= _model.DisplayBufferLen)
                    cursorIndex = _model.DisplayBufferLen - 1;

                // data index of left hand side of view port
                int viewStart = _model.DisplayBufferLen - 1
                    - (int)(samplesPerPixel * monitorControl.ChartCtrl.Width);
                // Example: 1000 - 1 - 2 * 500 = -1, which is clamped to 0 when the view covers
                // more than the buffer.
                if (viewStart < 0)
                    viewStart = 0;

                if (backwards)
                {
                    double previous = Sample(cursorIndex);

                    // Scans from just left of the cursor towards the view start; the sample at
                    // viewStart itself is not examined.
                    for (int index = cursorIndex - 1; index > viewStart; index--)
                    {
                        // Skips indices beyond the buffer's second dimension in case
                        // DisplayBufferLen exceeds it.
                        if (index > data.GetUpperBound(1))
                            continue;

                        double value = Sample(index);
                        if (value == OverflowValue || value == NoDataValue)
                            continue;

                        // If the cursor sample is missing, the first valid sample stands in for
                        // it, so no crossing is reported against a gap.
                        if (previous == NoDataValue)
                            previous = value;

                        // The arguments are passed in time order (earlier value, later previous),
                        // so the trigger direction still refers to rising or falling time.
                        if (IsLevelCrossing(value, previous, dLevel, trigger))
                        {
                            // Example: index 399, viewStart 0 and 2 samples per pixel give pixel
                            // (399 + 1) / 2 = 200.
                            int position = (int)((index + 1 - viewStart) / samplesPerPixel);
                            // A crossing at the current cursor pixel is passed over so that
                            // repeating the search moves on.
                            if (position != _model.OldCursorPosition)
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

                    // Going backwards raises the scroll value. After a full step the cursor is set
                    // to the right edge, so the next pass scans the whole new view.
                    if (scrollBar.Value + scrollStep < maxScrollValue)
                    {
                        scrollBar.Value = scrollBar.Value + scrollStep;
                        SetLeftCursorPosition(monitorControl.ChartCtrl.Width);
                    }
                    else if (scrollBar.Value != maxScrollValue)
                    {
                        // Example: max 1000, value 980 and 2 samples per pixel put the cursor at
                        // pixel 10 before the value is clamped to the maximum.
                        SetLeftCursorPosition((int)((maxScrollValue - scrollBar.Value) / samplesPerPixel));
                        scrollBar.Value = maxScrollValue;
                    }
                    else
                    {
                        // start of data reached
                        _model.SearchingInProgress = false;
                        // Restores the display with the same -1 argument used on every exit path,
                        // and clears the cursor with -1.
                        FetchDataIntoDisplayBuffer(-1);
                        monitorControl.SignalPanel.Invalidate();
                        SetLeftCursorPosition(-1);
                        monitorControl.CursorCtrl.Invalidate();
                        GetHostForm().Invalidate();
                        return;
                    }
                }
                else
                {
                    double previous = Sample(cursorIndex);

                    // Forwards, the scan runs up to the newest sample in the buffer.
                    for (int index = cursorIndex + 1; index < _model.DisplayBufferLen; index++)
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
                            if (position != _model.OldCursorPosition)
                            {
                                //found match, exit
                                ShowSearchResult(position);
                                return;
                            }
                        }

                        previous = value;
                    }

                    int scrollStep = (int)GetScrollStep();

                    // Going forwards lowers the scroll value; a cursor at pixel 0 makes the next
                    // pass scan the whole view.
                    if (scrollBar.Value >= scrollStep)
                    {
                        scrollBar.Value = scrollBar.Value - scrollStep;
                        SetLeftCursorPosition(0);
                    }
                    else if (scrollBar.Value > 0)
                    {
                        // Example: value 30, 2 samples per pixel and width 500 put the cursor at
                        // 500 - 15 = 485.
                        SetLeftCursorPosition(monitorControl.ChartCtrl.Width - (int)(scrollBar.Value / samplesPerPixel));
                        scrollBar.Value = 0;
                    }
                    else
                    {
                        // end of data reached
                        _model.SearchingInProgress = false;
                        FetchDataIntoDisplayBuffer(-1);
                        SetLeftCursorPosition(-1);
                        monitorControl.SignalPanel.Invalidate();
                        monitorControl.CursorCtrl.Invalidate();
                        GetHostForm().Invalidate();
                        return;
                    }
                }

                monitorControl.HorzScale.Invalidate();
                // Loads the newly scrolled range for this signal before the next pass reads it.
                FetchDataIntoDisplayBuffer(iSignal);
                GetHostForm().Update();
                // Lets pending paint and input messages run, which is how an abort or a state
                // change can reach the loop.
                Application.DoEvents();

                // The presenter may have been disposed while messages were processed.
                if (_disposed)
                    return;

                // Searching stops as soon as the monitor is running again.
                if (_model.MonitorState == MonitorState.running)
                    return;
            }
        }

        /// <summary>
        /// Checks whether the step from previous to value crosses the level in the
        /// direction selected by trigger (0: upwards, 1: downwards, 2: both).
        /// </summary>
        private static bool IsLevelCrossing(double previous, double value, double dLevel, int trigger)
        {
            // Example with level 5: 4 to 5 and 5 to 6 count as upwards, while 5 to 5 is neither
            // upwards nor downwards.
            bool upwards = previous <= dLevel && value > dLevel ||
                previous < dLevel && value >= dLevel;
            bool downwards = previous >= dLevel && value < dLevel ||
                previous > dLevel && value <= dLevel;

            // Trigger values other than 0, 1 and 2 never report a crossing.
            return upwards && (trigger == 0 || trigger == 2) ||
                downwards && (trigger == 1 || trigger == 2);
        }

        /// <summary>
        /// Moves the cursor to the found position and redraws the display.
        /// </summary>
        private void ShowSearchResult(int position)
        {
            // Recording the position makes the next search skip this same pixel.
            _model.OldCursorPosition = position;
            SetLeftCursorPosition(position);
            _model.SearchingInProgress = false;
            FetchDataIntoDisplayBuffer(-1);
            monitorControl.SignalPanel.Invalidate();
            monitorControl.CursorCtrl.Invalidate();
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
            if (monitorControl == null)
                return;

            if (_disposed)
                return;

            if (_model.MonitorState == MonitorState.running)
                return;

            // Value 2 stands for backwards; it is only recorded while the button is enabled.
            if (monitorControl.ToolboxButtonSearchBackwards.Enabled)
                _model.AskedToSearch = 2;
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
            if (monitorControl == null)
                return;

            if (_disposed)
                return;

            if (_model.MonitorState == MonitorState.running)
                return;

            // Value 1 stands for forwards, under the same conditions as the backwards button.
            if (monitorControl.ToolboxButtonSearchForwards.Enabled)
                _model.AskedToSearch = 1;
        }

        #endregion Methods
    }
}
