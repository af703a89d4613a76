using Core.Lib.Utils;

namespace MonCtrlLib.Properties
{
	/// <summary>
	/// The settings that ship with the library.
	/// </summary>
	internal sealed class Settings
	{
		private string layoutFolder;

		internal static Settings Default { get; } = new Settings();

		/// <summary>
		/// The folder of the default layouts (Default_DCM_Layout.xml, Default_DLM_Layout.xml); unless
		/// set, the application's document folder.
		/// </summary>
		internal string LayoutFolder
		{
			get { return layoutFolder ?? ApplicationFoldersProvider.Instance.ComposerDocuments; }
			set { layoutFolder = value; }
		}
	}
}
