/*
 * Drives the presenter's signal-selection strip. A combo box lists the plain signals and then the
 * arithmetic signals under one combined index: an index i below Signals.Count reads Signals[i],
 * and a higher index reads ArithmeticSignals[i - Signals.Count]. Choosing an entry loads that
 * signal's visibility, dash style and width into the neighbouring controls. The paint handler
 * draws a sample line in the active signal's pen, and the visibility checkbox writes back into the
 * model's CheckBoxShowSignal list. The selection handlers do nothing until the combo has a
 * selection, which FillComboBoxWithSignalNames sets only when plain signals exist.
 */
using Core.Lib.Interface;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace MonCtrlLib
{
	public partial class MonitorControlPresenter : IMonitorControlPresenter, IDisposable
	{

		#region Gui Event Methods


		[MethodImpl(MethodImplOptions.NoInlining)]
		public void panelActiveSignal_Paint(object sender, PaintEventArgs e)
		{
			Pen p = null;

			if ((monitorControl == null) || _disposed)
				return;

			if (e == null)
				return;

			if (_model.Signals.Count == 0)
				return;

			// Resets ActiveSignal to 0 when it is past the last combined index. For example, 3
			// plain and 2 arithmetic signals give a last index of 4, so an ActiveSignal of 5
			// becomes 0.
			if (_model.ActiveSignal > (_model.Signals.Count + _model.ArithmeticSignals.Count - 1))
				_model.ActiveSignal = 0;

			if (_model.ActiveSignal < _model.Signals.Count)
			{
				// Builds a separate Pen with the signal's colour, width and dash style, and
				// disposes it after drawing, so the signal's own pen is left untouched.
				p = new Pen(_model.Signals[_model.ActiveSignal].SignalPen.Color, _model.Signals[_model.ActiveSignal].SignalPen.Width);
				p.DashStyle = _model.Signals[_model.ActiveSignal].SignalPen.DashStyle;
			}
			else
			{
				p = new Pen(_model.ArithmeticSignals[_model.ActiveSignal - _model.Signals.Count].SignalPen.Color, _model.ArithmeticSignals[_model.ActiveSignal - _model.Signals.Count].SignalPen.Width);
				p.DashStyle = _model.ArithmeticSignals[_model.ActiveSignal - _model.Signals.Count].SignalPen.DashStyle;
			}

			// The sample line starts 2 px right of the panel's right edge and runs 30 px, level
			// with the panel's vertical centre.
			int xStart = 2 + monitorControl.panelActiveSignal.Right;
			int y = (monitorControl.panelActiveSignal.Height / 2) + monitorControl.panelActiveSignal.Top;

			e.Graphics.DrawLine(p, new Point(xStart, y), new Point(xStart + 30, y));
			p.Dispose();
		}

		/// <summary>
		///  Toggles visibility according to user selection
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void checkBoxVisible_CheckedChanged(object sender, EventArgs e)
		{
			int signalIndex;

			//only do real work if the sub-gui is initialized and we are not syncing
			if ((monitorControl == null) || _disposed)
				return;

			signalIndex = monitorControl.comboSignal.SelectedIndex;

			// Rejects a missing selection (-1) or an index past the end of the combined signal
			// range.
			if ((signalIndex < 0) || (signalIndex > (_model.Signals.Count + _model.ArithmeticSignals.Count - 1)))
				return;

			// CheckBoxShowSignal is indexed by the combined index, so it needs one entry per plain
			// signal and per arithmetic signal.
			_model.CheckBoxShowSignal[signalIndex].Checked = monitorControl.checkBoxSignalVisible.Checked;
		}

		#endregion Gui Event Methods


		#region Gui FillGroupBox Methods


		/// <summary>
		///  Fill group box with data
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void FillComboBoxWithSignalNames()
		{
			if (monitorControl != null)
			{
				int signalIndex;
				monitorControl.comboSignal.Items.Clear();

				//fill combo with ucl user based signal names
				for (signalIndex = 0; signalIndex < _model.Signals.Count; signalIndex++)
					monitorControl.comboSignal.Items.Add(new KeyValuePair<string, string>("Signal[" + signalIndex + "]", _model.Signals[signalIndex].FaceName ?? ""));

				for (signalIndex = 0; signalIndex < _model.ArithmeticSignals.Count; signalIndex++)
					monitorControl.comboSignal.Items.Add(new KeyValuePair<string, string>("Signal[" + (_model.Signals.Count + signalIndex) + "]", _model.ArithmeticSignals[signalIndex].Name ?? ""));

				// With no plain signals the combo stays unselected, even if arithmetic signals
				// were added.
				if (_model.Signals.Count > 0)
					monitorControl.comboSignal.SelectedIndex = 0;
			}
		}


		[MethodImpl(MethodImplOptions.NoInlining)]
		private void UpdateSignalValues()
		{
			int signalIndex;

			if (monitorControl == null)
				return;

			signalIndex = monitorControl.comboSignal.SelectedIndex;

			if ((signalIndex < 0) || (signalIndex > (_model.Signals.Count + _model.ArithmeticSignals.Count - 1)))
				return;

			try
			{
				// Assigning Checked can raise CheckedChanged, whose handler writes the same value
				// back into the model.
				monitorControl.checkBoxSignalVisible.Checked = _model.CheckBoxShowSignal[signalIndex].Checked;
			}
			catch (Exception ex)
			{
				_logger.Error("UpdateSignalValues(): " + ex.Message);
			}

			// Lays the controls out left to right with 4 px gaps. Each position comes from the
			// previous control's Right, so these assignments must stay in this order.
			monitorControl.ComboColor.Left = monitorControl.comboSignal.Right + 4;
			monitorControl.ComboLineStyle.Left = monitorControl.ComboColor.Right + 4;
			monitorControl.ComboLineWidth.Left = monitorControl.ComboLineStyle.Right + 4;
			monitorControl.checkBoxSignalVisible.Left = monitorControl.ComboLineWidth.Right + 4;
		}


		[MethodImpl(MethodImplOptions.NoInlining)]
		public void comboSignal_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (_disposed)
				return;

			// Refreshes visibility first, then dash style, then width; each of these calls
			// re-reads SelectedIndex.
			UpdateSignalValues();
			UpdateLineType();
			UpdateLineWidth();
		}


		[MethodImpl(MethodImplOptions.NoInlining)]
		private void UpdateLineType()
		{
			int signalIndex;
			DashStyle currentDashStyle;

			if (monitorControl != null)
			{
				signalIndex = monitorControl.comboSignal.SelectedIndex;

				if ((signalIndex < 0) || (signalIndex > (_model.Signals.Count + _model.ArithmeticSignals.Count - 1)))
					return;

				if (signalIndex < _model.Signals.Count)
				{
					currentDashStyle = _model.Signals[signalIndex].SignalPen.DashStyle;
				}
				else
				{
					currentDashStyle = _model.ArithmeticSignals[signalIndex - _model.Signals.Count].SignalPen.DashStyle;
				}

				// Shows the DashStyle enum name, such as "Dash", as the combo's text.
				monitorControl.ComboLineStyle.Text = currentDashStyle.ToString();
			}
		}


		[MethodImpl(MethodImplOptions.NoInlining)]
		private void UpdateLineWidth()
		{
			int signalIndex;
			float currentLineWidth;

			if (monitorControl != null)
			{
				signalIndex = monitorControl.comboSignal.SelectedIndex;

				if ((signalIndex < 0) || (signalIndex > (_model.Signals.Count + _model.ArithmeticSignals.Count - 1)))
					return;

				if (signalIndex < _model.Signals.Count)
				{
					currentLineWidth = _model.Signals[signalIndex].SignalPen.Width;
				}
				else
				{
					currentLineWidth = _model.ArithmeticSignals[signalIndex - _model.Signals.Count].SignalPen.Width;
				}
				// The width is truncated toward zero, so a 2.7 px pen is shown as "2 px".
				monitorControl.ComboLineWidth.Text = ((int)currentLineWidth).ToString() + " px";
			}
		}
		#endregion
	}
}
