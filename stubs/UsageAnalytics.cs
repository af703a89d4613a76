// Stand-in for the in-house library's usage analytics (Core.Lib.UsageAnalytics);
// only the members this project calls. Written from the callers in src/ only.
using System.Collections.Generic;

namespace Core.Lib.UsageAnalytics
{
	public interface IUsageAnalyticsCollector
	{
		/// <summary>Reports that a form (page) was used, with optional data.</summary>
		void PublishFormData(string formName, object data);
	}

	/// <summary>Sends nothing anywhere: only records what it was given.</summary>
	public class UsageAnalyticsCollector : IUsageAnalyticsCollector
	{
		private readonly List<KeyValuePair<string, object>> published = new List<KeyValuePair<string, object>>();

		public IReadOnlyList<KeyValuePair<string, object>> Published => published;

		public int Count => published.Count;

		public void PublishFormData(string formName, object data)
		{
			lock (published)
			{
				published.Add(new KeyValuePair<string, object>(formName, data));
			}
		}
	}
}
