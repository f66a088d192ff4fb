using System.Windows;
using System.Windows.Media;

namespace MELRILIX.CommonUIFramework.Controls.DataGrid.Export
{
    /// <summary>
    /// Store styles
    /// </summary>
    public class GALDALINStyle : System.ICloneable
    {
        /// <summary>
        /// The fore color
        /// </summary>
        private Brush _foreColor;

        /// <summary>
        /// The back color
        /// </summary>
        private Brush _backColor;

        /// <summary>
        /// The back alternate color
        /// </summary>
        private Brush _backAlternateColor;

        /// <summary>
        /// The height
        /// </summary>
        private double _height;

        /// <summary>
        /// The width
        /// </summary>
        private double _width;

        /// <summary>
        /// The font family
        /// </summary>
        private FontFamily _fontFamily;

        /// <summary>
        /// The font size
        /// </summary>
        private double _fontSize;

        /// <summary>
        /// The font stretch
        /// </summary>
        private FontStretch _fontStretch;

        /// <summary>
        /// The font style
        /// </summary>
        private FontStyle _fontStyle;

        /// <summary>
        /// The font weight
        /// </summary>
        private FontWeight _fontWeight;

        /// <summary>
        /// The vertical alignment
        /// </summary>
        private VerticalAlignment _verticalAlignment;

        /// <summary>
        /// The horizontal alignment
        /// </summary>
        private HorizontalAlignment _horizontalAlignment;

        /// <summary>
        /// The border color
        /// </summary>
        private Brush _borderColor;

        /// <summary>
        /// The border alternate color
        /// </summary>
        private Brush _borderAlternateColor;

        /// <summary>
        /// The border width
        /// </summary>
        private Thickness _borderWidth;

        /// <summary>
        /// Gets or sets the color of the fore.
        /// </summary>
        /// <value>
        /// The color of the fore.
        /// </value>
        public Brush ForeColor
        {
            get { return this._foreColor; }
            set { this._foreColor = value; }
        }

        /// <summary>
        /// Gets or sets the color of the back.
        /// </summary>
        /// <value>
        /// The color of the back.
        /// </value>
        public Brush BackColor
        {
            get { return this._backColor; }
            set { this._backColor = value; }
        }

        /// <summary>
        /// Gets or sets the color of the back alternate.
        /// </summary>
        /// <value>
        /// The color of the back alternate.
        /// </value>
        public Brush BackAlternateColor
        {
            get { return this._backAlternateColor; }
            set { this._backAlternateColor = value; }
        }

        /// <summary>
        /// Gets or sets the height.
        /// </summary>
        /// <value>
        /// The height.
        /// </value>
        public double Height
        {
            // Height and Width start at zero rather than NaN, so the NaN fallbacks in ExportHelper
            // only apply to values a style explicitly set to NaN.
            get { return this._height; }
            set { this._height = value; }
        }

        /// <summary>
        /// Gets or sets the width.
        /// </summary>
        /// <value>
        /// The width.
        /// </value>
        public double Width
        {
            get { return this._width; }
            set { this._width = value; }
        }

        /// <summary>
        /// Gets or sets the font family.
        /// </summary>
        /// <value>
        /// The font family.
        /// </value>
        public FontFamily FontFamily
        {
            get { return this._fontFamily; }
            set { this._fontFamily = value; }
        }

        /// <summary>
        /// Gets or sets the size of the font.
        /// </summary>
        /// <value>
        /// The size of the font.
        /// </value>
        public double FontSize
        {
            // A size of zero is treated as unset by ExportHelper and replaced with the default
            // text size.
            get { return this._fontSize; }
            set { this._fontSize = value; }
        }

        /// <summary>
        /// Gets or sets the font stretch.
        /// </summary>
        /// <value>
        /// The font stretch.
        /// </value>
        public FontStretch FontStretch
        {
            get { return this._fontStretch; }
            set { this._fontStretch = value; }
        }

        /// <summary>
        /// Gets or sets the font style.
        /// </summary>
        /// <value>
        /// The font style.
        /// </value>
        public FontStyle FontStyle
        {
            get { return this._fontStyle; }
            set { this._fontStyle = value; }
        }

        /// <summary>
        /// Gets or sets the font weight.
        /// </summary>
        /// <value>
        /// The font weight.
        /// </value>
        public FontWeight FontWeight
        {
            get { return this._fontWeight; }
            set { this._fontWeight = value; }
        }

        /// <summary>
        /// Gets or sets the vertical alignment.
        /// </summary>
        /// <value>
        /// The vertical alignment.
        /// </value>
        public VerticalAlignment VerticalAlignment
        {
            get { return this._verticalAlignment; }
            set { this._verticalAlignment = value; }
        }

        /// <summary>
        /// Gets or sets the horizontal alignment.
        /// </summary>
        /// <value>
        /// The horizontal alignment.
        /// </value>
        public HorizontalAlignment HorizontalAlignment
        {
            get { return this._horizontalAlignment; }
            set { this._horizontalAlignment = value; }
        }

        /// <summary>
        /// Gets or sets the color of the border.
        /// </summary>
        /// <value>
        /// The color of the border.
        /// </value>
        public Brush BorderColor
        {
            get { return this._borderColor; }
            set { this._borderColor = value; }
        }

        /// <summary>
        /// Gets or sets the color of the border alternate.
        /// </summary>
        /// <value>
        /// The color of the border alternate.
        /// </value>
        public Brush BorderAlternateColor
        {
            get { return this._borderAlternateColor; }
            set { this._borderAlternateColor = value; }
        }

        /// <summary>
        /// Gets or sets the width of the border.
        /// </summary>
        /// <value>
        /// The width of the border.
        /// </value>
        public Thickness BorderWidth
        {
            get { return this._borderWidth; }
            set { this._borderWidth = value; }
        }

        /// <summary>
        /// Creates a new object which is a copy of the current instance.
        /// </summary>
        /// <returns>GALDALINStyle object</returns>
        public object Clone()
        {
            // All style values are copied; brushes and font family are shared with the source.
            return new GALDALINStyle
            {
                Height = this.Height,
                BackColor = this.BackColor,
                BorderColor = this.BorderColor,
                BorderWidth = this.BorderWidth,
                FontFamily = this.FontFamily,
                FontSize = this.FontSize,
                FontStretch = this.FontStretch,
                FontStyle = this.FontStyle,
                FontWeight = this.FontWeight,
                ForeColor = this.ForeColor,
                VerticalAlignment = this.VerticalAlignment,
                HorizontalAlignment = this.HorizontalAlignment,
                BackAlternateColor = this.BackAlternateColor,
                BorderAlternateColor = this.BorderAlternateColor,
                Width = this.Width,
            };
        }
    }
}
