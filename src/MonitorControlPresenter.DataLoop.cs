/*
 * Runs the monitor's sampling thread: it raises the Windows timer resolution, then passes rows of
 * signal values to savePeriodicalyMonitoredData and SignalArithmeticCalculation until
 * IsStopRequested returns true. ComposerVersion picks the source. Any version other than zero or
 * Entry pulls timestamped sample sets from OPCServer.GetMonitoringSamples and aligns them to time
 * slots. Entry polls OPCServer.ReadVariables on a fixed interval timed by PerformanceMeasure. Both
 * paths fill skipped intervals with InvalidSignalValue rows so the saved series keeps a regular
 * step, and at the end the thread restores the timer, closes its event and calls
 * SetUpdateThreadRunning(false).
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading;

using Core.Lib.BaseClass;
using Core.Lib.Interface;

namespace MonCtrlLib 
{
    /// <summary>
    /// Class to implement the MonitorControl w.r.t.
    /// - Get access to the OPCServer (reading by OPCItemName)
    /// - Start event polling thread
    /// </summary>
    public partial class MonitorControlPresenter : IMonitorControlPresenter, IDisposable
    {

        #region Public Methods

        [MethodImpl(MethodImplOptions.NoInlining)]
        void MonitorDataLoop()
        {
            // Marker written into rSignalData for every signal that has no value in a row, so
            // downstream code receives it in place of a measurement.
            const double InvalidSignalValue = 9.87654321E+09;

            uint uTimerRes;
            // Manual-reset event created non-signalled and never set in this method, so waiting on
            // it only ever ends by its timeout.
            IntPtr hEvent;
            ushort[] cmdLineup; // Addresses of the variables to be read from the PLC

            Thread.Sleep(1000);

            // Raise the system timer resolution to its finest period
            NativeMethods.TimeCaps tc = new NativeMethods.TimeCaps();
            uTimerRes = 0;
            uTimerRes = (uint)Marshal.SizeOf(tc);
            // The struct size is passed so the native call knows how much of tc to fill;
            // wPeriodMin is then the finest timer period the system offers.
            NativeMethods.timeGetDevCaps(ref tc, uTimerRes);
            // Must stay paired with timeEndPeriod on the same value at the end of the method, or
            // the raised resolution outlives the thread.
            NativeMethods.timeBeginPeriod(tc.wPeriodMin);

            hEvent = NativeMethods.CreateEvent(new IntPtr(0), true, false, null);

            #region Variable initialization

            PerformanceMeasure performanceMeasure = new PerformanceMeasure();
            int msInterval = _model.MonitorSettings.SampleInterval;
            // Server path: rows passed on since collecting began, where zero means the next
            // container re-anchors the slot count. Entry path: intervals counted since
            // performanceMeasure was last reset.
            long Querycounter = 0;
            cmdLineup = new ushort[_model.MaxNumberOfSignals];
            // Filled by ReadVariables in the same order as the offsets in cmdLineup.
            uint[] rawData = new uint[_model.MaxNumberOfSignals];
            double[] rSignalData = new double[_model.MaxNumberOfSignals];

            #endregion

            // With a ComposerVersion of zero neither loop runs: the thread waits 100 ms once and
            // falls through to the cleanup.
            if ((int)ComposerVersion == 0)
            {
                Thread.Sleep(100);
            }
            else if (ComposerVersion != ComposerVersion.Entry)
            {
                // Samples are delivered by the Composer Data Server
                long lastSlot = 0;
                while (!IsStopRequested())
                {
                    if (PauseDataReading)
                    {
                        Thread.Sleep(100);
                        continue;
                    }
                    // Nothing is polled until a server exists and the model is neither demo nor
                    // offline.
                    if (_model.IsDemoOrOffLine || OPCServer == null)
                    {
                        Thread.Sleep(100);
                        // the host sets OPCServer and IsDemoOrOffLine once the server is connected
                        continue;
                    }
                    if (IsStopRequested())
                    {
                        break;
                    }

                    bool collecting = _model.Signals.Count > 0
                        && (_model.MonitorState == MonitorState.running || _model.MonitorState == MonitorState.paused);

                    MonitorSampleList monitorSampleList = new MonitorSampleList(); // Samples from Composer Data Server
                    OPCServer.GetMonitoringSamples(ref monitorSampleList);
                    // The model gets the whole list even when collecting is false, so Samples
                    // reflects the server regardless of monitor state.
                    _model.Samples = monitorSampleList;

                    if (collecting)
                    {
                        foreach (MonitoringSamplesContainer container in monitorSampleList.Items)
                        {
                            if (!container.IsValid)
                            {
                                continue;
                            }

                            // Latest timestamp of all signals holding data
                            long sampleSetTimestamp = 0;
                            // Indexes stop at the shorter of SampleSet and Signals, so extra
                            // entries on either side are ignored.
                            for (int s = 0; s < container.SampleSet.Length && s < _model.Signals.Count; s++)
                            {
                                if (!container.SampleSet[s].NoData && container.SampleSet[s].TimeStamps > sampleSetTimestamp)
                                {
                                    sampleSetTimestamp = container.SampleSet[s].TimeStamps;
                                }
                            }
                            // A container in which every signal reports NoData gives no timestamp
                            // and produces no row.
                            if (sampleSetTimestamp <= 0)
                            {
                                continue;
                            }

                            if (Querycounter == 0)
                            {
                                // On the first row after collecting starts, lastSlot is set to the
                                // current slot, so no gap rows are invented for the time before.
                                lastSlot = sampleSetTimestamp / (10 * _model.MonitorSettings.SampleInterval);
                            }
                            // One slot spans 10 * SampleInterval timestamp units. With
                            // SampleInterval 10, timestamp 123456 falls in slot 1234.
                            long currentSlot = sampleSetTimestamp / (10 * _model.MonitorSettings.SampleInterval);

                            for (int i = 0; i < container.SampleSet.Length && i < _model.Signals.Count; i++)
                            {
                                rSignalData[i] = InvalidSignalValue;
                            }

                            // Intervals without samples are passed on as invalid values
                            while (lastSlot < currentSlot - 1)
                            {
                                // Example: lastSlot 100 and currentSlot 103 gives two invalid
                                // rows, for slots 101 and 102. The increment after the loop then
                                // brings lastSlot to 103.
                                lastSlot++;
                                if (_model.MonitorState == MonitorState.running || _model.MonitorState == MonitorState.paused)
                                {
                                    savePeriodicalyMonitoredData(rSignalData, _model.Signals.Count, false);
                                    SignalArithmeticCalculation(rSignalData, _model.Signals.Count);
                                    Querycounter++;
                                }
                            }
                            lastSlot++;

                            bool hasNewData = false;
                            for (int i = 0; i < container.SampleSet.Length && i < _model.Signals.Count; i++)
                            {
                                if (container.SampleSet[i].NoData)
                                {
                                    rSignalData[i] = InvalidSignalValue;
                                }
                                else
                                {
                                    rSignalData[i] = container.SampleSet[i].Sample;
                                    // Marks the sample as consumed, so the same container seen
                                    // again adds no new data.
                                    container.SampleSet[i].NoData = true;
                                    hasNewData = true;
                                }
                            }

                            if ((_model.MonitorState == MonitorState.running || _model.MonitorState == MonitorState.paused)
                                && (hasNewData || Querycounter > 0))
                            {
                                savePeriodicalyMonitoredData(rSignalData, _model.Signals.Count, false);
                                SignalArithmeticCalculation(rSignalData, _model.Signals.Count);
                                Querycounter++;
                            }
                        }
                    }
                    else
                    {
                        Thread.Sleep(10);
                        // Resetting the counter makes the next collected container re-anchor
                        // lastSlot instead of filling the idle time with invalid rows.
                        Querycounter = 0;
                    }
                    NativeMethods.SwitchToThread();
                }
            }
            else
            {
                // Main loop: Read the Program variables with a predefined interval until signalled to end
                while (!IsStopRequested())
                {
                    // Wait for the next interval
                    while (performanceMeasure.GetElapsedTime() < (Querycounter + 1) * _model.MonitorSettings.SampleInterval / 1000d && !IsStopRequested())
                    {
                        // A changed SampleInterval restarts the timer and counter, so the schedule
                        // is rebuilt from zero at the new rate.
                        if (msInterval != _model.MonitorSettings.SampleInterval)
                        {
                            msInterval = _model.MonitorSettings.SampleInterval;
                            performanceMeasure.Reset();
                            Querycounter = 0;
                        }
                        // Acts as a 1 ms sleep whose precision depends on the timeBeginPeriod call
                        // above.
                        NativeMethods.WaitForSingleObject(hEvent, 1);
                    }
                    Querycounter++;

                    // Missed intervals are passed on as invalid values
                    while (performanceMeasure.GetElapsedTime() > (Querycounter + 1) * _model.MonitorSettings.SampleInterval / 1000d && !IsStopRequested())
                    {
                        Querycounter++;
                        for (int i = 0; i < _model.Signals.Count; i++)
                        {
                            rSignalData[i] = InvalidSignalValue;
                        }
                        if (_model.MonitorState == MonitorState.running || _model.MonitorState == MonitorState.paused)
                        {
                            savePeriodicalyMonitoredData(rSignalData, _model.Signals.Count, false);
                            SignalArithmeticCalculation(rSignalData, _model.Signals.Count);
                        }
                    }

                    if (IsStopRequested())
                    {
                        break;
                    }
                    // With no signals configured the loop keeps its timing but reads nothing.
                    if (_model.Signals.Count <= 0)
                    {
                        continue;
                    }

                    #region  Read data in cmdLineup and parse it signalwise to fulfill Signals-Interface
                    if (_model.MonitorState == MonitorState.running || _model.MonitorState == MonitorState.paused)
                    {
                        for (int i = 0; i < _model.Signals.Count; i++)
                        {
                            // Every signal starts invalid, so one whose group read fails is saved
                            // as InvalidSignalValue.
                            rSignalData[i] = InvalidSignalValue;
                        }

                        // One flag per signal. The outer loop repeats until every signal has been
                        // placed into some request.
                        List<bool> cmdItemIndexReadCompleted = new List<bool>();
                        bool allItemsRead = true;
                        for (int i = 0; i < _model.Signals.Count; i++)
                        {
                            cmdItemIndexReadCompleted.Add(false);
                            allItemsRead = false;
                        }

                        // Signals of the same group are read with one request
                        while (!allItemsRead)
                        {
                            for (int i = 0; i < _model.MaxNumberOfSignals; i++)
                            {
                                cmdLineup[i] = 0;
                            }

                            int cmdLineupLen = 0;
                            // Each pass takes the first unread signal's Area as its group and
                            // collects every unread signal with that Area. Areas [A, B, A] give
                            // one request for signals 0 and 2, then one for signal 1.
                            int groupIndex = -1;
                            for (int i = 0; i < cmdItemIndexReadCompleted.Count; i++)
                            {
                                if (cmdItemIndexReadCompleted[i])
                                {
                                    continue;
                                }
                                if (groupIndex == -1)
                                {
                                    groupIndex = i;
                                }
                                if (_model.Signals[groupIndex].AppParameterDto.Area == _model.Signals[i].AppParameterDto.Area)
                                {
                                    cmdItemIndexReadCompleted[i] = true;
                                    cmdLineup[cmdLineupLen] = (ushort)_model.Signals[i].AppParameterDto.Offset;
                                    cmdLineupLen++;
                                }
                            }

                            // The request uses the DriveNode of the group's first signal for all
                            // offsets. A return value of zero is treated as success, and any other
                            // value leaves the group at InvalidSignalValue.
                            if (OPCServer.ReadVariables(_model.Signals[groupIndex].AppParameterDto.Area, (uint)_model.Signals[groupIndex].DriveNode, cmdLineupLen, cmdLineup, rawData) == 0)
                            {
                                int rawIndex = 0;
                                // rawData is mapped back by walking the signals in the same order
                                // used to build cmdLineup. This lines up because a group takes
                                // every unread signal of its Area, so earlier passes hold only
                                // other Areas.
                                for (int i = 0; i < _model.Signals.Count && rawIndex < cmdLineupLen; i++)
                                {
                                    if (_model.Signals[i].AppParameterDto.Area == _model.Signals[groupIndex].AppParameterDto.Area)
                                    {
                                        rSignalData[i] = _model.Signals[i].ConvertRawValueToReal(rawData[rawIndex]);
                                        rawIndex++;
                                    }
                                }
                            }

                            allItemsRead = true;
                            for (int i = 0; i < cmdItemIndexReadCompleted.Count; i++)
                            {
                                if (!cmdItemIndexReadCompleted[i])
                                {
                                    allItemsRead = false;
                                }
                            }
                        }
                    }
                    #endregion

                    NativeMethods.SwitchToThread();

                    // Values are read in any running or paused state but saved only in OnLineData
                    // mode.
                    if (_model.MonitorMode == MonitorMode.OnLineData
                        && (_model.MonitorState == MonitorState.running || _model.MonitorState == MonitorState.paused))
                    {
                        savePeriodicalyMonitoredData(rSignalData, _model.Signals.Count, false);
                        SignalArithmeticCalculation(rSignalData, _model.Signals.Count);
                    }
                }
            }

            NativeMethods.timeEndPeriod(tc.wPeriodMin);
            NativeMethods.CloseHandle(hEvent);
            // Clears the flag last, after the timer and the handle have been released.
            SetUpdateThreadRunning(false);
        }
        #endregion
    }
}
