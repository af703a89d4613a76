/*
 * Tests saving and restoring the monitor configuration. ChangeConfiguration alters the style, the
 * settings and signal 0, and adds an arithmetic signal; AssertChangedConfiguration checks that all
 * of it came back. The tests bring it back in two ways: from a file written by SaveConfiguration
 * and read with ProcessConfiguration, or from the default layout that a closing form leaves for
 * the next start. InLayoutFolder points ComposerDocuments at a new temporary folder for each test,
 * so one test's layout never reaches another.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using Core.Lib.Utils;
using MonCtrlExample;
using Application = System.Windows.Forms.Application;
using Xunit;

namespace MonCtrlLib.Tests
{
	public class ConfigurationTests : MonitorFormTestBase
	{
		/// <summary>
		/// An arithmetic signal as the arithmetic signals dialog makes it; the class and the dialog
		/// are internal, so through the constructor the library's loader uses.
		/// </summary>
		private static IArithmeticSignal NewArithmeticSignal(MonitorForm form)
		{
			// ArithmeticSignal is looked up by name in the library's assembly and built through
			// its non-public constructor. That constructor takes the form's message service.
			var type = typeof(MonitorControl).Assembly.GetType("MonCtrlLib.ArithmeticSignal");
			return (IArithmeticSignal)Activator.CreateInstance(type, BindingFlags.Instance | BindingFlags.NonPublic, null,
				new object[] { form.MessageWindowService }, null);
		}

		private static MonitorForm ShowForm()
		{
			var form = ShowForm(MessageBoxResult.Yes);
			// ChangeConfiguration reads signals 0 to 2, so the form is only handed back once its
			// signals have been loaded.
			PumpUntil(() => form.Model.Signals.Count > 0, 1000);
			return form;
		}

		/// <summary>Changes style, settings, a signal and adds an arithmetic signal, as a user would.</summary>
		private static void ChangeConfiguration(MonitorForm form)
		{
			var model = form.Model;
			model.MonCtrlStyle.ChartBackGroundColor = Color.DarkBlue;
			model.MonCtrlStyle.LegendTextFont = new Font(FontFamily.GenericMonospace, 11f, FontStyle.Bold);
			model.MonitorSettings.SampleInterval = 250000;
			var signal = model.Signals[0];
			signal.MinValue = -7;
			signal.MaxValue = 9;
			signal.AlarmLimitLow = -3;
			signal.AlarmLimitHigh = 4;
			signal.SignalPen.Color = Color.Orange;
			signal.SignalPen.Width = 3;
			signal.SignalPen.DashStyle = DashStyle.Dash;
			var arithmetic = NewArithmeticSignal(form);
			arithmetic.Name = "Difference";
			arithmetic.ArithmeticOper = ArithmeticOprator.SUB;
			arithmetic.SignalA = model.Signals[1];
			arithmetic.SignalB = model.Signals[2];
			arithmetic.NumberOfDecimals = 3;
			arithmetic.SignalPen.Color = Color.Magenta;
			model.ArithmeticSignals.Add(arithmetic);
		}

		private static void AssertChangedConfiguration(MonitorForm form)
		{
			var model = form.Model;
			Assert.Equal(Color.DarkBlue.ToArgb(), model.MonCtrlStyle.ChartBackGroundColor.ToArgb());
			Assert.Equal(11f, model.MonCtrlStyle.LegendTextFont.Size);
			Assert.True(model.MonCtrlStyle.LegendTextFont.Bold);
			Assert.Equal(250000, model.MonitorSettings.SampleInterval);
			// The signal names still match drive 0's parameters, so loading keeps the signal set
			// and its order.
			Assert.Equal(form.Server.Drives[0].GetParameterDtos().Select(p => p.Name), model.Signals.Select(s => s.Name));
			var signal = model.Signals[0];
			Assert.Equal(new[] { -7d, 9d, -3d, 4d }, new[] { signal.MinValue, signal.MaxValue, signal.AlarmLimitLow, signal.AlarmLimitHigh });
			// the chart shows each loaded signal in its own range
			Assert.Equal(model.Signals.Select(s => s.MinValue), model.ActualMin.Take(model.Signals.Count));
			Assert.Equal(model.Signals.Select(s => s.MaxValue), model.ActualMax.Take(model.Signals.Count));
			Assert.Equal(Color.Orange.ToArgb(), signal.SignalPen.Color.ToArgb());
			Assert.Equal(3f, signal.SignalPen.Width);
			Assert.Equal(DashStyle.Dash, signal.SignalPen.DashStyle);
			var arithmetic = Assert.Single(model.ArithmeticSignals);
			Assert.Equal("Difference", arithmetic.Name);
			Assert.Equal(ArithmeticOprator.SUB, arithmetic.ArithmeticOper);
			Assert.Equal(3, arithmetic.NumberOfDecimals);
			Assert.Equal(Color.Magenta.ToArgb(), arithmetic.SignalPen.Color.ToArgb());
			// The loaded arithmetic signal's operands are the model's own signal objects, not
			// copies with the same names.
			Assert.Same(model.Signals[1], arithmetic.SignalA);
			Assert.Same(model.Signals[2], arithmetic.SignalB);
		}

		/// <summary>Runs the test with a default layout folder of its own, empty at the start.</summary>
		private static void InLayoutFolder(Action<string> test)
		{
			string previous = ApplicationFoldersProvider.Instance.ComposerDocuments;
			// The "N" format gives the Guid as 32 hex digits without hyphens, which keeps the
			// folder name unique and path-friendly.
			string folder = Path.Combine(Path.GetTempPath(), "MonCtrlConfigurationTests-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(folder);
			ApplicationFoldersProvider.Instance.ComposerDocuments = folder;
			try
			{
				test(folder);
			}
			finally
			{
				// The folder provider is restored and the folder deleted even when the test fails.
				ApplicationFoldersProvider.Instance.ComposerDocuments = previous;
				Directory.Delete(folder, true);
			}
		}

		[Fact]
		public void SavedConfiguration_LoadsBackIntoAFreshControl()
		{
			InLayoutFolder(folder =>
			{
				string file = Path.Combine(folder, "Export", "Configuration.xml");
				using (var form = ShowForm())
				{
					ChangeConfiguration(form);
					form.Monitor.SaveConfiguration(file);
					form.Close();
				}
				// The layout file written when the first form closed is removed. The fresh form
				// must start with defaults, which the white background check confirms, so only the
				// loaded file can bring the changes.
				File.Delete(Path.Combine(folder, "Default_DCM_Layout.xml"));

				using (var fresh = ShowForm())
				{
					Assert.Equal(Color.White.ToArgb(), fresh.Model.MonCtrlStyle.ChartBackGroundColor.ToArgb());
					fresh.Monitor.ProcessConfiguration(File.ReadAllText(file));
					AssertChangedConfiguration(fresh);
					// A well-formed configuration loads without any message.
					Assert.Empty(fresh.MessageWindowService.Shown);
					fresh.Close();
				}
			});
		}

		[Fact]
		public void DefaultLayout_IsRestoredAtTheNextStart()
		{
			InLayoutFolder(folder =>
			{
				using (var form = ShowForm())
				{
					ChangeConfiguration(form);
					form.Close();
				}

				using (var next = ShowForm())
				{
					AssertChangedConfiguration(next);
					next.Close();
				}
			});
		}

		[Fact]
		public void MalformedConfiguration_IsRefusedWithItsMessage()
		{
			InLayoutFolder(folder =>
			{
				using (var form = ShowForm())
				{
					// Three elements are opened and none is closed.
					form.Monitor.ProcessConfiguration("<MonitorConfiguration><Signals><Signal>");
					var shown = Assert.Single(form.MessageWindowService.Shown);
					// The message names the unclosed elements from the innermost outward.
					Assert.Contains("not closed: Signal, Signals, MonitorConfiguration", shown.Value.Text);
					form.Close();
				}
			});
		}
	}
}
