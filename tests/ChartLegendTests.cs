/*
 * Builds a chart with three series on the horizontal axis through CreateChart, changes one legend
 * setting at a time and asserts the resulting bounds, margins or painted pixels straight after
 * each setter. Painter reaches Control's protected paint and click hooks, so that items, the
 * legend and the plot can be drawn into bitmaps and clicked without a window. LinePixel samples
 * the plot where a series' middle point lands, and IconPixel samples an item's icon, so the colors
 * of the two can be compared.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Syncfusion.WinForms.SmithChart;
using Xunit;

namespace SmithChart.Tests
{
    /// <summary>
    /// The legend's jobs and layout rules, run through a chart as the example builds it.
    /// </summary>
    public class ChartLegendTests
    {
        [Fact]
        public void ItemsFollowTheSeriesWithTheirLabelsAndLineColors()
        {
            using (SfSmithChart chart = CreateChart(600, 400))
            {
                ChartSeries colored = CreateSeries("Series 3", 4f);
                colored.Color = Color.Red;
                // Replacing an entry raises CollectionChanged, and OnSeriesChanged rebuilds every
                // legend item, so the third item now belongs to the red series.
                chart.Series[2] = colored;

                LegendItem[] items = Items(chart);
                Assert.Equal(new[] { "Series 1", "Series 2", "Series 3" }, items.Select(item => item.Label));
                using (Bitmap plot = Painter.Render(chart))
                {
                    // The plot is 600 by 360 below a 40 tall band, so the middle points fall at x
                    // 180, 300 and 408 on row 220, far enough apart that each sampled pixel
                    // belongs to one line.
                    int[] lines = chart.Series.Select(series => LinePixel(chart, plot, series)).ToArray();
                    Assert.Equal(lines, items.Select(item => IconPixel(item, 5, 5)));
                    Assert.Equal(Color.Red.ToArgb(), lines[2]);
                    // The first two series have an empty Color and so take palette entries 0 and
                    // 1; the third is red.
                    Assert.Equal(3, lines.Distinct().Count());
                }
            }
        }

        [Fact]
        public void EachDockPositionPutsTheLegendOnItsSideAndTakesThatBand()
        {
            using (SfSmithChart chart = CreateChart(800, 400))
            {
                Control legend = chart.Legend.LegendControl;
                chart.Legend.DockPosition = ChartDockPosition.Bottom;
                // The 40 tall band is a tenth of the 400 height, and the plot takes everything the
                // band leaves.
                Assert.Equal(new Rectangle(0, 360, 800, 40), legend.Bounds);
                Assert.Equal(new RectangleF(0, 0, 800, 360), chart.PlotArea);

                chart.Legend.DockPosition = ChartDockPosition.Top;
                Assert.Equal(new Rectangle(0, 0, 800, 40), legend.Bounds);
                Assert.Equal(new RectangleF(0, 40, 800, 360), chart.PlotArea);

                // A 160 wide band ends before the plot's square at 200..600, so it moves up to it.
                chart.Legend.DockPosition = ChartDockPosition.Left;
                Assert.Equal(new Rectangle(40, 0, 160, 400), legend.Bounds);
                Assert.Equal(new RectangleF(200, 0, 400, 400), chart.PlotArea);
                chart.Legend.DockPosition = ChartDockPosition.Right;
                Assert.Equal(new Rectangle(600, 0, 160, 400), legend.Bounds);
                Assert.Equal(new RectangleF(200, 0, 400, 400), chart.PlotArea);

                chart.Legend.DockPosition = ChartDockPosition.Floating;
                chart.Legend.OffsetX = 30;
                chart.Legend.OffsetY = 50;
                Assert.Equal(new Point(30, 50), legend.Location);
                Assert.Equal(new RectangleF(0, 0, 800, 400), chart.PlotArea);

                chart.Legend.DockPosition = ChartDockPosition.Top;
                chart.Legend.Width = 300;
                chart.Legend.Height = 60;
                // An explicit 300 wide band is centred on the 800 width: (800 − 300) / 2 = 250.
                Assert.Equal(new Rectangle(250, 0, 300, 60), legend.Bounds);
            }
        }

        [Fact]
        public void AlignmentMovesTheItemsWithinTheBandAndMirrorsUnderRightToLeft()
        {
            using (SfSmithChart chart = CreateChart(600, 400))
            {
                Control layout = chart.Legend.LegendLayout;
                chart.Legend.Alignment = StringAlignment.Near;
                // Near puts the layout's left 5 from the band's start, and Far puts its right at
                // 595, 5 from the end of the 600 width.
                Assert.Equal(5, layout.Left);
                chart.Legend.Alignment = StringAlignment.Far;
                Assert.Equal(595, layout.Right);
                chart.Legend.Alignment = StringAlignment.Center;
                Assert.Equal((600 - layout.Width) / 2, layout.Left);

                chart.Legend.DockPosition = ChartDockPosition.Left;
                chart.Legend.Alignment = StringAlignment.Far;
                // In a side band the alignment runs along the height, so Far ends the layout 5
                // above the bottom of 400.
                Assert.Equal(395, layout.Bottom);

                chart.Legend.DockPosition = ChartDockPosition.Top;
                chart.Legend.Alignment = StringAlignment.Near;
                // Setting RightToLeft reaches OnRightToLeftChanged, which reassigns Alignment to
                // itself, so Near now places the layout at the right end and Far at the left.
                chart.RightToLeft = RightToLeft.Yes;
                Assert.Equal(595, layout.Right);
                chart.Legend.Alignment = StringAlignment.Far;
                Assert.Equal(5, layout.Left);
            }
        }

        [Fact]
        public void WrapItemsPutsItemsThatDoNotFitOnFurtherRowsElseTheLayoutScrolls()
        {
            using (SfSmithChart chart = CreateChart(200, 400))
            {
                LegendItem[] items = Items(chart);
                // Without wrapping, all three items share row 0 and one top, and the layout
                // scrolls instead.
                Assert.All(items, item => Assert.Equal(0, item.Row));
                Assert.All(items, item => Assert.Equal(items[0].Top, item.Top));
                Assert.True(chart.Legend.LegendLayout.AutoScroll);

                chart.Legend.WrapItems = true;
                // Only two items fit across the 200 wide chart, so the third starts row 1 below
                // the first.
                Assert.Equal(new[] { 0, 0, 1 }, items.Select(item => item.Row));
                Assert.True(items[2].Top > items[0].Bottom);
                Assert.False(chart.Legend.LegendLayout.AutoScroll);
            }
        }

        [Fact]
        public void ClickingAnItemHidesAndShowsItsSeriesWhenToggleSeriesVisible()
        {
            using (SfSmithChart chart = CreateChart(600, 400))
            {
                LegendItem item = Items(chart)[0];
                int color = IconPixel(item, 5, 5);
                // The click runs LegendItem.OnClick, which flips Visible and invalidates the item
                // and the chart; the icon turns light grey and OnPaint skips the hidden series.
                Painter.Click(item);
                Assert.False(chart.Series[0].Visible);
                Assert.Equal(Color.LightGray.ToArgb(), IconPixel(item, 5, 5));
                using (Bitmap plot = Painter.Render(chart))
                {
                    Assert.NotEqual(color, LinePixel(chart, plot, chart.Series[0]));
                }

                Painter.Click(item);
                using (Bitmap plot = Painter.Render(chart))
                {
                    Assert.Equal(color, LinePixel(chart, plot, chart.Series[0]));
                }

                chart.Legend.ToggleSeriesVisible = false;
                // With toggling off the click changes nothing, so the series keeps the visibility
                // the second click gave it.
                Painter.Click(item);
                Assert.True(chart.Series[0].Visible);
            }
        }

        [Fact]
        public void IconTypeAndSizeChangeTheIconDrawnAndTheItemSize()
        {
            using (SfSmithChart chart = CreateChart(600, 400))
            {
                LegendItem item = Items(chart)[0];
                chart.Legend.IconWidth = 20;
                chart.Legend.IconHeight = 30;
                // The item is as tall as its taller part, here the 30 pixel icon, and (10, 15) is
                // the icon's centre.
                Assert.Equal(30, item.Height);
                int color = IconPixel(item, 10, 15);

                // Near the icon's corner, inside a circle, outside a diamond.
                Assert.NotEqual(color, IconPixel(item, 0, 0));
                // At (4, 6) the circle test gives 0.6² + 0.6² = 0.72, inside, while the diamond
                // test gives 0.6 + 0.6 = 1.2, outside; (0, 0) lies only in the rectangle.
                Assert.Equal(color, IconPixel(item, 4, 6));
                chart.Legend.IconType = SmithChartLegendIconType.Rectangle;
                Assert.Equal(color, IconPixel(item, 0, 0));
                chart.Legend.IconType = SmithChartLegendIconType.Diamond;
                Assert.NotEqual(color, IconPixel(item, 4, 6));
                Assert.Equal(color, IconPixel(item, 10, 15));

                int width = item.Width;
                chart.Legend.IconWidth = 40;
                // An item is its icon width plus 4 plus its label width, so 20 more icon width
                // adds 20.
                Assert.Equal(width + 20, item.Width);
            }
        }

        [Fact]
        public void StyleBorderAndSpacingAreWhatTheLegendPaintsAndMeasures()
        {
            using (SfSmithChart chart = CreateChart(600, 400))
            {
                LegendItem item = Items(chart)[0];
                int height = item.Height;
                chart.Legend.Style.LabelFont = new Font(FontFamily.GenericSansSerif, 20);
                Assert.True(item.Height > height);
                chart.Legend.Style.ForeColor = Color.Blue;
                using (Bitmap bitmap = Painter.Render(item))
                {
                    Assert.Contains(Color.Blue.ToArgb(), Enumerable.Range(0, bitmap.Width).Select(x => bitmap.GetPixel(x, item.Height / 2).ToArgb()));
                }

                chart.Legend.Style.BackColor = Color.Yellow;
                chart.Legend.Style.BorderColor = Color.Green;
                chart.Legend.Style.BorderWidth = 4;
                chart.Legend.BorderVisible = true;
                using (Bitmap bitmap = Painter.Render(chart.Legend.LegendControl))
                {
                    int middle = bitmap.Height / 2;
                    // The 4 wide pen is drawn on a rectangle inset by 2, so it covers columns 0 to
                    // 3, and the yellow fill shows from column 4.
                    Assert.Equal(Color.Green.ToArgb(), bitmap.GetPixel(0, middle).ToArgb());
                    Assert.Equal(Color.Green.ToArgb(), bitmap.GetPixel(3, middle).ToArgb());
                    Assert.Equal(Color.Yellow.ToArgb(), bitmap.GetPixel(4, middle).ToArgb());
                }

                chart.Legend.Spacing = 12;
                chart.Legend.ItemSpacing = 6;
                // Every item gets 12 above and below, the first 12 on its left, the last 12 on its
                // right, and each item before another gets 6 on its right.
                Assert.Equal(new[] { new Padding(12, 12, 6, 12), new Padding(0, 12, 6, 12), new Padding(0, 12, 12, 12) }, Items(chart).Select(legendItem => legendItem.Margin));
            }
        }

        [Fact]
        public void HidingTheLegendGivesThePlotTheWholeArea()
        {
            using (SfSmithChart chart = CreateChart(600, 400))
            {
                chart.Legend.Visible = false;
                Assert.Equal(Size.Empty, chart.Legend.LegendControl.Size);
                // A hidden legend has no size, and the plot gets the full 600 by 400 area rather
                // than a centred square.
                Assert.Equal(new RectangleF(0, 0, 600, 400), chart.PlotArea);
                chart.Legend.Visible = true;
                Assert.Equal(new Rectangle(0, 0, 600, 40), chart.Legend.LegendControl.Bounds);
                Assert.Equal(new RectangleF(0, 40, 600, 360), chart.PlotArea);
            }
        }

        [Fact]
        public void DisposingTheChartReleasesTheLegendFontAndStyleOnce()
        {
            SfSmithChart chart = CreateChart(600, 400);
            Font font = chart.Legend.Style.LabelFont;
            chart.Dispose();
            Assert.Null(chart.Legend.Style);
            // The font the legend owned has been disposed, so reading its height throws.
            Assert.Throws<ArgumentException>(() => font.GetHeight());
            chart.Legend.Dispose();
        }

        [Fact]
        public void BandStartsAtItsFirstGuessAndGrowsToTheContentPercentagePlusEight()
        {
            using (SfSmithChart chart = CreateChart(600, 400))
            {
                Control legend = chart.Legend.LegendControl;
                Assert.Equal(40, legend.Height);
                chart.Legend.DockPosition = ChartDockPosition.Floating;
                // The floating size is 40 percent of the 600 width and 20 percent of the 400
                // height.
                Assert.Equal(new Size(240, 80), legend.Size);

                // Without room before the plot's square at 100..500 the band stays at the edge.
                chart.Legend.DockPosition = ChartDockPosition.Left;
                Assert.Equal(new Rectangle(0, 0, 120, 400), legend.Bounds);
                // The 120 wide band is wider than the 100 before the square, so the plot takes the
                // 480 to its right.
                Assert.Equal(new RectangleF(120, 0, 480, 400), chart.PlotArea);

                // 60 + 2 * 8 = 76 of 400 is 19 percent, so the band takes 27.
                chart.Legend.DockPosition = ChartDockPosition.Top;
                chart.Legend.IconHeight = 60;
                // 27 percent of 400 is 108.
                Assert.Equal(108, legend.Height);

                chart.Legend.DockPosition = ChartDockPosition.Left;
                chart.Legend.IconWidth = 150;
                int percentage = Convert.ToInt32(100f * (Items(chart)[0].Width + 16) / 600);
                // In a side band the percentage is taken of the 600 width; with items 230 wide,
                // 246 of 600 rounds to 41, and the band would be 6 × 49 = 294.
                Assert.Equal(6 * (percentage + 8), legend.Width);
            }
        }

        [Fact]
        public void SecondWrappedRowAddsOneRowLessTheSpacingPlusMargin()
        {
            using (SfSmithChart chart = CreateChart(200, 400))
            {
                chart.Legend.WrapItems = true;
                // For items 20 tall, the wrapped layout would be 40 + 16 + 3 = 59 high.
                Assert.Equal((2 * Items(chart)[0].Height) + 16 + 3, chart.Legend.LegendLayout.Height);
            }
        }

        [Fact]
        public void ItemSpacingGoesOnlyBetweenItems()
        {
            using (SfSmithChart chart = CreateChart(600, 400))
            {
                chart.Legend.DockPosition = ChartDockPosition.Left;
                chart.Legend.ItemSpacing = 10;
                // Three items have two gaps of 10 between them plus 8 above and below, so items 20
                // tall would give 60 + 20 + 16 = 96.
                Assert.Equal((3 * Items(chart)[0].Height) + 20 + 16, chart.Legend.LegendLayout.Height);
            }
        }

        [Fact]
        public void ScrollbarAllowanceIsAddedWhereItFitsElseTakenAway()
        {
            using (SfSmithChart chart = CreateChart(600, 400))
            {
                chart.Legend.DockPosition = ChartDockPosition.Floating;
                chart.Legend.Width = 100;
                // The layout is 10 narrower than the 100 wide legend, and 17 is added to the
                // height of one row plus 16.
                Assert.Equal(new Size(90, Items(chart)[0].Height + 16 + 17), chart.Legend.LegendLayout.Size);
                chart.Legend.Height = 30;
                // At a legend height of 30 the layout's 90 by 20 box loses 17 in each direction,
                // leaving 73 by 3.
                Assert.Equal(new Size(90 - 17, 20 - 17), chart.Legend.LegendLayout.Size);
            }
        }

        private static SfSmithChart CreateChart(int width, int height)
        {
            // The size is set before any series is added, because RefreshArea returns early on an
            // empty client area, and each Add rebuilds the legend and lays the chart out.
            SfSmithChart chart = new SfSmithChart { Size = new Size(width, height) };
            chart.Series.Add(CreateSeries("Series 1", 0.2f));
            chart.Series.Add(CreateSeries("Series 2", 1f));
            chart.Series.Add(CreateSeries("Series 3", 4f));
            return chart;
        }

        /// <summary>
        /// Three points on the horizontal axis, the middle one at resistance r.
        /// </summary>
        private static ChartSeries CreateSeries(string label, float r)
        {
            ChartSeries series = new ChartSeries { Label = label };
            // All points have x = 0, so each series is a short segment on the horizontal axis; for
            // r = 4 the points have r 3.2, 4 and 5.
            series.Points.AddRange(new[] { new PointF(r * 0.8f, 0), new PointF(r, 0), new PointF(r * 1.25f, 0) });
            return series;
        }

        private static LegendItem[] Items(SfSmithChart chart)
        {
            return chart.Legend.LegendLayout.Controls.Cast<LegendItem>().ToArray();
        }

        /// <summary>
        /// The plot's pixel at the series' middle point, placed at Γ = (r − 1)/(r + 1).
        /// </summary>
        private static int LinePixel(SfSmithChart chart, Bitmap plot, ChartSeries series)
        {
            RectangleF area = chart.PlotArea;
            float r = series.Points[1].X;
            float radius = Math.Min(area.Width, area.Height) / 2;
            // With x = 0, OnPaint's (r² − 1)/(r + 1)² reduces to (r − 1)/(r + 1), so r = 1 lands
            // on the centre.
            float x = area.X + (area.Width / 2) + (radius * (r - 1) / (r + 1));
            return plot.GetPixel((int)x, (int)(area.Y + (area.Height / 2))).ToArgb();
        }

        /// <summary>
        /// The item's pixel at (x, y) from the top left corner of its icon.
        /// </summary>
        private static int IconPixel(LegendItem item, int x, int y)
        {
            using (Bitmap bitmap = Painter.Render(item))
            {
                // This is the same vertical offset at which LegendItem.OnPaint centres the icon.
                return bitmap.GetPixel(x, ((item.Height - item.Legend.IconHeight) / 2) + y).ToArgb();
            }
        }

        /// <summary>
        /// Paints and clicks controls the way Windows Forms does.
        /// </summary>
        private sealed class Painter : Control
        {
            internal static Bitmap Render(Control control)
            {
                Bitmap bitmap = new Bitmap(control.Width, control.Height);
                using (Graphics graphics = Graphics.FromImage(bitmap))
                using (Painter painter = new Painter())
                {
                    PaintEventArgs e = new PaintEventArgs(graphics, control.ClientRectangle);
                    // Painting the background first fills the control's back color into the bitmap
                    // before its own drawing.
                    painter.InvokePaintBackground(control, e);
                    painter.InvokePaint(control, e);
                }

                return bitmap;
            }

            internal static void Click(Control control)
            {
                using (Painter painter = new Painter())
                {
                    // InvokeOnClick raises the target's OnClick, so LegendItem's toggle runs
                    // without a mouse.
                    painter.InvokeOnClick(control, EventArgs.Empty);
                }
            }
        }
    }
}
