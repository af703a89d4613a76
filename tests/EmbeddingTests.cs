using System.Linq;
using System.Windows.Forms;
using MonCtrlExample;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MonCtrlLib.Tests
{
	public class EmbeddingTests
	{
		[Fact]
		public void AddParameters_ListsTheDriveSignalsInModelLegendAndCombos()
		{
			using (var form = new MonitorForm())
			{
				form.Show();
				Application.DoEvents();

				var faceNames = form.Server.Drives[0].GetParameterDtos().Select(p => p.FaceName).ToList();
				Assert.Equal(faceNames, form.Model.Signals.Select(s => s.FaceName).ToList());
				Assert.Equal(faceNames.Count, form.Monitor.ListViewLegend.Items.Count);
				Assert.Equal(faceNames.Count, form.Monitor.ComboSignal.Items.Count);
				Assert.Equal(faceNames.Count, form.Monitor.ComboActiveSignal.Items.Count);
			}
		}
	}
}
