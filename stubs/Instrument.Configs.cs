// Stand-in for the configuration whose ResString(n) is a numbered string lookup.
namespace Instrument.Configs
{
	public class Configuration
	{
		public static Configuration CurrentConfiguration { get; } = new Configuration();

		/// <summary>Numbered string lookup; gives the number as text (nothing is decoded).</summary>
		public string ResString(int id)
		{
			return id.ToString();
		}
	}
}
