using System;
using System.Drawing;

namespace Syncfusion.WinForms.SmithChart
{
    /// <summary>
    /// Represents the appearance of the smith chart legend.
    /// </summary>
    public class LegendStyle : IDisposable
    {
        private readonly SmithChartStyleInfoIdentity identity;
        private Font labelFont = new Font("Segoe UI Semibold", 10, FontStyle.Regular);
        private Color foreColor = ColorTranslator.FromHtml("#333333");
        private Color backColor = Color.Empty;
        private Color borderColor = ColorTranslator.FromHtml("#858585");
        private int borderWidth = 2;

        /// <summary>
        /// Initializes a new instance of LegendStyle class.
        /// </summary>
        /// <param name="identity">Ties the style to its chart.</param>
        public LegendStyle(SmithChartStyleInfoIdentity identity)
        {
            this.identity = identity;
        }

        /// <summary>
        /// Gets or sets the font of the legend labels.
        /// </summary>
        public Font LabelFont
        {
            get
            {
                return this.labelFont;
            }

            set
            {
                if (this.labelFont != value)
                {
                    this.labelFont = value;
                    this.identity.OnStyleChanged();
                }
            }
        }

        /// <summary>
        /// Gets or sets the color of the legend labels.
        /// </summary>
        public Color ForeColor
        {
            get
            {
                return this.foreColor;
            }

            set
            {
                if (this.foreColor != value)
                {
                    this.foreColor = value;
                    this.identity.OnStyleChanged();
                }
            }
        }

        /// <summary>
        /// Gets or sets the back color of the legend. When empty, the chart shows through.
        /// </summary>
        public Color BackColor
        {
            get
            {
                return this.backColor;
            }

            set
            {
                if (this.backColor != value)
                {
                    this.backColor = value;
                    this.identity.OnStyleChanged();
                }
            }
        }

        /// <summary>
        /// Gets or sets the color of the legend border.
        /// </summary>
        public Color BorderColor
        {
            get
            {
                return this.borderColor;
            }

            set
            {
                if (this.borderColor != value)
                {
                    this.borderColor = value;
                    this.identity.OnStyleChanged();
                }
            }
        }

        /// <summary>
        /// Gets or sets the width of the legend border.
        /// </summary>
        public int BorderWidth
        {
            get
            {
                return this.borderWidth;
            }

            set
            {
                if (this.borderWidth != value)
                {
                    this.borderWidth = value;
                    this.identity.OnStyleChanged();
                }
            }
        }

        /// <summary>
        /// Releases the label font.
        /// </summary>
        public void Dispose()
        {
            if (this.labelFont != null)
            {
                this.labelFont.Dispose();
                this.labelFont = null;
            }
        }
    }
}
