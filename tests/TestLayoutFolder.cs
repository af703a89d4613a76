using System.IO;
using Core.Lib.Utils;

namespace MonCtrlLib.Tests
{
	/// <summary>
	/// The control restores the default layout of the application's document folder when it is
	/// loaded and saves it on shut-down: every test gets a folder of its own, so no layout of
	/// another test (or of the user) is loaded.
	/// </summary>
	public abstract class TestLayoutFolder
	{
		protected TestLayoutFolder()
		{
			string folder = Path.Combine(Path.GetTempPath(), "MonCtrlTests-" + System.Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(folder);
			ApplicationFoldersProvider.Instance.ComposerDocuments = folder;
		}
	}
}
