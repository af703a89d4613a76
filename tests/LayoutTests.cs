/*
 * Checks the example window's layout. The hide and show toolbox buttons swap the controls panel
 * for the mini toolbox and give that height to the chart. A splitter drag moves height from the
 * legend to the chart. Each test shows the form through ShowForm, acts, and then pumps messages
 * for a fixed time before asserting.
 */
using System;
using System.Reflection;
using System.Threading;
using System.Windows;
using System.Windows.Forms;
using MonCtrlExample;
using Application = System.Windows.Forms.Application;
using Xunit;

namespace MonCtrlLib.Tests
{
	public class LayoutTests : MonitorFormTestBase
	{
		private static MonitorForm ShowForm()
		{
			var form = new MonitorForm();
			// Every message box the form opens is answered Yes, so no modal dialog holds up the
			// test.
			form.MessageWindowService.Responder = (type, configuration) => MessageBoxResult.Yes;
			form.Show();
			Pump(300);
			return form;
		}

		/// <summary>
		/// Pumps for a fixed span, not until a condition holds, sleeping 10 ms between passes, so
		/// queued layout and paint messages are handled before the asserts.
		/// </summary>
		private static void Pump(int milliseconds)
		{
			DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
			while (DateTime.Now < end)
			{
				Application.DoEvents();
				Thread.Sleep(10);
			}
		}

		[Fact]
		public void HideControls_CollapsesToTheMiniToolboxAndShowControlsBringsThemBack()
		{
			using (var form = ShowForm())
			{
				var monitor = form.Monitor;
				int chartHeight = monitor.ChartCtrl.Height;

				monitor.ToolboxButtonHideControls.PerformClick();
				Pump(200);
				Assert.False(monitor.PanelMonitorControls.Visible);
				Assert.True(monitor.PanelMiniToolbox.Visible);
				Assert.True(monitor.ToolboxButtonShowControls.Visible);
				Assert.True(monitor.ChartCtrl.Height > chartHeight);

				monitor.ToolboxButtonShowControls.PerformClick();
				Pump(200);
				Assert.True(monitor.PanelMonitorControls.Visible);
				Assert.False(monitor.PanelMiniToolbox.Visible);
				Assert.True(monitor.ToolboxButtonHideControls.Visible);
				Assert.Equal(chartHeight, monitor.ChartCtrl.Height);
				form.Close();
			}
		}

		[Fact]
		public void DraggingTheSplitterUp_ShrinksTheLegendAndTheLayoutAfterMouseUpKeepsIt()
		{
			using (var form = ShowForm())
			{
				var splitter = form.Monitor.SplitCtrl;
				int legendHeight = form.Monitor.ListViewLegend.Height;
				int chartHeight = form.Monitor.ChartCtrl.Height;

				Raise(splitter, "OnMouseEnter", EventArgs.Empty);
				// A move with the left button held and Y = -30 drags the splitter up 30 pixels,
				// which gives the asserts legend - 30 and chart + 30.
				Raise(splitter, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, 50, -30, 0));
				Raise(splitter, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 50, 0, 0));
				Pump(200);

				Assert.Equal(legendHeight - 30, form.Monitor.ListViewLegend.Height);
				Assert.Equal(form.Monitor.ListViewLegend.Bottom, splitter.Top);
				Assert.Equal(chartHeight + 30, form.Monitor.ChartCtrl.Height);
				form.Close();
			}
		}
	}
}
