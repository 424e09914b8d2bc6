namespace Syncfusion.WinForms.SmithChart
{
    /// <summary>
    /// Ties a style to the chart it belongs to, so that a change of the style updates that chart.
    /// </summary>
    public class SmithChartStyleInfoIdentity
    {
        /// <summary>
        /// Initializes a new instance of SmithChartStyleInfoIdentity class.
        /// </summary>
        /// <param name="chart">The chart that owns the style.</param>
        public SmithChartStyleInfoIdentity(SfSmithChart chart)
        {
            this.Chart = chart;
        }

        internal SfSmithChart Chart { get; private set; }

        /// <summary>
        /// Lays the chart's legend out again and repaints it.
        /// </summary>
        internal void OnStyleChanged()
        {
            if (this.Chart.Legend != null)
            {
                this.Chart.Legend.ScheduleUpdate();
            }
        }
    }
}
