namespace Syncfusion.WinForms.SmithChart
{
    /// <summary>
    /// Specifies where the legend is placed in the chart.
    /// </summary>
    public enum ChartDockPosition
    {
        /// <summary>
        /// Above the plot.
        /// </summary>
        Top,

        /// <summary>
        /// Below the plot.
        /// </summary>
        Bottom,

        /// <summary>
        /// Left of the plot.
        /// </summary>
        Left,

        /// <summary>
        /// Right of the plot.
        /// </summary>
        Right,

        /// <summary>
        /// Over the plot, at the legend's OffsetX and OffsetY.
        /// </summary>
        Floating
    }
}
