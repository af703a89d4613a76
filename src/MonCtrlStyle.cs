/*
 * Holds the appearance settings for a chart with its legend, cursors, time and Y scales, measuring
 * value marks and trigger line: colors, fonts, pens, grid line counts and a time scale length.
 * Most color setters pass the new value and the shared message window service to
 * MonCtrlStyleUtils.IsColorTransparent and keep the old color when that returns true, while
 * TimeScaleLength is clamped to 1 through 120. Clone builds a new instance through those same
 * setters, rebuilding every pen and sharing every font. Restore works the other way, copying
 * another style into this one and putting a fixed default in place of any null pen. Equals and
 * GetHashCode both walk every property, grouped by chart area.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using Core.Lib.UserControls.MessageWindowServices;

namespace MonCtrlLib
{
    [SuppressMessage("Microsoft.Design", "CA1010:CollectionsShouldImplementGenericInterface")]
    internal partial class MonCtrlStyle : GlobalizedTypeDescriptor, IMonCtrlStyle
    {
        /// <summary>
        /// This one service instance is handed to every transparency check and to every ChartPen
        /// this class creates, including those built in Clone and Restore, so a style and all its
        /// copies share the same service.
        /// </summary>
        private readonly IMessageWindowService messageWindowService;
        /// <summary>
        /// Backing fields for the colors guarded by the transparency check. Each is written only by
        /// its own setter, so it holds the last value that passed the check. Until a value is
        /// accepted it is default(Color), which equals Color.Empty.
        /// </summary>
        private Color chartBackGroundColor;
        private Color cursorActiveHandleColor;
        private Color cursorHandleColor;
        private Color legendBackGroundColor;
        private Color legendGridColor;
        private Color legendSelectedSignalBackgroundColor;
        private Color legendSelectedSignalTextColor;
        private Color legendTextColor;
        private Color measuringValueMarkColor;
        private Color measuringValueTextColor;
        private Color timeScaleBackgroundColor;
        /// <summary>
        /// Backing field for TimeScaleLength. The setter keeps it between 1 and 120, but the field
        /// reads 0 until the setter has run once.
        /// </summary>
        private int timeScaleLength;
        private Color timeScaleTextColor;
        private Color yScaleBackgroundColor;

        /// <summary>
        /// Plain auto-property with no null or value check. Clone reads its Color, Width and
        /// DashStyle, and Restore puts a default pen in its place when the source style's pen is
        /// null.
        /// </summary>
        [Description("")]
        [LocalizedCategory("TXT_CHART")]
        public IChartPen AlarmedSignalPen
        {
            get;
            set;
        }

        [Description("")]
        [LocalizedCategory("TXT_CHART")]
        public Color ChartBackGroundColor
        {
            get
            {
                return chartBackGroundColor;
            }

            set
            {
                // When the check returns true, the setter returns without storing anything and
                // raises nothing to the caller, so the previous color stays in place. The same
                // pattern guards every color property that has an explicit backing field.
                if (MonCtrlStyleUtils.IsColorTransparent(value, messageWindowService))
                {
                    return;
                }

                chartBackGroundColor = value;
            }
        }

        [Description("")]
        [LocalizedCategory("TXT_CURSOR")]
        public Color CursorActiveHandleColor
        {
            get
            {
                return cursorActiveHandleColor;
            }

            set
            {
                if (MonCtrlStyleUtils.IsColorTransparent(value, messageWindowService))
                {
                    return;
                }

                cursorActiveHandleColor = value;
            }
        }

        /// <summary>
        /// Unlike most colors here, this property and CursorControlRectColor are auto-properties,
        /// so they skip the transparency check and store any value they are given.
        /// </summary>
        [Description("")]
        [LocalizedCategory("TXT_CURSOR")]
        public Color CursorControlBackgroundColor
        {
            get;
            set;
        }

        [Description("")]
        [LocalizedCategory("TXT_CURSOR")]
        public Color CursorControlRectColor
        {
            get;
            set;
        }

        [Description("")]
        [LocalizedCategory("TXT_CURSOR")]
        public Color CursorHandleColor
        {
            get
            {
                return cursorHandleColor;
            }

            set
            {
                if (MonCtrlStyleUtils.IsColorTransparent(value, messageWindowService))
                {
                    return;
                }

                cursorHandleColor = value;
            }
        }

        [Description("")]
        [LocalizedCategory("TXT_CURSOR")]
        public IChartPen CursorPen1
        {
            get;
            set;
        }

        [Description("")]
        [LocalizedCategory("TXT_CURSOR")]
        public IChartPen CursorPen2
        {
            get;
            set;
        }

        /// <summary>
        /// Stored exactly as given, with no range check, so a count of zero or a negative count is
        /// kept as is. The same holds for VerticalGridLines.
        /// </summary>
        [Description("")]
        [LocalizedCategory("TXT_CHART")]
        public int HorizontalGridLines
        {
            get;
            set;
        }

        [Description("")]
        [LocalizedCategory("TXT_CHART")]
        public IChartPen HorizontalGridPen
        {
            get;
            set;
        }

        [Description("")]
        [LocalizedCategory("TXT_LEGEND")]
        public Color LegendBackGroundColor
        {
            get
            {
                return legendBackGroundColor;
            }

            set
            {
                if (MonCtrlStyleUtils.IsColorTransparent(value, messageWindowService))
                {
                    return;
                }

                legendBackGroundColor = value;
            }
        }

        [Description("")]
        [LocalizedCategory("TXT_LEGEND")]
        public Color LegendGridColor
        {
            get
            {
                return legendGridColor;
            }

            set
            {
                if (MonCtrlStyleUtils.IsColorTransparent(value, messageWindowService))
                {
                    return;
                }

                legendGridColor = value;
            }
        }

        [Description("")]
        [LocalizedCategory("TXT_LEGEND")]
        public Color LegendSelectedSignalBackgroundColor
        {
            get
            {
                return legendSelectedSignalBackgroundColor;
            }

            set
            {
                if (MonCtrlStyleUtils.IsColorTransparent(value, messageWindowService))
                {
                    return;
                }

                legendSelectedSignalBackgroundColor = value;
            }
        }

        [Description("")]
        [LocalizedCategory("TXT_LEGEND")]
        public Color LegendSelectedSignalTextColor
        {
            get
            {
                return legendSelectedSignalTextColor;
            }

            set
            {
                if (MonCtrlStyleUtils.IsColorTransparent(value, messageWindowService))
                {
                    return;
                }

                legendSelectedSignalTextColor = value;
            }
        }

        [Description("")]
        [LocalizedCategory("TXT_LEGEND")]
        public Color LegendTextColor
        {
            get
            {
                return legendTextColor;
            }

            set
            {
                if (MonCtrlStyleUtils.IsColorTransparent(value, messageWindowService))
                {
                    return;
                }

                legendTextColor = value;
            }
        }

        /// <summary>
        /// Fonts are held by reference. Clone and Restore hand the same Font object to the other
        /// style rather than copying it, so disposing that font affects every style that holds it.
        /// </summary>
        [Description("")]
        [LocalizedCategory("TXT_LEGEND")]
        public Font LegendTextFont
        {
            get;
            set;
        }

        [Description("")]
        [LocalizedCategory("TXT_LEGEND")]
        public Font LegendTitleFont
        {
            get;
            set;
        }

        [Description("")]
        [LocalizedCategory("TXT_MEASURING_VALUE_MARK")]
        public Color MeasuringValueMarkColor
        {
            get
            {
                return measuringValueMarkColor;
            }

            set
            {
                if (MonCtrlStyleUtils.IsColorTransparent(value, messageWindowService))
                {
                    return;
                }

                measuringValueMarkColor = value;
            }
        }

        [Description("")]
        [LocalizedCategory("TXT_MEASURING_VALUE_MARK")]
        public Color MeasuringValueTextColor
        {
            get
            {
                return measuringValueTextColor;
            }

            set
            {
                if (MonCtrlStyleUtils.IsColorTransparent(value, messageWindowService))
                {
                    return;
                }

                measuringValueTextColor = value;
            }
        }

        [Description("")]
        [LocalizedCategory("TXT_MEASURING_VALUE_MARK")]
        public Font MeasuringValueTextFont
        {
            get;
            set;
        }

        [Description("")]
        [LocalizedCategory("TXT_XAXIS_SCALE")]
        public Color TimeScaleBackgroundColor
        {
            get
            {
                return timeScaleBackgroundColor;
            }

            set
            {
                if (MonCtrlStyleUtils.IsColorTransparent(value, messageWindowService))
                {
                    return;
                }

                timeScaleBackgroundColor = value;
            }
        }

        [Description("")]
        [LocalizedCategory("TXT_XAXIS_SCALE")]
        public Font TimeScaleFont
        {
            get;
            set;
        }

        /// <summary>
        /// The only numeric setting here whose setter enforces a range. Clone and Restore both
        /// assign it through this setter.
        /// </summary>
        [Description("")]
        [LocalizedCategory("TXT_XAXIS_SCALE")]
        public int TimeScaleLength
        {
            get
            {
                return timeScaleLength;
            }

            set
            {
                // Clamps the value into 1 through 120. For example, 0 or -5 becomes 1, 500 becomes
                // 120, and 30 is stored unchanged.
                if (value >= 1)
                {
                    if (value > 120)
                    {
                        value = 120;
                    }
                }
                else
                {
                    value = 1;
                }

                timeScaleLength = value;
            }
        }

        [Description("")]
        [LocalizedCategory("TXT_XAXIS_SCALE")]
        public IChartPen TimeScaleLinePen
        {
            get;
            set;
        }

        [Description("")]
        [LocalizedCategory("TXT_XAXIS_SCALE")]
        public Color TimeScaleTextColor
        {
            get
            {
                return timeScaleTextColor;
            }

            set
            {
                if (MonCtrlStyleUtils.IsColorTransparent(value, messageWindowService))
                {
                    return;
                }

                timeScaleTextColor = value;
            }
        }

        [Description("")]
        [LocalizedCategory("TXT_TRIGGER")]
        public IChartPen TriggerPen
        {
            get;
            set;
        }

        [Description("")]
        [LocalizedCategory("TXT_CHART")]
        public int VerticalGridLines
        {
            get;
            set;
        }

        [Description("")]
        [LocalizedCategory("TXT_CHART")]
        public IChartPen VerticalGridPen
        {
            get;
            set;
        }

        [Description("")]
        [LocalizedCategory("TXT_YAXIS_SCALE")]
        public Color YScaleBackgroundColor
        {
            get
            {
                return yScaleBackgroundColor;
            }

            set
            {
                if (MonCtrlStyleUtils.IsColorTransparent(value, messageWindowService))
                {
                    return;
                }

                yScaleBackgroundColor = value;
            }
        }

        [Description("")]
        [LocalizedCategory("TXT_YAXIS_SCALE")]
        public Font YScaleFont
        {
            get;
            set;
        }

        /// <summary>
        /// Returns an independent copy in which the colors, counts and length are copied by value,
        /// the pens are rebuilt and the fonts are shared.
        /// </summary>
        public IMonCtrlStyle Clone()
        {
            // The copy is built with this instance's message window service, so both styles report
            // through the same service.
            MonCtrlStyle monCtrlStyle = new MonCtrlStyle(messageWindowService);

            // Colors are assigned through the public setters, so each value goes through the
            // transparency check again on the copy.
            monCtrlStyle.LegendBackGroundColor = LegendBackGroundColor;
            monCtrlStyle.LegendSelectedSignalBackgroundColor = LegendSelectedSignalBackgroundColor;
            monCtrlStyle.LegendSelectedSignalTextColor = LegendSelectedSignalTextColor;
            monCtrlStyle.LegendGridColor = LegendGridColor;
            monCtrlStyle.LegendTextColor = LegendTextColor;
            monCtrlStyle.LegendTextFont = LegendTextFont;
            monCtrlStyle.LegendTitleFont = LegendTitleFont;
            monCtrlStyle.ChartBackGroundColor = ChartBackGroundColor;

            // Each pen is rebuilt as a new ChartPen from its Color, Width and DashStyle, so
            // changing a pen on the copy leaves this style's pen untouched. Only those three
            // values are carried over. If the source pen is null, the member access throws
            // NullReferenceException.
            monCtrlStyle.AlarmedSignalPen = new ChartPen(messageWindowService)
            {
                Color = AlarmedSignalPen.Color,
                Width = AlarmedSignalPen.Width,
                DashStyle = AlarmedSignalPen.DashStyle
            };

            monCtrlStyle.VerticalGridLines = VerticalGridLines;
            monCtrlStyle.HorizontalGridLines = HorizontalGridLines;
            monCtrlStyle.VerticalGridPen = new ChartPen(messageWindowService)
            {
                Color = VerticalGridPen.Color,
                Width = VerticalGridPen.Width,
                DashStyle = VerticalGridPen.DashStyle
            };
            monCtrlStyle.HorizontalGridPen = new ChartPen(messageWindowService)
            {
                Color = HorizontalGridPen.Color,
                Width = HorizontalGridPen.Width,
                DashStyle = HorizontalGridPen.DashStyle
            };
            monCtrlStyle.TimeScaleFont = TimeScaleFont;
            monCtrlStyle.TimeScaleBackgroundColor = TimeScaleBackgroundColor;
            monCtrlStyle.TimeScaleTextColor = TimeScaleTextColor;
            monCtrlStyle.TimeScaleLinePen = new ChartPen(messageWindowService)
            {
                Color = TimeScaleLinePen.Color,
                Width = TimeScaleLinePen.Width,
                DashStyle = TimeScaleLinePen.DashStyle
            };
            // Goes through the clamping setter. A source whose setter never ran reads 0, so its
            // copy gets 1.
            monCtrlStyle.TimeScaleLength = TimeScaleLength;

            monCtrlStyle.YScaleFont = YScaleFont;
            monCtrlStyle.YScaleBackgroundColor = YScaleBackgroundColor;
            monCtrlStyle.CursorControlBackgroundColor = CursorControlBackgroundColor;
            monCtrlStyle.CursorControlRectColor = CursorControlRectColor;

            monCtrlStyle.CursorPen1 = new ChartPen(messageWindowService)
            {
                Color = CursorPen1.Color,
                Width = CursorPen1.Width,
                DashStyle = CursorPen1.DashStyle
            };

            monCtrlStyle.CursorPen2 = new ChartPen(messageWindowService)
            {
                Color = CursorPen2.Color,
                Width = CursorPen2.Width,
                DashStyle = CursorPen2.DashStyle
            };

            monCtrlStyle.CursorHandleColor = CursorHandleColor;
            monCtrlStyle.CursorActiveHandleColor = CursorActiveHandleColor;
            monCtrlStyle.MeasuringValueMarkColor = MeasuringValueMarkColor;
            monCtrlStyle.MeasuringValueTextColor = MeasuringValueTextColor;
            monCtrlStyle.MeasuringValueTextFont = MeasuringValueTextFont;

            monCtrlStyle.TriggerPen = new ChartPen(messageWindowService)
            {
                Color = TriggerPen.Color,
                Width = TriggerPen.Width,
                DashStyle = TriggerPen.DashStyle
            };
            return monCtrlStyle;
        }

        /// <summary>
        /// Field-by-field equality over every property that Clone and Restore copy.
        /// </summary>
        public override bool Equals(object value)
        {
            // Because of the as cast, a null argument or any object that is not a MonCtrlStyle
            // returns false instead of throwing.
            MonCtrlStyle monCtrlStyle = value as MonCtrlStyle;

            if (monCtrlStyle == null)
            {
                return false;
            }

            // Properties are compared in groups: legend, then chart, grid, time scale, Y scale
            // together with cursors and measuring marks, and finally the trigger pen. The
            // comparison stops at the first mismatch. Equals is called on the other style's
            // values, so a null font or pen there throws NullReferenceException instead of
            // returning false.
            if (!monCtrlStyle.LegendBackGroundColor.Equals(LegendBackGroundColor) ||
                !monCtrlStyle.LegendSelectedSignalBackgroundColor.Equals(LegendSelectedSignalBackgroundColor) ||
                !monCtrlStyle.LegendSelectedSignalTextColor.Equals(LegendSelectedSignalTextColor) ||
                !monCtrlStyle.LegendGridColor.Equals(LegendGridColor) ||
                !monCtrlStyle.LegendTextColor.Equals(LegendTextColor) ||
                !monCtrlStyle.LegendTextFont.Equals(LegendTextFont) ||
                !monCtrlStyle.LegendTitleFont.Equals(LegendTitleFont))
            {
                return false;
            }

            // Color.Equals also compares whether a color is a known named color, so Color.Red and
            // Color.FromArgb(255, 0, 0) count as different here even though they draw the same.
            if (!monCtrlStyle.ChartBackGroundColor.Equals(ChartBackGroundColor) ||
                !monCtrlStyle.AlarmedSignalPen.Equals(AlarmedSignalPen))
            {
                return false;
            }

            // Grid line counts are compared as plain ints. Pens are compared with IChartPen's own
            // Equals, so whether two separately built pens match depends on that implementation.
            if (!monCtrlStyle.VerticalGridLines.Equals(VerticalGridLines) ||
                !monCtrlStyle.HorizontalGridLines.Equals(HorizontalGridLines) ||
                !monCtrlStyle.VerticalGridPen.Equals(VerticalGridPen) ||
                !monCtrlStyle.HorizontalGridPen.Equals(HorizontalGridPen))
            {
                return false;
            }

            if (!monCtrlStyle.TimeScaleFont.Equals(TimeScaleFont) ||
                !monCtrlStyle.TimeScaleBackgroundColor.Equals(TimeScaleBackgroundColor) ||
                !monCtrlStyle.TimeScaleTextColor.Equals(TimeScaleTextColor) ||
                !monCtrlStyle.TimeScaleLinePen.Equals(TimeScaleLinePen) ||
                !monCtrlStyle.TimeScaleLength.Equals(TimeScaleLength))
            {
                return false;
            }

            if (!monCtrlStyle.YScaleFont.Equals(YScaleFont) ||
                !monCtrlStyle.YScaleBackgroundColor.Equals(YScaleBackgroundColor) ||
                !monCtrlStyle.CursorControlBackgroundColor.Equals(CursorControlBackgroundColor) ||
                !monCtrlStyle.CursorControlRectColor.Equals(CursorControlRectColor) ||
                !monCtrlStyle.CursorPen1.Equals(CursorPen1) ||
                !monCtrlStyle.CursorPen2.Equals(CursorPen2) ||
                !monCtrlStyle.CursorHandleColor.Equals(CursorHandleColor) ||
                !monCtrlStyle.CursorActiveHandleColor.Equals(CursorActiveHandleColor) ||
                !monCtrlStyle.MeasuringValueMarkColor.Equals(MeasuringValueMarkColor) ||
                !monCtrlStyle.MeasuringValueTextColor.Equals(MeasuringValueTextColor) ||
                !monCtrlStyle.MeasuringValueTextFont.Equals(MeasuringValueTextFont))
            {
                return false;
            }

            // All earlier groups have matched at this point, so the trigger pen alone decides the
            // result.
            return monCtrlStyle.TriggerPen.Equals(TriggerPen);
        }

        /// <summary>
        /// Combines every property's hash with XOR. Because XOR ignores order, two styles that swap
        /// values between two properties, such as legend text and legend grid colors, get the same
        /// hash, and Equals then tells them apart. A null font or pen throws NullReferenceException
        /// here.
        /// </summary>
        public override int GetHashCode()
        {
            return LegendBackGroundColor.GetHashCode()
                   ^ LegendSelectedSignalBackgroundColor.GetHashCode()
                   ^ LegendSelectedSignalTextColor.GetHashCode()
                   ^ LegendGridColor.GetHashCode()
                   ^ LegendTextColor.GetHashCode()
                   ^ LegendTextFont.GetHashCode()
                   ^ LegendTitleFont.GetHashCode()
                   ^ ChartBackGroundColor.GetHashCode()
                   ^ AlarmedSignalPen.GetHashCode()
                   ^ VerticalGridLines.GetHashCode()
                   ^ HorizontalGridLines.GetHashCode()
                   ^ VerticalGridPen.GetHashCode()
                   ^ HorizontalGridPen.GetHashCode()
                   ^ TimeScaleFont.GetHashCode()
                   ^ TimeScaleBackgroundColor.GetHashCode()
                   ^ TimeScaleTextColor.GetHashCode()
                   ^ TimeScaleLinePen.GetHashCode()
                   ^ TimeScaleLength.GetHashCode()
                   ^ YScaleFont.GetHashCode()
                   ^ YScaleBackgroundColor.GetHashCode()
                   ^ CursorControlBackgroundColor.GetHashCode()
                   ^ CursorControlRectColor.GetHashCode()
                   ^ CursorPen1.GetHashCode()
                   ^ CursorPen2.GetHashCode()
                   ^ CursorHandleColor.GetHashCode()
                   ^ CursorActiveHandleColor.GetHashCode()
                   ^ MeasuringValueMarkColor.GetHashCode()
                   ^ MeasuringValueTextColor.GetHashCode()
                   ^ MeasuringValueTextFont.GetHashCode()
                   ^ LegendSelectedSignalBackgroundColor.GetHashCode()
                   ^ LegendSelectedSignalBackgroundColor.GetHashCode()
                   ^ LegendSelectedSignalBackgroundColor.GetHashCode()
                   ^ LegendSelectedSignalBackgroundColor.GetHashCode()
                   ^ TriggerPen.GetHashCode();
        }

        /// <summary>
        /// Copies every setting from clone into this instance and returns this same instance, so
        /// the result can be chained or reassigned. A null clone changes nothing. Colors go through
        /// the setters, so a transparent color coming from clone is dropped and this instance keeps
        /// its current color for that property.
        /// </summary>
        public IMonCtrlStyle Restore(IMonCtrlStyle clone)
        {
            if (clone != null)
            {
                LegendBackGroundColor = clone.LegendBackGroundColor;
                LegendSelectedSignalBackgroundColor = clone.LegendSelectedSignalBackgroundColor;
                LegendSelectedSignalTextColor = clone.LegendSelectedSignalTextColor;
                LegendGridColor = clone.LegendGridColor;
                LegendTextColor = clone.LegendTextColor;
                LegendTextFont = (Font)clone.LegendTextFont;
                LegendTitleFont = (Font)clone.LegendTitleFont;
                ChartBackGroundColor = clone.ChartBackGroundColor;

                // A null pen on the source is replaced by a fixed default, here cyan with width 4.
                // The stored pen is always a new ChartPen built from either the source pen or the
                // default, never the source's own pen object, so later edits to clone do not reach
                // this style.
                IChartPen alarmedSignalPen = clone.AlarmedSignalPen;
                if (alarmedSignalPen == null)
                {
                    alarmedSignalPen = new ChartPen(messageWindowService)
                    {
                        Color = Color.Cyan,
                        Width = 4f
                    };
                }

                AlarmedSignalPen = new ChartPen(alarmedSignalPen, messageWindowService);

                // Grid line counts are copied without any check, unlike TimeScaleLength further
                // down, which the setter clamps.
                VerticalGridLines = clone.VerticalGridLines;
                HorizontalGridLines = clone.HorizontalGridLines;
                IChartPen verticalGridPen = clone.VerticalGridPen;
                if (verticalGridPen == null)
                {
                    // Both grid pens fall back to the same default: light gray, dotted, width 2.
                    verticalGridPen = new ChartPen(messageWindowService)
                    {
                        Color = Color.LightGray,
                        DashStyle = System.Drawing.Drawing2D.DashStyle.Dot,
                        Width = 2f
                    };
                }

                VerticalGridPen = new ChartPen(verticalGridPen, messageWindowService);

                IChartPen horizontalGridPen = clone.HorizontalGridPen;
                if (horizontalGridPen == null)
                {
                    horizontalGridPen = new ChartPen(messageWindowService)
                    {
                        Color = Color.LightGray,
                        DashStyle = System.Drawing.Drawing2D.DashStyle.Dot,
                        Width = 2f
                    };
                }

                HorizontalGridPen = new ChartPen(horizontalGridPen, messageWindowService);
                // The font is assigned by reference, so this style and clone share the same Font
                // object afterwards.
                TimeScaleFont = (Font)clone.TimeScaleFont;
                TimeScaleBackgroundColor = clone.TimeScaleBackgroundColor;
                TimeScaleTextColor = clone.TimeScaleTextColor;

                IChartPen timeScaleLinePen = clone.TimeScaleLinePen;
                if (timeScaleLinePen == null)
                {
                    // Only Color is set for this default. Width and DashStyle keep whatever values
                    // a freshly constructed ChartPen has.
                    timeScaleLinePen = new ChartPen(messageWindowService)
                    {
                        Color = Color.Beige
                    };
                }

                TimeScaleLinePen = new ChartPen(timeScaleLinePen, messageWindowService);
                // Clamped again by the setter. A value of 0 from a source whose setter never ran
                // becomes 1.
                TimeScaleLength = clone.TimeScaleLength;

                YScaleFont = (Font)clone.YScaleFont;
                YScaleBackgroundColor = clone.YScaleBackgroundColor;
                CursorControlBackgroundColor = clone.CursorControlBackgroundColor;
                CursorControlRectColor = clone.CursorControlRectColor;

                IChartPen cursorPen1 = clone.CursorPen1;
                if (cursorPen1 == null)
                {
                    // Both cursor pens fall back to the same default: dark blue, width 1.
                    cursorPen1 = new ChartPen(messageWindowService)
                    {
                        Color = Color.DarkBlue,
                        Width = 1f
                    };
                }

                CursorPen1 = new ChartPen(cursorPen1, messageWindowService);

                IChartPen cursorPen2 = clone.CursorPen2;
                if (cursorPen2 == null)
                {
                    cursorPen2 = new ChartPen(messageWindowService)
                    {
                        Color = Color.DarkBlue,
                        Width = 1f
                    };
                }

                CursorPen2 = new ChartPen(cursorPen2, messageWindowService);
                CursorHandleColor = clone.CursorHandleColor;
                CursorActiveHandleColor = clone.CursorActiveHandleColor;
                MeasuringValueMarkColor = clone.MeasuringValueMarkColor;
                MeasuringValueTextColor = clone.MeasuringValueTextColor;
                MeasuringValueTextFont = (Font)clone.MeasuringValueTextFont;
                IChartPen triggerPen = clone.TriggerPen;
                if (triggerPen == null)
                {
                    // The default trigger pen is red, dashed, width 2.
                    triggerPen = new ChartPen(messageWindowService)
                    {
                        Color = Color.Red,
                        DashStyle = System.Drawing.Drawing2D.DashStyle.Dash,
                        Width = 2f
                    };
                }

                TriggerPen = new ChartPen(triggerPen, messageWindowService);

                return this;
            }

            // Reached only when clone is null, and this instance is returned unchanged.
            return this;
        }
    }
}
