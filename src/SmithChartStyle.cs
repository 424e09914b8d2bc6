namespace Syncfusion.WinForms.SmithChart
{
    /// <summary>
    /// Represents the styles of the smith chart.
    /// </summary>
    public class SmithChartStyle
    {
        private readonly SfSmithChart chart;

        internal SmithChartStyle(SfSmithChart chart)
        {
            this.chart = chart;
        }

        /// <summary>
        /// Gets the style of the chart's legend.
        /// </summary>
        public LegendStyle LegendStyle
        {
            get
            {
                return this.chart.Legend.Style;
            }
        }
    }
}
