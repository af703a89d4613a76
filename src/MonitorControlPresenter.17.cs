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
			if (mChartPixmap == null)
				return;

			// refresh canvas
			mEimaMonCtrlModel.ClearCanvas(mChartPixmap);


			if (mEimaMonCtrlModel.MonitorState != MonitorState.paused)
				toolStripProgressBar1.Value = 0;

			// Note: "for loop" with "int" instead "foreach" on "int array" used for optimal performance
			for (var i = 0; i < mEimaMonCtrlModel.Signals.Length + mEimaMonCtrlModel.ArithmeticSignals.Length; i++)
			{
				// set pen color to signal color.

				Pen pen;
				try
				{
					if (i < mEimaMonCtrlModel.Signals.Length)
						pen = new Pen(ColorTranslator.FromHtml(mEimaMonCtrlModel.Signals[i].DisplayProperties.Color), mEimaMonCtrlModel.Signals[i].DisplayProperties.Width);
					else
						pen = new Pen(ColorTranslator.FromHtml(mEimaMonCtrlModel.ArithmeticSignals[i - mEimaMonCtrlModel.Signals.Length].DisplayProperties.Color), mEimaMonCtrlModel.ArithmeticSignals[i - mEimaMonCtrlModel.Signals.Length].DisplayProperties.Width);
					pen.DashStyle = LensSysConfigurationService.LensSystemConfiguration.GraphExportWhiteBackground ? A4BDataProcessing.GraphExportDashStyle(DashStyle.Solid) : DashStyle.Solid;
				}
				catch
				{
					pen = new Pen(ColorTranslator.FromHtml(mMonCtrlStyle.DisplayProperties.Color), mMonCtrlStyle.DisplayProperties.Width);
					pen.DashStyle = LensSysConfigurationService.LensSystemConfiguration.GraphExportWhiteBackground ? A4BDataProcessing.GraphExportDashStyle(DashStyle.Solid) : DashStyle.Solid;
				}

				if (i == mEimaMonCtrlModel.ActiveSignalNr)
					pen.DashStyle = LensSysConfigurationService.LensSystemConfiguration.GraphExportWhiteBackground ? A4BDataProcessing.GraphExportDashStyle(DashStyle.Solid) : DashStyle.Solid;
				else
					pen.DashStyle = LensSysConfigurationService.LensSystemConfiguration.GraphExportWhiteBackground ? A4BDataProcessing.GraphExportDashStyle(DashStyle.Dash) : DashStyle.Dash;

				Point pOld = new Point(0, 0);

				int nOld = 0;

				try
				{
					if (mEimaMonCtrlModel.mAxMax[i] - mEimaMonCtrlModel.mAxMin[i] < 0.1)
					{
						mEimaMonCtrlModel.mAxMax[i] = mEimaMonCtrlModel.mAxMin[i] + 1;
					}
				}
				catch
				{
					return;
				}

				//draw first trace from oldest element
				int m;
				for (m = mEimaMonCtrlModel.NoOfSamples() - 1; m >= 0; m--)
				{
					Point p = new Point((int)((mEimaMonCtrlModel.TimeOffset() + mEimaMonCtrlModel.TValues[m] - mEimaMonCtrlModel.mTValueMin) * (mChartPixmap.Width - 1) / 
                  (mEimaMonCtrlModel.mTValueMax - mEimaMonCtrlModel.mTValueMin)), (int)(mChartPixmap.Height - mChartPixmap.Height * (mEimaMonCtrlModel.mValues[i, m] -
                  mEimaMonCtrlModel.mAxMin[i]) / (mEimaMonCtrlModel.mAxMax[i] - mEimaMonCtrlModel.mAxMin[i])));  // pixel offset of current data point

					if (LensSysConfigurationService.LensSystemConfiguration.AutoscaleMonitorChart)
                     p.Y = (int)((double)mChartPixmap.Height / 2 + LicencedOptions.GetChartExpansionFactor() *
                        ((double)p.Y - (double) mChartPixmap.Height / 2));
               try
					{
						if (DoubleToFiniteClass.DoubleToDecimal(mEimaMonCtrlModel.mValues[i, m]) != A4BDataProcessing.MonCtrlOffsetVal)
						{
							if (i < mEimaMonCtrlModel.Signals.Length)
							{
								if (!mEimaMonCtrlModel.Signals[i].HasMark)
								{
									if (!mEimaMonCtrlModel.Signals[i].LimitLineA.IsMarkedUpper())
									{
										if (mEimaMonCtrlModel.mValues[i, m] > mEimaMonCtrlModel.mMaxValues[i])
										{
											mEimaMonCtrlModel.mMaxValues[i] = mEimaMonCtrlModel.mValues[i, m];
										}
									}

									if (!mEimaMonCtrlModel.Signals[i].LimitLineA.IsMarkedLower())
									{
										if (mEimaMonCtrlModel.mValues[i, m] < mEimaMonCtrlModel.mMinValues[i])
                              {
											mEimaMonCtrlModel.mMinValues[i] = mEimaMonCtrlModel.mValues[i, m];
										}
									}
								}
							}
						}

						// evaluate only if new point lies above the previous one or is below by at least one pixel
						if (nOld < 1 || (nOld > 0 && (p.X > pOld.X || p.Y < pOld.Y)))
						{
							double valueAtCursor = i < mEimaMonCtrlModel.Signals.Length
								? mEimaMonCtrlModel.Signals[i].ValueAtCursor
								: mEimaMonCtrlModel.ArithmeticSignals[i - mEimaMonCtrlModel.Signals.Length].ValueAtCursor;
							if (Math.Abs(valueAtCursor - mEimaMonCtrlModel.mValues[i, m]) > Math.Abs(gLastFounValue - valueAtCursor))
							{
								gLastFounValue = mEimaMonCtrlModel.mValues[i, m];
							}
						}

						// draw continuous line from point to point
						if (mChartPixmap != null && nOld > 0 && (DoubleToFiniteClass.DoubleToDecimal(mEimaMonCtrlModel.mValues[i, m]) != A4BDataProcessing.MonCtrlOffsetVal) && 
                     (DoubleToFiniteClass.DoubleToDecimal(mEimaMonCtrlModel.mValues[i, m]) != A4BDataProcessing.MonCtrlErrorVal) && 
                     (LensSysConfigurationService.LensSystemConfiguration.AutoscaleMonitorChart || (p.Y >= 0 || pOld.Y >= 0)))
						{
							mChartPixmap.DrawLine(pen, pOld, p);

							if (i == mEimaMonCtrlModel.ActiveSignalNr)
							{
								Pen markerPen = new Pen(ColorTranslator.FromHtml(LensSysConfigurationService.LensSystemConfiguration.ChartCursorColor), 3);
								//mark active trace with small mark if trace is in visible range
								if (mEimaMonCtrlModel.IsMarking)
								{
									mChartPixmap.DrawEllipse(markerPen, p.X - 5, p.Y - 5, 10, 10);
									mChartPixmap.DrawLine(pen, p.X - 5, p.Y + 5, p.X + 5, p.Y - 5);
									mChartPixmap.DrawLine(pen, p.X - 5, p.Y - 5, p.X + 5, p.Y + 5);

									if (mEimaMonCtrlModel.IsCursorActive())
									{
										//mark active trace with its value and the current cursor
										String strValueAtCursor = "";

										if (mEimaMonCtrlModel.ActiveSignalNr < mEimaMonCtrlModel.Signals.Length)
										{
											//active trace is a signal
											strValueAtCursor = mEimaMonCtrlModel.Signals[mEimaMonCtrlModel.ActiveSignalNr].ValueAtCursor.ToString();
										}
										else
										{
											//active trace is an arithm. signal
											strValueAtCursor = mEimaMonCtrlModel.ArithmeticSignals[mEimaMonCtrlModel.ActiveSignalNr - mEimaMonCtrlModel.Signals.Length].ValueAtCursor.ToString();
										}

										SolidBrush brush = new SolidBrush(ColorTranslator.FromHtml(LensSysConfigurationService.LensSystemConfiguration.ChartTextColor));

										try
										{
											DrawAsStringClass.DrawAsString(mChartPixmap, strValueAtCursor, mEimaMonCtrlModel.SignalOffsetFont, brush, p.X, p.Y);
										}
										finally
										{
											brush?.Dispose();
										}
									}
								}
							}
						}

						// update keypoints for next pass
						pOld = p;
                  
						nOld = 1;
					}
					catch
					{
					}
				}     // draw next signal
			}

			//refresh image
			if (mChartPixmap != null)
            {
            try
            {
               IntPtr ptrBmp = ((Bitmap) mChartPixmap).GetHbitmap();
               Bitmap bmp = Bitmap.FromHbitmap(ptrBmp);
               e.Graphics.DrawImage(bmp, new System.Drawing.Point(0, 0));
				}
				catch (Exception)
				{
					Debug.Print("Graphic draw exception");
				}
			}

			//paint the limit lines, only for signals

			int axisValues; // ticks for time axis

			for (int i = 0; i < mEimaMonCtrlModel.Signals.Length; i++)
			{
				//if current trace is active, draw min and max lines for cursor values

				if (mEimaMonCtrlModel.ActiveSignalNr == i)
				{
					if (mEimaMonCtrlModel.IsCursor())
					{
						if (mEimaMonCtrlModel.IsCursorActive() && mEimaMonCtrlModel.IsMarking)
						{
							Pen pen = new Pen(Color.Black);
							pen.DashStyle = LensSysConfigurationService.LensSystemConfiguration.GraphExportWhiteBackground ? A4BDataProcessing.GraphExportDashStyle(DashStyle.Dash) : DashStyle.Dash;
							pen.Color = ColorTranslator.FromHtml(LensSysConfigurationService.LensSystemConfiguration.ChartCursorColor);

							Point pMinStart = new Point((int)(gCursorStartTime * chartCtrl.Width / mEimaMonCtrlModel.XAxisRange()),
                        chartCtrl.Height);
							Point pMinStop = new Point((int)(gCursorStartTime * chartCtrl.Width / mEimaMonCtrlModel.XAxisRange()), 0);

							Point pMaxStart = new Point((int)(gCursorStopTime * chartCtrl.Width / mEimaMonCtrlModel.XAxisRange()),
                        chartCtrl.Height);
							Point pMaxStop = new Point((int)(gCursorStopTime * chartCtrl.Width / mEimaMonCtrlModel.XAxisRange()), 0);

							mChartPixmap.DrawLine(pen, pMinStart, pMinStop);
							mChartPixmap.DrawLine(pen, pMaxStart, pMaxStop);
						}

						// draw offset lines only for waveform, while monitoring
						if (mEimaMonCtrlModel.DoMonitoringILim(i) && (mEimaMonCtrlModel.MonitorState == MonitorState.running))
						{
							double max = LimitHigherBoundClass.LimitHigherBound(mEimaMonCtrlModel.Signals[i].LimitLineA, mEimaMonCtrlModel.Signals[i].LimitLineB, mEimaMonCtrlModel.Signals[i].LimitLineC);
							double min = LimitLowerBoundClass.LimitLowerBound(mEimaMonCtrlModel.Signals[i].LimitLineA, mEimaMonCtrlModel.Signals[i].LimitLineB, mEimaMonCtrlModel.Signals[i].LimitLineC);

							if (DoubleToFiniteClass.DoubleToDecimal(max) != DoubleToFiniteClass.DoubleToDecimal(mEimaMonCtrlModel.Signals[i].LimitLineA.GetUpperLimit()))
							{
								Pen pen = new Pen(Color.Red);
								pen.DashStyle = LensSysConfigurationService.LensSystemConfiguration.GraphExportWhiteBackground ? A4BDataProcessing.GraphExportDashStyle(DashStyle.Dash) : DashStyle.Dash;

								chartPanel.Refresh();
							}

							if (DoubleToFiniteClass.DoubleToDecimal(min) != DoubleToFiniteClass.DoubleToDecimal(mEimaMonCtrlModel.Signals[i].LimitLineA.GetLowerLimit()))
							{
								Pen pen = new Pen(Color.Red);
								pen.DashStyle = LensSysConfigurationService.LensSystemConfiguration.GraphExportWhiteBackground ? A4BDataProcessing.GraphExportDashStyle(DashStyle.Dash) : DashStyle.Dash;

								// Paint low limit line
								float XLimitMin = 0;
								float XLimitMax = float.MaxValue;
								WhereLimitIsClass.WhereLimitIs(mEimaMonCtrlModel.Signals[i], out XLimitMin, out XLimitMax);

								chartPanel.Refresh();
							}
						}
					}

               // draw ticks on time axis at every 25%
					for (axisValues = LensSysConfigurationService.LensSystemConfiguration.MonitoringChartRefreshTime / 4; axisValues < LensSysConfigurationService.LensSystemConfiguration.MonitoringChartRefreshTime;
                   axisValues += LensSysConfigurationService.LensSystemConfiguration.MonitoringChartRefreshTime / 4)
					{
						chartPanel.Refresh();
					} 
				}
			}

			//update the current values per signal
			try
			{
				mMonitoringPresenter?.UpdateSignalValues(SignalValues, ArithmeticSignalValues);
			}
			catch(Exception)
			{
				// catch all
			}

			if (LensSysConfigurationService.LensSystemConfiguration.AutoscaleMonitorChart)
				toolStripProgressBar1.Value = (int)(100.0 * mEimaMonCtrlModel.ResultsCounter / mEimaMonCtrlModel.ResultsTarget);

			/******************************** Paint bars at Monitor View ********************************/
			if (DisplayFrequency < 1)
			{
				if (mEimaMonCtrlModel.MonitorState != MonitorState.paused)
				{
					Bitmap barBitmap = new Bitmap(chartPanel.Width, chartPanel.Height);
					barBitmap.MakeTransparent();

					int firstY = 0;
					for (int i = 0; i < mEimaMonCtrlModel.Signals.Length; i++)
					{
						if (mEimaMonCtrlModel.Signals[i].DepartingPoints.Length != 0)
						{
							string sideBarIndicatorColor;
							try
							{
								sideBarIndicatorColor = mEimaMonCtrlModel.Signals[i].DepartingPoints[1].ToString();
							}
							catch
							{
								sideBarIndicatorColor = "";
							}

							int firstYProbe = firstY;

							CreateSideBarColorBarClass.CreateSideColorBar(chartPanel, ref firstY, (Math.Abs(firstYProbe - firstY)),
                        sideBarIndicatorColor, mEimaMonCtrlModel.mMaxValues[i], mEimaMonCtrlModel.mMinValues[i], barBitmap);
						}
						else if (mChartPixmap != null)
						{
							e.Graphics.DrawImage(barBitmap, new System.Drawing.Point(0, 0));
            }
					}
				}
			}
			/******************************************************************************************/
		}
		#endregion
	}
}
