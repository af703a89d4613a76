using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using Core.Lib.UserControls.MessageWindowServices;

namespace MonCtrlLib
{
    /// <summary>
    /// A pen of the chart: colour, dash style and width over one System.Drawing.Pen, so a change
    /// made through Pen shows in the other members too. A transparent colour is refused as in the
    /// style (MonCtrlStyleUtils.IsColorTransparent).
    /// </summary>
    internal class ChartPen : IChartPen
    {
        private readonly IMessageWindowService messageWindowService;

        public ChartPen(IMessageWindowService messageWindowService)
        {
            this.messageWindowService = messageWindowService;
            Pen = new Pen(Color.Black, 1f);
        }

        public ChartPen(IChartPen copyFrom, IMessageWindowService messageWindowService)
            : this(messageWindowService)
        {
            Color = copyFrom.Color;
            DashStyle = copyFrom.DashStyle;
            Width = copyFrom.Width;
        }

        public ChartPen(Color color, float width, DashStyle dashStyle, IMessageWindowService messageWindowService)
            : this(messageWindowService)
        {
            Color = color;
            Width = width;
            DashStyle = dashStyle;
        }

        public Color Color
        {
            get { return Pen.Color; }
            set
            {
                if (MonCtrlStyleUtils.IsColorTransparent(value, messageWindowService))
                {
                    return;
                }

                Pen.Color = value;
            }
        }

        public DashStyle DashStyle
        {
            get { return Pen.DashStyle; }
            set { Pen.DashStyle = value; }
        }

        public float Width
        {
            get { return Pen.Width; }
            set { Pen.Width = value; }
        }

        [Browsable(false)]
        public Pen Pen { get; }
    }
}
