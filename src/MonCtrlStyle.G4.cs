/*
 * Other names that the presenter parts P.20 and P.21 use for style members. They are explicit
 * interface members, so the property grid of the chart settings shows no second entry.
 */
using System.Drawing;

namespace MonCtrlLib
{
    public partial interface IMonCtrlStyle
    {
        /// <summary>Font of the time scale (TimeScaleFont).</summary>
        Font TextFont { get; }

        /// <summary>Font of the Y scales (YScaleFont).</summary>
        Font DisplayFont { get; }
    }

    internal partial class MonCtrlStyle
    {
        Font IMonCtrlStyle.TextFont => TimeScaleFont;

        Font IMonCtrlStyle.DisplayFont => YScaleFont;
    }
}
