using System.Drawing;

namespace Syncfusion.WinForms.SmithChart
{
    /// <summary>
    /// Represents the icon of a legend item.
    /// </summary>
    internal class LegendSymbol
    {
        internal LegendItem LegendItem { get; set; }

        internal Color IconColor { get; set; }

        /// <summary>
        /// Draws the shape that the legend's IconType names, greyed while the series is hidden.
        /// </summary>
        /// <param name="graphics">The graphics to draw on.</param>
        /// <param name="location">The top left corner of the icon.</param>
        internal void Draw(Graphics graphics, Point location)
        {
            ChartLegend legend = this.LegendItem.Legend;
            Rectangle bounds = new Rectangle(location, new Size(legend.IconWidth, legend.IconHeight));
            using (SolidBrush brush = new SolidBrush(this.LegendItem.Series.Visible ? this.IconColor : Color.LightGray))
            {
                switch (legend.IconType)
                {
                    case SmithChartLegendIconType.Circle:
                        graphics.FillEllipse(brush, bounds);
                        break;
                    case SmithChartLegendIconType.Rectangle:
                        graphics.FillRectangle(brush, bounds);
                        break;
                    case SmithChartLegendIconType.Diamond:
                        int centerX = bounds.X + (bounds.Width / 2);
                        int centerY = bounds.Y + (bounds.Height / 2);
                        graphics.FillPolygon(brush, new[] { new Point(centerX, bounds.Y), new Point(bounds.Right, centerY), new Point(centerX, bounds.Bottom), new Point(bounds.X, centerY) });
                        break;
                }
            }
        }
    }
}
