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

			if (M5kwR2JPqD.IsUpdating)
				return;

			if (M5kwR2JPqD.Signals.Count == 0)
				return;

			if (M5kwR2JPqD.ActiveSignal > (M5kwR2JPqD.Signals.Count + M5kwR2JPqD.ArithmeticSignals.Count - 1))
				M5kwR2JPqD.ActiveSignal = 0;

			if (M5kwR2JPqD.ActiveSignal < M5kwR2JPqD.Signals.Count)
			{
				p = new Pen(M5kwR2JPqD.Signals[M5kwR2JPqD.ActiveSignal].ConSignal.MessageSignal.Color, M5kwR2JPqD.Signals[M5kwR2JPqD.ActiveSignal].ConSignal.LineWidth);
				p.DashStyle = M5kwR2JPqD.Signals[M5kwR2JPqD.ActiveSignal].ConSignal.MessageSignal.DashStyle;
			}
			else
			{
				p = new Pen(M5kwR2JPqD.ArithmeticSignals[M5kwR2JPqD.ActiveSignal - M5kwR2JPqD.Signals.Count].ConSignal.Color, M5kwR2JPqD.ArithmeticSignals[M5kwR2JPqD.ActiveSignal - M5kwR2JPqD.Signals.Count].ConSignal.LineWidth);
				p.DashStyle = M5kwR2JPqD.ArithmeticSignals[M5kwR2JPqD.ActiveSignal - M5kwR2JPqD.Signals.Count].ConSignal.DashStyle;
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

			if (M5kwR2JPqD.IsUpdating)
				return;

			signalIndex = VnowwtT27x.comboSignal.SelectedIndex;

			if ((signalIndex < 0) || (signalIndex > (M5kwR2JPqD.Signals.Count + M5kwR2JPqD.ArithmeticSignals.Count - 1)))
				return;

			M5kwR2JPqD.VisibilityCheckBoxes[signalIndex].Checked = VnowwtT27x.checkBoxVisible.Checked;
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
					VnowwtT27x.comboSignal.Items.Add(new KeyValuePair<string, string>("Signal[" + signalIndex + "]", M5kwR2JPqD.Signals[signalIndex].UserSignalName ?? ""));

				for (signalIndex = 0; signalIndex < M5kwR2JPqD.ArithmeticSignals.Count; signalIndex++)
					VnowwtT27x.comboSignal.Items.Add(M5kwR2JPqD.ArithmeticSignals[signalIndex].GetDescriptionAsKeyValuePair());

				if (M5kwR2JPqD.Signals.Count > 0)
					VnowwtT27x.comboSignal.SelectedIndex = 0;
			}
		}


		[MethodImpl(MethodImplOptions.NoInlining)]
		private void UpdateSignalValues()
		{
			int signalIndex;
			string currentPhysValueString, currentRawValueString, currentOffsetString, currentScaleString;

			if (VnowwtT27x == null)
				return;

			signalIndex = VnowwtT27x.comboSignal.SelectedIndex;

			if ((signalIndex < 0) || (signalIndex > (M5kwR2JPqD.Signals.Count + M5kwR2JPqD.ArithmeticSignals.Count - 1)))
				return;

			try
			{
				VnowwtT27x.checkBoxVisible.Checked = M5kwR2JPqD.VisibilityCheckBoxes[signalIndex].Checked;

				currentOffsetString = null;
				currentScaleString = null;

				if (signalIndex < M5kwR2JPqD.Signals.Count)
				{
					currentPhysValueString = M5kwR2JPqD.Signals[signalIndex].GetValueText(M5kwR2JPqD.LatestPhysSignalValues[signalIndex]);
					currentRawValueString = M5kwR2JPqD.Signals[signalIndex].GetValueText(M5kwR2JPqD.LatestRawSignalValues[signalIndex]);
					currentOffsetString = M5kwR2JPqD.Signals[signalIndex].GetValueText(M5kwR2JPqD.Signals[signalIndex].Offset);
					currentScaleString = M5kwR2JPqD.Signals[signalIndex].GetValueText(M5kwR2JPqD.Signals[signalIndex].Scale);
				}
				else
				{
					currentPhysValueString = M5kwR2JPqD.ArithmeticSignals[signalIndex - M5kwR2JPqD.Signals.Count].GetValueText(M5kwR2JPqD.LatestPhysSignalValues[signalIndex]);
					currentRawValueString = M5kwR2JPqD.ArithmeticSignals[signalIndex - M5kwR2JPqD.Signals.Count].GetValueText(M5kwR2JPqD.LatestRawSignalValues[signalIndex]);
				}

				//write text boxes
				VnowwtT27x.textBoxAdjValueDec.Text = string.Concat(Localize("PhysValue"), ": ", currentPhysValueString);
				VnowwtT27x.textBoxAdjValueHex.Text = string.Concat(Localize("RawValue"), ": ", currentRawValueString);

				if (currentOffsetString == null)
				{
					VnowwtT27x.textBoxAdjOffset.Enabled = false;
					VnowwtT27x.textBoxAdjScaling.Enabled = false;
				}
				else
				{
					VnowwtT27x.textBoxAdjOffset.Text = string.Concat(Localize("Offset"), ": ", currentOffsetString);
					VnowwtT27x.textBoxAdjScaling.Text = string.Concat(Localize("Scale"), ": ", currentScaleString);
				}

				VnowwtT27x.labelDescription.Text = "Description: " + Convert.ToString(M5kwR2JPqD.Descriptions[signalIndex]);
				VnowwtT27x.textBoxSender.Text = "Sender: " + Convert.ToString(M5kwR2JPqD.Senders[signalIndex]);
				VnowwtT27x.textBoxDLC.Text = "DLC: " + Convert.ToString(M5kwR2JPqD.Dlcs[signalIndex]);
				VnowwtT27x.labelActiveSignal.Text = "Active Signal: " + Convert.ToString(M5kwR2JPqD.SignalNames[signalIndex]);
			}
			catch (Exception ex)
			{
				GdSwGeEhmU.Exception("UpdateSignalValues(): " + ex.Message);
			}

			VnowwtT27x.comboBoxColor.Left = VnowwtT27x.comboSignal.Right + 4;
			VnowwtT27x.comboBoxLineType.Left = VnowwtT27x.comboBoxColor.Right + 4;
			VnowwtT27x.comboBoxLineWidth.Left = VnowwtT27x.comboBoxLineType.Right + 4;
			VnowwtT27x.checkBoxVisible.Left = VnowwtT27x.comboBoxLineWidth.Right + 4;
			VnowwtT27x.textBoxAdjValueDec.Left = VnowwtT27x.checkBoxVisible.Right + 4;
			VnowwtT27x.textBoxAdjValueHex.Left = VnowwtT27x.textBoxAdjValueDec.Right + 4;
			VnowwtT27x.textBoxAdjOffset.Left = VnowwtT27x.textBoxAdjValueHex.Right + 4;
			VnowwtT27x.textBoxAdjScaling.Left = VnowwtT27x.textBoxAdjOffset.Right + 4;
			VnowwtT27x.labelDescription.Left = VnowwtT27x.textBoxAdjScaling.Right + 4;
			VnowwtT27x.textBoxSender.Left = VnowwtT27x.labelDescription.Right + 4;
			VnowwtT27x.textBoxDLC.Left = VnowwtT27x.textBoxSender.Right + 4;
			VnowwtT27x.labelActiveSignal.Left = VnowwtT27x.textBoxDLC.Right + 4;
		}


		[MethodImpl(MethodImplOptions.NoInlining)]
		public void comboSignal_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (hG8wK8s3FD)
				return;

			if (M5kwR2JPqD.IsUpdating)
				return;

			UpdateSignalValues();
			UpdateLineType();
			UpdateLineWidth();
			UpdateLineValueSliderMaximum();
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
					currentDashStyle = M5kwR2JPqD.Signals[signalIndex].ConSignal.MessageSignal.DashStyle;
				}
				else
				{
					currentDashStyle = M5kwR2JPqD.ArithmeticSignals[signalIndex - M5kwR2JPqD.Signals.Count].ConSignal.DashStyle;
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
					currentLineWidth = M5kwR2JPqD.Signals[signalIndex].ConSignal.MessageSignal.LineWidth;
				}
				else
				{
					currentLineWidth = M5kwR2JPqD.ArithmeticSignals[signalIndex - M5kwR2JPqD.Signals.Count].ConSignal.LineWidth;
				}
				VnowwtT27x.comboBoxLineWidth.Text = ((int)currentLineWidth).ToString() + "%";
			}
		}
		#endregion
	}
}
