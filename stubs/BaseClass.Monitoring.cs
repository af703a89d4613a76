// Stand-in for the in-house library's monitoring sample containers (Core.Lib.BaseClass);
// only the members this project calls. Written from the callers in src/ only.
using System.Collections.Generic;

namespace Core.Lib.BaseClass
{
	/// <summary>Samples delivered by IServer.GetMonitoringSamples.</summary>
	public class MonitorSampleList
	{
		/// <summary>One container per sampling instant, oldest first.</summary>
		public List<MonitoringSamplesContainer> Items { get; } = new List<MonitoringSamplesContainer>();
	}

	/// <summary>The samples of all monitored items taken at one instant.</summary>
	public class MonitoringSamplesContainer
	{
		public MonitoringSamplesContainer(int itemCount)
		{
			SampleSet = new MonitorSample[itemCount];
			for (int i = 0; i < itemCount; i++)
			{
				SampleSet[i] = new MonitorSample();
			}
		}

		public bool IsValid { get; set; }

		/// <summary>One sample per monitored item, in the order the items were registered.</summary>
		public MonitorSample[] SampleSet { get; }
	}

	/// <summary>One sample of one monitored item.</summary>
	public class MonitorSample
	{
		/// <summary>Value in engineering units.</summary>
		public double Sample { get; set; }

		/// <summary>Time of the sample in DateTime ticks (100 ns).</summary>
		public long TimeStamps { get; set; }

		/// <summary>True if the sample holds no value (or it was already consumed).</summary>
		public bool NoData { get; set; } = true;
	}
}
