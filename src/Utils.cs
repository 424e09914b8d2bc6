using System.Drawing;

namespace Syncfusion.WinForms.SmithChart
{
    /// <summary>
    /// Helpers shared by the chart and its legend.
    /// </summary>
    internal static class Utils
    {
        private static readonly Color[] Palette =
        {
            Color.FromArgb(0, 189, 174),
            Color.FromArgb(64, 64, 65),
            Color.FromArgb(53, 124, 210),
            Color.FromArgb(229, 101, 144),
            Color.FromArgb(248, 184, 131)
        };

        /// <summary>
        /// Gets the color of a series: its own color where set, else the palette color for its index.
        /// </summary>
        /// <param name="series">The chart series.</param>
        /// <param name="index">The index of the series in the chart.</param>
        /// <returns>Color</returns>
        internal static Color GetSegmentColor(ChartSeries series, int index)
        {
            return series.Color.IsEmpty ? Palette[index % Palette.Length] : series.Color;
        }
    }
}
