/*
 * Gives a new chart style its default look: colours, fonts, pens, grid line counts and time scale
 * length. It also keeps the message window service. The same service is passed to every ChartPen
 * built here. Fonts are 8 point sans serif except the 7 point measuring value text. Selection and
 * panel backgrounds follow the system colours rather than fixed values.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using Core.Lib.UserControls.MessageWindowServices;

namespace MonCtrlLib
{
    internal partial class MonCtrlStyle
    {
        /// <summary>
        /// The default chart style: light chart, grey grid, black scales, non-null pens and fonts.
        /// </summary>
        public MonCtrlStyle(IMessageWindowService messageWindowService)
        {
            // The field is set first; the pens below take the parameter, so every pen shares this
            // one service.
            this.messageWindowService = messageWindowService;

            LegendBackGroundColor = Color.White;
            LegendGridColor = Color.LightGray;
            // SystemColors makes the selected legend row match the system's own highlight colours.
            LegendSelectedSignalBackgroundColor = SystemColors.Highlight;
            LegendSelectedSignalTextColor = SystemColors.HighlightText;
            LegendTextColor = Color.Black;
            LegendTextFont = new Font(FontFamily.GenericSansSerif, 8);
            LegendTitleFont = new Font(FontFamily.GenericSansSerif, 8, FontStyle.Bold);
            ChartBackGroundColor = Color.White;
            // Alarmed signals get a 4-wide cyan pen, the only pen here given a width; the others
            // keep ChartPen's default.
            AlarmedSignalPen = new ChartPen(messageWindowService) { Color = Color.Cyan, Width = 4f };
            // Ten lines each way, both drawn with the dotted light grey pens set just below.
            VerticalGridLines = 10;
            HorizontalGridLines = 10;
            VerticalGridPen = new ChartPen(messageWindowService) { Color = Color.LightGray, DashStyle = DashStyle.Dot };
            HorizontalGridPen = new ChartPen(messageWindowService) { Color = Color.LightGray, DashStyle = DashStyle.Dot };
            TimeScaleFont = new Font(FontFamily.GenericSansSerif, 8);
            TimeScaleBackgroundColor = SystemColors.Control;
            TimeScaleTextColor = Color.Black;
            TimeScaleLinePen = new ChartPen(messageWindowService) { Color = Color.Black };
            TimeScaleLength = 10;
            YScaleFont = new Font(FontFamily.GenericSansSerif, 8);
            YScaleBackgroundColor = SystemColors.Control;
            CursorControlBackgroundColor = SystemColors.Control;
            CursorControlRectColor = Color.Gray;
            // The two cursors are told apart only by colour: the first red, the second blue.
            CursorPen1 = new ChartPen(messageWindowService) { Color = Color.Red };
            CursorPen2 = new ChartPen(messageWindowService) { Color = Color.Blue };
            CursorHandleColor = Color.DarkGray;
            // The handle being dragged turns red, against the dark grey of an idle handle.
            CursorActiveHandleColor = Color.Red;
            MeasuringValueMarkColor = Color.Black;
            MeasuringValueTextColor = Color.Black;
            // One point smaller than the other fonts, so value marks stay small on the chart.
            MeasuringValueTextFont = new Font(FontFamily.GenericSansSerif, 7);
            // The trigger line is dashed orange, so it stands apart from the dotted grid lines.
            TriggerPen = new ChartPen(messageWindowService) { Color = Color.Orange, DashStyle = DashStyle.Dash };
        }
    }
}
