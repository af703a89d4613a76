using System;
using System.Windows.Forms;
using Core.Lib;

namespace MonCtrlLib {
	public partial class MonitorControlPresenter : IMonitorControlPresenter, IDisposable {
		public void splitCtrl_MouseUp(object sender, MouseEventArgs e) {
			if (monitorControl == null) {
				return;
			}

			if (_disposed) {
				return;
			}

			_model.SplitCtrlActive = false;
			monitorControl.LegendPanel.Refresh();
			AdjustSplitResult();
			monitorControl.LegendSplitter.Refresh();
		}

		public void splitCtrl_MouseLeave(object sender, EventArgs e) {
			if (monitorControl == null) {
				return;
			}

			if (_disposed) {
				return;
			}

			_model.SplitCtrlActive = false;
			monitorControl.LegendPanel.Refresh();
			AdjustSplitResult();
			monitorControl.LegendSplitter.Refresh();
		}

		public void MonitorControl_Resize(object sender, EventArgs e) {
			if (_disposed) {
				return;
			}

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

		public void OpenLegend(bool open) {
			if (monitorControl == null) {
				return;
			}

			monitorControl.ToolboxButtonOpenLegend.Visible = !open;
			monitorControl.ToolboxButtonCloseLegend.Visible = open;
			monitorControl.LegendPanel.Visible = open;
			monitorControl.LegendSplitter.Visible = open;

			if (open && monitorControl.LegendPanel.Width < 20) {
				monitorControl.LegendPanel.Width = 42;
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

			monitorControl.LegendPanel.Visible = false;
			monitorControl.LegendSplitter.Visible = false;
			monitorControl.ToolboxButtonOpenLegend.Visible = true;
			monitorControl.ToolboxButtonCloseLegend.Visible = false;
			monitorControl.LegendSplitter.Visible = false;

			AdjustSplitResult();
		}

		private void AdjustSplitResult() {
			if (monitorControl == null) {
				return;
			}

			// header label takes the place of the header panel when that is hidden
			monitorControl.HeaderLabel.Top = 0;
			monitorControl.HeaderLabel.Visible = !monitorControl.HeaderPanel.Visible;

			// shift the vertical scrollbar and the right axis to the side of the monitorControl
			monitorControl.VerticalScrollBar.Left = monitorControl.Width - monitorControl.VerticalScrollBar.Width - 3;
			monitorControl.RightAxisPanel.Left = monitorControl.VerticalScrollBar.Left - monitorControl.RightAxisPanel.Width;
			monitorControl.VerticalScrollBar.Top = monitorControl.LegendPanel.Bottom;

			if (monitorControl.HeaderPanel.Visible) {
				monitorControl.TopAxisPanel.Top = monitorControl.HeaderPanel.Bottom;
				monitorControl.ToolbarPanel.Height = monitorControl.HeaderPanel.Height + 3;
			} else {
				monitorControl.ToolbarPanel.Height = monitorControl.PanelMiniToolbox.Height + 6;
				monitorControl.TopAxisPanel.Top = monitorControl.HeaderLabel.Bottom;
			}

			monitorControl.ChartPanel.Top = monitorControl.TopAxisPanel.Bottom;
			monitorControl.RightAxisPanel.Top = monitorControl.ChartPanel.Top;
			monitorControl.VerticalScrollBar.Top = monitorControl.ChartPanel.Top;

			if (monitorControl.CursorPanel.Visible) {
				monitorControl.ChartPanel.Height = monitorControl.Height - 1 - monitorControl.CursorPanel.Height - monitorControl.HorizontalScrollBar.Height - monitorControl.ChartPanel.Top;
			} else {
				monitorControl.ChartPanel.Height = monitorControl.Height - 1 - monitorControl.HorizontalScrollBar.Height - monitorControl.ChartPanel.Top;
			}

			monitorControl.VerticalScrollBar.Height = monitorControl.ChartPanel.Height;
			monitorControl.RightAxisPanel.Height = monitorControl.ChartPanel.Height;

			// place the axis next to the legend, or where the hidden legend starts

			if (monitorControl.LegendPanel.Visible) {
				monitorControl.AxisPanel.Left = monitorControl.LegendSplitter.Right + 5;
			} else {
				monitorControl.AxisPanel.Left = monitorControl.LegendPanel.Left;
			}

			monitorControl.ChartPanel.Left = monitorControl.AxisPanel.Right;
			monitorControl.ChartPanel.Width = monitorControl.RightAxisPanel.Left - monitorControl.ChartPanel.Left;

			monitorControl.TopAxisPanel.Left = monitorControl.ChartPanel.Left;
			monitorControl.TopAxisPanel.Width = monitorControl.ChartPanel.Width;

			monitorControl.CursorPanel.Left = monitorControl.ChartPanel.Left;
			monitorControl.CursorPanel.Width = monitorControl.ChartPanel.Width;

			monitorControl.HorizontalScrollBar.Left = monitorControl.ChartPanel.Left;
			monitorControl.HorizontalScrollBar.Width = monitorControl.ChartPanel.Width;

			// the close legend button sits where the open legend button is
			monitorControl.ToolboxButtonCloseLegend.Left = monitorControl.ToolboxButtonOpenLegend.Left;
			monitorControl.ToolboxButtonCloseLegend.Top = monitorControl.ToolboxButtonOpenLegend.Top;

			monitorControl.HeaderPanel.Left = monitorControl.ChartPanel.Left;
			monitorControl.HeaderLabel.Left = monitorControl.ChartPanel.Left;

			monitorControl.ToolbarPanel.Left = monitorControl.RightAxisPanel.Left + 3;

			// show / hide header buttons share one place
			monitorControl.ButtonShowHeader.Visible = !monitorControl.HeaderPanel.Visible;
			monitorControl.ButtonHideHeader.Visible = monitorControl.HeaderPanel.Visible;
			monitorControl.ButtonHideHeader.Left = monitorControl.ButtonShowHeader.Left;
			monitorControl.ButtonHideHeader.Top = monitorControl.ButtonShowHeader.Top;
			monitorControl.PanelMiniToolbox.Visible = !monitorControl.HeaderPanel.Visible;

			monitorControl.HeaderPanel.Width = monitorControl.ToolbarPanel.Left - monitorControl.HeaderPanel.Left - 10;
			monitorControl.HeaderLabel.Width = monitorControl.HeaderPanel.Width;

			monitorControl.AxisPanel.Refresh();
			monitorControl.ChartPanel.Refresh();
		}
	}
}
