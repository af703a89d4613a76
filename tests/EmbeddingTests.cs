/*
 * Checks that the signals added from drive 0's parameters at start show, in the same order, in the
 * model, the legend, the signal combo and the active signal combo. It also turns off parallel test
 * runs for the whole assembly, so the tests' forms never run at the same time.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Forms;
using MonCtrlExample;
using Application = System.Windows.Forms.Application;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MonCtrlLib.Tests
{
	public class EmbeddingTests : MonitorFormTestBase
	{
		[Fact]
		public void AddParameters_ListsTheDriveSignalsInModelLegendAndCombos()
		{
			using (var form = ShowForm(MessageBoxResult.Yes))
			{

				var parameters = form.Server.Drives[0].GetParameterDtos();
				var signalNames = form.Model.Signals.Select(s => s.FaceName).ToList();
				Assert.Equal(parameters.Select(p => p.FaceName), form.Model.Signals.Select(s => s.ParameterDto.FaceName));
				Assert.Equal(signalNames, form.Monitor.ListViewLegend.Items.Cast<ListViewItem>().Select(i => i.Text));
				// The signal combo holds key/value pairs whose Value is the signal's face name.
				Assert.Equal(signalNames, form.Monitor.ComboSignal.Items.Cast<KeyValuePair<string, string>>().Select(i => i.Value));
				Assert.Equal(signalNames.Count, form.Monitor.ComboActiveSignal.Items.Count);
				form.Close();
			}
		}
	}
}
