/*
 * Checks how the monitor handles drives in the example window: moving its signals to a second
 * drive, and dropping the signals of a drive that the server no longer has, both while idle and
 * while recording. The tests act directly on the form's server, model and toolbar buttons, and
 * call Application.DoEvents so that queued UI work is done before they assert.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Forms;
using MonCtrlExample;
using Application = System.Windows.Forms.Application;
using Xunit;

namespace MonCtrlLib.Tests
{
	public class ChangeDriveTests : MonitorFormTestBase
	{
		[Fact]
		public void ChangeDrive_MovesTheSignalsToTheSecondDriveAndTellsTheHost()
		{
			using (var form = ShowForm(MessageBoxResult.Yes))
			{
				var names = form.Model.Signals.Select(s => s.FaceName).ToList();
				var drive2 = form.Server.Drives[1];
				var nodesSeenByHost = new List<int>();
				// Each MonitorUpdated event records the node of every signal at that moment, so
				// the check below covers every node the host was told about.
				form.Monitor.MonitorUpdated += (s, e) => nodesSeenByHost.AddRange(form.Model.Signals.Select(signal => signal.Node));

				// The host shows the hidden button.
				form.Monitor.ToolboxButtonChangeDrive.Visible = true;
				// The answer is registered before the button is pressed: the dialog's only list
				// box selects the second drive by name, and OK closes it.
				OnDialog(dialog =>
				{
					ListBox drives = dialog.Controls.OfType<ListBox>().Single();
					drives.SelectedItem = drive2.Name;
					dialog.DialogResult = DialogResult.OK;
				});
				form.Monitor.ToolboxButtonChangeDrive.PerformClick();

				// Names and order stay the same, but each signal and its parameter DTO now point
				// at the second drive.
				Assert.Equal(names, form.Model.Signals.Select(s => s.FaceName));
				Assert.All(form.Model.Signals, s => Assert.Equal(drive2.DriveNode, s.DriveNode));
				Assert.All(form.Model.Signals, s => Assert.Equal(drive2.DriveNode, s.ParameterDto.Node));
				Assert.Equal(drive2.Name, form.Monitor.DriveOfSignals.Name);
				// NotEmpty guards the All check below, which an empty list would pass.
				Assert.NotEmpty(nodesSeenByHost);
				Assert.All(nodesSeenByHost, node => Assert.Equal(drive2.DriveNode, node));
				form.Close();
			}
		}

		[Fact]
		public void DrivesReconnected_DropsTheSignalsOfTheDriveThatIsGone()
		{
			using (var form = ShowForm(MessageBoxResult.Yes))
			{
				// Three parameters of the first drive and two of the second become signals.
				var drive2Parameters = form.Server.Drives[1].GetParameterDtos().Take(2).ToList();
				form.Monitor.AddParameters(form.Server.Drives[0].GetParameterDtos().Take(3)
					.Concat(drive2Parameters).Cast<Core.Lib.BaseClass.ParameterBaseDTO>().ToList());
				Application.DoEvents();
				Assert.Contains(form.Model.Signals, s => s.Node == 1);

				// After the first drive is removed and DrivesReconnected is called, only the
				// second drive's two signals may remain, in the order they were added, and the
				// legend and signal combo must shrink to match.
				Assert.True(form.Server.RemoveDrive(form.Server.Drives[0].Name));
				form.Monitor.DrivesReconnected();
				Application.DoEvents();

				Assert.Equal(drive2Parameters.Select(p => p.FaceName), form.Model.Signals.Select(s => s.ParameterDto.FaceName));
				Assert.Equal(form.Model.Signals.Count, form.Monitor.ListViewLegend.Items.Count);
				Assert.Equal(form.Model.Signals.Count, form.Monitor.ComboSignal.Items.Count);
				form.Close();
			}
		}

		[Fact]
		public void DrivesReconnected_WhileRecording_EndsTheMonitoring_StopThenStartRecordsTheRemainingSignal()
		{
			using (var form = ShowForm(MessageBoxResult.No))
			{
				var parameter = form.Server.Drives[1].Parameters[0];
				form.Monitor.AddParameters(form.Server.Drives[0].GetParameterDtos().Take(2)
					.Concat(form.Server.Drives[1].GetParameterDtos().Take(1)).Cast<Core.Lib.BaseClass.ParameterBaseDTO>().ToList());
				form.Monitor.ToolboxButtonStartMonitor.PerformClick();
				// Waits until at least ten samples are in the data buffer.
				Assert.True(PumpUntil(() => form.Model.DataBufferFillIndex >= 10));

				Assert.True(form.Server.RemoveDrive(form.Server.Drives[0].Name));
				form.Monitor.DrivesReconnected();
				// Reconnecting while recording ends the server's monitoring and leaves only the
				// signal from the second drive.
				Assert.False(form.Server.IsMonitoring);
				Assert.Single(form.Model.Signals);

				// Stop and then Start begin a new recording of the remaining signal, and at least
				// twenty samples are awaited.
				form.Monitor.ToolboxButtonStopMonitor.PerformClick();
				form.Monitor.ToolboxButtonStartMonitor.PerformClick();
				Assert.True(PumpUntil(() => form.Model.DataBufferFillIndex >= 20));
				form.Monitor.ToolboxButtonStopMonitor.PerformClick();

				// the recorded values are the remaining drive's values at its sampling instants
				long step = form.Server.CycleTime * TimeSpan.TicksPerMillisecond;
				long now = DateTime.Now.Ticks / step * step;
				var driveValues = new HashSet<double>(Enumerable.Range(0, 1200).Select(k => parameter.ValueAt(new DateTime(now - k * step))));
				// Samples holding the invalid value 9.87654321e+09 are left out; the remaining
				// samples must include more than two distinct values, and each must equal one of
				// the drive's values.
				var recorded = form.Model.DataBuffer[0].Take(form.Model.DataBufferFillIndex).Where(v => v != 9.87654321e+09).ToList();
				Assert.True(recorded.Distinct().Count() > 2);
				Assert.All(recorded, v => Assert.Contains(v, driveValues));
				form.Close();
			}
		}
	}
}
