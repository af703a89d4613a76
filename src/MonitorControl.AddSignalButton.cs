namespace MonCtrlLib
{
	public partial class MonitorControl
	{
		/// <summary>
		/// The add button of another version (it adds the signal picked in a drive's signal combo);
		/// this control has none: the Add Signal button asks the host's LaunchDialog instead.
		/// </summary>
		internal ToolboxButton AddSignalButton { get; } = new ToolboxButton();
	}
}
