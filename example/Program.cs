/*
 * The example host: a window with the monitor control, joined as a host program joins it, on the
 * simulated drive server of stubs/. Start it with `mono MonCtrlExample.exe` (under Xvfb without a
 * display).
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO.Abstractions;
using System.Linq;
using System.Windows.Forms;
using Core.Lib.BaseClass;
using Core.Lib.Simulation;
using Core.Lib.UsageAnalytics;
using Core.Lib.UserControls.MessageWindowServices;
using MonCtrlLib;

namespace MonCtrlExample
{
	public class MonitorForm : Form
	{
		public MonitorForm()
		{
			Text = "Monitor";
			ClientSize = new Size(1100, 650);

			Server = new SimulatedServer();
			MessageWindowService = new MessageWindowService();
			Model = new MonitorControlModel(MessageWindowService);
			var logger = new Logger();
			var fileSystem = new FileSystem();
			var configurationProvider = new MonitorControlConfigurationProvider(logger, MessageWindowService, fileSystem);
			var presenter = Presenter = new MonitorControlPresenter(logger, MessageWindowService, Model, configurationProvider,
				fileSystem, new UsageAnalyticsCollector());

			Monitor = new MonitorControl(presenter) { Dock = DockStyle.Fill, Logger = logger };
			Controls.Add(Monitor);

			Monitor.OPCServer = Server;
			Monitor.DriveOfSignals = Server.GetDrives()[0];
			Monitor.LaunchDialog = SelectParameters;
			Monitor.ToolboxButtonChangeDrive.Visible = true;
			// The control sets up its buffers and restores the default layout when it is loaded: the
			// drive's signals come after that, unless the layout brought signals.
			Shown += (s, e) =>
			{
				if (Monitor.Signals.Count == 0)
					Monitor.AddParameters(Server.Drives[0].GetParameterDtos().Cast<ParameterBaseDTO>().ToList());
				Monitor.InitialiseMonitor();
			};

			FormClosing += (s, e) =>
			{
				if (!Monitor.CanClose())
				{
					e.Cancel = true;
					return;
				}
				Monitor.ShutDown();
			};
			SizeChanged += (s, e) => Monitor.HostSizeChanged();
		}

		public SimulatedServer Server { get; }

		public MessageWindowService MessageWindowService { get; }

		public MonitorControlModel Model { get; }

		public MonitorControl Monitor { get; }

		/// <summary>The presenter behind <see cref="Monitor"/> (tests drive its handlers).</summary>
		public MonitorControlPresenter Presenter { get; }

		/// <summary>
		/// The host's parameter selection: every parameter of the signals' drive in a checked list,
		/// the current ones checked.
		/// </summary>
		private List<ParameterBaseDTO> SelectParameters(List<ParameterBaseDTO> currentSelection)
		{
			var drive = Server.Drives.FirstOrDefault(d => d.Name == Monitor.DriveOfSignals?.Name) ?? Server.Drives[0];
			var parameters = drive.GetParameterDtos();
			using (var form = new Form { Text = "Parameters", ClientSize = new Size(300, 260), StartPosition = FormStartPosition.CenterParent })
			{
				var list = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true };
				var ok = new Button { Text = "OK", Dock = DockStyle.Bottom, DialogResult = DialogResult.OK };
				foreach (var parameter in parameters)
				{
					bool selected = currentSelection != null && currentSelection.OfType<ParameterDTO>()
						.Any(p => p.Node == parameter.Node && p.Group == parameter.Group && p.Index == parameter.Index);
					list.Items.Add(parameter.FaceName ?? parameter.Name, selected);
				}
				form.Controls.Add(list);
				form.Controls.Add(ok);
				form.AcceptButton = ok;
				if (form.ShowDialog(this) != DialogResult.OK)
				{
					return currentSelection;
				}
				return list.CheckedIndices.Cast<int>().Select(i => (ParameterBaseDTO)parameters[i]).ToList();
			}
		}
	}

	internal static class Program
	{
		[STAThread]
		private static void Main()
		{
			Application.EnableVisualStyles();
			Application.Run(new MonitorForm());
		}
	}
}
