/*
 * Positions the monitor control's child controls and shows or hides its legend pane. Splitter
 * mouse-up and mouse-leave, control resize and both legend buttons all end in AdjustSplitResult,
 * which places controls first vertically and then horizontally. Handlers return early once the
 * presenter is disposed or when there is no view, and the legend buttons do nothing while the
 * model is locked. Resize skips relayout while the splitter flag is set, so layout is redone when
 * the drag ends.
 */
using System;
using System.Windows.Forms;
using Core.Lib;

namespace MonCtrlLib {
	public partial class MonitorControlPresenter : IMonitorControlPresenter, IDisposable {
		/// <summary>
		/// Ends a splitter drag by clearing the flag that holds back resize relayouts, then lays
		/// out again using the legend's new width.
		/// </summary>
		public void splitCtrl_MouseUp(object sender, MouseEventArgs e) {
			if (monitorControl == null) {
				return;
			}

			if (_disposed) {
				return;
			}

			_model.SplitCtrlActive = false;
			monitorControl.ListViewLegend.Refresh();
			AdjustSplitResult();
			monitorControl.SplitCtrl.Refresh();
		}

		/// <summary>
		/// Takes the same path as mouse-up, so leaving the splitter also ends the drag.
		/// </summary>
		public void splitCtrl_MouseLeave(object sender, EventArgs e) {
			if (monitorControl == null) {
				return;
			}

			if (_disposed) {
				return;
			}

			_model.SplitCtrlActive = false;
			monitorControl.ListViewLegend.Refresh();
			AdjustSplitResult();
			monitorControl.SplitCtrl.Refresh();
		}

		public void MonitorControl_Resize(object sender, EventArgs e) {
			if (_disposed) {
				return;
			}

			// While the splitter is active, layout waits for MouseUp or MouseLeave.
			if (!_model.SplitCtrlActive) {
				AdjustSplitResult();
			}
		}

		public void toolboxButtonOpenLegend_Click(object sender, EventArgs e) {
			if (_disposed) {
				return;
			}

			if (_model.IsLocked) {
				return;
			}

			OpenLegend(open: true);
		}

		/// <summary>
		/// Shows the legend and splitter, or hides them, and shows whichever toggle button fits the
		/// new state. Unlike the click handlers, it does not check _disposed or IsLocked.
		/// </summary>
		public void OpenLegend(bool open) {
			if (monitorControl == null) {
				return;
			}

			monitorControl.ToolboxButtonOpenLegend.Visible = !open;
			monitorControl.ToolboxButtonCloseLegend.Visible = open;
			monitorControl.ListViewLegend.Visible = open;
			monitorControl.SplitCtrl.Visible = open;

			// A legend narrower than 20 px is widened so it can be used once shown; for example, a
			// width of 0 becomes 42.
			if (open && monitorControl.ListViewLegend.Width < 20) {
				monitorControl.ListViewLegend.Width = 42;
			}

			AdjustSplitResult();
		}

		public void toolboxButtonCloseLegend_Click(object sender, EventArgs e) {
			if (monitorControl == null) {
				return;
			}

			if (_disposed) {
				return;
			}

			if (_model.IsLocked) {
				return;
			}

			monitorControl.ListViewLegend.Visible = false;
			monitorControl.SplitCtrl.Visible = false;
			monitorControl.ToolboxButtonOpenLegend.Visible = true;
			monitorControl.ToolboxButtonCloseLegend.Visible = false;
			monitorControl.SplitCtrl.Visible = false;

			AdjustSplitResult();
		}

