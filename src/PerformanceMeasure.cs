namespace MonCtrlLib
{
    public class PerformanceMeasure
    {
        long perfCounterFrequency;
        long startCount;

        public PerformanceMeasure()
        {
            this.Reset();
        }

        /// <summary>
        /// Gets the elapsed time between the last call to Reset or the constructor
        /// and this call.
        /// </summary>
        public double GetElapsedTime()
        {
            long endCount;
            NativeMethods.QueryPerformanceCounter(out endCount);
            return 1000.0 * (endCount - startCount) / perfCounterFrequency;
        }

        /// <summary>
        /// Resets the counter to now.
        /// </summary>
        public void Reset()
        {
            NativeMethods.QueryPerformanceFrequency(out perfCounterFrequency);
            NativeMethods.QueryPerformanceCounter(out startCount);
        }
    }
}
