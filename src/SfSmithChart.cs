using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Drawing;
using System.Windows.Forms;

namespace Syncfusion.WinForms.SmithChart
{
    /// <summary>
    /// Represents the smith chart control: the plot of its series and their legend.
    /// </summary>
    public class SfSmithChart : Control
    {
        /// <summary>
        /// Initializes a new instance of SfSmithChart class.
        /// </summary>
        public SfSmithChart()
        {
            this.Series = new ObservableCollection<ChartSeries>();
            this.Series.CollectionChanged += this.OnSeriesChanged;
            this.Style = new SmithChartStyle(this);
            this.Legend = new ChartLegend(this);
            this.Controls.Add(this.Legend.GetLayout());
        }

        /// <summary>
        /// Gets the legend of the chart.
        /// </summary>
        public ChartLegend Legend { get; private set; }

        /// <summary>
        /// Gets the series of the chart.
        /// </summary>
        public ObservableCollection<ChartSeries> Series { get; private set; }

        /// <summary>
        /// Gets the styles of the chart.
        /// </summary>
        public SmithChartStyle Style { get; private set; }

        internal RectangleF PlotArea { get; private set; }

        /// <summary>
        /// Measures the legend in the client area, gives the plot what remains and repaints.
        /// </summary>
        internal void RefreshArea()
        {
            // The legend measures its band as a percentage of the area, so an empty area has none.
            if (this.ClientSize.Width == 0 || this.ClientSize.Height == 0)
            {
                return;
            }

            RectangleF remainingArea = this.ClientRectangle;
            float side = Math.Min(remainingArea.Width, remainingArea.Height);
            RectangleF tempAreaRect = new RectangleF(remainingArea.X + ((remainingArea.Width - side) / 2), remainingArea.Y + ((remainingArea.Height - side) / 2), side, side);
            RectangleF area = this.Legend.Measure(remainingArea, tempAreaRect);
            this.PlotArea = this.Legend.IsAreaRectCalculated ? tempAreaRect : area;
            this.Invalidate(true);
        }

        /// <summary>
        /// Lays the chart out again.
        /// </summary>
        /// <param name="e">The event data.</param>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            this.RefreshArea();
        }

        /// <summary>
        /// Runs the legend's Alignment setter again, so its mirrored alignment follows the new
        /// direction, and lays the chart out again.
        /// </summary>
        /// <param name="e">The event data.</param>
        protected override void OnRightToLeftChanged(EventArgs e)
        {
            base.OnRightToLeftChanged(e);
            this.Legend.Alignment = this.Legend.Alignment;
        }

        /// <summary>
        /// Draws the outer circle, the horizontal axis and each visible series, a point z = r + jx
        /// being placed at Γ = (z − 1)/(z + 1).
        /// </summary>
        /// <param name="e">The paint event data.</param>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            float radius = Math.Min(this.PlotArea.Width, this.PlotArea.Height) / 2;
            float centerX = this.PlotArea.X + (this.PlotArea.Width / 2);
            float centerY = this.PlotArea.Y + (this.PlotArea.Height / 2);
            e.Graphics.DrawEllipse(Pens.Gray, centerX - radius, centerY - radius, 2 * radius, 2 * radius);
            e.Graphics.DrawLine(Pens.Gray, centerX - radius, centerY, centerX + radius, centerY);
            for (int i = 0; i < this.Series.Count; i++)
            {
                ChartSeries series = this.Series[i];
                if (!series.Visible || series.Points.Count < 2)
                {
                    continue;
                }

                PointF[] points = new PointF[series.Points.Count];
                for (int j = 0; j < points.Length; j++)
                {
                    float r = series.Points[j].X;
                    float x = series.Points[j].Y;
                    float denominator = ((r + 1) * (r + 1)) + (x * x);
                    points[j] = new PointF(centerX + (radius * ((r * r) + (x * x) - 1) / denominator), centerY - (radius * 2 * x / denominator));
                }

                using (Pen pen = new Pen(Utils.GetSegmentColor(series, i), 2))
                {
                    e.Graphics.DrawLines(pen, points);
                }
            }
        }

        /// <summary>
        /// Disposes the legend with the chart.
        /// </summary>
        /// <param name="disposing">Whether managed resources are released.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.Legend.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Rebuilds the legend items from the series and lays the chart out again.
        /// </summary>
        private void OnSeriesChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            this.Legend.LegendLayout.Controls.Clear();
            foreach (ChartSeries series in this.Series)
            {
                this.Legend.CreateLegendItems(series);
            }

            this.RefreshArea();
        }
    }
}
