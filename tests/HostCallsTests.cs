/*
 * Exercises calls and callbacks a host uses. These are the LaunchDialog callback behind the Add
 * Signal button, AddParameters with its signal limit in the Entry edition, CanClose with
 * translated captions, LockMonitor, a single AddParameter on an empty monitor, and AddParameter
 * while file data are shown, reported through MonitorUpdated. Answers to the monitor's questions
 * come from MessageWindowService.Responder, which each test sets before the call that asks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Forms;
using Core.Lib.BaseClass;
using Core.Lib.UserControls.MessageWindowServices;
using MonCtrlExample;
using Application = System.Windows.Forms.Application;
using Xunit;

namespace MonCtrlLib.Tests
{
	public class HostCallsTests : MonitorFormTestBase
	{
		/// <summary>
		/// ArithmeticSignal has a non-public constructor, so it is built through reflection with
		/// the form's message service, then given a name and two operands.
		/// </summary>
		private static IArithmeticSignal NewArithmeticSignal(MonitorForm form, string name, ISignal a, ISignal b)
		{
			Type type = typeof(MonitorControl).Assembly.GetType("MonCtrlLib.ArithmeticSignal");
			var signal = (IArithmeticSignal)Activator.CreateInstance(type, BindingFlags.NonPublic | BindingFlags.Instance, null,
				new object[] { form.MessageWindowService }, null);
			signal.Name = name;
			signal.SignalA = a;
			signal.SignalB = b;
			return signal;
		}

		[Fact]
		public void AddSignalButton_AddsTheHostSelectionKeepsArithmeticSignalsOfRemainingOperandsAndRefusesExcess()
		{
			using (var form = ShowForm(MessageBoxResult.Yes))
			{
				var drive = form.Server.Drives[0].GetParameterDtos();
				var signals = form.Model.Signals;
				// "kept" uses signals 0 and 1, and "dropped" uses signals 0 and 2.
				form.Model.ArithmeticSignals.Add(NewArithmeticSignal(form, "kept", signals[0], signals[1]));
				form.Model.ArithmeticSignals.Add(NewArithmeticSignal(form, "dropped", signals[0], signals[2]));
				List<ParameterBaseDTO> offered = null;
				form.Monitor.LaunchDialog = current =>
				{
					// The callback receives the current parameters and returns the host's new
					// selection, drive parameters 0, 1 and 3. Parameter 2 drops out, and with it
					// the "dropped" signal.
					offered = current;
					return new List<ParameterBaseDTO> { drive[0], drive[1], drive[3] };
				};

				form.Monitor.ToolboxButtonAddSignal.PerformClick();
				Application.DoEvents();

				Assert.Equal(drive.Select(p => p.FaceName), offered.Select(p => p.FaceName));
				// The new signals follow the order the host returned.
				Assert.Equal(new[] { drive[0].FaceName, drive[1].FaceName, drive[3].FaceName },
					form.Model.Signals.Select(s => s.ParameterDto.FaceName));
				IArithmeticSignal kept = Assert.Single(form.Model.ArithmeticSignals);
				Assert.Equal("kept", kept.Name);
				// The kept arithmetic signal now points at the model's current signal objects 0
				// and 1.
				Assert.Same(form.Model.Signals[0], kept.SignalA);
				Assert.Same(form.Model.Signals[1], kept.SignalB);
				// The legend lists the signals first, then the arithmetic signals.
				Assert.Equal(form.Model.Signals.Select(s => s.FaceName).Concat(new[] { "kept" }),
					form.Monitor.ListViewLegend.Items.Cast<ListViewItem>().Select(i => i.Text));
				// The combo holds four items: three signals plus the kept arithmetic signal.
				Assert.Equal(4, form.Monitor.ComboSignal.Items.Count);

				// Entry edition: more parameters than MaxNumberOfSignals are refused with the message.
				form.Monitor.ComposerVersion = ComposerVersion.Entry;
				form.Monitor.AddParameters(form.Server.Drives.SelectMany(d => d.GetParameterDtos()).Cast<ParameterBaseDTO>().ToList());
				// Every drive's parameters are offered, but only MaxNumberOfSignals of them are
				// taken.
				Assert.Equal(form.Monitor.MaxNumberOfSignals, form.Model.Signals.Count);
				// The legend holds one more item than there are signals, for the kept arithmetic
				// signal.
				Assert.Equal(form.Model.Signals.Count + 1, form.Monitor.ListViewLegend.Items.Count);
				// The refusal is recognised by its message Id.
				Assert.Contains(form.MessageWindowService.Shown, d => d.Value.Id == new Guid("D363AE4B-73C7-46EC-A952-7DCF72653FD9"));
				form.Close();
			}
		}

		[Fact]
		public void CanClose_WhileMonitoringAsksAndStopsOnlyOnYes_TranslationsAndLockApply()
		{
			using (var form = ShowForm(MessageBoxResult.Yes))
			{
				// Only the close caption is translated here.
				form.Monitor.ChangeTranslations(new Dictionary<string, string> { { "MsgCaptionConfirmClose", "Schliessen?" } });
				// The state is set directly, so the test needs no running recording to ask the
				// question.
				form.Monitor.MonitorState = MonitorState.running;

				form.MessageWindowService.Responder = (type, configuration) => MessageBoxResult.No;
				// Answered No, CanClose refuses and the monitor keeps running.
				Assert.False(form.Monitor.CanClose());
				Assert.Equal(MonitorState.running, form.Model.MonitorState);
				DialogConfiguration asked = form.MessageWindowService.Shown.Last().Value;
				Assert.Equal("Schliessen?", asked.Caption);
				// The content text has no entry in the dictionary handed in, and it comes out as
				// its key.
				Assert.Equal("MsgBoxContentConfirmMonitorClose", asked.Text);

				form.MessageWindowService.Responder = (type, configuration) => MessageBoxResult.Yes;
				Assert.True(form.Monitor.CanClose());
				// Answered Yes, CanClose allows closing and stops the monitor first.
				Assert.Equal(MonitorState.stopped, form.Model.MonitorState);

				// Locked: the Add Signal button does not ask the host.
				bool launched = false;
				form.Monitor.LaunchDialog = current => { launched = true; return current; };
				Assert.True(form.Monitor.LockMonitor(true));
				form.Monitor.ToolboxButtonAddSignal.PerformClick();
				// While locked, the button never reaches LaunchDialog.
				Assert.False(launched);
				form.Monitor.LockMonitor(false);
				form.Close();
			}
		}

		[Fact]
		public void AddParameter_Alone_ShowsTheSignalInLegendCombosColourAndToolbar_AsAddParameters()
		{
			using (var form = ShowForm(MessageBoxResult.Yes))
			{
				System.Drawing.Color first = form.Model.Signals[0].SignalPen.Color;
				// Setting an empty signal list leaves nothing to record, so Start is disabled.
				form.Monitor.SetSignals(new List<ISignal>());
				Assert.False(form.Monitor.ToolboxButtonStartMonitor.Enabled);

				ParameterDTO parameter = form.Server.Drives[1].GetParameterDtos()[0];
				ISignal signal = form.Monitor.AddParameter(parameter, false);
				Assert.Equal(new[] { signal.FaceName }, form.Monitor.ListViewLegend.Items.Cast<ListViewItem>().Select(i => i.Text));
				Assert.Single(form.Monitor.ComboSignal.Items);
				Assert.Single(form.Monitor.ComboActiveSignal.Items);
				// The added signal takes the colour the first signal had before, since colours are
				// handed out again from the start.
				Assert.Equal(first, signal.SignalPen.Color);
				Assert.True(form.Monitor.ToolboxButtonStartMonitor.Enabled);
				form.Close();
			}
		}

		[Fact]
		public void AddParameter_OnFileData_AnsweredNo_KeepsTheSignals_YesTellsTheHost()
		{
			using (var form = ShowForm(MessageBoxResult.Yes))
			{
				var updates = new List<MonitorMode>();
				form.Monitor.MonitorUpdated += (sender, e) => updates.Add(e.Mode);
				int count = form.Model.Signals.Count;
				ParameterDTO parameter = form.Server.Drives[1].GetParameterDtos()[0];
				// The monitor is switched into file data mode, so adding a parameter first asks
				// whether to replace what is shown.
				form.Monitor.MonitorMode = MonitorMode.FileData;

				form.MessageWindowService.Responder = (type, configuration) => MessageBoxResult.No;
				// Answered No, nothing is added, null comes back and no update is reported.
				Assert.Null(form.Monitor.AddParameter(parameter, false));
				Assert.Equal(count, form.Model.Signals.Count);
				Assert.Empty(updates);

				// Only the Yes/No question is answered Yes. Any other dialog gets No.
				form.MessageWindowService.Responder = (type, configuration) => type == DialogType.YesNo ? MessageBoxResult.Yes : MessageBoxResult.No;
				Assert.NotNull(form.Monitor.AddParameter(parameter, false));
				// Yes replaces the file's signals with the single new one and reports OnLineData
				// once.
				Assert.Single(form.Model.Signals);
				Assert.Equal(MonitorMode.OnLineData, Assert.Single(updates));
				form.Close();
			}
		}
	}
}
