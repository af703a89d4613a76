/*
 * Tests the chart settings dialog opened from the toolbar: what its property grid edits reaches
 * the model's MonCtrlStyle only when the dialog is left with OK. EditStyleAndClose registers a
 * handler with the base's OnDialog before clicking the button. The handler edits the grid and
 * presses the wanted button while the click is still running, so shown is already true when
 * PerformClick returns.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows;
using System.Windows.Forms;
using MonCtrlExample;
using Application = System.Windows.Forms.Application;
using Xunit;

namespace MonCtrlLib.Tests
{
	public class ChartSettingsTests : MonitorFormTestBase
	{
		[Fact]
		public void ChartSettingsDialog_OkGivesBackgroundAndGridColourToTheChartStyle()
		{
			using (var form = ShowForm(MessageBoxResult.Yes))
			{

				EditStyleAndClose(form, DialogResult.OK);

				// The colours are compared through ToArgb, because Color equality also compares
				// whether a colour is named. Color.Black would then differ from the same colour
				// read back as plain ARGB.
				Assert.Equal(Color.Black.ToArgb(), form.Model.MonCtrlStyle.ChartBackGroundColor.ToArgb());
				Assert.Equal(Color.Red.ToArgb(), form.Model.MonCtrlStyle.HorizontalGridPen.Color.ToArgb());
				form.Close();
			}
		}

		[Fact]
		public void ChartSettingsDialog_CancelKeepsTheChartStyle()
		{
			using (var form = ShowForm(MessageBoxResult.Yes))
			{
				Color background = form.Model.MonCtrlStyle.ChartBackGroundColor;
				Color grid = form.Model.MonCtrlStyle.HorizontalGridPen.Color;

				EditStyleAndClose(form, DialogResult.Cancel);

				// The untouched values are compared as Color, since they are the very values read
				// before the dialog opened.
				Assert.Equal(background, form.Model.MonCtrlStyle.ChartBackGroundColor);
				Assert.Equal(grid, form.Model.MonCtrlStyle.HorizontalGridPen.Color);
				form.Close();
			}
		}

		/// <summary>
		/// Opens the chart settings, sets a black background and a red horizontal grid through the
		/// property grid's items and leaves with the button of that result.
		/// </summary>
		private static void EditStyleAndClose(MonitorForm form, DialogResult result)
		{
			bool shown = false;
			OnDialog(dialog =>
			{
				shown = true;
				PropertyGrid grid = dialog.Controls.OfType<PropertyGrid>().Single();
				object style = grid.SelectedObject;
				PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(style);
				// The background is set on the grid's selected object through its property
				// descriptor, as the grid itself would set it.
				properties["ChartBackGroundColor"].SetValue(style, Color.Black);
				// the pen unfolds in the grid into its members: colour, dash style, width
				grid.ExpandAllGridItems();
				// The pen's members are only reachable from the grid's item tree. The walk starts
				// at the selected item and climbs to the root.
				GridItem root = grid.SelectedGridItem;
				while (root.Parent != null)
				{
					root = root.Parent;
				}
				// The root's children are categories, and the pen item is one level below them.
				GridItem pen = root.GridItems.Cast<GridItem>().SelectMany(category => category.GridItems.Cast<GridItem>())
					.Single(item => item.PropertyDescriptor.Name == "HorizontalGridPen");
				// The colour is set on pen.Value, the pen object the grid item holds, not on a new
				// pen.
				pen.GridItems.Cast<GridItem>().Single(item => item.Label == "Color").PropertyDescriptor.SetValue(pen.Value, Color.Red);
				// The dialog's buttons sit inside child containers, so one level of child controls
				// is searched for the single button with the wanted DialogResult.
				dialog.Controls.OfType<Control>().SelectMany(c => c.Controls.OfType<Button>())
					.Single(b => b.DialogResult == result).PerformClick();
			});
			form.Monitor.ToolboxButtonChartConfiguration.PerformClick();
			Assert.True(shown);
		}
	}
}
