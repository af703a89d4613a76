// Stand-in for the in-house library's utilities (Core.Lib.Utils): application folders and IQ
// fixed point numbers; only the members this project calls. Written from the callers in src/ only.
using System;
using System.Globalization;
using System.IO;

namespace Core.Lib.Utils
{
	/// <summary>Folders of the application.</summary>
	public class ApplicationFoldersProvider
	{
		private static readonly Lazy<ApplicationFoldersProvider> instance =
			new Lazy<ApplicationFoldersProvider>(() => new ApplicationFoldersProvider());

		public static ApplicationFoldersProvider Instance => instance.Value;

		public ApplicationFoldersProvider()
		{
			string documents = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
			if (string.IsNullOrEmpty(documents))
			{
				documents = Path.GetTempPath();
			}
			ComposerDocuments = Path.Combine(documents, "Composer");
		}

		/// <summary>The user's document folder of the application (settable, e.g. for tests).</summary>
		public string ComposerDocuments { get; set; }
	}

	/// <summary>A signed 32 bit fixed point number with q fraction bits (IQq format).</summary>
	public class IQNumber
	{
		private readonly uint q;
		private uint raw;

		public IQNumber(uint q)
		{
			if (q > 31)
			{
				throw new ArgumentOutOfRangeException(nameof(q), "q must be 0..31");
			}
			this.q = q;
		}

		public void SetRawValue(uint rawValue)
		{
			raw = rawValue;
		}

		/// <summary>The value in the current culture, e.g. raw 0x00018000 with q 16 gives "1.5".</summary>
		public override string ToString()
		{
			double value = (int)raw / Math.Pow(2, q);
			return value.ToString("R", CultureInfo.CurrentCulture);
		}
	}
}
