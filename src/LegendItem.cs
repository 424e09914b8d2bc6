using System;
using System.Drawing;
using System.Windows.Forms;

namespace Syncfusion.WinForms.SmithChart
{
    /// <summary>
    /// Represents one item of the legend: the icon and label of a series.
    /// </summary>
    internal class LegendItem : Control
    {
        private const int IconSpacing = 4;
        private LegendSymbol symbol;

        /// <summary>
        /// Initializes a new instance of LegendItem class.
        /// </summary>
        public LegendItem()
        {
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            this.BackColor = Color.Transparent;
        }

        internal string Label { get; set; }

        internal SfSmithChart Chart { get; set; }

        internal int Index { get; set; }

        internal ChartSeries Series { get; set; }

        internal ChartLegend Legend { get; set; }

        internal int Row { get; set; }

        internal int Column { get; set; }

        /// <summary>
        /// Creates the icon of the item.
        /// </summary>
        internal void CreateElements()
        {
            this.symbol = this.Legend.CreateLegendIcon(this);
        }

        /// <summary>
        /// Measures the item, its icon beside its label, and takes that size.
        /// </summary>
        /// <returns>Size</returns>
        internal Size Measure()
        {
            Size labelSize = TextRenderer.MeasureText(this.Label, this.Legend.LabelFont);
            this.Size = new Size(this.Legend.IconWidth + IconSpacing + labelSize.Width, Math.Max(this.Legend.IconHeight, labelSize.Height));
            return this.Size;
        }

        /// <summary>
        /// Paints the icon and the label, greyed while the series is hidden.
        /// </summary>
        /// <param name="e">The paint event data.</param>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            this.symbol.Draw(e.Graphics, new Point(0, (this.Height - this.Legend.IconHeight) / 2));
            Rectangle labelBounds = new Rectangle(this.Legend.IconWidth + IconSpacing, 0, this.Width - this.Legend.IconWidth - IconSpacing, this.Height);
            TextRenderer.DrawText(e.Graphics, this.Label, this.Legend.LabelFont, labelBounds, this.Series.Visible ? this.Legend.ForeColor : Color.LightGray, TextFormatFlags.VerticalCenter);
        }

        /// <summary>
        /// Turns the series off and on when the legend toggles series.
        /// </summary>
        /// <param name="e">The event data.</param>
        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            if (this.Legend.ToggleSeriesVisible)
            {
                this.Series.Visible = !this.Series.Visible;
                this.Invalidate();
                this.Chart.Invalidate();
            }
        }
    }
}