		/// <summary>
		/// Order matters: the scrollbar's left edge sets the right scale's left edge, and the left
		/// scale's right edge sets where the chart starts.
		/// </summary>
		private void AdjustSplitResult() {
			if (monitorControl == null) {
				return;
			}

			// header label takes the place of the header panel when that is hidden
			monitorControl.LabelTitle.Top = 0;
			monitorControl.LabelTitle.Visible = !monitorControl.PanelMonitorControls.Visible;

			// shift the vertical scrollbar and the right axis to the side of the monitorControl
			monitorControl.VScrollBar.Left = monitorControl.Width - monitorControl.VScrollBar.Width - 3;
			// The right scale sits just left of the scrollbar. For example, with a control width
			// of 500 and a scrollbar width of 17, the scrollbar's left is 480; with a scale width
			// of 40, the scale's left is 440.
			monitorControl.VertScaleRight.Left = monitorControl.VScrollBar.Left - monitorControl.VertScaleRight.Width;
			monitorControl.VScrollBar.Top = monitorControl.ListViewLegend.Bottom;

			// The horizontal scale goes under the header panel when it is shown, or under the
			// title label that takes its place.
			if (monitorControl.PanelMonitorControls.Visible) {
				monitorControl.HorzScale.Top = monitorControl.PanelMonitorControls.Bottom;
				monitorControl.PanelToolbox.Height = monitorControl.PanelMonitorControls.Height + 3;
			} else {
				monitorControl.PanelToolbox.Height = monitorControl.PanelMiniToolbox.Height + 6;
				monitorControl.HorzScale.Top = monitorControl.LabelTitle.Bottom;
			}

			monitorControl.ChartCtrl.Top = monitorControl.HorzScale.Bottom;
			monitorControl.VertScaleRight.Top = monitorControl.ChartCtrl.Top;
			monitorControl.VScrollBar.Top = monitorControl.ChartCtrl.Top;

			if (monitorControl.CursorCtrl.Visible) {
				// The chart fills the height left below its top, less the cursor bar, the
				// horizontal scrollbar and 1 px. For example, 400 - 1 - 20 - 17 - 60 = 302.
				monitorControl.ChartCtrl.Height = monitorControl.Height - 1 - monitorControl.CursorCtrl.Height - monitorControl.HScrollBar.Height - monitorControl.ChartCtrl.Top;
			} else {
				monitorControl.ChartCtrl.Height = monitorControl.Height - 1 - monitorControl.HScrollBar.Height - monitorControl.ChartCtrl.Top;
			}

			monitorControl.VScrollBar.Height = monitorControl.ChartCtrl.Height;
			monitorControl.VertScaleRight.Height = monitorControl.ChartCtrl.Height;

			// place the axis next to the legend, or where the hidden legend starts

			if (monitorControl.ListViewLegend.Visible) {
				monitorControl.VertScaleLeft.Left = monitorControl.SplitCtrl.Right + 5;
			} else {
				monitorControl.VertScaleLeft.Left = monitorControl.ListViewLegend.Left;
			}

			monitorControl.ChartCtrl.Left = monitorControl.VertScaleLeft.Right;
			// The chart reaches to the right scale, and the horizontal scale, cursor bar and
			// scrollbar then copy its left edge and width.
			monitorControl.ChartCtrl.Width = monitorControl.VertScaleRight.Left - monitorControl.ChartCtrl.Left;

			monitorControl.HorzScale.Left = monitorControl.ChartCtrl.Left;
			monitorControl.HorzScale.Width = monitorControl.ChartCtrl.Width;

			monitorControl.CursorCtrl.Left = monitorControl.ChartCtrl.Left;
			monitorControl.CursorCtrl.Width = monitorControl.ChartCtrl.Width;

			monitorControl.HScrollBar.Left = monitorControl.ChartCtrl.Left;
			monitorControl.HScrollBar.Width = monitorControl.ChartCtrl.Width;

			// the close legend button sits where the open legend button is
			monitorControl.ToolboxButtonCloseLegend.Left = monitorControl.ToolboxButtonOpenLegend.Left;
			monitorControl.ToolboxButtonCloseLegend.Top = monitorControl.ToolboxButtonOpenLegend.Top;

			monitorControl.PanelMonitorControls.Left = monitorControl.ChartCtrl.Left;
			monitorControl.LabelTitle.Left = monitorControl.ChartCtrl.Left;

			monitorControl.PanelToolbox.Left = monitorControl.VertScaleRight.Left + 3;

			// show / hide header buttons share one place
			monitorControl.ToolboxButtonShowControls.Visible = !monitorControl.PanelMonitorControls.Visible;
			monitorControl.ToolboxButtonHideControls.Visible = monitorControl.PanelMonitorControls.Visible;
			monitorControl.ToolboxButtonHideControls.Left = monitorControl.ToolboxButtonShowControls.Left;
			monitorControl.ToolboxButtonHideControls.Top = monitorControl.ToolboxButtonShowControls.Top;
			monitorControl.PanelMiniToolbox.Visible = !monitorControl.PanelMonitorControls.Visible;

			// The header panel ends 10 px before the toolbox, and the title gets the same width
			// because it stands in for the header.
			monitorControl.PanelMonitorControls.Width = monitorControl.PanelToolbox.Left - monitorControl.PanelMonitorControls.Left - 10;
			monitorControl.LabelTitle.Width = monitorControl.PanelMonitorControls.Width;

			monitorControl.VertScaleLeft.Refresh();
			monitorControl.ChartCtrl.Refresh();
		}
	}
}
