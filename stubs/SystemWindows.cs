// Stand-in for the two WPF message box enums (System.Windows, PresentationFramework) that this
// WinForms project uses; WPF is not available on Mono, so only these members exist here.
// The numeric values follow the public WPF enums so that casts to int behave the same.
namespace System.Windows
{
	/// <summary>Buttons a message window shows.</summary>
	public enum MessageBoxButton
	{
		OK = 0,
		OKCancel = 1,
		YesNoCancel = 3,
		YesNo = 4
	}

	/// <summary>Button the user pressed in a message window.</summary>
	public enum MessageBoxResult
	{
		None = 0,
		OK = 1,
		Cancel = 2,
		Yes = 6,
		No = 7
	}
}
