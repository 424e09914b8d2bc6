namespace Syncfusion.WinForms.SmithChart
{
    /// <summary>
    /// Specifies the shape of the legend icons.
    /// </summary>
    public enum SmithChartLegendIconType
    {
        /// <summary>
        /// A filled circle.
        /// </summary>
        Circle,

        /// <summary>
        /// A filled rectangle.
        /// </summary>
        Rectangle,

        /// <summary>
        /// A filled diamond.
        /// </summary>
        Diamond
    }
}
