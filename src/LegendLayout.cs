using System.Drawing;
using System.Windows.Forms;

namespace Syncfusion.WinForms.SmithChart
{
    /// <summary>
    /// Represents the panel that flows the legend items.
    /// </summary>
    internal class LegendLayout : FlowLayoutPanel
    {
        /// <summary>
        /// Initializes a new instance of LegendLayout class.
        /// </summary>
        public LegendLayout()
        {
            this.WrapContents = false;
            this.BackColor = Color.Transparent;
        }

        internal ChartLegend Legend { get; set; }

        /// <summary>
        /// Flows the items along the legend's band and lays the chart out again.
        /// </summary>
        internal void UpdateOrientation()
        {
            bool vertical = this.Legend.DockPosition == ChartDockPosition.Left || this.Legend.DockPosition == ChartDockPosition.Right;
            this.FlowDirection = vertical ? FlowDirection.TopDown : FlowDirection.LeftToRight;
            this.Legend.Chart.RefreshArea();
        }

        /// <summary>
        /// Moves a floating legend to its offsets.
        /// </summary>
        internal void UpdateLegendFloatingPosition()
        {
            if (this.Legend.DockPosition == ChartDockPosition.Floating)
            {
                this.Legend.LegendControl.Location = new Point(this.Legend.OffsetX, this.Legend.OffsetY);
            }
        }

        /// <summary>
        /// Adds the legend item of a series.
        /// </summary>
        /// <param name="chartSeries">The chart series.</param>
        internal void CreateLegendItems(ChartSeries chartSeries)
        {
            this.Controls.Add(this.Legend.CreateLegendItem(chartSeries, this.Legend.Chart.Series.IndexOf(chartSeries), chartSeries.Label));
        }
    }
}
