using System;
using System.Drawing;
using System.Threading;
using System.Windows;
using MonCtrlExample;
using Application = System.Windows.Forms.Application;
using Xunit;

namespace MonCtrlLib.Tests
{
	public class HostSizeChangedTests : TestLayoutFolder
	{
		private static Rectangle OnForm(MonitorForm form, System.Windows.Forms.Control control)
		{
			return form.RectangleToClient(control.Parent.RectangleToScreen(control.Bounds));
		}

		[Fact]
		public void HostSizeChanged_TheLayoutFollowsOnceTheSizeStays()
		{
			using (var form = new MonitorForm())
			{
				form.MessageWindowService.Responder = (type, configuration) => MessageBoxResult.No;
				form.Show();
				Application.DoEvents();

				form.ClientSize = new Size(800, 500);   // the host calls HostSizeChanged
				Assert.True(form.Model.SizeChanging > 0);
				DateTime end = DateTime.Now.AddSeconds(4);
				while (form.Model.SizeChanging > 0 && DateTime.Now < end)
				{
					Application.DoEvents();
					Thread.Sleep(20);
				}
				Assert.Equal(0, form.Model.SizeChanging);

				// chart, time scale and vertical scale fit the new size and each other
				Rectangle chart = OnForm(form, form.Monitor.ChartCtrl);
				Rectangle timeScale = OnForm(form, form.Monitor.HorzScale);
				Rectangle valueScale = OnForm(form, form.Monitor.VertScaleLeft);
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
