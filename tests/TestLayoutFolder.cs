using System.IO;
using Core.Lib.Utils;

namespace System.Runtime.CompilerServices
{
	[AttributeUsage(AttributeTargets.Method, Inherited = false)]
	internal sealed class ModuleInitializerAttribute : Attribute
	{
	}
}

namespace MonCtrlLib.Tests
{
	/// <summary>
	/// The control restores the default layout of the application's document folder when it is
	/// loaded and saves it on shut-down: every test run gets a folder of its own, so no layout of
	/// another run (or of the user) is loaded.
	/// </summary>
	internal static class TestLayoutFolder
	{
		[System.Runtime.CompilerServices.ModuleInitializer]
		internal static void Initialize()
		{
			string folder = Path.Combine(Path.GetTempPath(), "MonCtrlTests-" + System.Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(folder);
			ApplicationFoldersProvider.Instance.ComposerDocuments = folder;
		}
	}
}
