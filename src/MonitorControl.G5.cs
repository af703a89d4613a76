/*
 * Other names that the presenter parts P.24-P.30 use for widgets of the control.
 */
using System.Windows.Forms;

namespace MonCtrlLib
{
	public partial class MonitorControl
	{
		internal ListView lvLegend => listViewLegend;
		internal ToolboxButton ShowValuesButton => toolboxButtonShowValues;
		internal ToolboxButton MonitorConfigurationButton => toolboxButtonMonitorConfiguration;
		internal ToolboxButton StartButton => toolboxButtonStartMonitor;
		internal ToolboxButton PauseButton => toolboxButtonPauseMonitor;
		internal ToolboxButton StopButton => toolboxButtonStopMonitor;
		/// <summary>
		/// The add button of another version (it adds the signal picked in a drive's signal combo);
		/// this control has none: the Add Signal button asks the host's LaunchDialog instead.
		/// </summary>
		internal ToolboxButton AddSignalButton { get; } = new ToolboxButton();
	}
}
