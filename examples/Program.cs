/*
 * Shows a 640 by 480 window whose smith chart fills it and holds three series, then runs the
 * message loop until the window closes. Each point pairs a normalised resistance with a reactance,
 * and the chart maps these onto its circle when it paints.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Syncfusion.WinForms.SmithChart;

namespace Example
{
    /// <summary>
    /// Shows a smith chart with three series and its legend.
    /// </summary>
    internal static class Program
    {
        [STAThread]
        private static void Main()
        {
            SfSmithChart chart = new SfSmithChart { Dock = DockStyle.Fill, BackColor = Color.White };
            chart.Series.Add(CreateSeries("Transmission", new PointF(0.2f, 0.5f), new PointF(0.5f, 1f), new PointF(1f, 1.5f), new PointF(2f, 2f)));
            chart.Series.Add(CreateSeries("Reflection", new PointF(0.5f, -0.5f), new PointF(1f, -1f), new PointF(2f, -1.2f), new PointF(4f, -1f)));
            // Every point has r = 1; the middle one, with x = 0, lands at the circle's centre
            // because (1 − 1)/(1 + 1) = 0.
            chart.Series.Add(CreateSeries("Matched", new PointF(1f, -0.8f), new PointF(1f, 0f), new PointF(1f, 0.8f)));

            Form form = new Form { Text = "Smith chart", ClientSize = new Size(640, 480) };
            form.Controls.Add(chart);
            Application.Run(form);
        }

        private static ChartSeries CreateSeries(string label, params PointF[] points)
        {
            ChartSeries series = new ChartSeries { Label = label };
            series.Points.AddRange(points);
            return series;
        }
    }
}
