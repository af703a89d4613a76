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

			if ((VnowwtT27x == null) || hG8wK8s3FD)
				return;

			if (e == null)
				return;

			if (M5kwR2JPqD.Signals.Count == 0)
				return;

			if (M5kwR2JPqD.ActiveSignal > (M5kwR2JPqD.Signals.Count + M5kwR2JPqD.ArithmeticSignals.Count - 1))
				M5kwR2JPqD.ActiveSignal = 0;

			if (M5kwR2JPqD.ActiveSignal < M5kwR2JPqD.Signals.Count)
			{
				p = new Pen(M5kwR2JPqD.Signals[M5kwR2JPqD.ActiveSignal].SignalPen.Color, M5kwR2JPqD.Signals[M5kwR2JPqD.ActiveSignal].SignalPen.Width);
				p.DashStyle = M5kwR2JPqD.Signals[M5kwR2JPqD.ActiveSignal].SignalPen.DashStyle;
			}
			else
			{
				p = new Pen(M5kwR2JPqD.ArithmeticSignals[M5kwR2JPqD.ActiveSignal - M5kwR2JPqD.Signals.Count].SignalPen.Color, M5kwR2JPqD.ArithmeticSignals[M5kwR2JPqD.ActiveSignal - M5kwR2JPqD.Signals.Count].SignalPen.Width);
				p.DashStyle = M5kwR2JPqD.ArithmeticSignals[M5kwR2JPqD.ActiveSignal - M5kwR2JPqD.Signals.Count].SignalPen.DashStyle;
			}

			int xStart = 2 + VnowwtT27x.panelActiveSignal.Right;
			int y = (VnowwtT27x.panelActiveSignal.Height / 2) + VnowwtT27x.panelActiveSignal.Top;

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
			if ((VnowwtT27x == null) || hG8wK8s3FD)
				return;

			signalIndex = VnowwtT27x.comboSignal.SelectedIndex;

			if ((signalIndex < 0) || (signalIndex > (M5kwR2JPqD.Signals.Count + M5kwR2JPqD.ArithmeticSignals.Count - 1)))
				return;

			M5kwR2JPqD.CheckBoxShowSignal[signalIndex].Checked = VnowwtT27x.checkBoxSignalVisible.Checked;
		}

		#endregion Gui Event Methods


		#region Gui FillGroupBox Methods


		/// <summary>
		///  Fill group box with data
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void FillComboBoxWithSignalNames()
		{
			if (VnowwtT27x != null)
			{
				int signalIndex;
				VnowwtT27x.comboSignal.Items.Clear();

				//fill combo with ucl user based signal names
				for (signalIndex = 0; signalIndex < M5kwR2JPqD.Signals.Count; signalIndex++)
					VnowwtT27x.comboSignal.Items.Add(new KeyValuePair<string, string>("Signal[" + signalIndex + "]", M5kwR2JPqD.Signals[signalIndex].FaceName ?? ""));

				for (signalIndex = 0; signalIndex < M5kwR2JPqD.ArithmeticSignals.Count; signalIndex++)
					VnowwtT27x.comboSignal.Items.Add(new KeyValuePair<string, string>("Signal[" + (M5kwR2JPqD.Signals.Count + signalIndex) + "]", M5kwR2JPqD.ArithmeticSignals[signalIndex].Name ?? ""));

				if (M5kwR2JPqD.Signals.Count > 0)
					VnowwtT27x.comboSignal.SelectedIndex = 0;
			}
		}


		[MethodImpl(MethodImplOptions.NoInlining)]
		private void UpdateSignalValues()
		{
			int signalIndex;

			if (VnowwtT27x == null)
				return;

			signalIndex = VnowwtT27x.comboSignal.SelectedIndex;

			if ((signalIndex < 0) || (signalIndex > (M5kwR2JPqD.Signals.Count + M5kwR2JPqD.ArithmeticSignals.Count - 1)))
				return;

			try
			{
				VnowwtT27x.checkBoxSignalVisible.Checked = M5kwR2JPqD.CheckBoxShowSignal[signalIndex].Checked;
			}
			catch (Exception ex)
			{
				GdSwGeEhmU.Error("UpdateSignalValues(): " + ex.Message);
			}

			VnowwtT27x.comboBoxColor.Left = VnowwtT27x.comboSignal.Right + 4;
			VnowwtT27x.comboBoxLineType.Left = VnowwtT27x.comboBoxColor.Right + 4;
			VnowwtT27x.comboBoxLineWidth.Left = VnowwtT27x.comboBoxLineType.Right + 4;
			VnowwtT27x.checkBoxSignalVisible.Left = VnowwtT27x.comboBoxLineWidth.Right + 4;
		}


		[MethodImpl(MethodImplOptions.NoInlining)]
		public void comboSignal_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (hG8wK8s3FD)
				return;

			UpdateSignalValues();
			UpdateLineType();
			UpdateLineWidth();
		}


		[MethodImpl(MethodImplOptions.NoInlining)]
		private void UpdateLineType()
		{
			int signalIndex;
			DashStyle currentDashStyle;

			if (VnowwtT27x != null)
			{
				signalIndex = VnowwtT27x.comboSignal.SelectedIndex;

				if ((signalIndex < 0) || (signalIndex > (M5kwR2JPqD.Signals.Count + M5kwR2JPqD.ArithmeticSignals.Count - 1)))
					return;

				if (signalIndex < M5kwR2JPqD.Signals.Count)
				{
					currentDashStyle = M5kwR2JPqD.Signals[signalIndex].SignalPen.DashStyle;
				}
				else
				{
					currentDashStyle = M5kwR2JPqD.ArithmeticSignals[signalIndex - M5kwR2JPqD.Signals.Count].SignalPen.DashStyle;
				}

				VnowwtT27x.comboBoxLineType.Text = currentDashStyle.ToString();
			}
		}


		[MethodImpl(MethodImplOptions.NoInlining)]
		private void UpdateLineWidth()
		{
			int signalIndex;
			float currentLineWidth;

			if (VnowwtT27x != null)
			{
				signalIndex = VnowwtT27x.comboSignal.SelectedIndex;

				if ((signalIndex < 0) || (signalIndex > (M5kwR2JPqD.Signals.Count + M5kwR2JPqD.ArithmeticSignals.Count - 1)))
					return;

				if (signalIndex < M5kwR2JPqD.Signals.Count)
				{
					currentLineWidth = M5kwR2JPqD.Signals[signalIndex].SignalPen.Width;
				}
				else
				{
					currentLineWidth = M5kwR2JPqD.ArithmeticSignals[signalIndex - M5kwR2JPqD.Signals.Count].SignalPen.Width;
				}
				VnowwtT27x.comboBoxLineWidth.Text = ((int)currentLineWidth).ToString() + " px";
			}
		}
		#endregion
	}
}
