using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Core.Lib.Utils;
using MonCtrlExample;
using MessageBoxResult = System.Windows.MessageBoxResult;
using Xunit;

namespace MonCtrlLib.Tests
{
	/// <summary>
	/// The base of the tests. The control restores the default layout of the application's document
	/// folder when it is loaded and saves it on shut-down: every test gets a folder of its own, so no
	/// layout of another test (or of the user) is loaded. It also drives what a test can not reach
	/// by the public members: modal dialogs and the widgets' protected event raisers.
	/// </summary>
	public abstract class MonitorFormTestBase
	{
		protected MonitorFormTestBase()
		{
			string folder = Path.Combine(Path.GetTempPath(), "MonCtrlTests-" + System.Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(folder);
			ApplicationFoldersProvider.Instance.ComposerDocuments = folder;
			// Mono's file dialogs go back to the last folder, or to the desktop where that folder (a deleted
			// recording folder) is gone: a desktop that does not exist either stops them with a message
			Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.Desktop));
		}

		/// <summary>Shows the example's window; every message box it opens gets the answer.</summary>
		protected static MonitorForm ShowForm(MessageBoxResult answer)
		{
			var form = new MonitorForm();
			form.MessageWindowService.Responder = (type, configuration) => answer;
			form.Show();
			Application.DoEvents();
			return form;
		}

		/// <summary>
		/// Leaves the model as a stopped recording leaves it: sample i of signal j, value(j, i), in
		/// the data buffer, no buffer file yet, Save enabled. Returns the samples of each signal.
		/// </summary>
		protected static double[][] Record(MonitorForm form, int samples, Func<int, int, double> value)
		{
			var model = form.Model;
			var recorded = new double[model.Signals.Count][];
			model.DataBuffer = new double[model.MaxNumberOfSignals][];
			for (int j = 0; j < model.Signals.Count; j++)
			{
				recorded[j] = Enumerable.Range(0, samples).Select(i => value(j, i)).ToArray();
				model.DataBuffer[j] = new double[form.Monitor.DataBufferLength];
				recorded[j].CopyTo(model.DataBuffer[j], 0);
			}
			model.DataBufferFillIndex = samples;
			model.NumberOfFiles = 0;
			model.MonitorState = MonitorState.stopped;
			form.Monitor.ToolboxButtonSaveFile.Enabled = true;
			return recorded;
		}

		/// <summary>
		/// Records on the drive's clock, from Start until the sample of the given cycle (the first
		/// sample is at the start), then Stop. Returns the start.
		/// </summary>
		protected static DateTime RecordOnTheDrive(MonitorForm form, int cycles)
		{
			DateTime start = new DateTime(2026, 1, 1, 12, 0, 0);
			DateTime now = start;
			form.Server.Clock = () => now;
			form.Monitor.ToolboxButtonStartMonitor.PerformClick();
			now = start.AddMilliseconds(cycles * form.Server.CycleTime);
			Assert.True(PumpUntil(() => form.Model.DataBufferFillIndex == cycles + 1));
			form.Monitor.ToolboxButtonStopMonitor.PerformClick();
			return start;
		}

		/// <summary>Runs the action on the next form that opens (the button's modal dialog).</summary>
		protected static void OnDialog(Action<Form> action)
		{
			var before = Application.OpenForms.Cast<Form>().ToList();
			var timer = new System.Windows.Forms.Timer { Interval = 100 };
			int ticks = 0;
			timer.Tick += (s, e) =>
			{
				Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => !before.Contains(f) && f.Visible);
				if (dialog == null && ++ticks < 50)
				{
					return;
				}
				timer.Dispose();
				if (dialog == null)
				{
					return;
				}
				try
				{
					action(dialog);
				}
				finally
				{
					if (dialog.Visible)
					{
						dialog.Close();
					}
				}
			};
			timer.Start();
		}

		/// <summary>Raises a widget's event through its protected raiser (e.g. "OnMouseDown").</summary>
		protected static void Raise(Control control, string method, EventArgs e) =>
			typeof(Control).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { e });

		/// <summary>Pumps the window messages until the condition holds, a few seconds at most.</summary>
		protected static bool PumpUntil(Func<bool> condition, int milliseconds = 8000)
		{
			DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
			while (!condition() && DateTime.Now < end)
			{
				Application.DoEvents();
				Thread.Sleep(20);
			}
			return condition();
		}
	
		/// <summary>All the controls inside a control, at every depth.</summary>
		protected static IEnumerable<Control> All(Control parent)
		{
			foreach (Control child in parent.Controls)
			{
				yield return child;
				foreach (var grandChild in All(child))
				{
					yield return grandChild;
				}
			}
		}

		/// <summary>
		/// Answers the modal windows the presenter opens while the test waits in a click: types the
		/// path into a file dialog and presses its Save/Open button, presses OK of a message box.
		/// </summary>
		protected sealed class FileDialogAnswerer : IDisposable
		{
			private readonly System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };

			public FileDialogAnswerer(Form main, Func<string> path)
			{
				timer.Tick += (s, e) =>
				{
					foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
					{
						if (form == main || !form.Visible || !form.Modal)
						{
							continue;
						}
						var controls = All(form).ToList();
						var fileName = controls.OfType<ComboBox>().FirstOrDefault(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown);
						var button = controls.OfType<Button>().FirstOrDefault(b => b.Text == "Save" || b.Text == "Open" || b.Text == "OK");
						if (fileName != null)
						{
							fileName.Text = path();
						}
						button?.PerformClick();
					}
				};
				timer.Start();
			}

			public void Dispose()
			{
				timer.Stop();
				timer.Dispose();
			}
		}
	}
}
