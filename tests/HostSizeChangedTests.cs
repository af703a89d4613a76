/*
 * Checks that after the host resizes the form, the monitor lays out its chart and scales once the
 * size stops changing. The model's SizeChanging counter shows that a layout is pending until it
 * falls back to 0.
 */
using System;
using System.Drawing;
using System.Threading;
using System.Windows;
using MonCtrlExample;
using Application = System.Windows.Forms.Application;
using Xunit;

namespace MonCtrlLib.Tests
{
	public class HostSizeChangedTests : MonitorFormTestBase
	{
		private static Rectangle OnForm(MonitorForm form, System.Windows.Forms.Control control)
		{
			// The bounds are turned from the parent's coordinates into screen coordinates, then
			// into the form's client coordinates. This lets controls from different containers be
			// compared.
			return form.RectangleToClient(control.Parent.RectangleToScreen(control.Bounds));
		}

		[Fact]
		public void HostSizeChanged_TheLayoutFollowsOnceTheSizeStays()
		{
			using (var form = ShowForm(MessageBoxResult.No))
			{

				form.ClientSize = new Size(800, 500);   // the host calls HostSizeChanged
				// Right after the resize, the layout is still pending.
				Assert.True(form.Model.SizeChanging > 0);
				// The test waits, up to 4000, for the counter to fall back to 0.
				PumpUntil(() => form.Model.SizeChanging == 0, 4000);
				Assert.Equal(0, form.Model.SizeChanging);

				// chart, time scale and vertical scale fit the new size and each other
				Rectangle chart = OnForm(form, form.Monitor.ChartCtrl);
				Rectangle timeScale = OnForm(form, form.Monitor.HorzScale);
				Rectangle valueScale = OnForm(form, form.Monitor.VertScaleLeft);
				// The chart stays inside the 800 × 500 client area and keeps more than half its
				// width.
				Assert.True(chart.Right <= 800 && chart.Bottom <= 500 && chart.Width > 400);
				Assert.Equal(chart.Left, timeScale.Left);
				Assert.Equal(chart.Width, timeScale.Width);
				Assert.Equal(chart.Top, valueScale.Top);
				Assert.Equal(chart.Height, valueScale.Height);
				form.Close();
			}
		}
	}
}
