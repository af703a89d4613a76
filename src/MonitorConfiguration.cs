/*
 * Holds the monitor's start time, style, settings, signal lists and checkbox arrays, and turns
 * them into one indented XML string. The constructor only stores the references it is given, so
 * the configuration sees later changes made to the same lists, arrays and style objects. ToString
 * writes its sections under a MonitorConfiguration root in a fixed order: style, sample interval,
 * start time, signals, checkbox states, then arithmetic signals. Arithmetic signals refer to their
 * operands by position in Signals, so the XML depends on the order of that list.
 */
using Core.Lib;
using Core.Lib.BaseClass;
using Core.Lib.Interface;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Text;
using System.Windows.Forms;
using System.Xml;

namespace MonCtrlLib
{
	/// <summary>
	/// Interface for the monitor style
	/// Common Attribuites of Signals in Monitor Display As well as Differential Value
	/// </summary>
	internal class MonitorConfiguration : IMonitorConfiguration
	{
		/// <summary>
		/// Used only to record a warning when building the XML fails. The constructor does not
		/// check it for null.
		/// </summary>
		private readonly ICustomLogger _logger;

		/// <summary>
		/// Monitor start time
		/// </summary>
		public DateTime StartTime { get; set; }

		/// <summary>
		/// Monitor control style interface
		/// </summary>
		public IMonCtrlStyle MonCtrlStyle { get; set; }

		/// <summary>
		/// Monitor settings interface
		/// </summary>
		public IMonitorSetting MonitorSettings { get; set; }

		/// <summary>
		/// A list to store signals to be monitored
		/// </summary>
		public List<ISignal> Signals { get; set; }

		/// <summary>
		/// The maximum number of signals to be monitored
		/// </summary>
		public int MaxNumberOfSignals { get; set; }


		/// <summary>
		/// A list to store differential signal
		/// </summary>
		public List<IArithmeticSignal> ArithmeticSignals { get; set; }

		/// <summary>
		/// A list of checkboxes to show or hide the signal in the legend area
		/// </summary>
		public CheckBox[] CheckBoxShowSignal { get; set; }

		/// <summary>
		/// A list of checkboxes to show or hide the Y scale in the Y scale area
		/// </summary>
		public CheckBox[] CheckBoxScaleValue { get; set; }

		/// <summary>
		/// Stores every argument as given, with no null or length checks. ToString later needs
		/// MonCtrlStyle, MonitorSettings, both lists and both checkbox arrays to be non-null, and
		/// each checkbox array to hold at least maxNumberOfSignals entries.
		/// </summary>
		internal MonitorConfiguration(ICustomLogger logger, DateTime startTime, IMonCtrlStyle monCtrlStyle,
			IMonitorSetting monitorSettings, List<ISignal> signalList, int maxNumberOfSignals,
			List<IArithmeticSignal> arithmeticSignalList, CheckBox[] checkBoxShowSignal,
			CheckBox[] checkBoxScaleValue)
		{
			_logger = logger;
			StartTime = startTime;
			MonCtrlStyle = monCtrlStyle;
			MonitorSettings = monitorSettings;
			// Keeps the caller's list object rather than a copy. Adding or removing signals
			// through either reference is visible to both, and that changes the operand indexes
			// ToString writes for arithmetic signals.
			Signals = signalList;
			MaxNumberOfSignals = maxNumberOfSignals;
			ArithmeticSignals = arithmeticSignalList;
			CheckBoxShowSignal = checkBoxShowSignal;
			CheckBoxScaleValue = checkBoxScaleValue;
		}

