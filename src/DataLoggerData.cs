/*
 * Bundles a data logger's sample interval in microseconds with its configuration and sample sets;
 * the constructor stores the three values as passed, and each stays settable afterwards.
 */
using Core.Lib.BaseClass;

namespace MonCtrlLib
{
    internal class DataLoggerData : IDataLoggerData
    {
        public uint sampleInterval_us { get; set; }

        public DataloggerConfiguration conf { get; set; }

        public DataloggerSampleSets samplesets { get; set; }

        public DataLoggerData(uint sampleInterval_us, DataloggerConfiguration conf, DataloggerSampleSets samplesets)
        {
            this.sampleInterval_us = sampleInterval_us;
            this.conf = conf;
            this.samplesets = samplesets;
        }
    }
}
