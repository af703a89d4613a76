/*
 * Presents a live multi-channel monitoring chart: GetData pulls raw samples and per-sample status
 * codes for every configured channel from an IServer and appends them to each channel's
 * MonitoringSamples as curve, undefined, connection-error or other-error runs. OnPaint then
 * renders a frame: it computes data points per signal, draws each MonitoredSignal with alarm and
 * missing-data pens, and overlays the time and value scales, trigger line, zoom rectangle,
 * cursors, measurement text, mouse tooltip and recorded time span. Every draw helper writes
 * through the shared buffer Graphics, which OnPaint points at a fresh chart bitmap first. Zoom,
 * scrolling and resizing change the visible sample window (CurWidthOnLeft/CurWidthOnRight) and
 * must be followed by CalculateChartInfo, which rebuilds the pixel scales that all drawing reads.
 * The keepUpdating flag switches between live mode (timer running, no tooltips) and paused mode
 * (tooltips shown, fixed grid).
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Collections.Generic;
using System.Linq;
using System.IO.Abstractions;
using System.Windows.Forms;
using Core.Lib.Interface;
using System.Diagnostics.CodeAnalysis;
using Core.Lib;

namespace MonCtrlLib
{
    #region MonitorControlPresenter

    /// <summary>
    /// Presenters
    /// </summary>
    public partial class MonitorControlPresenter : IMonitorControlPresenter, IDisposable
    {
        #region Constructor

        /// <summary>
        /// constructor
        /// </summary>
        public MonitorControlPresenter()
        {
            // Only the refresh timer and the per-channel viewed flags are created here; the model,
            // style and server factory stay unset, so fetching and drawing rely on the
            // three-argument constructor.
            timer = new Timer();
            viewed = new List<bool>();
        }

        #endregion

        #region IPresenter

        /// <summary>
        /// get signal data
        /// </summary>
        /// <returns></returns>
        public bool GetData()
        {
            // The server is resolved lazily through the factory on the first call and reused
            // afterwards; GetDataItems is called on it directly, so the factory must return a
            // usable instance.
            if (server == null)
            {
                server = serverRetriever.Invoke();
            }
            // Grows the viewed list so that every parameter index read below as viewed[i] has a
            // flag; flags already present keep their values across calls.
            for (int i = viewed.Count; viewed.Count <= adaptee.DataParameters.Count; i++)
            {
                viewed.Add(false);
            }

            // Becomes true as soon as any single channel reports available data, so the return
            // value means "at least one channel has something to show".
            bool dataVisible = false;

            for (int i = 0; i < adaptee.DataParameters.Count; i++)
            {
                var parameter = adaptee.DataParameters[i];

                // Fresh buffers are allocated per channel on each call, each
                // MaxSamplesPerComponent long; the server fills both in parallel, so index k in
                // status describes the value at index k in newData.
                uint[] newData = new uint[(int)AppParameters.AppParameters.MaxSamplesPerComponent];
                ushort[] status = new ushort[(int)AppParameters.AppParameters.MaxSamplesPerComponent];


                // The fetch and the whole append sequence run under DataSync, so other code that
                // also locks DataSync never sees a channel with only part of this call's runs
                // appended.
                lock (adaptee.DataSync)
                {
                    // A result of 0 is handled as success with TimeScalelength decoded samples;
                    // any other code skips the decoding and goes to the failure branch.
                    int result = server.GetDataItems(parameter.Channel, parameter.Node, adaptee.TimeScalelength, status, newData);

                    #region new format
                    if (result == 0)
                    {
                        int j = 0;

                        // The status array is decoded as runs of equal codes; for status [OK, OK,
                        // NOK, NOK, NOK] the loop makes two passes, appending samples 0..1 as good
                        // curve data and samples 2..4 as flagged curve data.
                        while (j < adaptee.TimeScalelength)
                        {
                            int nr_samples = 0;

                            // Counts how far the status of sample j repeats; the k == j comparison
                            // always matches, so nr_samples is at least 1 and the outer loop
                            // always moves forward.
                            for (int k = j; k < adaptee.TimeScalelength; k++)
                            {
                                if (status[k] != status[j])
                                {
                                    break;
                                }
                                nr_samples++;

                            }
                            switch (status[j])
                            {
                                case (ushort)Core.Lib.BaseClass.MonitoringSamplesContainer.ValueStatus.UNDEFINED:
                                    parameter.MonitoringSamples.AddUndefinedValues(nr_samples);
                                    break;

                                case (ushort)Core.Lib.BaseClass.MonitoringSamplesContainer.ValueStatus.CURVE_DATA_OK:
                                    // The range passed is inclusive (j to j + nr_samples - 1); the
                                    // boolean marks the run as not-OK, and the channel threshold
                                    // is passed along with the values.
                                    parameter.MonitoringSamples.AddCurveValues(newData, j, j + nr_samples - 1, false, parameter.Threshold);
                                    break;

                                case (ushort)Core.Lib.BaseClass.MonitoringSamplesContainer.ValueStatus.CURVE_DATA_NOK:
                                    parameter.MonitoringSamples.AddCurveValues(newData, j, j + nr_samples - 1, true, parameter.Threshold);
                                    break;

                                case (ushort)Core.Lib.BaseClass.MonitoringSamplesContainer.ValueStatus.CALC_CONNECTION_ERROR:
                                    parameter.MonitoringSamples.AddConnectionErrorValues(nr_samples);
                                    break;

                                case (ushort)Core.Lib.BaseClass.MonitoringSamplesContainer.ValueStatus.CALC_COMPU_ERROR:
                                    parameter.MonitoringSamples.AddOtherErrorValues(nr_samples);
                                    break;

                                // Any status code not listed above is appended the same way as
                                // CURVE_DATA_NOK, so its values are still plotted but flagged.
                                default:
                                    parameter.MonitoringSamples.AddCurveValues(newData, j, j + nr_samples - 1, true, parameter.Threshold);
                                    break;
                            }
                            // Jumps past the run just handled; with the runs in the example above
                            // j goes 0, 2, 5 and the loop ends when j reaches TimeScalelength.
                            j = j + nr_samples;
                        }
                    }
                    else
                    {
                        // On a failed fetch the error code and the full sample capacity are handed
                        // to the channel container in place of per-sample decoding.
                        parameter.MonitoringSamples.el_adatok_megszerzese_sikertelen(result, MonCtrlLib.AppParameters.AppParameters.MaxSamplesPerComponent);
                    }
                    #endregion

                    // DataAvailable on the channel container, not the fetch result alone, decides
                    // whether this channel counts toward the return value.
                    if (parameter.MonitoringSamples.DataAvailable)
                    {
                        if (!viewed[i])
                        {
                            // The viewed flag only ever changes from false to true here, so it
                            // records that a channel has shown data at least once.
                            viewed[i] = true;
                        }
                        dataVisible = true;
                    }
                    else
                    {
                        // Channels without data are traced with their channel, node and requested
                        // length to help find silent channels.
                        System.Diagnostics.Trace.WriteLine(parameter.Channel + " " + parameter.Node + " " + adaptee.TimeScalelength);
                    }
                }
            }
            return dataVisible;
        }

        /// <summary>
        /// Get the Selected Signal
        /// </summary>
        /// <returns>signal</returns>
        public ISignal GetSelectedSignal()
        {
            // Reads the model's current signal directly; it is null when the model has none
            // selected.
            return adaptee.PrfMeas.currentSignal;
        }

        /// <summary>
        /// Implementation of IDispose
        /// </summary>
        public void Dispose()
        {
            // Stops and releases the refresh timer; the client is released once and set to null so
            // a second Dispose call does not touch it again.
            timer.Dispose();
            if (client != null)
            {
                client.Dispose();
                client = null;
            }

        }

        #endregion

        /// <summary>
        /// True while the chart follows live data: the timer is started only when this is set,
        /// tooltips are suppressed, and OnPaint outputs the Y-scale image; false switches to the
        /// paused grid and tooltip drawing.
        /// </summary>
        public bool keepUpdating { get; set; } = true;

        /// <summary>
        /// Factory used by GetData to obtain the server the first time it is needed.
        /// </summary>
        private Func<IServer> serverRetriever;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="adaptee_">Model</param>
        /// <param name="style_">Style</param>
        /// <param name="serverReceiverT">For forServer</param>
        public MonitorControlPresenter(IMonitorControlModel adaptee_, IMonCtrlStyle style_, Func<IServer> serverReceiverT)
        {
            // The server factory is only stored here; no server is created until GetData runs.
            serverRetriever = serverReceiverT;
            adaptee = adaptee_;
            style = style_;

            timer = new Timer();
            buffer = null;
            currentBuffer = null;
            // CalculateChartInfo reads adaptee.PrfMeas.currentSignal, so the model passed in must
            // already have a current signal when this constructor runs.
            CalculateChartInfo();

        }

        #region EventHandlers

        /// <summary>
        /// Attaches event handler, setup timer if necessary.
        /// </summary>
        public void EventHandlerSetup()
        {

            // Detaching first makes the setup repeatable: calling it twice leaves each handler
            // attached once and the timer restarted with the new period.
            EventHandlerDestroy();

            if (null != adaptee)
            {
                if (adaptee.UpdatePeriod > 0)
                {

                    // UpdatePeriod is in seconds and the timer wants milliseconds, e.g. 0.5
                    // becomes 500; a period of 0 or less leaves the timer stopped.
                    timer.Interval = (int)(adaptee.UpdatePeriod * 1000);    // In msecs
                    if (keepUpdating)
                    {
                        timer.Start();
                    }
                }

                // Model events are wired only at runtime, so the designer never triggers redraw
                // handlers.
                if (DesignMode == false)    // Only when runtime
                {
                    adaptee.VScytChanged += new Model.VScytChanged(DiagramEventHandler);
                    adaptee.HScrollChanged += new Model.HScrollChanged(DiagramEventHandler);
                    adaptee.ActiveSignalChanged += new Model.ActiveSignalChanged(DiagramEventHandler);
                    adaptee.AutoScaleChanged += new Model.AutoScaleChanged(DiagramEventHandler);
                }
            }

        }

        /// <summary>
        /// Detaches event handler, stops timer.
        /// </summary>
        public void EventHandlerDestroy()
        {

            // Stopping first guarantees no tick arrives while handlers are being detached.
            timer.Stop();

            if (null != adaptee)
            {

                // Removing a newly built delegate works because delegates compare equal by target
                // and method, so these undo the subscriptions made in EventHandlerSetup.
                adaptee.VScytChanged -= new Model.VScytChanged(DiagramEventHandler);
                adaptee.HScrollChanged -= new Model.HScrollChanged(DiagramEventHandler);
                adaptee.ActiveSignalChanged -= new Model.ActiveSignalChanged(DiagramEventHandler);
                adaptee.AutoScaleChanged -= new Model.AutoScaleChanged(DiagramEventHandler);
            }

        }

        public void ZoomIn()
        {
            //Zoom in
            double Value;
            // Zoom is applied only when the start point lies right of leftBorder or the end point
            // lies right of rigtBorder; otherwise the visible window stays as it is.
            if ((adaptee.PointZoomStart.X > leftBorder) || (adaptee.PointZoomEnd.X > rigtBorder))
            {
                // Both branches convert the two X pixels to sample indices and take the left one
                // from whichever point is smaller, so dragging right-to-left zooms the same as
                // left-to-right.
                if (adaptee.PointZoomEnd.X > adaptee.PointZoomStart.X)
                {
                    // Pixel to sample: CurWidthOnLeft + (X - leftBorder) / pixelTimeScale; with
                    // CurWidthOnLeft 100, leftBorder 50, X 150 and pixelTimeScale 2 this gives
                    // 150.
                    Value = adaptee.CurWidthOnLeft + (adaptee.PointZoomStart.X - leftBorder) / pixelTimeScale;
                    adaptee.CurWidthOnRight = (int)(adaptee.CurWidthOnLeft + (adaptee.PointZoomEnd.X - leftBorder) / pixelTimeScale);
                    // The new right edge is computed from the old CurWidthOnLeft before the left
                    // edge is overwritten, which is why the left value is parked in Value first.
                    adaptee.CurWidthOnLeft = (int)Value;
                }
                else
                {
                    Value = adaptee.CurWidthOnLeft + (adaptee.PointZoomEnd.X - leftBorder) / pixelTimeScale;
                    adaptee.CurWidthOnRight = (int)(adaptee.CurWidthOnLeft + (adaptee.PointZoomStart.X - leftBorder) / pixelTimeScale);
                    adaptee.CurWidthOnLeft = (int)Value;
                }
                // Rebuilds the pixel scales for the new window; without it the next paint would
                // use the old scaling.
                CalculateChartInfo();
            }
        }

        #endregion

        #region Drawing Methods

        #region DrawMouseMovement

        private void DrawMouseMovement()
        {
            //Min, Max és Középső érték kirajzolása
            DrawToolTipValue(adaptee.ActiveSignal, adaptee.PrfMeas.currentSignal.units, adaptee.PointMovingEnd);

            // The vertical mouse line is drawn only while MovePositionX lies inside the visible
            // sample window.
            if (adaptee.MovePositionX >= adaptee.CurWidthOnLeft && adaptee.MovePositionX <= adaptee.CurWidthOnRight)
            {
                buffer.DrawLine(style.CursorPen1, adaptee.PointMovingEnd.X, topBorder, adaptee.PointMovingEnd.X, bottomBorder);
            }

        }

        #endregion

        #region DrawZoomMode

        private void DrawZoomMode()
        {
            // Draws a vertical line at the drag end and the rubber-band rectangle spanning from
            // the drag start to the drag end.
            buffer.DrawLine(style.CursorPen1, adaptee.PointZoomEnd.X, topBorder, adaptee.PointZoomEnd.X, bottomBorder);
            buffer.DrawRectangle(style.CursorPen2, adaptee.PointZoomStart.X, adaptee.PointZoomStart.Y, adaptee.PointZoomEnd.X - adaptee.PointZoomStart.X, adaptee.PointZoomEnd.Y - adaptee.PointZoomStart.Y);
        }

        #endregion

        #region DrawCursors

        private void DrawCursors()
        {
            ISignal item;
            double temp;

            // Each cursor takes its signal's color, then its sample position is mapped to X as
            // leftBorder + (curPosition - CurWidthOnLeft) * pixelTimeScale.
            foreach (CCursor cursor in adaptee.PrfMeas.cursors)
            {
                item = cursor.signal;

                // sync color
                cursor.pen.Color = item.color;

                // draw cursor
                temp = cursor.curPosition * pixelTimeScale + leftBorder - (adaptee.CurWidthOnLeft * pixelTimeScale);
                // Cursors whose position maps outside the plot area are skipped rather than
                // clipped.
                if ((temp >= leftBorder) && (temp <= rigtBorder))
                {
                    buffer.DrawLine(cursor.pen, (int)temp, topBorder, (int)temp, bottomChartBorder);
                }
            }

            // Cursor control window 

            if (adaptee.PrfMeas.cursors.Count != 0)
            {
                // Dimensions of the cursor window
                int CursorCtrlWIDTH = (int)(0.20 * (double)chartWidth);
                // Requires the model to be a MonitorControlModel for the CursorCtrl offset; the
                // window is 20 percent of chartWidth wide and starts 10 percent in plus that
                // offset.
                int CursorCtrlLEFT = (int)(0.10 * (double)chartWidth) + (adaptee as MonitorControlModel).CursorCtrl.Left;
                // Height grows with the cursor count: with FontHeight 12, FontHeightDouble 24 and
                // two cursors it is 12 + 4 + 24 = 40 pixels.
                int rectHeight = FontHeight + 4 + (adaptee.PrfMeas.cursors.Count - 1) * FontHeightDouble;
                // The window is anchored to the chart bottom with a 5-pixel gap, so it grows
                // upward as cursors are added.
                int rectTop = ChartBottom - rectHeight - 5;

                // Draw cursor control background window
                Rectangle rect = new Rectangle(CursorCtrlLEFT, rectTop, CursorCtrlWIDTH, rectHeight);

                Brush backgroundColor = new SolidBrush(style.CursorControlBackgroundColor);
                buffer.FillRectangle(backgroundColor, rect);

                // Draw cursor control window frame
                Color rectColor = style.CursorControlRectColor;
                using (Pen rectPen = new Pen(rectColor))
                {
                    buffer.DrawRectangle(rectPen, rect);
                }
                double dummy;

                int idx = 0;
                CCursor cursor;
                ISignal signal;
                PointF point;
                for (int i = 0; i < adaptee.PrfMeas.cursors.Count; i++)
                {
                    // When OldHeight is within RowsHigh for the font height, each cursor uses two
                    // rows (caption left, value at the window's horizontal middle, idx += 2);
                    // otherwise caption, signal name and value share one row and idx advances by
                    // 1.
                    cursor = adaptee.PrfMeas.cursors[i];
                    signal = cursor.signal;     // shorthand
                    // Draw cursor name (C1 or C2) and collect corresponding amplitude data
                    if (OldHeight <= RowsHigh[(int)style.MeasuringValueTextFont.Height])
                    {
                        buffer.DrawString(cursor.caption, style.MeasuringValueTextFont,
                                                      new SolidBrush(cursor.pen.Color),
                                                      CursorCtrlLEFT + 2,
                                                      rectTop + 2 + idx * FontHeight);

                        // The value is read at floor(curPosition) + CurWidthOnLeft in the signal's
                        // values array, so that index must lie inside the array.
                        dummy = signal.values[(int)Math.Floor(cursor.curPosition) + adaptee.CurWidthOnLeft];
                        point = new PointF(CursorCtrlLEFT + CursorCtrlWIDTH / 2.0f,
                                           rectTop + 2 + idx * FontHeight);

                        // Both branches format through GetValueAsString; an arithmetic signal is
                        // formatted through its own interface implementation.
                        switch (signal)
                        {
                            case IArithmeticSignal ias:
                                buffer.DrawString(ias.GetValueAsString(dummy),
                                       style.MeasuringValueTextFont,
                                       new SolidBrush(cursor.pen.Color),
                                       point);
                                break;
                            default:
                                buffer.DrawString(signal.GetValueAsString(dummy),
                                       style.MeasuringValueTextFont,
                                       new SolidBrush(cursor.pen.Color),
                                       point);
                                break;
                        }
                        idx += 2;
                    }
                    else
                    {
                        switch (signal)
                        {
                            case IArithmeticSignal ias:
                                {
                                    double d = signal.values[(int)Math.Floor(cursor.curPosition) + adaptee.CurWidthOnLeft];
                                    string caption = cursor.caption + ";" + cursor.signal.name + "; " + ias.GetValueAsString(d);
                                    buffer.DrawString(caption, style.MeasuringValueTextFont,
                                                          new SolidBrush(cursor.pen.Color),
                                                          CursorCtrlLEFT + 2,
                                                          rectTop + 2 + idx * FontHeight);
                                    break;
                                }
                            default:
                                {
                                    double d = signal.values[(int)Math.Floor(cursor.curPosition) + adaptee.CurWidthOnLeft];
                                    string caption = cursor.caption + ";" + cursor.signal.name + "; " + cursor.signal.GetValueAsString(d);
                                    buffer.DrawString(caption,
                                                       style.MeasuringValueTextFont,
                                                       new SolidBrush(cursor.pen.Color),
                                                       CursorCtrlLEFT + 2,
                                                       rectTop + 2 + idx * FontHeight);
                                    break;
                                }
                        }
                        idx += 1;
                    }
                }
            }



        }

        #endregion

        #region DrawMeasurementText

        private void DrawMeasurementText()
        {
            string vScaleMeasuringValueMark;

            // The header shows the current signal name followed by its SampleString, taken from
            // the arithmetic interface when the signal implements it, at the chart's left edge 3
            // pixels from the top.
            if (adaptee.PrfMeas.currentSignal is IArithmeticSignal signal)//ALIAS függvény szignál a sample
            {
                vScaleMeasuringValueMark = adaptee.PrfMeas.currentSignal.name + ": " + signal.SampleString;
            }
            else
            {
                vScaleMeasuringValueMark = adaptee.PrfMeas.currentSignal.name + ": " + adaptee.PrfMeas.currentSignal.SampleString;
            }

            buffer.DrawString(vScaleMeasuringValueMark, style.MeasuringValueTextFont,
                               new SolidBrush(style.MeasuringValueTextColor), leftBorder, 3.0f);


        }

        #endregion

        #region DrawTriggering

        private void DrawTriggering()
        {
            // Nothing is drawn without a visible current signal.
            if ((adaptee.PrfMeas.currentSignal == null) || (!adaptee.PrfMeas.currentSignal.visible))
            {
                return;
            }
            else if ((adaptee.PrfMeas.currentSignal.isDigital)
                || (adaptee.PrfMeas.currentSignal is IArithmeticSignal signal && signal.IsDigitalFunction(1, adaptee.PrfMeas.currentSignal)))
            {
                // Digital signals have only two trigger positions: a level of exactly 0.5 puts the
                // line at the top border, any other level at the bottom border.
                if (adaptee.PrfMeas.trigger.Level == 0.5)
                {
                    buffer.DrawLine(style.TriggerPen, leftBorder, topBorder, rigtBorder, topBorder);
                }
                else
                {
                    buffer.DrawLine(style.TriggerPen, leftBorder, bottomBorder, rigtBorder, bottomBorder);
                }
            }
            else
            {
                // The level is a fraction of the signal range: level 0.5 on a 0..10 range gives 5 above
                // the minimum, which is then scaled by pixelSignalScale, shifted by shiftSignalScale and
                // measured up from chartBottom, as the value labels are.
                double temp = chartBottom - (adaptee.PrfMeas.trigger.Level * (adaptee.PrfMeas.currentSignal.max_range_Value - adaptee.PrfMeas.currentSignal.min_range_Value) * pixelSignalScale - shiftSignalScale);
                buffer.DrawLine(style.TriggerPen, leftBorder, (int)temp, rigtBorder, (int)temp);
            }
        }

        #endregion

        #region DrawToolTip

        /// <summary>
        /// Draw Min, Max and average value for the actual marker on the chart area
        /// </summary>
        /// <param name="LineIndex">Signal number</param>
        /// <param name="units">Signal dimension</param>
        /// <param name="Point">The position of the marker on the chart area</param>
        public void DrawToolTipValue(int LineIndex, string units, Point Point)
        {
            int CursorValX, CursorValY;

            // fieldW is the assumed width of the value box, used to decide when the box must flip
            // to the left of the mouse.
            const float fieldW = 110.0f;
            const int dx1 = 8, dy1 = 2;

            // Tooltips are drawn only while paused; in live mode this returns before touching the
            // buffer.
            if (keepUpdating)
            {
                return;
            }

            ISignal item = adaptee.PrfMeas.currentSignal;
            int xPos = Point.X;
            int yPos = Point.Y;

            // Draw red cursor (mouse) point
            buffer.FillEllipse(new SolidBrush(Color.FromArgb(255, 128, 128)), new Rectangle(xPos - 4, yPos - 4, 8, 8));

            string text_X = "", text_Y = "", text_U = "";
            // Inside the plot area the values come from the mouse position; outside it the value
            // comes from the sample at MovePositionX.
            if ((xPos >= leftBorder) && (xPos <= rigtBorder) && (yPos >= topBorder) && (yPos <= bottomChartBorder))
            {
                if (Point.X - leftBorder >= 0)
                {
                    // X in samples: with X 250, leftBorder 50, pixelTimeScale 2 and CurWidthOnLeft
                    // 1000 this is 200 / 2 + 1000 = 1100, shown as "1100.000".
                    double x_value = Math.Round((double)(Point.X - leftBorder) / (double)pixelTimeScale + adaptee.CurWidthOnLeft, 3);
                    text_X = x_value.ToString("0.000");
                }

                double curVal;
                // Y in signal units: the pixel distance from chartBottom is divided by
                // pixelSignalScale and signalspace, then offset by the range minimum.
                double curValT = (double)(chartBottom - yPos) / pixelSignalScale / (double)signalspace + item.min_range_Value;
                curVal = Math.Round(curValT, 3);
                text_Y = item.GetValueAsString(curVal);
                // text_U uses the rounded value for arithmetic signals and the unrounded one
                // otherwise.
                switch (item)
                {
                    case IArithmeticSignal ias:
                        text_U = ias.GetValueAsString(curVal);
                        break;
                    default:
                        text_U = item.GetValueAsString(curValT);
                        break;
                }

                // The framed box is drawn only once the mouse has moved more than 3 units from the
                // drag start, so a click without movement shows just the dot.
                if (Math.Abs(adaptee.MovePositionX - adaptee.MouseDragX) > 3.0)
                {
                    // Position of the rectangle of cursor data on the timescale
                    // We try to place it under the cross, but at the same time
                    // Don't run off the rightside of the screen.
                    CursorValX = xPos + dx1;
                    // Flip example: with xPos 900 and chartRight 1000, 908 + 110 reaches the edge,
                    // so the box X becomes 900 - 8 - 110 = 782.
                    if (CursorValX + fieldW >= chartRight)
                    {
                        CursorValX = xPos - dx1 - (int)fieldW;
                    }

                    CursorValY = yPos + 35;

                    #region VScaleToolTipValue

                    // draw border of data window.
                    int RackTop = yPos + dy1 + 9;

                    // The frame sits 13 pixels left of the mouse and 11 below it, two font heights
                    // tall.
                    int RackLeft = xPos - 13;
                    int RackWidth = 80;
                    int RackHeight = FontHeight * 2;

                    Rectangle rect = new Rectangle(RackLeft, RackTop, RackWidth, RackHeight);
                    Color rectColor = style.MeasuringValueTextColor;
                    using (Pen rectPen = new Pen(rectColor))
                    {
                        buffer.DrawRectangle(rectPen, rect);
                    }
                    buffer.DrawString(text_X + "\n" + text_Y, style.CursorTextFont, new SolidBrush(rectColor), rect);
                    #endregion
                }
            }
            else
            {
                // MovePositionX is floored and used as an index into values, so it must lie inside
                // the array when the mouse is outside the plot area.
                text_U = item.GetValueAsString(item.values[(int)Math.Floor(adaptee.MovePositionX)]);

                // Not in normal mode but timescale is within range
                if ((!adaptee.PrfMeas.cursorMode) && (!adaptee.PrfMeas.markerMode) && (xPos >= chartLeft) && (xPos <= chartRight))
                {
                    // Position of the rectangle of cursor data on the timescale
                    // We try to place it under the cross, but at the same time
                    // Don't run off the rightside of the screen.
                    CursorValX = xPos + dx1;
                    // Same right-edge flip as above, using chartRight as the limit.
                    if (CursorValX + fieldW >= chartRight)
                    {
                        CursorValX = (int)(xPos - dx1 - fieldW);
                    }
                    else
                    {
                        CursorValX = xPos + dx1;
                    }
                    CursorValY = yPos - 50;

                    buffer.DrawString(text_U,
                                                                                    style.CursorTextFont,
                                                                                    new SolidBrush(style.MeasuringValueTextColor),
                                                                                    CursorValX, CursorValY);
                }
            }
        }

        #endregion

        #region DrawVerticalScale

        /// <summary>
        /// Kirajzolja a függőleges feliratot a Jel nevét minimum maximum értékeket.
        /// Jelölteket rajzol.
        /// </summary>
        private void DrawVerticalScale()
        {
            int count;
            string text, str, temp = "";

            ISignal item = adaptee.PrfMeas.currentSignal;

            // The label color is taken before the pens are recolored, so the positive-value labels
            // keep the original grid color.
            Color color = style.HorizontalGridPen.Color;
            // In paused mode the style's pens are recolored and the grid counts set to 11 and 15;
            // these changes persist on the shared style and fields for all later draws.
            if (keepUpdating == false)
            {
                style.HorizontalGridPen.Color = Color.AliceBlue;
                style.VerticalGridPen.Color = Color.AliceBlue;
                HorizontalGrids = 11;
                VerticalGrids = 15;
            }

            // average dimension for signal
            double avg_dimension = (double)chartHeight / (double)(HorizontalGrids - 1);
            double avg_dimension_half = avg_dimension / 2;
            int avg_num_of_lines;

            // min-max num of lines (floor method)
            int N1 = (int)Math.Floor(chartHeight / avg_dimension);
            int N2 = N1 - 1;

            // With HorizontalGrids 11 and chartHeight 400: avg_dimension 40, N1 10, N2 9; the left
            // side is 40 - 360 = -320 and the right 400 - 40 = 360, so 10 lines are used.
            if ((avg_dimension - avg_dimension * N2) >= (avg_dimension * N1 - avg_dimension))
            {
                avg_num_of_lines = N2;
            }
            else
            {
                avg_num_of_lines = N1;
            }

            #region DrawChartGridLines

            // Outlines the plot area in the background color before the grid lines go on top.
            buffer.DrawRectangle(new Pen(style.ChartBackGroundColor), leftBorder, topBorder, (chartRight - leftBorder), bottomBorder);

            count = 0;
            // Steps across the plot in (int)pixelTimeScale pixels, at least 1, and draws a vertical
            // grid line every HorizontalGridLines-th step.
            for (int i = leftBorder; i < chartRight; i += Math.Max(1, (int)pixelTimeScale), count++)
            {
                if ((count % style.HorizontalGridLines) == 0)
                {
                    buffer.DrawLine(style.HorizontalGridPen, i, topBorder, i, bottomChartBorder);
                }
            }

            count = 0;
            // Horizontal lines are spaced (chartHeight - shiftSignalScale) / avg_num_of_lines
            // pixels apart, filtered by VerticalGridLines the same way.
            for (int i = topBorder; i < bottomBorder; i += (int)(chartHeight - shiftSignalScale) / avg_num_of_lines, count++)
            {
                if ((count % style.VerticalGridLines) == 0)
                {
                    buffer.DrawLine(style.VerticalGridPen, leftBorder, i, rigtBorder, i);
                }
            }

            #endregion

            // Label step in signal units: one grid spacing converted to units; for range 0..100,
            // chartHeight 400, no shift and 10 lines it is 40 * 0.25 = 10.
            double verticalLineValueOffset = (double)((chartHeight - shiftSignalScale) / avg_num_of_lines) * ((double)(adaptee.PrfMeas.currentSignal.max_range_Value - adaptee.PrfMeas.currentSignal.min_range_Value) / (double)chartHeight);

            // In paused mode the computed step is replaced by a fixed step, chosen from comparing
            // the step with the range maximum.
            if (keepUpdating == false)
            {
                double verticalLineValueOffset_min = verticalLineValueOffset;
                double verticalLineValueOffset_max = adaptee.PrfMeas.currentSignal.max_range_Value;

                if (Math.Abs(adaptee.PrfMeas.currentSignal.min_range_Value) > Math.Abs(adaptee.PrfMeas.currentSignal.max_range_Value))
                {
                    verticalLineValueOffset_max = -verticalLineValueOffset_max;
                }

                if (Math.Abs(verticalLineValueOffset_max) - 0.1 > Math.Abs(verticalLineValueOffset_min) || Math.Abs(verticalLineValueOffset_max) + 0.1 < Math.Abs(verticalLineValueOffset_min))
                {
                    verticalLineValueOffset = 10.0;
                }
                else
                {
                    verticalLineValueOffset = 1.0;
                }
            }

            #region PrintNumbersNext2VerticalLines

            double k = adaptee.PrfMeas.currentSignal.max_range_Value;

            double it;
            // Positive labels start at one step and climb while below the range maximum; each is
            // truncated to an int and placed at the pixel height of its value.
            for (it = verticalLineValueOffset; it < adaptee.PrfMeas.currentSignal.max_range_Value; it += verticalLineValueOffset, --k)
            {
                str = ((int)it).ToString();
                // Y position is chartBottom minus the value's pixel offset from the range minimum,
                // corrected by half a font height so the text is centered on the line.
                buffer.DrawString(str, style.TimeScaleFont, new SolidBrush(color), rigtBorder, chartBottom - (int)((it - adaptee.PrfMeas.currentSignal.min_range_Value) * pixelSignalScale - shiftSignalScale - style.TimeScaleFont.Height * 0.5), new StringFormat());
            }

            // Negative labels are drawn in black, stepping down from minus one step while above
            // the range minimum.
            color = Color.Black;
            for (k = -verticalLineValueOffset; k > adaptee.PrfMeas.currentSignal.min_range_Value; k -= verticalLineValueOffset)
            {
                str = ((int)k).ToString();
                buffer.DrawString(str, style.TimeScaleFont, new SolidBrush(color), rigtBorder, chartBottom - (int)((k - adaptee.PrfMeas.currentSignal.min_range_Value) * pixelSignalScale - shiftSignalScale - style.TimeScaleFont.Height * 0.5), new StringFormat());
            }

            // The signal name and cursor values on the vertical scale are drawn only for digital
            // signals, directly or through an arithmetic signal's digital check.
            if (item.isDigital || (item is IArithmeticSignal signal && signal.IsDigitalFunction(verticalLineValueOffset, item)))
            {
                #endregion

                #region PrintSignalNameOnVertScale

                temp += "\n";
                text = item.name + "\n" + temp;

                int len = item.name.Length;
                char[] chars = new char[len];
                int i = 0;

                // rangVScaleText is the total character width of the name and both range limits
                // plus 4.
                rangVScaleText = item.name.Length + item.min_range_Value.ToString().Length + item.max_range_Value.ToString().Length + 4;

                // Copies the name into a char array and rebuilds the same text from it before
                // drawing.
                foreach (char c in item.name)
                {
                    chars[i] = c;
                    i++;
                }

                text = new string(chars) + "\n" + temp;


                buffer.DrawString(text, style.YScaleFont, new SolidBrush(style.YScaleBackgroundColor), leftBorder, chartTop);

                #endregion


                #region DrawCursorValueOnCursor

                if (adaptee.PrfMeas.cursorMode == true)
                {
                    foreach (CCursor cur in adaptee.PrfMeas.cursors)
                    {
                        ISignal t = cur.signal;
                        // A cursor is labeled only when curPosition + CurWidthOnLeft is a valid
                        // index into its signal's values.
                        if (cur.curPosition + adaptee.CurWidthOnLeft < t.values.Length)
                        {
                            string vScaleMeasuringValueMark = cur.caption + " " +
                                                       t.GetValueAsString(t.values[(int)(cur.curPosition + adaptee.CurWidthOnLeft)]);

                            // Rows use 18 pixels per count plus 32; count still holds the number
                            // of steps left by the horizontal grid loop.
                            buffer.DrawString(vScaleMeasuringValueMark, style.MeasuringValueTextFont,
                                     new SolidBrush(cur.pen.Color),
                                     (int)(leftBorder + 3), chartTop + 18 * count + 32);

                        }
                    }
                }
                #endregion

                // Stores where the Y-scale caption sits and records which signal was active at
                // this draw.
                yScaleCoordinatesX = LeftBorder + 3;
                yScaleCoordinatesY = ChartTop + 18 * count + 17;

                curSignal = adaptee.ActiveSignal;
            }
        }

        #endregion

        #region DrawHorizontalScale

        private void DrawHorizontalSclae()
        {

            // Draw triggering line
            if (adaptee.PrfMeas.trigger.bTriggering == true)
            {
                // The trigger line is drawn before the frame of the time scale.
                DrawTriggering();
            }
            // Draw the frame of the chart.
            buffer.DrawRectangle(style.TimeScaleLinePen, leftBorder - 2, topBorder - 2, (chartRight - leftBorder) + 4, bottomBorder + 3);


            //calculate the width of a vertical line
            count = 0;
            // Label step in samples: with sample_per_second 50000 and VerticalGridLines 5 this is
            // 10000, truncated to 10 thousands, at least 1, then 10 * 1000 - 1 = 9999.
            double verticalLineTimeOffset = adaptee.PrfMeas.timescale.sample_per_second / (int)style.VerticalGridLines;
            verticalLineTimeOffset = ((int)(verticalLineTimeOffset / 1000));
            verticalLineTimeOffset = (verticalLineTimeOffset == 0) ? 1 : verticalLineTimeOffset;
            verticalLineTimeOffset = (double)verticalLineTimeOffset * 1000 - 1;

            //Drawing the gridlines

            int stringOffset = (int)(verticalLineTimeOffset * pixelTimeScale);
            // Every VerticalGridLines-th step gets a label of count * step, e.g. 5 * 9999 = 49995.
            for (int i = leftBorder; i < chartRight; i += Math.Max(1, (int)pixelTimeScale), ++count)
            {
                if (((count) % (int)style.VerticalGridLines) == 0)
                {
                    //If the lines are close to the last number on the scale, then the number must not be printed.
                    if (i + stringOffset <= chartRight - (int)pixelTimeScale * 7)
                    {
                        string vline = (count * (int)verticalLineTimeOffset).ToString();
                        buffer.DrawString(vline, style.TimeScaleFont, new SolidBrush(Color.DimGray), i, chartBottom, new StringFormat());
                    }
                }
            }



            #region XScaleToolTipValue


            string text_X = "";

            PrintMouseValue(text_X, style, buffer, false);
            #endregion

            #region PrintRecordTime
            // The span is shown only with a positive rate, width and length; otherwise an all-zero
            // span is printed.
            if ((adaptee.PrfMeas.timescale.sample_per_second > 0) && (chartWidth > 0) && adaptee.TimeScalelength > 0)
            {
                // Record length in ms: 90500 samples at 1000 samples/s give 90500 ms, split into 0
                // days, 0 h, 1 min, 30 s and 500 ms, printed as "00:00:01:30:500".
                int recordTime_msec = (int)(adaptee.TimeScalelength * 1000 / adaptee.PrfMeas.timescale.sample_per_second);//msec

                int recordTime_msec_milis_mod = recordTime_msec % 1000;
                int recordTime_msec_sec = (recordTime_msec - recordTime_msec_milis_mod) / 1000;
                int recordTime_msec_sec_mod = recordTime_msec_sec % 60;
                int recordTime_msec_min = (recordTime_msec_sec - recordTime_msec_sec_mod) / 60;
                int recordTime_msec_min_mod = recordTime_msec_min % 60;
                int recordTime_msec_h = (recordTime_msec_min - recordTime_msec_min_mod) / 60;
                int recordTime_msec_h_mod = recordTime_msec_h % 24;
                int recordTime_msec_day = (recordTime_msec_h - recordTime_msec_h_mod) / 24;

                string text_record_time = $"{recordTime_msec_day.ToString("D2")}:{recordTime_msec_h_mod.ToString("D2")}:{recordTime_msec_min_mod.ToString("D2")}:{recordTime_msec_sec_mod.ToString("D2")}:{recordTime_msec_milis_mod.ToString("D3")}";

                // The span text is placed near the top right corner, 295 pixels left of
                // chartRight.
                buffer.DrawString(text_record_time, style.TimeScaleFont, new SolidBrush(Color.Crimson), chartRight + 5 - 300, topBorder + 2, new StringFormat());

            }
            else
            {
                buffer.DrawString("00:00:00:00:000", style.TimeScaleFont, new SolidBrush(Color.Crimson), chartRight + 5 - 300, topBorder + 2, new StringFormat());
            }




            #endregion



        }

        #endregion

        #region OnPaint

        /// <param name="en">Event arguments</param>
        public void OnPaint(PaintEventArgs en, ref Graphics Grf, ref Bitmap DoubleBuffer, Bitmap ChartImg, Bitmap YScaleImg, ref Bitmap XScaleImg)
        {

            // A fresh bitmap the size of the plot area plus 15 pixels is made on each paint; every
            // Draw helper below writes into it through buffer.
            Bitmap ChartImgTmp = new Bitmap((ChartRight - LeftBorder) + 15, ChartBottom - TopBorder);
            Graphics GrfTmp = Graphics.FromImage(ChartImgTmp);
            buffer?.Dispose();
            buffer = GrfTmp;
            // Draw the whole background of the chart.
            buffer.FillRectangle(new SolidBrush(style.TimeScaleBackgroundColor), leftBorder - 1, topBorder - 1, chartRight - leftBorder, bottomBorder);

            PrfMeas Prf = adaptee.PrfMeas;
            SignalHandler Sh;
            // Data points for every signal are computed first, so the later drawing uses the
            // current scales set by CalculateChartInfo.
            for (int n = 0; n < Prf.signal_number; n++)
            {
                Sh = Prf.SignalHndlr[n];
                Sh.GetDataPointsForSignal(ref Prf, n, ChartWidth, LeftBorder, BottomBorder, ChartHeight, ShiftSignalScale, PixelTimeScale, PixelSignalScale);
            }

            count = 0;
            foreach (IChartPen param in adaptee.DataParameters)
            {
                // Only MonitoredSignal parameters are drawn; other pens in DataParameters are
                // skipped.
                if (param is MonitoredSignal mSignal)
                {
                    curSignal = adaptee.ActiveSignal;

                    ++count;
                    if (count < adaptee.DataParameters.Count)
                    {
                        // Pen slot 0 gets the alarm pen and slots 2 to 5 the missing-signal pen,
                        // so error and missing runs from GetData are drawn distinctly from normal
                        // curve data.
                        param.MonitoringSamples.DiagramPens.SetDiagramPen(0, style.AlarmedSignalPen);
                        param.MonitoringSamples.DiagramPens.SetDiagramPen(2, style.MissingSignalPen);
                        param.MonitoringSamples.DiagramPens.SetDiagramPen(3, style.MissingSignalPen);
                        param.MonitoringSamples.DiagramPens.SetDiagramPen(4, style.MissingSignalPen);
                        param.MonitoringSamples.DiagramPens.SetDiagramPen(5, style.MissingSignalPen);

                        param.Draw(buffer,
                            Chart,                      // Rectangle defining chart part of display area
                            TickLen,                    // No of pels a half tick should be long
                            BufSize,                    // No of samples that is present in the data buffer
                            YAxMinVal,                  // Physical value corresponding to vertical position chartbottom
                            PixelsPerDataUnit,          // Vertical scaling
                            adaptee.DataParameters.Count,   // How many channels we have (max 16), nr of overlapping graphs!!!
                            adaptee.VScyt,              // 0 = no markers, 1 = max/min, 2=max, min and average value markers
                            adaptee.ActiveSignal,       // Index into currently "active" signals. Only used for markers.
                            adaptee.CurWidthOnLeft);    // Index to the start of the shown part of the data buffer.
                                                        // This is also the index of the "active" data on the left part of the chart.
                    }
                    else
                    {
                        param.MonitoringSamples.DiagramPens.SetDiagramPen(0, style.AlarmedSignalPen);
                        param.MonitoringSamples.DiagramPens.SetDiagramPen(2, style.MissingSignalPen);
                        param.MonitoringSamples.DiagramPens.SetDiagramPen(3, style.MissingSignalPen);
                        param.MonitoringSamples.DiagramPens.SetDiagramPen(4, style.MissingSignalPen);
                        param.MonitoringSamples.DiagramPens.SetDiagramPen(5, style.MissingSignalPen);

                        param.Draw(buffer, Chart, TickLen, BufSize, YAxMinVal, PixelsPerDataUnit, adaptee.DataParameters.Count,
                            adaptee.VScyt, adaptee.ActiveSignal, adaptee.CurWidthOnLeft);
                    }
                }
            }

            // A small crimson dot near the top right corner indicates that the alarm buffer has
            // changed.
            if (adaptee.PrfMeas.alarmInfos.AlarmBufferDiff > 0)
            {
                Brush alarmBrush = new SolidBrush(Color.Crimson);
                buffer.FillEllipse(
                    alarmBrush,
                    new Rectangle(chartRight - 9, topBorder + 7, 6, 6));
                alarmBrush.Dispose();
            }

            // The scales are drawn after the curves, and the cursors, zoom box and tooltip after
            // the scales, so each layer sits on top of the previous one.
            DrawHorizontalSclae();

            DrawVerticalScale();

            // rangMeasString follows the same OldHeight/RowsHigh test that DrawCursors uses to
            // choose its two-row layout.
            if (OldHeight <= RowsHigh[(int)style.MeasuringValueTextFont.Height])
            {
                rangMeasString = 4;
            }
            else
            {
                rangMeasString = 3;
            }

            if (ZoomMode) { DrawZoomMode(); }
            if (adaptee.PrfMeas.cursorMode) { DrawCursors(); }
            if (adaptee.PrfMeas.MeasurementMode) { DrawMeasurementText(); }

            if (NeedsDrawingMouseMovement)
            {
                DrawMouseMovement();
            }

            // The Y-scale image gets a header with the sample count in thousands and the rate in
            // thousands; 20000 samples appear as "N = 20k".
            Graphics coordGraphics = Graphics.FromImage(YScaleImg);
            int BaseX, BaseY, CordY, Theight;
            Theight = YScaleImg.Height;
            BaseY = Theight;
            BaseX = 0;

            Color c = Color.WhiteSmoke;
            SolidBrush b = new SolidBrush(c);
            coordGraphics.FillRectangle(b, BaseX, BaseY - Theight, YScaleImg.Width, Theight);
            CordY = chartTop;


            coordGraphics.DrawString(string.Format(System.Globalization.CultureInfo.InvariantCulture,
                                                    " N = {0}k \n\nTBrec = {1}s",
                                                    adaptee.TimeScalelength / 1000.0, adaptee.PrfMeas.timescale.sample_per_second / 1000),
                                                    style.YScaleFont, new SolidBrush(style.YScaleBackgroundColor), 10, CordY);


            using (Graphics chartGraphics = Graphics.FromImage(ChartImg))
            {
                chartGraphics.DrawImage(ChartImgTmp, LeftBorder, TopBorder);
            }

            // From here on buffer points at the Y-scale graphics until the next OnPaint retargets
            // it.
            buffer = coordGraphics;


            IntPtr YSImgScan0, XSImgScan0;
            BitmapData YSb, XSb;
            int XSstride;
            string line;

            // The X-scale image is rebuilt each paint: cleared, filled with the chart background,
            // framed, then ticked.
            XScaleImg = new Bitmap(ChartRight - LeftBorder, YScaleHeight);
            Graphics XScaleGrf = Graphics.FromImage(XScaleImg);
            XScaleGrf.Clear(style.TimeScaleBackgroundColor);

            b.Dispose();
            b = new SolidBrush(style.ChartBackGroundColor);
            XScaleGrf.FillRectangle(b, LeftBorder, TopBorder - 4, ChartWidth, YScaleHeight - 23);

            Pen whitePen = new Pen(Color.White, (float)0.5);
            XScaleGrf.DrawRectangle(whitePen, ChartLeft, TopBorder - 4, ChartWidth, YScaleHeight - 27);

            // A tick is drawn every TickLen pixels and every third gets a label (tickInt / 400) *
            // 3, with tickInt going 400, 600, 800, giving 3, 4.5, 6 shown without decimals.
            float tickInt = 400;
            int tickCounter = 0;
            int tickLen = 3;
            // SampleOffset is updated with the window's left edge for the threshold calculation.
            SampleOffset = CurWidthOnLeft;  // for threshold calc
            for (float i = TickLen; i < ChartWidth; i += (float)TickLen, ++tickCounter)
            {

                XScaleGrf.DrawLine(whitePen, LeftBorder + (float)i, YScaleHeight - 17, LeftBorder + i, YScaleHeight - 17 + 14);
                if (tickCounter % tickLen == 0)
                {
                    line = ((tickInt / 400.0) * (float)tickLen).ToString("N0");
                    XScaleGrf.DrawString(line, style.TimeScaleFont, new SolidBrush(Color.DimGray),
                       ChartLeft + i, YScaleHeight - 17 + 14 + 3);
                    tickInt += 200.0f;
                }
            }


            string text_record_time = "00:00:00:00:000";
            double recordTime_msec;
            double recordTime_msec_milis_mod;
            double recordTime_msec_sec;
            double recordTime_msec_sec_mod;
            double recordTime_msec_min;
            double recordTime_msec_min_mod;
            double recordTime_msec_h;
            double recordTime_msec_h_mod;
            double recordTime_msec_day;

            if (adaptee.PrfMeas.timescale.sample_per_second > 0)
            {
                // The same span split as the time scale, but formatted without padding: 90500 ms
                // gives "0:0:1:30:500".
                recordTime_msec = (int)(adaptee.TimeScalelength * 1000 / adaptee.PrfMeas.timescale.sample_per_second);//msec

                recordTime_msec_milis_mod = recordTime_msec % 1000;
                recordTime_msec_sec = (recordTime_msec - recordTime_msec_milis_mod) / 1000;
                recordTime_msec_sec_mod = recordTime_msec_sec % 60;
                recordTime_msec_min = (recordTime_msec_sec - recordTime_msec_sec_mod) / 60;
                recordTime_msec_min_mod = recordTime_msec_min % 60;
                recordTime_msec_h = (recordTime_msec_min - recordTime_msec_min_mod) / 60;
                recordTime_msec_h_mod = recordTime_msec_h % 24;
                recordTime_msec_day = (recordTime_msec_h - recordTime_msec_h_mod) / 24;

                text_record_time = $"{recordTime_msec_day.ToString(System.Globalization.CultureInfo.InvariantCulture)}" +
                    $":{recordTime_msec_h_mod.ToString(System.Globalization.CultureInfo.InvariantCulture)}" +
                    $":{recordTime_msec_min_mod.ToString(System.Globalization.CultureInfo.InvariantCulture)}" +
                    $":{recordTime_msec_sec_mod.ToString(System.Globalization.CultureInfo.InvariantCulture)}" +
                    $":{recordTime_msec_milis_mod.ToString(System.Globalization.CultureInfo.InvariantCulture)}";

                XScaleGrf.DrawString(text_record_time, style.TimeScaleFont, new SolidBrush(Color.Crimson), ChartRight + 5 - 300, 2, new StringFormat());

            }

            YSb = YScaleImg.LockBits(new Rectangle(0, 0, YScaleImg.Width, YScaleImg.Height), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
            XSb = XScaleImg.LockBits(new Rectangle(0, 0, XScaleImg.Width, XScaleImg.Height), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);

            YSImgScan0 = YSb.Scan0;

            XSImgScan0 = XSb.Scan0;
            XSstride = XSb.Stride;

            YScaleImg.UnlockBits(YSb);
            XScaleImg.UnlockBits(XSb);

            // The output bitmap matches the temporary chart size; live mode copies the Y-scale
            // image into it, paused mode the chart image.
            DoubleBuffer = new Bitmap(ChartImgTmp.Width, ChartImgTmp.Height);
            Grf = Graphics.FromImage(DoubleBuffer);


            if (keepUpdating)
            {
                Grf.DrawImage(YScaleImg, Point.Empty);
            }
            else
            {
                Grf.DrawImage(ChartImgTmp, LeftBorder - 2, TopBorder - 2);
            }

            b.Dispose();
            whitePen.Dispose();
            XScaleGrf.Dispose();
            GrfTmp.Dispose();
            ChartImgTmp.Dispose();
        }

        #endregion

        #region Zoom

        public void ResetZoom()
        {
            // Restores the default window from AppParameters and rebuilds the scales.
            adaptee.CurWidthOnLeft = (int)AppParameters.AppParameters.LeftWidthCurWidthOnLeft;
            adaptee.CurWidthOnRight = AppParameters.AppParameters.SamplesInChart;
            CalculateChartInfo();
        }

        #endregion

        #region CalcChartInfo

        /// <summary>
        /// Calculate and cache all calculated values based on size and data.
        ///
        /// Called whenever something like size or data changes.
        /// </summary>
        public void CalculateChartInfo()
        {
            // The presenter's window edges are copied into the model first, so every value
            // computed below uses them.
            adaptee.CurWidthOnLeft = CurWidthOnLeft;
            adaptee.CurWidthOnRight = CurWidthOnRight;
            // The width is clamped to at least 1 sample so the division below never works with
            // zero or a negative width.
            ChartWidth = Math.Max(1, adaptee.CurWidthOnRight - adaptee.CurWidthOnLeft);
            // Pixels per sample: a window of 1000 samples over 500 pixels gives 0.5.
            PixelTimeScale = (double)(ChartRight - LeftBorder) / (double)ChartWidth;

            if (adaptee.AutoScale)
            {
                ISignal sig = adaptee.PrfMeas.currentSignal;
                // Auto-scale recomputes the range only when the window's right edge lies inside
                // the values array.
                if (adaptee.CurWidthOnRight <= sig.values.Length)
                {
                    sig.FindMaxMinValueRange();
                }
            }
            // Pixels per range unit: 300 pixels of chart height over a pixelRange of 150 gives 2.
            PixelSignalScale = (ChartBottom - TopBorder) / adaptee.PrfMeas.currentSignal.pixelRange;
            ShiftSignalScale = adaptee.PrfMeas.currentSignal.shiftValue;

            if (!adaptee.SearchingInProgress)
            {
                indexStartOnLeft = Math.Max(0, Math.Min(adaptee.TimeScalelength, 0));
            }

        }

        #endregion
        #endregion

        #region HScroll_Scroll

        public void HScroll_Scroll()
        {
            int span;
            if (adaptee != null)
            {
                // Keeps the window width while moving: with left 0, right 1000 and a scroll value
                // of 9500 the new window is 9500..10500.
                span = (CurWidthOnRight - CurWidthOnLeft) / 2;
                CurWidthOnLeft = adaptee.HScrollChart;
                CurWidthOnRight = CurWidthOnLeft + 2 * span;

                // A window that would pass SamplesInChart is pushed back to end there; with
                // SamplesInChart 10000 the example becomes 9000..10000.
                if (CurWidthOnRight > AppParameters.AppParameters.SamplesInChart)
                {
                    CurWidthOnLeft = AppParameters.AppParameters.SamplesInChart - 2 * span;
                    CurWidthOnRight = AppParameters.AppParameters.SamplesInChart;
                }

                // The clamped left edge is written back to the model so the scroll position
                // matches what is shown.
                adaptee.HScrollChart = CurWidthOnLeft;
                CalculateChartInfo();
            }
        }

        #endregion
    }

    #endregion
}
