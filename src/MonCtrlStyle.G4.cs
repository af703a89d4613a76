/*
 * Other names that the presenter parts P.20 and P.21 use for style members. They are explicit
 * interface members, so the property grid of the chart settings shows no second entry.
 */
using System.Drawing;

namespace MonCtrlLib
{
    public partial interface IMonCtrlStyle
    {
    }

    internal partial class MonCtrlStyle
    {
    }
}
