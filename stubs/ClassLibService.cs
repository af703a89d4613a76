// Stand-in for the in-house library's ClassLibService (global namespace; used through
// "using static ClassLibService;" for LangTable["key"]). Written from the callers in src/ only.
using System.Collections.Generic;

/// <summary>Shared translation table of the libraries.</summary>
public static class ClassLibService
{
	public static LanguageTable LangTable { get; } = new LanguageTable();

	/// <summary>Key to text; a key without translation gives the key itself.</summary>
	public sealed class LanguageTable
	{
		private readonly Dictionary<string, string> translations = new Dictionary<string, string>();

		public string this[string key]
		{
			get
			{
				if (key == null)
				{
					return null;
				}
				lock (translations)
				{
					return translations.TryGetValue(key, out string text) ? text : key;
				}
			}
			set
			{
				lock (translations)
				{
					translations[key] = value;
				}
			}
		}

		/// <summary>Replaces all translations by these (null: none).</summary>
		public void SetTranslations(IDictionary<string, string> newTranslations)
		{
			lock (translations)
			{
				translations.Clear();
				if (newTranslations == null)
				{
					return;
				}
				foreach (KeyValuePair<string, string> pair in newTranslations)
				{
					translations[pair.Key] = pair.Value;
				}
			}
		}
	}
}
