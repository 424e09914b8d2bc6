/*
 * Holds the smith chart legend's settings and lays out the legend's controls inside the chart. The
 * constructor nests a LegendLayout, which holds the LegendItem controls, inside a LegendControl,
 * and GetLayout hands that outer control to the chart. Most property setters call ScheduleUpdate,
 * which refreshes the chart area and repaints the legend. Measure takes the area still free for
 * the plot and computes the legend Bounds from the dock position. It then assigns each item a row
 * and column, and sets item margins plus the layout's size, location and scrolling. It returns the
 * area left once the legend's strip is removed, and the dock-specific steps may enlarge Bounds
 * partway through.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Syncfusion.WinForms.SmithChart
{
    /// <summary>
    /// Represents the smith chart legend.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class ChartLegend : IDisposable
    {
        /// <summary>
        /// Pixels reserved on the cross axis when the layout may show a scrollbar; added to or
        /// subtracted from the layout width or height.
        /// </summary>
        private const int ScrollbarSize = 17;
        /// <summary>
        /// Small gap in pixels: the default ItemSpacing, the bottom margin of items above the last
        /// row in top/bottom docking, and part of the height added on the first wrap.
        /// </summary>
        private const int Margin = 3;
        /// <summary>
        /// Inset in pixels between the edges of Bounds and the layout panel, used when clamping the
        /// panel and for Near/Far alignment.
        /// </summary>
        private const int LegendMargin = 5;

        /// <summary>
        /// Zero means automatic: the Calculate*DesiredArea methods then size the legend as a
        /// percentage of AvailableRectangle instead of using this value.
        /// </summary>
        private int height;
        private int width;
        private bool visible = true;
        private int iconHeight = 10;
        private int iconWidth = 10;
        private SmithChartLegendIconType iconType;
        private ChartDockPosition dockPosition = ChartDockPosition.Top;
        /// <summary>
        /// In Floating dock mode, Measure places LegendControl at (OffsetX, OffsetY) rather than at
        /// the Bounds origin.
        /// </summary>
        private int offsetX;
        private int offsetY;
        private StringAlignment alignment = StringAlignment.Center;
        private bool wrapItems;
        /// <summary>
        /// Released in Dispose(bool); the LabelFont property reads the chart's legend style instead
        /// of this field.
        /// </summary>
        private Font labelFont = new Font("Segoe UI", 12);
        private LegendStyle style;
        /// <summary>
        /// Gap between neighbouring items, applied as a right margin in rows and a bottom margin in
        /// columns; starts at Margin (3).
        /// </summary>
        private int itemSpacing = Margin;
        /// <summary>
        /// Padding between the legend's border and its outer items; it is also counted twice in
        /// each item's measured cross size.
        /// </summary>
        private int spacing = 8;
        private bool borderVisible = false;
        private bool toggleSeriesVisible = true;

        /// <summary>
        /// Initializes a new instance of Legend class.
        /// </summary>
        public ChartLegend(SfSmithChart chart)
        {
            // Chart is assigned first because the style below is built from it and the Alignment
            // setter reads its RightToLeft.
            Chart = chart;
            LegendLayout = new LegendLayout
            {
                Legend = this
            };
            // LegendControl is the outer control returned by GetLayout, and LegendLayout sits
            // inside it as a child, so the items move with the outer control.
            LegendControl = new LegendControl() { Legend = this };
            LegendControl.Controls.Add(LegendLayout);
            style = new LegendStyle(new SmithChartStyleInfoIdentity(chart));
        }

        /// <summary>
        /// Defines the legend visibility.
        /// </summary>
        [Description("Specifies the legend visibility.")]
        [DefaultValue(typeof(bool), "true")]
        public bool Visible
        {
            get
            {
                return this.visible;
            }

            set
            {
                // The setter returns early when the value is unchanged, so repeated assignments do
                // not trigger a chart refresh.
                if (value != this.visible)
                {
                    this.visible = value;
                    if (this.visible)
                    {
                        // Shows or hides the host control together with the flag. Measure also
                        // collapses the control to zero size while the legend is hidden.
                        LegendControl.Visible = true;
                    }
                    else
                        LegendControl.Visible = false;
                    ScheduleUpdate();
                }
            }
        }

        /// <summary>
        /// Defines the icon type of legend.
        /// </summary>
        [Description("Specifies the legend icon type.")]
        [DefaultValue(typeof(SmithChartLegendIconType), "Circle")]
        public SmithChartLegendIconType IconType
        {
            get
            {
                return this.iconType;
            }

            set
            {
                if (this.iconType != value)
                {
                    this.iconType = value;
                    ScheduleUpdate();
                }
            }
        }

        /// <summary>
        /// Defines the visibility of the series on toggling its legend item.
        /// </summary>
        [Description("Specifies the series visibility on legend item toggle.")]
        [DefaultValue(typeof(bool), "true")]
        public bool ToggleSeriesVisible
        {
            get
            {
                return this.toggleSeriesVisible;
            }

            set
            {
                // The setter only stores the value and schedules no refresh; the flag is read when
                // a legend item is toggled.
                this.toggleSeriesVisible = value;
            }
        }

        /// <summary>
        /// Defines the width of the legend.
        /// </summary>
        [Description("Specifies the legend width.")]
        [DefaultValue(0)]
        public int Width
        {
            get
            {
                return this.width;
            }

            set
            {
                // Setting 0 returns the legend to automatic width; any other value is used as a
                // fixed pixel width by the Calculate*DesiredArea methods.
                if (this.width != value)
                {
                    this.width = value;
                    ScheduleUpdate();
                }
            }
        }

        /// <summary>
        /// Defines the height of the legend.
        /// </summary>
        [Description("Specifies the legend height.")]
        [DefaultValue(0)]
        public int Height
        {
            get
            {
                return this.height;
            }

            set
            {
                if (this.height != value)
                {
                    this.height = value;
                    ScheduleUpdate();
                }
            }
        }

        /// <summary>
        /// Defines the height of the legend icon height.
        /// </summary>
        [Description("Specifies the legend icon height.")]
        [DefaultValue(typeof(int), "10")]
        public int IconHeight
        {
            get
            {
                return this.iconHeight;
            }

            set
            {
                if (this.iconHeight != value)
                {
                    this.iconHeight = value;
                    ScheduleUpdate();
                }
            }
        }

        /// <summary>
        /// Defines the width of the legend icon width.
        /// </summary>
        [Description("Specifies the legend icon width.")]
        [DefaultValue(typeof(int), "10")]
        public int IconWidth
        {
            get
            {
                return this.iconWidth;
            }

            set
            {
                if (this.iconWidth != value)
                {
                    this.iconWidth = value;
                    ScheduleUpdate();
                }
            }
        }

        /// <summary>
        /// Defines the dock position of the legend.
        /// </summary>
        [Description("Specifies the legend dock position.")]
        [DefaultValue(typeof(ChartDockPosition), "Top")]
        public ChartDockPosition DockPosition
        {
            get
            {
                return this.dockPosition;
            }

            set
            {
                // Changing the dock position asks the layout to update its orientation instead of
                // calling ScheduleUpdate. The null check skips that call while no layout exists.
                if (this.dockPosition != value)
                {
                    this.dockPosition = value;
                    if (LegendLayout != null)
                    {
                        this.LegendLayout.UpdateOrientation();
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the x-position in float mode.
        /// </summary>
        [Description("Specifies the legend x position in float mode.")]
        [DefaultValue(0)]
        public int OffsetX
        {
            get
            {
                return this.offsetX;
            }

            set
            {
                if (this.offsetX != value)
                {
                    this.offsetX = value;
                    // Only the floating position is updated here. These offsets take effect in
                    // Measure only when DockPosition is Floating.
                    if (LegendLayout != null)
                    {
                        this.LegendLayout.UpdateLegendFloatingPosition();
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the y-position in float mode.
        /// </summary>
        [Description("Specifies the legend y position in float mode.")]
        [DefaultValue(0)]
        public int OffsetY
        {
            get
            {
                return this.offsetY;
            }

            set
            {
                if (this.offsetY != value)
                {
                    this.offsetY = value;
                    if (LegendLayout != null)
                    {
                        this.LegendLayout.UpdateLegendFloatingPosition();
                    }
                }
            }
        }

        /// <summary>
        /// Defines start,middle and end alignment of the legend.
        /// </summary>
        [Description("Specifies the legend alignment.")]
        [DefaultValue(StringAlignment.Center)]
        public StringAlignment Alignment
        {
            get
            {
                return this.alignment;
            }

            set
            {
                // Under right-to-left, InternalLegendAlignment holds the mirrored value (Near
                // becomes Far, Far becomes Near, Center stays) and the layout reads it instead of
                // Alignment. The chart runs this setter again whenever its RightToLeft changes, so
                // the mirror follows the current direction.
                if (this.Chart.RightToLeft == RightToLeft.Yes)
                {
                    switch (value)
                    {
                        case StringAlignment.Near:
                            InternalLegendAlignment = StringAlignment.Far;
                            break;
                        case StringAlignment.Center:
                            InternalLegendAlignment = StringAlignment.Center;
                            break;
                        case StringAlignment.Far:
                            InternalLegendAlignment = StringAlignment.Near;
                            break;
                    }
                }
                // The stored Alignment stays the value the caller gave, even under right-to-left.
                // ScheduleUpdate runs even when the value is unchanged, so re-assigning the same
                // alignment still refreshes the chart.
                if (this.alignment != value)
                {
                    this.alignment = value;
                }

                ScheduleUpdate();
            }
        }

        /// <summary>
        /// Defines the legend items to wrap or not.
        /// </summary>
        [Description("Specifies whether to wrap legend items or not. ")]
        [DefaultValue(false)]
        public bool WrapItems
        {
            get
            {
                return this.wrapItems;
            }

            set
            {
                if (this.wrapItems != value)
                {
                    this.wrapItems = value;
                    // Wrapping is passed on to the layout and scrolling is turned off.
                    // MeasureTopBottomLegendPosition turns AutoScroll back on when the wrapped
                    // rows or the width need it.
                    LegendLayout.WrapContents = value;
                    LegendLayout.AutoScroll = false;
                    ScheduleUpdate();
                }
            }
        }

        /// <summary>
        /// Defines the style of the legend.
        /// </summary>
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Description("Specifies the appearance of the smith chart legend.")]
        public LegendStyle Style
        {
            get
            {
                return this.style;
            }

            set
            {
                this.style = value;
            }
        }

        /// <summary>
        /// Defines the spacing between legend items.
        /// </summary>
        [Description("Specifies the spacing between legend items.")]
        public int ItemSpacing
        {
            get
            {
                return this.itemSpacing;
            }

            set
            {
                if (this.itemSpacing != value)
                {
                    this.itemSpacing = value;
                    ScheduleUpdate();
                }
            }
        }

        /// <summary>
        /// Defines the spacing between legend border and its items.
        /// </summary>
        [Description("Specifies the spacing between legend border and its items.")]
        public int Spacing
        {
            get
            {
                return this.spacing;
            }

            set
            {
                if (this.spacing != value)
                {
                    this.spacing = value;
                    ScheduleUpdate();
                }
            }
        }

        /// <summary>
        /// Defines the legend border visibility.
        /// </summary>
        [Description("Specifies the legend border visibility.")]
        [DefaultValue(typeof(bool), "false")]
        public bool BorderVisible
        {
            get
            {
                return this.borderVisible;
            }

            set
            {
                if (value != this.borderVisible)
                {
                    this.borderVisible = value;
                    ScheduleUpdate();
                }
            }
        }

        #region internal members

        /// <summary>
        /// Set by MeasureLegendItems. In top, bottom and floating docking it holds the index of the
        /// last row; in left and right docking it holds the item count of the last column.
        /// </summary>
        internal int RowCount { get; set; }

        /// <summary>
        /// Set by MeasureLegendItems. In top, bottom and floating docking it holds the item count
        /// of the last row; in left and right docking it holds the index of the last column.
        /// </summary>
        internal int ColumnCount { get; set; }

        /// <summary>
        /// Gets the font of the legend label.
        /// </summary>
        [Description("Specifies the font for the label in smith chart legend.")]
        [DefaultValue(typeof(Font), "Segoe UI Semibold, 10, FontStyle.Regular")]
        internal Font LabelFont
        {
            // Reads the font from the chart's legend style instead of the labelFont field, so
            // style changes on the chart apply here.
            get
            {
                return this.Chart.Style.LegendStyle.LabelFont;
            }
        }

        /// <summary>
        /// Gets the fore color of the legend.
        /// </summary>
        [Description("Specifies the fore color for chart legend.")]
        [DefaultValue(typeof(Color), "#333333")]
        internal Color ForeColor
        {
            get
            {
                return this.Chart.Style.LegendStyle.ForeColor;
            }
        }

        /// <summary>
        /// Gets the back color of the legend.
        /// </summary>
        [Description("Specifies back color for the chart legend.")]
        [DefaultValue(typeof(Color), "")]
        internal Color BackColor
        {
            get
            {
                return this.Chart.Style.LegendStyle.BackColor;
            }
        }

        /// <summary>
        /// Gets the border color of the legend.
        /// </summary>
        [Description("Specifies border color for the chart legend.")]
        [DefaultValue(typeof(Color), "#858585")]
        internal Color BorderColor
        {
            get
            {
                return this.Chart.Style.LegendStyle.BorderColor;
            }
        }

        /// <summary>
        /// Gets the border width of the legend.
        /// </summary>
        [Description("Specifies border width for the chart legend.")]
        [DefaultValue(typeof(int), "2")]
        internal int BorderWidth
        {
            get
            {
                return this.Chart.Style.LegendStyle.BorderWidth;
            }
        }

        /// <summary>
        /// Cleared on every MeasureDesiredRectangle call. Set to true only when Left or Right
        /// docking snaps Bounds against the edge of tempAreaRect.
        /// </summary>
        internal bool IsAreaRectCalculated { get; set; }

        /// <summary>
        /// Mirrored alignment used by the measure methods only under right-to-left. Until the
        /// Alignment setter runs with RightToLeft.Yes it keeps the enum default, Near.
        /// </summary>
        internal StringAlignment InternalLegendAlignment { get; set; }

        /// <summary>
        /// The legend's rectangle in the chart. Its size becomes LegendControl's size, and layout
        /// positions computed from Bounds.Width and Bounds.Height are relative to that control.
        /// </summary>
        internal RectangleF Bounds { get; set; }

        internal LegendLayout LegendLayout { get; set; }

        internal SfSmithChart Chart { get; set; }

        /// <summary>
        /// The area passed to Measure; all percentage-based sizes and the returned remaining area
        /// are derived from it.
        /// </summary>
        internal RectangleF AvailableRectangle { get; set; }

        internal LegendControl LegendControl { get; set; }

        /// <summary>
        /// Center keeps the already centred x. Near pins the panel LegendMargin from the left, and
        /// Far pins it LegendMargin from the right. Example: Bounds.Width 400 and layoutWidth 150
        /// with Far gives 400 - 150 - 5 = 245. The final return covers values outside the three
        /// enum members.
        /// </summary>
        private float OnCalculateLegendLayoutXPosition(float xPosition, float layoutWidth, StringAlignment alignment)
        {
            switch (alignment)
            {
                case StringAlignment.Center:
                    return xPosition;
                case StringAlignment.Near:
                    return LegendMargin;
                case StringAlignment.Far:
                    return Bounds.Width - layoutWidth - LegendMargin;
            }

            return xPosition;
        }

        /// <summary>
        /// The vertical counterpart of the x helper, used for left and right docking. Example:
        /// Bounds.Height 300 and layoutHeight 100 with Far gives 300 - 100 - 5 = 195; Near gives 5.
        /// </summary>
        private float OnCalculateLegendLayoutYPosition(float yPosition, float layoutHeight, StringAlignment alignment)
        {
            switch (alignment)
            {
                case StringAlignment.Center:
                    return yPosition;
                case StringAlignment.Near:
                    return LegendMargin;
                case StringAlignment.Far:
                    return Bounds.Height - layoutHeight - LegendMargin;
            }

            return yPosition;
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Disposes the memory
        /// </summary>
        /// <param name="disposing">An instance of Bool whether to dispose or not.</param>
        private void Dispose(bool disposing)
        {
            // Resources are released only on the disposing path. Each field is set to null so a
            // second Dispose call skips it.
            if (disposing)
            {
                if (this.labelFont != null)
                {
                    this.labelFont.Dispose();
                    this.labelFont = null;
                }

                if (this.style != null)
                {
                    this.style.Dispose();
                    this.style = null;
                }
            }
        }

        /// <summary>
        /// Measure the legend items.
        /// </summary>
        /// <returns>SizeF</returns>
        private SizeF MeasureLegendItems()
        {
            //// Store the total legend size
            SizeF availableLegendSize = SizeF.Empty;
            // row and column count the position of the current item. rowTop and columnLeft start
            // at Spacing, the top and left margin of the first line, so an item whose current
            // Location is further down or right has been placed on a new line by the layout.
            int row = 0;
            float rowTop = Spacing;
            float columnLeft = Spacing;
            int column = 0;

            //// Get each legend item to calculate the items size.
            for (int i = 0; i < this.LegendLayout.Controls.Count; i++)
            {
                // Controls in the layout that are not LegendItem are skipped and do not affect the
                // size or the counters.
                if (this.LegendLayout.Controls[i] is LegendItem legendItem)
                {
                    switch (DockPosition)
                    {
                        case ChartDockPosition.Top:
                        case ChartDockPosition.Bottom:
                        case ChartDockPosition.Floating:
                            availableLegendSize = this.MeasureHorizontalOrientationLegendItems(availableLegendSize, legendItem, i);
                            legendItem.Row = row;
                            legendItem.Column = column;
                            // A new row is detected only when wrapping is on, the item sits below
                            // the current row's top, and the accumulated width has reached
                            // Bounds.Width. The item then moves to column 0 of the next row.
                            if (this.WrapItems && legendItem.Location.Y > rowTop && availableLegendSize.Width >= this.Bounds.Width)
                            {
                                row++;
                                column = 0;
                                // Height grows only on the first wrap, by one more item height
                                // plus Margin, because the running height already holds both
                                // Spacing paddings. Example: item height 20 and Spacing 8 give 36,
                                // then 36 + (36 - 16 + 3) = 59. Further rows add nothing and are
                                // left to scrolling.
                                if (row < 2)
                                {
                                    availableLegendSize.Height += availableLegendSize.Height - (2 * Spacing) + Margin;
                                }

                                // Later wraps are measured against this row's top, so each new
                                // line is counted once.
                                rowTop = legendItem.Location.Y;
                                legendItem.Row = row;
                                legendItem.Column = column;
                            }

                            // After the loop, column equals the number of items in the last row.
                            column++;
                            break;
                        case ChartDockPosition.Left:
                        case ChartDockPosition.Right:
                            availableLegendSize = this.MeasureVerticalOrientationLegendItems(availableLegendSize, legendItem, i);
                            legendItem.Row = row;
                            legendItem.Column = column;
                            // Vertical wrapping starts a new column whenever the item's X is past
                            // the current column's left edge; unlike the horizontal case, no size
                            // check applies.
                            if (this.WrapItems && legendItem.Location.X > columnLeft)
                            {
                                column++;
                                row = 0;
                                columnLeft = legendItem.Location.X;
                                legendItem.Row = row;
                                legendItem.Column = column;
                            }

                            // After the loop, row equals the number of items in the last column.
                            row++;
                            break;
                    }
                }
            }

            this.RowCount = row;
            this.ColumnCount = column;

            switch (DockPosition)
            {
                case ChartDockPosition.Top:
                case ChartDockPosition.Bottom:
                case ChartDockPosition.Floating:
                    // Side padding is added only while the content is narrower than the available
                    // width. A wrapped row already clamped to AvailableRectangle.Width gets none.
                    if (availableLegendSize.Width < this.AvailableRectangle.Width)
                    {
                        availableLegendSize.Width += 2 * Spacing;
                    }

                    break;
                case ChartDockPosition.Left:
                case ChartDockPosition.Right:
                    // Top and bottom padding is added only while the content is shorter than the
                    // available height.
                    if (availableLegendSize.Height < this.AvailableRectangle.Height)
                    {
                        availableLegendSize.Height += 2 * Spacing;
                    }

                    break;
            }

            return availableLegendSize;
        }

        /// <summary>
        /// Measure the vertical orientation legend items.
        /// </summary>
        /// <param name="legendSize">An isntance of SizeF</param>
        /// <param name="chartLegendItem">An instance of ChartLegendItem</param>
        /// <param name="itemIndex">An instance of all legend items</param>
        /// <returns>SizeF</returns>
        private SizeF MeasureVerticalOrientationLegendItems(SizeF legendSize, LegendItem chartLegendItem, int itemIndex)
        {
            // Width is the widest item plus Spacing on both sides. Height sums the item heights
            // plus ItemSpacing before every item after the first. Example: items 60x20, 80x20 and
            // 70x20 with Spacing 8 and ItemSpacing 3 give 96 x 66, and MeasureLegendItems then
            // adds 16 to the height if it fits.
            var chartLegendItemSize = chartLegendItem.Measure();

            int width = chartLegendItemSize.Width + (Spacing * 2);
            legendSize.Width = Math.Max(legendSize.Width, width);
            legendSize.Height += chartLegendItemSize.Height;

            if (itemIndex != 0)
            {
                legendSize.Height += ItemSpacing;
            }

            return legendSize;
        }

        /// <summary>
        /// Measure the horizontal orientation legend items.
        /// </summary>
        /// <param name="legendSize">An isntance of SizeF</param>
        /// <param name="chartLegendItem">An instance of ChartLegendItem</param>
        /// <param name="itemIndex">An instance of all legend items</param>
        /// <returns>SizeF</returns>
        private SizeF MeasureHorizontalOrientationLegendItems(SizeF legendSize, LegendItem chartLegendItem, int itemIndex)
        {
            var chartLegendItemSize = chartLegendItem.Measure();

            // Height is the tallest item plus Spacing above and below, and width is the running
            // sum of item widths.
            int height = chartLegendItemSize.Height + (Spacing * 2);
            legendSize.Height = Math.Max(legendSize.Height, height);

            legendSize.Width += chartLegendItemSize.Width;

            // With wrapping, the width after each gap is capped at AvailableRectangle.Width, so a
            // wrapped legend never reports a width beyond the free area. The first item is added
            // without the cap.
            if (this.WrapItems)
            {
                if (itemIndex != 0)
                {
                    legendSize.Width += ItemSpacing;
                    if (legendSize.Width > AvailableRectangle.Width)
                    {
                        legendSize.Width = AvailableRectangle.Width;
                    }
                }
            }
            else if (itemIndex != 0)
            {
                legendSize.Width += ItemSpacing;
            }

            return legendSize;
        }

        /// <summary>
        /// Measures the legend position in Top and Bottom.
        /// </summary>
        /// <param name="legendLayoutSize">An Instance of SizeF.</param>
        /// <param name="tempAreaRect">An instance of RectangleF.</param>
        /// <returns>RectangleF.</returns>
        private RectangleF MeasureTopBottomLegendPosition(SizeF legendLayoutSize, RectangleF tempAreaRect)
        {
            float x;
            float y;
            float width;
            float height;
            RectangleF resultantArea = RectangleF.Empty;

            // Under right-to-left the mirrored InternalLegendAlignment is used, otherwise
            // Alignment.
            StringAlignment alignment = this.Chart.RightToLeft == RightToLeft.Yes ? this.InternalLegendAlignment : this.Alignment;
            for (int i = 0; i < this.LegendLayout.Controls.Count; i++)
            {
                // Every control in the layout is treated as a LegendItem, using the Row and Column
                // values that MeasureLegendItems just assigned.
                LegendItem legendItem = this.LegendLayout.Controls[i] as LegendItem;
                // Last row: its items get a Spacing bottom margin, and a Spacing top margin only
                // when it is also row 0, so the legend is one line. Example: one row of three
                // items with Spacing 8 and ItemSpacing 3 gives (8,8,3,8), (0,8,3,8) and (0,8,8,8).
                if (legendItem.Row == this.RowCount)
                {
                    int firstPadding = legendItem.Row == 0 ? Spacing : 0;
                    if (legendItem.Column == 0)
                    {
                        legendItem.Margin = new Padding(Spacing, firstPadding, ItemSpacing, Spacing);
                    }
                    else if (i == this.LegendLayout.Controls.Count - 1)
                    {
                        legendItem.Margin = new Padding(0, firstPadding, Spacing, Spacing);
                    }
                    else
                    {
                        legendItem.Margin = new Padding(0, firstPadding, ItemSpacing, Spacing);
                    }
                }
                else if (legendItem.Row == 0)
                {
                    if (legendItem.Column == 0)
                    {
                        legendItem.Margin = new Padding(Spacing, Spacing, ItemSpacing, Margin);
                    }
                    else if (i == this.LegendLayout.Controls.Count - 1)
                    {
                        legendItem.Margin = new Padding(0, Spacing, Spacing, Margin);
                    }
                    else
                    {
                        legendItem.Margin = new Padding(0, Spacing, ItemSpacing, Margin);
                    }
                }
                else
                {
                    if (legendItem.Column == 0)
                    {
                        legendItem.Margin = new Padding(Spacing, 0, ItemSpacing, Margin);
                    }
                    else if (i == this.LegendLayout.Controls.Count - 1)
                    {
                        legendItem.Margin = new Padding(0, 0, Spacing, Margin);
                    }
                    else
                    {
                        legendItem.Margin = new Padding(0, 0, ItemSpacing, Margin);
                    }
                }
            }

            width = legendLayoutSize.Width;
            height = legendLayoutSize.Height;

            // MeasureLegendItems adds height for only one wrapped row, so three or more rows
            // (RowCount of 2 or more) always need vertical scrolling.
            if (this.WrapItems && this.RowCount >= 2)
            {
                this.LegendLayout.AutoScroll = true;
            }

            // The content is wider than the legend. Unwrapped items scroll horizontally, and room
            // for the scrollbar is added to the height. When Height or Width is automatic and too
            // small, Bounds is recomputed at 20 percent instead of the initial 10. For top and
            // bottom docking this enlarges only the height.
            if (width > this.Bounds.Width)
            {
                if (!WrapItems)
                {
                    this.LegendLayout.AutoScroll = true;
                }

                height = height + ScrollbarSize;
                if (this.Height == 0)
                {
                    if (this.Bounds.Height < height)
                    {
                        this.MeasureDesiredRectangle(20, tempAreaRect);
                    }
                }

                if (this.Width == 0)
                {
                    if (this.Bounds.Width < width && this.WrapItems)
                    {
                        this.MeasureDesiredRectangle(20, tempAreaRect);
                    }
                }
            }

            // The content is still taller than Bounds, which may just have been recomputed. The
            // needed height is turned into a percentage of the available height, rounded by
            // Convert.ToInt32, plus 8. Example: height 59 in 400 gives 14.75, rounded to 15, so 23
            // percent and a Bounds height of 92.
            if (height > this.Bounds.Height)
            {
                if (this.RowCount < 2)
                {
                    int percentage = Convert.ToInt32(100 * height / this.AvailableRectangle.Height);
                    if (this.LegendLayout.AutoScroll)
                    {
                        // A scrollbar turned on above takes width, so it is counted before
                        // checking whether the automatic width still fits.
                        width += ScrollbarSize;
                    }

                    if (this.Width == 0)
                    {
                        if (this.Bounds.Width < width)
                        {
                            this.MeasureDesiredRectangle(20, tempAreaRect);
                        }
                    }

                    if (this.Height == 0)
                    {
                        if (this.Bounds.Height < height)
                        {
                            this.MeasureDesiredRectangle(percentage + 8, tempAreaRect);
                        }
                    }
                }
                else
                {
                    // With three or more rows the height is always recomputed from the content
                    // height, whatever the Height setting.
                    int percentage = Convert.ToInt32(100 * height / this.AvailableRectangle.Height);
                    this.MeasureDesiredRectangle(percentage + 8, tempAreaRect);
                }
            }

            // The panel is clamped to Bounds less LegendMargin on each side. Bounds may have
            // changed in the steps above, so this order matters.
            width = Math.Min(this.Bounds.Width - (LegendMargin * 2), width);
            height = Math.Min(this.Bounds.Height - (LegendMargin * 2), height);
            // The panel is centred in Bounds. x is floored at 0 and y at LegendMargin when the
            // panel fills the space.
            x = this.Bounds.Width / 2 - width / 2;
            x = x > 0 ? x : 0;

            y = this.Bounds.Height / 2 - height / 2;
            y = y > 0 ? y : LegendMargin;

            // Only the horizontal position follows the alignment; in top and bottom docking the
            // vertical position stays centred.
            x = this.OnCalculateLegendLayoutXPosition(x, width, alignment);

            this.LegendLayout.Size = new Size((int)width, (int)height);
            this.LegendLayout.Location = new Point((int)x, (int)y);

            // The remaining area keeps the full width and loses Bounds.Height. Top docking moves
            // its origin down, and Bottom keeps it. Example: AvailableRectangle (0,0,600,400) with
            // Bounds.Height 40 and Top docking gives (0,40,600,360).
            SizeF size = new SizeF(this.AvailableRectangle.Width, this.AvailableRectangle.Height - this.Bounds.Height);
            if (this.DockPosition == ChartDockPosition.Top)
            {
                resultantArea = new RectangleF(new PointF(this.AvailableRectangle.X, this.AvailableRectangle.Y + this.Bounds.Height), size);
            }
            else if (this.DockPosition == ChartDockPosition.Bottom)
            {
                resultantArea = new RectangleF(new PointF(this.AvailableRectangle.X, this.AvailableRectangle.Y), size);
            }

            return resultantArea;
        }

        /// <summary>
        /// Measures the legend position in Left and Right.
        /// </summary>
        /// <param name="legendLayoutSize">An Instance of SizeF.</param>
        /// <param name="tempAreaRect">An instance of RectangleF.</param>
        /// <returns>RectangleF.</returns>
        private RectangleF MeasureLeftRightLegendPosition(SizeF legendLayoutSize, RectangleF tempAreaRect)
        {
            RectangleF resultantArea = RectangleF.Empty;
            float x;
            float y;
            float width;
            float height;
            StringAlignment alignment = this.Chart.RightToLeft == RightToLeft.Yes ? this.InternalLegendAlignment : this.Alignment;
            for (int i = 0; i < this.LegendLayout.Controls.Count; i++)
            {
                LegendItem legendItem = this.LegendLayout.Controls[i] as LegendItem;
                if (legendItem.Column == this.ColumnCount)
                {
                    int firstPadding = legendItem.Column == 0 ? Spacing : 0;
                    if (legendItem.Row == 0)
                    {
                        legendItem.Margin = new Padding(firstPadding, Spacing, Spacing, ItemSpacing);
                    }
                    else if (i == this.LegendLayout.Controls.Count - 1)
                    {
                        legendItem.Margin = new Padding(firstPadding, 0, Spacing, Spacing);
                    }
                    else
                    {
                        legendItem.Margin = new Padding(firstPadding, 0, Spacing, ItemSpacing);
                    }
                }
                else
                {
                    if (legendItem.Column == 0)
                    {
                        if (legendItem.Row == 0)
                        {
                            legendItem.Margin = new Padding(Spacing, Spacing, 0, ItemSpacing);
                        }
                        else if (i == this.LegendLayout.Controls.Count - 1)
                        {
                            legendItem.Margin = new Padding(Spacing, 0, 0, Spacing);
                        }
                        else
                        {
                            legendItem.Margin = new Padding(Spacing, 0, 0, ItemSpacing);
                        }
                    }
                    else
                    {
                        if (legendItem.Row == 0)
                        {
                            legendItem.Margin = new Padding(0, Spacing, 0, ItemSpacing);
                        }
                        else if (i == this.LegendLayout.Controls.Count - 1)
                        {
                            legendItem.Margin = new Padding(0, 0, 0, Spacing);
                        }
                        else
                        {
                            legendItem.Margin = new Padding(0, 0, 0, ItemSpacing);
                        }
                    }
                }
            }

            // Each control gets side margins of Spacing. The first control also gets a Spacing top
            // and an ItemSpacing bottom, the last a Spacing bottom, and the others ItemSpacing
            // below. Example: three items with Spacing 8 and ItemSpacing 3 give (8,8,8,3),
            // (8,0,8,3) and (8,0,8,8).
            for (int i = 0; i < this.LegendLayout.Controls.Count; i++)
            {
                Control item = this.LegendLayout.Controls[i];
                if (i == 0)
                {
                    item.Margin = new Padding(Spacing, Spacing, Spacing, ItemSpacing);
                }
                else if (i == this.LegendLayout.Controls.Count - 1)
                {
                    item.Margin = new Padding(Spacing, 0, Spacing, Spacing);
                }
                else
                {
                    item.Margin = new Padding(Spacing, 0, Spacing, ItemSpacing);
                }
            }

            width = legendLayoutSize.Width;
            height = legendLayoutSize.Height;
            // Content wider than the side strip enlarges Bounds to the content's share of the
            // available width plus 8 percentage points. Example: width 96 in 600 gives 16, so 24
            // percent and 144 pixels.
            if (width > this.Bounds.Width)
            {
                int percentage = Convert.ToInt32(100 * width / this.AvailableRectangle.Width);
                this.MeasureDesiredRectangle(percentage + 8, tempAreaRect);
            }

            // After clamping to the inner area, scrollbar room is added on the other axis when
            // content is cut off. When adding it would reach past Bounds, the scrollbar size is
            // subtracted instead.
            height = Math.Min(this.Bounds.Height - (LegendMargin * 2), height);
            width = Math.Min(this.Bounds.Width - (LegendMargin * 2), width);
            if (this.Bounds.Width - (LegendMargin * 2) < legendLayoutSize.Width)
            {
                height = (height + ScrollbarSize) < this.Bounds.Height ? height + ScrollbarSize : height - ScrollbarSize;
            }

            if (this.Bounds.Height - (LegendMargin * 2) < legendLayoutSize.Height)
            {
                // Items taller than the strip turn on scrolling, and the width grows by the
                // scrollbar size if it still fits.
                this.LegendLayout.AutoScroll = true;
                width = (width + ScrollbarSize) < this.Bounds.Width ? width + ScrollbarSize : width - ScrollbarSize;
            }

            // Centring uses the unclamped content size, with both x and y floored at LegendMargin.
            y = this.Bounds.Height / 2 - legendLayoutSize.Height / 2;
            y = y > 0 ? y : LegendMargin;

            x = this.Bounds.Width / 2 - legendLayoutSize.Width / 2;
            x = x > 0 ? x : LegendMargin;

            // Only the vertical position follows the alignment in side docking.
            y = OnCalculateLegendLayoutYPosition(y, height, alignment);
            this.LegendLayout.Location = new Point((int)x, (int)y);
            this.LegendLayout.Size = new Size((int)width, (int)height);

            // The remaining area keeps the full height and loses Bounds.Width. Left docking moves
            // its origin right by that width, and Right keeps it.
            SizeF size = new SizeF(this.AvailableRectangle.Width - this.Bounds.Width, this.AvailableRectangle.Height);
            if (this.DockPosition == ChartDockPosition.Right)
            {
                resultantArea = new RectangleF(new PointF(this.AvailableRectangle.X, this.AvailableRectangle.Y), size);
            }
            else if (this.DockPosition == ChartDockPosition.Left)
            {
                resultantArea = new RectangleF(new PointF(this.AvailableRectangle.X + this.Bounds.Width, this.AvailableRectangle.Y), size);
            }

            return resultantArea;
        }

        /// <summary>
        /// Measures the legend position in float mode.
        /// </summary>
        /// <param name="legendLayoutSize">An Instance of SizeF.</param>
        private RectangleF MeasureFloatingLegendPosition(SizeF legendLayoutSize)
        {
            float x;
            float y;
            float width = legendLayoutSize.Width;
            float height = legendLayoutSize.Height;

            // The same clamp and scrollbar allowance as side docking, without turning on
            // AutoScroll and without applying the alignment.
            width = Math.Min(this.Bounds.Width - (LegendMargin * 2), width);
            height = Math.Min(this.Bounds.Height - (LegendMargin * 2), height);
            if (this.Bounds.Width - (LegendMargin * 2) < legendLayoutSize.Width)
            {
                height = (height + ScrollbarSize) < this.Bounds.Height ? height + ScrollbarSize : height - ScrollbarSize;
            }

            if (this.Bounds.Height - (LegendMargin * 2) < legendLayoutSize.Height)
            {
                width = (width + ScrollbarSize) < this.Bounds.Width ? width + ScrollbarSize : width - ScrollbarSize;
            }

            x = this.Bounds.Width / 2 - width / 2;
            x = x > 0 ? x : LegendMargin;

            // The halves are truncated to whole pixels before subtracting, so odd sizes centre one
            // pixel up. Example: Bounds.Height 81 and height 40 give 40 - 20 = 20.
            y = (int)(this.Bounds.Height / 2) - ((int)(height / 2));
            y = y > 0 ? y : LegendMargin;

            this.LegendLayout.Size = new Size((int)width, (int)height);
            this.LegendLayout.Location = new Point((int)x, (int)y);

            // A floating legend covers the plot, so the available area is returned unchanged.
            return this.AvailableRectangle;
        }
        #endregion

        /// <summary>
        /// Measure the legend.
        /// </summary>
        /// <param name="remainingArea">The remaining area.</param>
        /// <param name="tempAreaRect">An instance of temporary RectF.</param>
        /// <returns>RectangleF</returns>
        internal RectangleF Measure(RectangleF remainingArea, RectangleF tempAreaRect)
        {
            // A hidden or empty legend collapses its control and reserves no space, so the caller
            // gets back the area it passed in.
            if (!this.Visible || this.LegendLayout.Controls.Count == 0)
            {
                this.LegendControl.Size = new Size(0, 0);
                return remainingArea;
            }

            RectangleF resultantArea = RectangleF.Empty;

            //// Assigned the Total Chart Area
            this.AvailableRectangle = remainingArea;

            // The first estimate is 20 percent of the available area for side and floating docking
            // and 10 percent for top and bottom. The dock-specific steps may enlarge it once the
            // items are measured.
            if (this.DockPosition == ChartDockPosition.Left || this.DockPosition == ChartDockPosition.Right)
            {
                this.MeasureDesiredRectangle(20, tempAreaRect);
            }
            else if (this.DockPosition == ChartDockPosition.Floating)
            {
                this.MeasureDesiredRectangle(20, tempAreaRect);
            }
            else
            {
                this.MeasureDesiredRectangle(10, tempAreaRect);
            }

            // Items are measured only after Bounds and AvailableRectangle are set, because the
            // wrap checks and padding depend on both.
            SizeF totalLegendSize = this.MeasureLegendItems();
            if (this.DockPosition == ChartDockPosition.Top || this.DockPosition == ChartDockPosition.Bottom)
            {
                resultantArea = this.MeasureTopBottomLegendPosition(totalLegendSize, tempAreaRect);
            }
            else if (this.DockPosition == ChartDockPosition.Right || this.DockPosition == ChartDockPosition.Left)
            {
                resultantArea = this.MeasureLeftRightLegendPosition(totalLegendSize, tempAreaRect);
            }
            else if (this.DockPosition == ChartDockPosition.Floating)
            {
                resultantArea = this.MeasureFloatingLegendPosition(totalLegendSize);
            }

            // The outer control takes the final Bounds size. A floating legend is placed at
            // OffsetX and OffsetY, ignoring the Bounds origin.
            this.LegendControl.Size = this.Bounds.Size.ToSize();
            if (this.DockPosition == ChartDockPosition.Floating)
            {
                this.LegendControl.Location = new Point(this.OffsetX, this.OffsetY);
            }
            else
            {
                this.LegendControl.Location = new Point((int)this.Bounds.X, (int)this.Bounds.Y);
            }

            return resultantArea;
        }

        /// <summary>
        /// Defines whether to dispose or not.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
        }

        /// <summary>
        /// Gets the layout.
        /// </summary>
        /// <returns>Control</returns>
        internal Control GetLayout()
        {
            return this.LegendControl;
        }

        /// <summary>
        /// Schedules update.
        /// </summary>
        internal void ScheduleUpdate()
        {
            // Each step is guarded, so the method can be called before the chart or the control
            // exists; the chart refresh comes before the repaint.
            if (Chart != null)
            {
                Chart.RefreshArea();
            }

            if (this.LegendControl != null)
            {
                this.LegendControl.Invalidate();
            }
        }

        /// <summary>
        /// Creates the legend item
        /// </summary>
        /// <param name="chartSeries">The chart series</param>
        /// <param name="index">The index</param>
        /// <param name="label">The label</param>
        /// <returns></returns>
        internal LegendItem CreateLegendItem(ChartSeries chartSeries, int index, string label)
        {
            // CreateElements is called only after Label, Chart, Index, Series and Legend have all
            // been assigned.
            LegendItem legendItem = new LegendItem()
            {
                Label = label,
                Chart = Chart,
                Index = index,
                Series = chartSeries,
                Legend = this,
            };
            legendItem.CreateElements();
            return legendItem;
        }


        /// <summary>
        /// Creates the icon for the legend based on the series parameters
        /// </summary>
        /// <param name="legendItem">The legend item</param>
        /// <returns></returns>
        internal LegendSymbol CreateLegendIcon(LegendItem legendItem)
        {
            LegendSymbol symbol = new LegendSymbol();
            symbol.LegendItem = legendItem;
            // The icon color comes from the series and the item's index through
            // Utils.GetSegmentColor, and the item is linked back to this legend.
            symbol.IconColor = Utils.GetSegmentColor(legendItem.Series, legendItem.Index);
            legendItem.Legend = this;
            return symbol;
        }

        /// <summary>
        /// Create legend items based on the parameters specified
        /// </summary>
        /// <param name="chartSeries">The chart series</param>
        internal void CreateLegendItems(ChartSeries chartSeries)
        {
            if (this.LegendLayout != null)
            {
                // Building the items is left to the layout; nothing happens while no layout
                // exists.
                this.LegendLayout.CreateLegendItems(chartSeries);
            }
        }

        /// <summary>
        /// Measure the desired legend area based on the dock position.
        /// </summary>
        /// <param name="percentage">The percentage value.</param>
        /// <param name="tempAreaRect">An instance of temporary RectF.</param>
        private void MeasureDesiredRectangle(int percentage, RectangleF tempAreaRect)
        {
            // The flag is cleared on every recalculation, so it reflects only the most recent
            // Bounds.
            this.IsAreaRectCalculated = false;
            switch (this.DockPosition)
            {
                case ChartDockPosition.Top:
                    this.CalculateTopDesiredArea(percentage);
                    break;
                case ChartDockPosition.Bottom:
                    this.CalculateBottomDesiredArea(percentage);
                    break;
                case ChartDockPosition.Right:
                    this.CalculateRightDesiredArea(percentage, tempAreaRect);
                    break;
                case ChartDockPosition.Left:
                    this.CalculateLeftDesiredArea(percentage, tempAreaRect);
                    break;
                case ChartDockPosition.Floating:
                    this.CalculateFloatDesiredArea(percentage);
                    break;
            }
        }

        private void CalculateFloatDesiredArea(int percentage)
        {
            float y;
            float x;
            // A percentage share of the available height, or the fixed Height. Automatic width is
            // 40 percent, starting at AvailableRectangle.X. Example: 600x400 at 20 percent gives
            // 240x80. A fixed Width is centred by the available width alone, and Width / 2 is
            // integer division.
            float height = this.Height != 0 ? this.Height : (this.AvailableRectangle.Height / 100 * percentage);
            y = AvailableRectangle.Y;
            float width;
            if (this.Width == 0)
            {
                width = this.AvailableRectangle.Width / 100 * 40;
                x = AvailableRectangle.X;
            }
            else
            {
                width = this.Width;
                x = this.AvailableRectangle.Width / 2 - this.Width / 2;
            }

            this.Bounds = new RectangleF(x, y, width, height);
        }

        private void CalculateLeftDesiredArea(int percentage, RectangleF tempAreaRect)
        {
            float x;
            float y;
            float height;
            // Width is a percentage of the available width or the fixed Width. Height fills the
            // area, or a fixed Height is centred vertically; Height / 2 is integer division.
            float width = this.Width != 0 ? this.Width : (this.AvailableRectangle.Width / 100 * percentage);

            x = this.AvailableRectangle.X;
            if (this.Height == 0)
            {
                height = this.AvailableRectangle.Height;
                y = this.AvailableRectangle.Y;
            }
            else
            {
                height = this.Height;
                y = this.AvailableRectangle.Y + (this.AvailableRectangle.Height / 2 - this.Height / 2);
            }

            // When the strip would end left of tempAreaRect, it is moved right to touch it.
            // Example: AvailableRectangle.X 0, width 120 and tempAreaRect.Left 200 give Bounds.X
            // 80 and set the flag.
            if (x + width < tempAreaRect.Left)
            {
                this.Bounds = new RectangleF(tempAreaRect.Left - width, y, width, height);
                this.IsAreaRectCalculated = true;
            }
            else
            {
                this.Bounds = new RectangleF(x, y, width, height);
            }
        }

        private void CalculateRightDesiredArea(int percentage, RectangleF tempAreaRect)
        {
            float x;
            float y;
            float height;
            // The strip sits against the right edge of the available area, and a fixed Height is
            // centred vertically.
            float width = this.Width != 0 ? this.Width : (this.AvailableRectangle.Width / 100 * percentage);

            if (Height == 0)
            {
                height = this.AvailableRectangle.Height;
                x = this.AvailableRectangle.X + AvailableRectangle.Width - width;
                y = this.AvailableRectangle.Y;
            }
            else
            {
                height = this.Height;
                x = AvailableRectangle.X + AvailableRectangle.Width - width;
                y = AvailableRectangle.Y + (AvailableRectangle.Height / 2 - this.Height / 2);
            }

            // When tempAreaRect ends before the strip starts, the strip is moved left to begin at
            // tempAreaRect.Right and the flag is set.
            if (tempAreaRect.Right < x)
            {
                this.Bounds = new RectangleF(tempAreaRect.Right, y, width, height);
                this.IsAreaRectCalculated = true;
            }
            else
            {
                this.Bounds = new RectangleF(x, y, width, height);
            }
        }

        private void CalculateBottomDesiredArea(int percentage)
        {
            float x;
            float y;
            // The strip sits against the bottom edge. Example: AvailableRectangle (0,0,600,400) at
            // 10 percent gives height 40, y 360. A fixed Width is centred horizontally with
            // integer halving.
            float height = this.Height != 0 ? this.Height : (this.AvailableRectangle.Height / 100 * percentage);
            float width;
            if (Width == 0)
            {
                width = this.AvailableRectangle.Width;
                x = AvailableRectangle.X;
                y = AvailableRectangle.Y + this.AvailableRectangle.Height - height;
            }
            else
            {
                width = this.Width;
                x = AvailableRectangle.X + AvailableRectangle.Width / 2 - this.Width / 2;
                y = AvailableRectangle.Y + this.AvailableRectangle.Height - height;
            }

            this.Bounds = new RectangleF(x, y, width, height);
        }

        private void CalculateTopDesiredArea(int percentage)
        {
            float x;
            float y;
            // The strip starts at the top of the available area and is either full width or a
            // fixed Width centred horizontally. Example: 400 high at 10 percent gives height 40 at
            // y = AvailableRectangle.Y.
            float height = this.Height != 0 ? this.Height : (this.AvailableRectangle.Height / 100 * percentage);
            y = this.AvailableRectangle.Y;
            float width;
            if (Width == 0)
            {
                width = this.AvailableRectangle.Width;
                x = AvailableRectangle.X;
            }
            else
            {
                width = this.Width;
                x = AvailableRectangle.X + AvailableRectangle.Width / 2 - this.Width / 2;
            }

            this.Bounds = new RectangleF(x, y, width, height);
        }
    }
}
