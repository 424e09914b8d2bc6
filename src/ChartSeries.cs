using System.Collections.Generic;
using System.Drawing;

namespace Syncfusion.WinForms.SmithChart
{
    /// <summary>
    /// Represents a series of impedance points drawn as a line in the smith chart.
    /// </summary>
    public class ChartSeries
    {
        /// <summary>
        /// Initializes a new instance of ChartSeries class.
        /// </summary>
        public ChartSeries()
        {
            this.Visible = true;
            this.Points = new List<PointF>();
        }

        /// <summary>
        /// Gets or sets the label shown by the series' legend item.
        /// </summary>
        public string Label { get; set; }

        /// <summary>
        /// Gets or sets the color of the series. When empty, the chart palette gives the color.
        /// </summary>
        public Color Color { get; set; }

        /// <summary>
        /// Gets or sets whether the series is drawn.
        /// </summary>
        public bool Visible { get; set; }

        /// <summary>
        /// Gets the points of the series: X is the normalised resistance r, Y the normalised
        /// reactance x.
        /// </summary>
        public List<PointF> Points { get; private set; }
    }
}
