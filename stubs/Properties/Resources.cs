// Stand-in for the in-house library's string resources (Core.Lib.Properties.Resources);
// only the entries this project reads (MonitorControlPresenter.SetSignalsAndTimeScale.cs). Texts written here.
namespace Core.Lib.Properties
{
	public static class Resources
	{
		public static string MonCtrl_AdditionOfMoreSignals => "More signals were given than the monitor can show.";
		public static string MonCtrl_DisplayHorizontalSignalsCaption => "Monitor";
		public static string MonCtrl_DisplayHorizontalSignalsMessage => "Not all signals can be displayed.";
		public static string MonCtrl_FontSizeOutOfRange => "The font size is out of range.";
		public static string Common_ExceptionTryingToAccessUIElement => "An exception occurred while accessing a UI element.";
	}
}
