using System.Drawing;
using System.Windows.Forms;

namespace Syncfusion.WinForms.SmithChart
{
    /// <summary>
    /// Represents the legend area of the chart, which holds the legend layout.
    /// </summary>
    internal class LegendControl : Control
    {
        internal ChartLegend Legend { get; set; }

        /// <summary>
        /// Paints the legend's back color and, when visible, its border.
        /// </summary>
        /// <param name="e">The paint event data.</param>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (!this.Legend.BackColor.IsEmpty)
            {
                using (SolidBrush brush = new SolidBrush(this.Legend.BackColor))
                {
                    e.Graphics.FillRectangle(brush, this.ClientRectangle);
                }
            }

            if (this.Legend.BorderVisible)
            {
                int borderWidth = this.Legend.BorderWidth;
                using (Pen pen = new Pen(this.Legend.BorderColor, borderWidth))
                {
                    e.Graphics.DrawRectangle(pen, borderWidth / 2f, borderWidth / 2f, this.Width - borderWidth, this.Height - borderWidth);
                }
            }
        }
    }
}
