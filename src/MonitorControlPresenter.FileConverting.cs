/*
 * Rewrites a recorded binary data file at a different time level. Header, channel and trigger
 * records are copied field by field. Each channel's samples are stretched with DATA_MISSING values
 * so the output holds numOfSamples * multiplier / LevelToConvertInto samples per channel.
 * FileConvertingThread is the entry point: it clears the model's FileConvertingException, runs the
 * conversion, and logs any failure and stores it on the model. Paths and the target level come
 * from _model, and progress goes to GetFileWorker().ReportProgress as a percentage over all
 * channels.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading;

namespace MonCtrlLib
{
    public partial class MonitorControlPresenter : IMonitorControlPresenter, IDisposable
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ConvertFileToLowerTimeLevel()
        {
            using (var r = new BinaryReader(_fileSystem.File.Open(_model.NameOfFileToConvert, FileMode.Open, FileAccess.Read)))
            {
                // The output is created, truncating any existing file, before the data type is
                // checked, so an unrecognised type returns and leaves an empty output file.
                using (var w = new BinaryWriter(_fileSystem.File.Open(_model.NameOfConvertedFile, FileMode.Create)))
                {
                    #region Header

                    var dataType = r.ReadString();

                    // Only these seven data type strings are accepted, and any other value ends
                    // the conversion with nothing written.
                    if (dataType != SWmwgar0k3DMIT9jQYS(13194)
                        && dataType != SWmwgar0k3DMIT9jQYS(13290)
                        && dataType != SWmwgar0k3DMIT9jQYS(13382)
                        && dataType != SWmwgar0k3DMIT9jQYS(13466)
                        && dataType != SWmwgar0k3DMIT9jQYS(13562)
                        && dataType != SWmwgar0k3DMIT9jQYS(13654)
                        && dataType != SWmwgar0k3DMIT9jQYS(13750))
                    {
                        return;
                    }

                    w.Write(dataType);

                    var numOfSamples = r.ReadInt32();
                    var startTime = r.ReadInt64();
                    var numOfChannels = r.ReadInt32();
                    var numOfTriggers = r.ReadInt32();
                    var multiplier = r.ReadInt32();

                    // The new per-channel sample count is the old count times the old multiplier
                    // over the new level, with integer division: 1000 samples at multiplier 10
                    // converted to level 2 gives 5000. The stored multiplier is then replaced by
                    // the target level.
                    w.Write(numOfSamples * multiplier / _model.LevelToConvertInto);
                    w.Write(startTime);
                    w.Write(numOfChannels);
                    w.Write(numOfTriggers);
                    w.Write(_model.LevelToConvertInto);

                    #endregion

                    #region Channels

                    for (var channel = 0; channel < numOfChannels; channel++)
                    {
                        // Channel records are copied in exactly the order they are read, and a
                        // mismatch with the file layout would misalign every later field.
                        w.Write(r.ReadString());
                        w.Write(r.ReadInt32());
                        w.Write(r.ReadInt32());
                        w.Write(r.ReadString());
                        w.Write(r.ReadInt32());
                        w.Write(r.ReadString());
                        w.Write(r.ReadInt32());
                        w.Write(r.ReadDouble());
                        w.Write(r.ReadDouble());
                        w.Write(r.ReadDouble());
                        w.Write(r.ReadDouble());
                        w.Write(r.ReadDouble());
                        w.Write(r.ReadString());

                        // Two of the accepted data types carry an extra per-channel list, written
                        // as a count followed by that many strings.
                        if (dataType == SWmwgar0k3DMIT9jQYS(13654) || dataType == SWmwgar0k3DMIT9jQYS(13750))
                        {
                            var numOfItems = r.ReadInt32();
                            w.Write(numOfItems);

                            for (var item = 0; item < numOfItems; item++)
                            {
                                w.Write(r.ReadString());
                            }
                        }
                    }

                    #endregion

                    #region Triggers

                    for (var trigger = 0; trigger < numOfTriggers; trigger++)
                    {
                        w.Write(r.ReadString());
                        w.Write(r.ReadInt32());
                        w.Write(r.ReadInt32());
                        w.Write(r.ReadString());
                        w.Write(r.ReadString());
                        w.Write(r.ReadInt32());
                        w.Write(r.ReadDouble());
                        w.Write(r.ReadDouble());
                        w.Write(r.ReadDouble());
                        w.Write(r.ReadDouble());
                        w.Write(r.ReadDouble());
                    }

                    #endregion

                    #region Payload

                    // Samples are stored channel after channel, and the block split only chunks
                    // the loop. The remainder loop below reads the leftover values, so exactly
                    // numOfSamples values are read per channel.
                    var numOfBlocks = numOfSamples / DataBufferLength;


                    for (var channel = 0; channel < numOfChannels; channel++)
                    {
                        var written = 0;

                        for (var block = 0; block < numOfBlocks; block++)
                        {
                            for (var i = 0; i < DataBufferLength; i++)
                            {
                                w.Write(r.ReadDouble());
                                written++;

                                // Each real sample is followed by multiplier / LevelToConvertInto
                                // - 1 markers: with multiplier 10 and level 2, one value is
                                // followed by four DATA_MISSING.
                                for (var k = 1; k < multiplier / _model.LevelToConvertInto; k++)
                                {
                                    w.Write(MonitorControlModel.DATA_MISSING);
                                    written++;
                                }

                                // The percentage is the position across the whole output. On
                                // channel 1 of 2, with 2500 of 5000 written, it gives 100 * (5000
                                // + 2500) / 10000 = 75.
                                GetFileWorker().ReportProgress((int)(100d * ((numOfSamples * multiplier / _model.LevelToConvertInto) * channel + written) / ((numOfSamples * multiplier / _model.LevelToConvertInto) * numOfChannels)));
                            }
                        }

                        var rest = numOfSamples - numOfBlocks * DataBufferLength;

                        for (var i = 0; i < rest; i++)
                        {
                            w.Write(r.ReadDouble());
                            written++;

                            for (var k = 1; k < multiplier / _model.LevelToConvertInto; k++)
                            {
                                w.Write(MonitorControlModel.DATA_MISSING);
                                written++;

                                GetFileWorker().ReportProgress((int)(100d * ((numOfSamples * multiplier / _model.LevelToConvertInto) * channel + written) / ((numOfSamples * multiplier / _model.LevelToConvertInto) * numOfChannels)));
                            }
                        }

                        // Pads the channel to the full target length, which matters when the
                        // multiplier is not a multiple of the level. Multiplier 3 converted to
                        // level 2 gives a target of 1500, but 3 / 2 = 1 adds no markers per
                        // sample, so 500 markers are appended here.
                        while (written < (numOfSamples * multiplier / _model.LevelToConvertInto))
                        {
                            w.Write(MonitorControlModel.DATA_MISSING);
                            written++;

                            GetFileWorker().ReportProgress((int)(100d * ((numOfSamples * multiplier / _model.LevelToConvertInto) * channel + written) / ((numOfSamples * multiplier / _model.LevelToConvertInto) * numOfChannels)));
                        }
                    }

                    #endregion
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void FileConvertingThread()
        {
            // Cleared first so that an exception from an earlier run is not reported for this one.
            _model.FileConvertingException = null;

            try
            {
                ConvertFileToLowerTimeLevel();
            }
            catch (ThreadAbortException)
            {
                // An aborted thread logs and returns at once, skipping the pause below and leaving
                // FileConvertingException null.
                _logger.Error(SWmwgar0k3DMIT9jQYS(15438));

                return;
            }
            catch (Exception e)
            {
                _logger.Error(SWmwgar0k3DMIT9jQYS(15544) + _model.NameOfFileToConvert + SWmwgar0k3DMIT9jQYS(10138) + e);

                // The exception is kept on the model instead of being rethrown, so callers can
                // check for failure after the thread ends.
                _model.FileConvertingException = e;
            }

            // Blocks for three seconds after a completed or failed, non-aborted conversion before
            // the thread ends.
            Thread.Sleep(3000);
        }
    }
}
