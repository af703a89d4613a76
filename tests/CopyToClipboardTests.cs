using System;
using System.Threading;
using System.Windows;
using System.Windows.Forms;
using MonCtrlExample;
using Application = System.Windows.Forms.Application;
using Clipboard = System.Windows.Forms.Clipboard;
using Xunit;

namespace MonCtrlLib.Tests
{
	public class CopyToClipboardTests : MonitorFormTestBase
	{
		[Fact]
		public void CopyToClipboard_PutsAnImageOfTheControlOnTheClipboardWithoutDialog()
		{
			using (var form = new MonitorForm())
			{
				form.MessageWindowService.Responder = (type, configuration) => MessageBoxResult.OK;
				// The copy reads the screen: the whole window stands on it.
				form.StartPosition = FormStartPosition.Manual;
				form.Location = new System.Drawing.Point(0, 0);
				form.Show();
				Application.DoEvents();
				Clipboard.Clear();
				Assert.True(form.Monitor.ToolboxButtonCopyToClipboard.Enabled);

				form.Monitor.ToolboxButtonCopyToClipboard.PerformClick();
				PumpUntil(() => Clipboard.ContainsImage(), 1000);

				Assert.True(Clipboard.ContainsImage());
				// Mono's X11 clipboard does not hand images back; where it does, the image has the control's size.
				var image = Clipboard.GetImage();
				if (image != null)
				{
					Assert.Equal(form.Monitor.Size, image.Size);
				}
				Assert.Empty(form.MessageWindowService.Shown);
				form.Close();
			}
		}
	}
}
