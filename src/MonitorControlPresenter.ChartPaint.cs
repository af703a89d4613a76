using System;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Xml.Serialization;
using Core.Lib.UserControls.MessageWindowServices;
using Debug = System.Diagnostics.Debug;

namespace MonCtrlLib
{
	/// <summary>
	/// Provides an instance monitor control for the ChartControl of the Monitoring Module.
	/// </summary>
	public partial class MonitorControlPresenter : IMonitorControlPresenter, IDisposable
	{
		#region

		public void chartCtrl_Paint(object sender, PaintEventArgs e)
		{
			if (monitorControl == null || _disposed || e == null)
				return;

			// refresh canvas
			IMonCtrlStyle style = _model.MonCtrlStyle;
			Graphics graphics = e.Graphics;
			int width = monitorControl.chartCtrl.Width;
			int height = monitorControl.chartCtrl.Height;
			using (SolidBrush background = new SolidBrush(style.ChartBackGroundColor))
			{
				graphics.FillRectangle(background, 0, 0, width, height);
			}

			for (int line = 1; line <= style.HorizontalGridLines; line++)
			{
				int y = line * height / (style.HorizontalGridLines + 1);
				graphics.DrawLine(style.HorizontalGridPen.Pen, 0, y, width, y);
			}

			for (int line = 1; line <= style.VerticalGridLines; line++)
			{
				int x = line * width / (style.VerticalGridLines + 1);
				graphics.DrawLine(style.VerticalGridPen.Pen, x, 0, x, height);
			}

			// the vertical scroll bar spans the zoomed height of the chart, its value is the part above the view
			int virtualHeight = Math.Max(height, monitorControl.VScrollBar.Maximum);
			int top = monitorControl.VScrollBar.Value;
			double[,] buffer = _model.DisplayBuffer;
			int length = _model.DisplayBufferLen;
			int signalCount = _model.Signals.Count + _model.ArithmeticSignals.Count;
			// the newest sample at the right edge, StepSize samples a pixel to the left, as the time scale counts them
			double samplesPerPixel = StepSize();

			// Note: "for loop" with "int" instead "foreach" on "int array" used for optimal performance
			for (var i = 0; buffer != null && length > 1 && i < signalCount && i <= buffer.GetUpperBound(0) && i < _model.ActualMin.Length; i++)
			{
				if (_model.CheckBoxShowSignal != null && i < _model.CheckBoxShowSignal.Length && !_model.CheckBoxShowSignal[i].Checked)
					continue;

				// set pen color to signal color.
				Pen pen;
				if (i < _model.Signals.Count)
					pen = _model.Signals[i].SignalPen.Pen;
				else
					pen = _model.ArithmeticSignals[i - _model.Signals.Count].SignalPen.Pen;
				if (i == _model.AlarmedSignal)
					pen = style.AlarmedSignalPen.Pen;

				double min = _model.ActualMin[i];
				double max = _model.ActualMax[i];
				if (max - min < 0.1)
				{
					max = min + 1;
				}

				Point pOld = new Point(0, 0);

				int nOld = 0;
				int lastMarkX = int.MinValue;
				int lastValueX = int.MinValue;
				double signalMin = double.MaxValue;
				double signalMax = double.MinValue;

				//draw first trace from oldest element: the display buffer is a ring, the oldest element is written next
				int m;
				for (m = 0; m < length; m++)
				{
					double value = buffer[i, (_model.DisplayBufferFillIndex + 1 + m) % length];
					if (value == MonitorControlModel.NO_DATA || value == MonitorControlModel.DATA_MISSING)
					{
						nOld = 0;
						continue;
					}

					if (value > signalMax)
						signalMax = value;
					if (value < signalMin)
						signalMin = value;

					double y = virtualHeight - virtualHeight * (value - min) / (max - min) - top;
					double x = width - 1 - (length - 1 - m) / samplesPerPixel;
					Point p = new Point((int)Math.Max(-32000.0, x), (int)Math.Max(-32000.0, Math.Min(32000.0, y)));  // pixel offset of current data point

					// draw continuous line from point to point, from the left edge on
					if (nOld > 0 && p != pOld && p.X >= 0)
					{
						graphics.DrawLine(pen, pOld, p);
					}

					//mark the measuring points of the active trace and their values
					if (i == _model.ActiveSignal && _model.ShowMeasuringPoints && p.X >= lastMarkX + 5)
					{
						using (Pen markerPen = new Pen(style.MeasuringValueMarkColor))
						{
							graphics.DrawEllipse(markerPen, p.X - 2, p.Y - 2, 4, 4);
						}
						lastMarkX = p.X;

						if (_model.ShowMeasuringPointValues && p.X >= lastValueX + 50)
						{
							string valueText = i < _model.Signals.Count
								? _model.Signals[i].GetValueAsString(value)
								: _model.ArithmeticSignals[i - _model.Signals.Count].GetValueAsString(value);
							using (SolidBrush brush = new SolidBrush(style.MeasuringValueTextColor))
							{
								graphics.DrawString(valueText, style.MeasuringValueTextFont, brush, p.X + 3, p.Y - style.MeasuringValueTextFont.Height);
							}
							lastValueX = p.X;
						}
					}

					// update keypoints for next pass
					pOld = p;

					nOld = 1;
				}

				// extremes of the shown samples
				if (signalMin <= signalMax)
				{
					_model.SignalMin[i] = signalMin;
					_model.SignalMax[i] = signalMax;
				}
			}     // draw next signal

			//paint the limit lines, only for signals
			int active = _model.ActiveSignal;
			if (active >= 0 && active < _model.Signals.Count && active < _model.ActualMin.Length
				&& _model.Signals[active].AlarmLimitHigh > _model.Signals[active].AlarmLimitLow)
			{
				double min = _model.ActualMin[active];
				double max = _model.ActualMax[active];
				if (max - min < 0.1)
				{
					max = min + 1;
				}

				foreach (double limit in new[] { _model.Signals[active].AlarmLimitLow, _model.Signals[active].AlarmLimitHigh })
				{
					int y = (int)Math.Max(-32000.0, Math.Min(32000.0, virtualHeight - virtualHeight * (limit - min) / (max - min) - top));
					graphics.DrawLine(style.AlarmedSignalPen.Pen, 0, y, width, y);
				}
			}

			// cursor lines
			if (_model.CursorLeftPercent >= 0)
			{
				int x = (int)(_model.CursorLeftPercent * (width - 1) / 100);
				graphics.DrawLine(style.CursorPen1.Pen, x, 0, x, height);
			}

			if (_model.CursorRightPercent >= 0)
			{
				int x = (int)(_model.CursorRightPercent * (width - 1) / 100);
				graphics.DrawLine(style.CursorPen2.Pen, x, 0, x, height);
			}

			// rectangle of the zoom selection being drawn with the left mouse button
			if (_model.PointZoomStart != _model.PointNoZooming && _model.PointZooming != _model.PointNoZooming)
			{
				Point start = _model.PointZoomStart;
				Point end = _model.PointZooming;
				using (Pen zoomPen = new Pen(style.CursorPen1.Color))
				{
					zoomPen.DashStyle = DashStyle.Dot;
					graphics.DrawRectangle(zoomPen, Math.Min(start.X, end.X), Math.Min(start.Y, end.Y), Math.Abs(end.X - start.X), Math.Abs(end.Y - start.Y));
				}
			}
		}
		#endregion
	}
}
