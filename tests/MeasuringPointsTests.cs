/*
 * Makes a short Start/Stop recording at a fixed 20 ms interval and checks the chart and the
 * legend. Each of the measuring-point and value toggles changes over 50 pixels of the drawn chart,
 * and turning both off restores it pixel for pixel. After both cursors are dragged, each visible
 * row's read-out labels must sit inside legend columns 7 to 10. Charts are compared by drawing the
 * picture box into bitmaps.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Forms;
using MonCtrlExample;
using Application = System.Windows.Forms.Application;
using Xunit;

namespace MonCtrlLib.Tests
{
	/// <summary>
	/// The Show measuring points / Show values toggles on a recording made with Start/Stop, and the
	/// place of the cursor read-outs in the legend.
	/// </summary>
	public class MeasuringPointsTests : MonitorFormTestBase
	{
		private static MonitorForm ShowStoppedRecording()
		{
			var form = ShowForm(MessageBoxResult.No);
			// values are offered for sample intervals below 33 ms (UpdateToolbarStates)
			form.Model.MonitorSettings.UseAutoInterval = false;
			// SampleInterval is in microseconds, so 20000 is 20 ms, under the 33 ms limit. Auto
			// interval is off so that this value stays.
			form.Model.MonitorSettings.SampleInterval = 20000;
			form.Monitor.ToolboxButtonStartMonitor.PerformClick();
			// Waits for 60 samples, but the result is ignored, so a slow run goes on with fewer.
			PumpUntil(() => form.Model.DataBufferFillIndex >= 60);
			form.Monitor.ToolboxButtonStopMonitor.PerformClick();
			Application.DoEvents();
			return form;
		}

		private static Bitmap Chart(MonitorForm form)
		{
			PictureBox chart = form.Monitor.ChartCtrl;
			// Refresh paints first so that DrawToBitmap captures the current state.
			chart.Refresh();
			var bitmap = new Bitmap(chart.Width, chart.Height);
			chart.DrawToBitmap(bitmap, new Rectangle(0, 0, chart.Width, chart.Height));
			return bitmap;
		}

		/// <summary>
		/// Compares pixel by pixel over a's size, so b must be at least as large as a, which holds
		/// for charts of one size.
		/// </summary>
		private static int DifferentPixels(Bitmap a, Bitmap b)
		{
			int count = 0;
			for (int x = 0; x < a.Width; x++)
			{
				for (int y = 0; y < a.Height; y++)
				{
					if (a.GetPixel(x, y) != b.GetPixel(x, y))
					{
						count++;
					}
				}
			}
			return count;
		}

		[Fact]
		public void ShowMeasuringPointsAndShowValues_ChangeTheDrawnChart()
		{
			using (MonitorForm form = ShowStoppedRecording())
			{
				Bitmap plain = Chart(form);
				form.Monitor.ToolboxButtonShowMeasuringPoints.PerformClick();
				Assert.True(form.Model.ShowMeasuringPoints);
				Bitmap points = Chart(form);
				form.Monitor.ToolboxButtonShowValues.PerformClick();
				Assert.True(form.Model.ShowMeasuringPointValues);
				Bitmap values = Chart(form);

				Assert.True(DifferentPixels(plain, points) > 50);
				Assert.True(DifferentPixels(points, values) > 50);

				// both off again: the plain curves
				form.Monitor.ToolboxButtonShowValues.PerformClick();
				form.Monitor.ToolboxButtonShowMeasuringPoints.PerformClick();
				// Zero differences means the toggles leave nothing drawn once they are off.
				Assert.Equal(0, DifferentPixels(plain, Chart(form)));
				form.Close();
			}
		}

		[Fact]
		public void CursorValuesOfEachSignal_LieInTheirOwnLegendColumns()
		{
			using (MonitorForm form = ShowStoppedRecording())
			{
				MonitorControlModel model = form.Model;
				MonitorControlPresenter presenter = form.Presenter;
				PictureBox strip = form.Monitor.CursorCtrl;
				PictureBox chart = form.Monitor.ChartCtrl;
				// Distance in screen coordinates from the strip's left edge to the chart's; a
				// strip X is a chart X plus this offset.
				int offset = chart.PointToScreen(Point.Empty).X - strip.PointToScreen(Point.Empty).X;
				// the newest samples lie at the right end of the chart
				foreach (var move in new[] { (model.CursorLeftPercent, chart.Width - 90), (model.CursorRightPercent, chart.Width - 30) })
				{
					// Each cursor is grabbed at its current percent of the chart width, so 25 % of
					// 800 px is 200. It is then moved to 90 or 30 px from the right end, where the
					// newest samples lie.
					int from = offset + (int)Math.Round(move.Item1 * chart.Width / 100.0);
					presenter.cursorCtrl_MouseMove(strip, new MouseEventArgs(MouseButtons.None, 0, from, 5, 0));
					presenter.cursorCtrl_MouseDown(strip, new MouseEventArgs(MouseButtons.Left, 1, from, 5, 0));
					presenter.cursorCtrl_MouseMove(strip, new MouseEventArgs(MouseButtons.Left, 0, offset + move.Item2, 5, 0));
					presenter.cursorCtrl_MouseUp(strip, new MouseEventArgs(MouseButtons.Left, 1, offset + move.Item2, 5, 0));
					Application.DoEvents();
				}
				Application.DoEvents();

				ListView legend = form.Monitor.ListViewLegend;
				Assert.Equal(model.LabelY2[0].Text, form.Monitor.LabelSignalY2.Text.Substring("y2 = ".Length));
				Assert.NotEqual("", model.LabelY2[0].Text);
				int checkedRows = 0;
				for (int row = 0; row < model.Signals.Count; row++)
				{
					var labels = new[] { model.LabelY1[row], model.LabelY2[row], model.LabelY2Y1[row], model.LabelX2X1[row] };
					// Rows with hidden read-outs are skipped, and at least one row must be
					// checked.
					if (!labels.All(l => l.Visible))
					{
						continue;
					}
					checkedRows++;
					for (int k = 0; k < labels.Length; k++)
					{
						// columns 7 - 10 of the row hold the read-outs, apart from the name and the other columns
						Rectangle cell = legend.Items[row].SubItems[7 + k].Bounds;
						Assert.Same(legend, labels[k].Parent);
						Assert.Equal(legend.Columns[7 + k].Width, cell.Width);
						Assert.True(cell.Contains(labels[k].Bounds), row + "/" + k + ": " + labels[k].Bounds + " not in " + cell);
					}
				}
				Assert.True(checkedRows > 0);
				form.Close();
			}
		}
	}
}