		/// <summary>
		/// Builds the XML in memory and returns it as text. Nothing is written to disk here, even
		/// though the temporary file path is one of the values recorded.
		/// </summary>
		public override string ToString()
		{
			int i;
			int j;
			int k;
			// Positions in Signals of the two operands of the arithmetic signal being written.
			// They are reset for each arithmetic signal.
			int signalAIndex;
			int signalBIndex;

			var str = new StringBuilder();

			try
			{
				// The writer targets a StringBuilder, so the text is complete only after the
				// writer is flushed and disposed. The builder is therefore read after the using
				// block ends. With Indent on, each nested element starts on its own indented line.
				using (var writer = XmlWriter.Create(str, new XmlWriterSettings {Indent = true, IndentChars = "　"}))
				{
					writer.WriteStartElement("MonitorConfiguration");

					writer.WriteElementString("TemporaryFilePath", MonitorSettings.PathOfTemporaryFiles);

					//monitor style

					writer.WriteStartElement("MonitorStyle");

					// Colors are stored as the signed 32-bit ARGB integer from ToArgb, so
					// Color.FromArgb can restore them. For example, opaque white becomes -1.
					writer.WriteElementString("LegendBackGroundColor",
						MonCtrlStyle.LegendBackGroundColor.ToArgb().ToString());

					writer.WriteElementString("LegendSelectedSignalBackgroundColor",
						MonCtrlStyle.LegendSelectedSignalBackgroundColor.ToArgb().ToString());

					writer.WriteElementString("LegendSelectedSignalTextColor",
						MonCtrlStyle.LegendSelectedSignalTextColor.ToArgb().ToString());

					var tempColor = MonCtrlStyle.LegendGridColor;
					writer.WriteElementString("LegendGridColor", tempColor.ToArgb().ToString());

					writer.WriteElementString("LegendTextColor", MonCtrlStyle.LegendTextColor.ToArgb().ToString());

					tempColor = MonCtrlStyle.CursorControlBackgroundColor;
					writer.WriteElementString("CursorControlBackgroundColor", tempColor.ToArgb().ToString());

					var tempColor2 = MonCtrlStyle.CursorControlRectColor;
					writer.WriteElementString("CursorControlRectColor", tempColor2.ToArgb().ToString());

					writer.WriteElementString("TimeScaleLength", MonCtrlStyle.TimeScaleLength.ToString());

					// Fonts are split into family name, size in the font's own unit, and the bold
					// and italic flags. Underline, strikeout and the unit are not recorded, so a
					// font rebuilt from these values alone may differ.
					var tempFont = MonCtrlStyle.LegendTextFont;
					writer.WriteStartElement("LegendTextFont");
					writer.WriteElementString("FontFamily", tempFont.FontFamily.Name);
					// Size is a float formatted with the current culture, so its decimal separator
					// depends on the machine's regional settings. The same holds for pen widths
					// and the signal value elements below.
					writer.WriteElementString("Size", (tempFont.Size).ToString());
					writer.WriteElementString("Bold", (tempFont.Bold).ToString());
					writer.WriteElementString("Italic", (tempFont.Italic).ToString());
					writer.WriteEndElement();

					tempFont = MonCtrlStyle.LegendTitleFont;
					writer.WriteStartElement("LegendTitleFont");
					writer.WriteElementString("FontFamily", tempFont.FontFamily.Name);
					writer.WriteElementString("Size", (tempFont.Size).ToString());
					writer.WriteElementString("Bold", (tempFont.Bold).ToString());
					writer.WriteElementString("Italic", (tempFont.Italic).ToString());
					writer.WriteEndElement();

					tempColor = MonCtrlStyle.ChartBackGroundColor;
					writer.WriteElementString("ChartBackGroundColor", tempColor.ToArgb().ToString());

					// Each pen is written through the wrapper's Pen property as three values: the
					// ARGB color, the DashStyle enum as its integer (Dash is 1) and the width.
					var tempPen = MonCtrlStyle.AlarmedSignalPen;
					writer.WriteStartElement("AlarmedSignalPen");
					writer.WriteElementString("Color", tempPen.Pen.Color.ToArgb().ToString());
					writer.WriteElementString("LineStyle", ((int) (tempPen.Pen.DashStyle)).ToString());
					writer.WriteElementString("LineWidth", (tempPen.Pen.Width).ToString());
					writer.WriteEndElement();

					writer.WriteElementString("VerticalGridLines", MonCtrlStyle.VerticalGridLines.ToString());
					writer.WriteElementString("HorizontalGridLines", MonCtrlStyle.HorizontalGridLines.ToString());

					tempPen = MonCtrlStyle.VerticalGridPen;
					writer.WriteStartElement("VerticalGridPen");
					writer.WriteElementString("Color", tempPen.Pen.Color.ToArgb().ToString());
					writer.WriteElementString("LineStyle", ((int) (tempPen.Pen.DashStyle)).ToString());
					writer.WriteElementString("LineWidth", (tempPen.Pen.Width).ToString());
					writer.WriteEndElement();

					tempPen = MonCtrlStyle.HorizontalGridPen;
					writer.WriteStartElement("HorizontalGridPen");
					writer.WriteElementString("Color", tempPen.Pen.Color.ToArgb().ToString());
					writer.WriteElementString("LineStyle", ((int) (tempPen.Pen.DashStyle)).ToString());
					writer.WriteElementString("LineWidth", (tempPen.Pen.Width).ToString());
					writer.WriteEndElement();

					tempFont = MonCtrlStyle.TimeScaleFont;
					writer.WriteStartElement("TimeScaleFont");
					writer.WriteElementString("FontFamily", tempFont.FontFamily.Name);
					writer.WriteElementString("Size", (tempFont.Size).ToString());
					writer.WriteElementString("Bold", (tempFont.Bold).ToString());
					writer.WriteElementString("Italic", (tempFont.Italic).ToString());
					writer.WriteEndElement();

					tempColor = MonCtrlStyle.TimeScaleBackgroundColor;
					writer.WriteElementString("TimeScaleBackgroundColor", tempColor.ToArgb().ToString());

					tempColor = MonCtrlStyle.TimeScaleTextColor;
					writer.WriteElementString("TimeScaleTextColor", tempColor.ToArgb().ToString());

					tempPen = MonCtrlStyle.TimeScaleLinePen;
					writer.WriteStartElement("TimeScaleLinePen");
					writer.WriteElementString("Color", tempPen.Pen.Color.ToArgb().ToString());
					writer.WriteElementString("LineStyle", ((int) (tempPen.Pen.DashStyle)).ToString());
					writer.WriteElementString("LineWidth", tempPen.Pen.Width.ToString());
					writer.WriteEndElement();

					// The TimeScalePenLength element receives the same TimeScaleLength value as
					// the earlier TimeScaleLength element.
					writer.WriteElementString("TimeScalePenLength", MonCtrlStyle.TimeScaleLength.ToString());

					tempFont = MonCtrlStyle.YScaleFont;
					writer.WriteStartElement("YScaleFont");
					writer.WriteElementString("FontFamily", tempFont.FontFamily.Name);
					writer.WriteElementString("Size", (tempFont.Size).ToString());
					writer.WriteElementString("Bold", (tempFont.Bold).ToString());
					writer.WriteElementString("Italic", (tempFont.Italic).ToString());
					writer.WriteEndElement();

					tempColor = MonCtrlStyle.YScaleBackgroundColor;
					writer.WriteElementString("YScaleBackgroundColor", tempColor.ToArgb().ToString());

					tempPen = MonCtrlStyle.CursorPen1;
					writer.WriteStartElement("CursorPen1");
					writer.WriteElementString("Color", tempPen.Pen.Color.ToArgb().ToString());
					writer.WriteElementString("LineStyle", ((int) (tempPen.Pen.DashStyle)).ToString());
					writer.WriteElementString("LineWidth", (tempPen.Pen.Width).ToString());
					writer.WriteEndElement();

					tempPen = MonCtrlStyle.CursorPen2;
					writer.WriteStartElement("CursorPen2");
					writer.WriteElementString("Color", tempPen.Pen.Color.ToArgb().ToString());
					writer.WriteElementString("LineStyle", ((int) (tempPen.Pen.DashStyle)).ToString());
					writer.WriteElementString("LineWidth", (tempPen.Pen.Width).ToString());
					writer.WriteEndElement();

					tempColor = MonCtrlStyle.CursorHandleColor;
					writer.WriteElementString("CursorHandleColor", tempColor.ToArgb().ToString());

					tempColor = MonCtrlStyle.CursorActiveHandleColor;
					writer.WriteElementString("CursorActiveHandleColor", tempColor.ToArgb().ToString());

					tempColor = MonCtrlStyle.MeasuringValueMarkColor;
					writer.WriteElementString("MeasuringValueMarkColor", tempColor.ToArgb().ToString());

					tempColor = MonCtrlStyle.MeasuringValueTextColor;
					writer.WriteElementString("MeasuringValueTextColor", tempColor.ToArgb().ToString());

					tempFont = MonCtrlStyle.MeasuringValueTextFont;
					writer.WriteStartElement("MeasuringValueTextFont");
					writer.WriteElementString("FontFamily", tempFont.FontFamily.Name);
					writer.WriteElementString("Size", (tempFont.Size).ToString());
					writer.WriteElementString("Bold", (tempFont.Bold).ToString());
					writer.WriteElementString("Italic", (tempFont.Italic).ToString());
					writer.WriteEndElement();

					// Closes MonitorStyle. The elements that follow sit directly under the root.
					writer.WriteEndElement();

					//monitor setting

					writer.WriteElementString("SampleInterval", MonitorSettings.SampleInterval.ToString());

					//monitor control
					writer.WriteStartElement("StartTime");
					// The start time is stored field by field to whole seconds. Milliseconds and
					// the DateTime kind are dropped, so a time rebuilt from these elements can
					// differ by up to a second.
					writer.WriteElementString("StartTimeYear", StartTime.Year.ToString());
					writer.WriteElementString("StartTimeMonth", StartTime.Month.ToString());
					writer.WriteElementString("StartTimeDay", StartTime.Day.ToString());
					writer.WriteElementString("StartTimeHour", StartTime.Hour.ToString());
					writer.WriteElementString("StartTimeMinute", StartTime.Minute.ToString());
					writer.WriteElementString("StartTimeSecond", StartTime.Second.ToString());
					writer.WriteEndElement();

					//signals

					writer.WriteStartElement("Signals");

					// Signals are written in list order. The SignalA and SignalB indexes written
					// further down refer to this order.
					for (i = 0; i < Signals.Count; i++)
					{
						writer.WriteStartElement("Signal");

						writer.WriteElementString("Name", Signals[i].Name);

						// Channel and OpcAddress elements appear only when the matching parameter
						// object exists, so each Signal element may or may not contain them.
						if (Signals[i].ParameterDto != null)
						{
							writer.WriteElementString("Channel", Signals[i].ParameterDto.Channel.ToString());
						}

						if (Signals[i].AppParameterDto != null)
						{
							writer.WriteElementString("OpcAddress", Signals[i].AppParameterDto.OpcAddress);
						}

						writer.WriteElementString("DriveNode", Signals[i].DriveNode.ToString());
						writer.WriteElementString("Group", Signals[i].Group.ToString());
						writer.WriteElementString("Index", Signals[i].Index.ToString());
						// Enum values are written as integers rather than names. Renumbering those
						// enums therefore changes the meaning of XML already produced.
						writer.WriteElementString("ParDataType", ((int) Signals[i].ParDataType).ToString());
						writer.WriteElementString("DisplayFormat", ((int) Signals[i].DisplayFormat).ToString());
						writer.WriteElementString("MinValue", Signals[i].MinValue.ToString());
						writer.WriteElementString("MaxValue", Signals[i].MaxValue.ToString());
						writer.WriteElementString("AlarmLimitLow", Signals[i].AlarmLimitLow.ToString());
						writer.WriteElementString("AlarmLimitHigh", Signals[i].AlarmLimitHigh.ToString());
						writer.WriteElementString("Mask", Signals[i].Mask.ToString());


						tempPen = Signals[i].SignalPen;
						writer.WriteStartElement("SignalPen");
						writer.WriteElementString("Color", tempPen.Pen.Color.ToArgb().ToString());
						writer.WriteElementString("LineStyle", ((int) (tempPen.Pen.DashStyle)).ToString());
						writer.WriteElementString("LineWidth", (tempPen.Pen.Width).ToString());
						writer.WriteEndElement();


						writer.WriteEndElement();
					}


					writer.WriteEndElement();

					//checkboxes
					writer.WriteStartElement("CheckBoxes");

					// The loop count comes from MaxNumberOfSignals, not from Signals.Count, so one
					// CheckBox element is written per slot even when fewer signals exist. Number
					// holds the slot index. An array shorter than MaxNumberOfSignals throws
					// IndexOutOfRangeException, which reaches the catch below.
					for (j = 0; j < MaxNumberOfSignals; j++)
					{
						writer.WriteStartElement("CheckBox");
						writer.WriteElementString("Number", j.ToString());
						writer.WriteElementString("ShowSignal", CheckBoxShowSignal[j].Checked.ToString());
						writer.WriteElementString("ScaleValue", CheckBoxScaleValue[j].Checked.ToString());
						writer.WriteEndElement();
					}

					writer.WriteEndElement();

					//differential (arithmetical) signals

					for (i = 0; i < ArithmeticSignals.Count; i++)
					{
						// Arithmetic signals have no wrapper element. Each one is a sibling of
						// Signals and CheckBoxes under the root.
						writer.WriteStartElement("ArithmeticSignal");
						writer.WriteElementString("Name", ArithmeticSignals[i].Name);

						writer.WriteElementString("ArithmeticOperation",
							((int) ArithmeticSignals[i].ArithmeticOper).ToString());

						tempPen = ArithmeticSignals[i].SignalPen;
						writer.WriteStartElement("SignalPen");
						writer.WriteElementString("Color", tempPen.Pen.Color.ToArgb().ToString());
						writer.WriteElementString("LineStyle", ((int) tempPen.Pen.DashStyle).ToString());
						writer.WriteElementString("LineWidth", tempPen.Pen.Width.ToString());
						writer.WriteEndElement();

						writer.WriteElementString("MinValue", ArithmeticSignals[i].MinValue.ToString());
						writer.WriteElementString("MaxValue", ArithmeticSignals[i].MaxValue.ToString());
						// AlarmLow and AlarmHigh are written under the same element names that
						// each Signal element uses.
						writer.WriteElementString("AlarmLimitLow", ArithmeticSignals[i].AlarmLow.ToString());
						writer.WriteElementString("AlarmLimitHigh", ArithmeticSignals[i].AlarmHigh.ToString());
						writer.WriteElementString("NumberOfDecimals",
							ArithmeticSignals[i].NumberOfDecimals.ToString());

						// Both indexes start at 0, so an operand not found in Signals is written
						// as 0, the same value as the first signal.
						signalAIndex = 0;
						signalBIndex = 0;

						// Operands are matched by reference, because == on interface-typed values
						// compares references. If an operand appears more than once, the last
						// match wins. Example: with Signals [s0, s1, s2], SignalA s2 and SignalB
						// s0, the loop writes SignalA 2 and SignalB 0.
						for (k = 0; k < Signals.Count; k++)
						{
							if (Signals[k] == ArithmeticSignals[i].SignalA)
							{
								signalAIndex = k;
							}

							if (Signals[k] == ArithmeticSignals[i].SignalB)
							{
								signalBIndex = k;
							}
						}

						writer.WriteElementString("SignalA", signalAIndex.ToString());
						writer.WriteElementString("SignalB", signalBIndex.ToString());

						writer.WriteEndElement();
					}

					// Closes the MonitorConfiguration root opened at the start.
					writer.WriteEndElement();

					// Pushes any buffered output into the StringBuilder before the using block
					// disposes the writer.
					writer.Flush();
				}
			}
			catch (Exception ex)
			{
				// Any failure, such as a null style, settings object or list, or a short checkbox
				// array, is logged as a warning with only the exception message. The bare throw
				// then rethrows it with its original stack trace, so callers still see the
				// exception and no partial XML is returned.
				_logger.Warn("[MonitorConfiguration::ToString] : " + ex.Message);
				throw;
			}

			// Reached only when writing succeeded. The string starts with the XML declaration the
			// writer emits by default, which names UTF-16 as the encoding because the target is a
			// StringBuilder.
			return str.ToString();
		}
	}
}
