namespace MELRILIX.CommonUIFramework.Controls
{
    using System;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Documents;
    using System.Windows.Interop;
    using System.Windows.Media;
    using Melrilix.Galdalin.ResourceLibrary;
    using SystemIcons = System.Drawing.SystemIcons;

    /// <summary>
    /// Balloon style popup that is anchored to a target element.
    /// </summary>
    public class GALDALINBalloonPopup : Popup, IDisposable
    {
        /// <summary>
        /// Adorner that draws the border and the connector of the balloon.
        /// </summary>
        private class BalloonAdorner : Adorner
        {
            /// <summary>
            /// The border color.
            /// </summary>
            private Color _border;

            /// <summary>
            /// Initializes a new instance of the <see cref="BalloonAdorner" /> class.
            /// </summary>
            /// <param name="adornedElement">The adorned element.</param>
            /// <param name="_border">The _border.</param>
            public BalloonAdorner(UIElement adornedElement, Color _border)
                : base(adornedElement)
            {
                this._border = _border;
            }

            /// <summary>
            /// When overridden in a derived class, participates in rendering operations that are directed by the layout system.
            /// The rendering instructions for this element are not used directly when this method is invoked, and are instead
            /// preserved for later asynchronous use by layout and drawing.
            /// </summary>
            /// <param name="drawingContext">The place in which to draw.</param>
            /// <exception cref="InvalidOperationException">No Mouse exception</exception>
            protected override void OnRender(DrawingContext drawingContext)
            {
                // The rectangle uses the grid's desired size, so the border matches the measured
                // grid rather than its arranged bounds.
                Rect renderReact = new Rect(this.AdornedElement.DesiredSize);
                Grid adorenedGrid = (Grid)AdornedElement;
                // Relies on the tree built in OnInitialized: the adorned grid sits in an outer
                // grid that is the popup's Child, so both casts hold only for that layout.
                GALDALINBalloonPopup balloonPopup = ((GALDALINBalloonPopup)((Grid)adorenedGrid.Parent).Parent);
                UIElement placementTarget = balloonPopup.PlacementTarget;

                // location of the Grid
                Point adornedElementLocation = adorenedGrid.PointToScreen(new Point(0, 0));

                // PointToScreen throws InvalidOperationException when an element is not connected
                // to a presentation source, such as a target that has left the visual tree.
                try
                {
                    // location of the element on which this Popup is anchored
                    Point targetLocation = placementTarget != null ? placementTarget.PointToScreen(new Point(0, 0)) : adornedElementLocation;
                    // The brush is rebuilt from the stored channels, so the adorner keeps the
                    // color given at construction even if BalloonBorder changes later.
                    Pen border = new Pen(new SolidColorBrush(Color.FromArgb(_border.A, _border.R, _border.G, _border.B)), 1.5);

                    // set the ellipse's radiusX and radiusY.
                    double arc = 5;

                    // draw a rounded rectangle that's the size of the underlying grid.            
                    drawingContext.DrawRoundedRectangle(Brushes.Transparent, border, renderReact, arc, arc);

                    // in this case the BalloonPopup has been placed below the target;  we need to draw the balloon connector.
                    double connectorStart = 0;

                    // Screen Y grows downward, so a larger Y means the grid's top is below the
                    // target's top; the connector is drawn only in that case.
                    if (adornedElementLocation.Y > targetLocation.Y)
                    {
                        // Draw the connector for the balloon popup
                        // so we'll check if the x value of the adornedelementLocation.X > targetLocation.X it means that Balloon Popup
                        // starting point is after the target control, if else not, if both are equal it means starting of the target 
                        // control and balloon popup starting point is the same
                        if (adornedElementLocation.X != targetLocation.X)
                        {
                            // Maximum value minus Minimum value will give the Starting point of the connector
                            connectorStart = Math.Max(adornedElementLocation.X, targetLocation.X) - Math.Min(adornedElementLocation.X, targetLocation.X);
                        }

                        // BalloonConnector
                        PathFigure balloonConnector = new PathFigure();
                        // The connector is a triangle drawn above the grid's top edge, from y 0 up
                        // to y -12, which falls inside the 12 pixel top row of the outer grid.
                        // Example: grid at screen X 300 and target at X 250 give connectorStart
                        // 50, so the triangle spans X 60 to 70 with its tip at X 60.
                        balloonConnector.StartPoint = new Point(connectorStart + 10, 0);
                        balloonConnector.Segments.Add(new LineSegment(new Point(connectorStart + 10, -12), true));
                        balloonConnector.Segments.Add(new LineSegment(new Point(connectorStart + 20, 0), true));

                        // The first path is filled white and stroked with the border pen, giving
                        // the visible outline of the connector.
                        PathGeometry balloonPathGeometry = new PathGeometry();
                        balloonPathGeometry.Figures.Add(balloonConnector);

                        // Adorner background color
                        drawingContext.DrawGeometry(Brushes.White, border, balloonPathGeometry);

                        // adorner background color line
                        balloonConnector = new PathFigure();
                        // A second white line over the base of the triangle, stroked with the same
                        // 1.5 width, paints out the part of the rounded rectangle's border under
                        // the connector so the two shapes look joined.
                        balloonConnector.StartPoint = new Point(connectorStart + 10, 0);
                        balloonConnector.Segments.Add(new LineSegment(new Point(connectorStart + 19, 0), true));

                        // Border
                        Pen connectorBorder = new Pen(Brushes.White, 1.5);

                        // To remove the dark color
                        balloonPathGeometry = new PathGeometry();
                        balloonPathGeometry.Figures.Add(balloonConnector);

                        // PaintGeometry on Canvas
                        drawingContext.DrawGeometry(Brushes.White, connectorBorder, balloonPathGeometry);
                    }
                }
                catch (InvalidOperationException except)
                {
                    // Only an InvalidOperationException whose message contains this resource text,
                    // compared case insensitively, is swallowed; any other one is rethrown.
                    string invalidOperationException = CommonMessages.GaldalinCustom277;
                    if (!except.Message.ToUpperInvariant().Contains(invalidOperationException.ToUpperInvariant()))
                    {
                        // A bare throw keeps the original stack trace.
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// The _layer
        /// </summary>
        private AdornerLayer _layer;

        /// <summary>
        /// The _adorner
        /// </summary>
        private BalloonAdorner _adorner;

        /// <summary>
        /// The _instance
        /// </summary>
        private static GALDALINBalloonPopup _instance;

        /// <summary>
        /// The _title
        /// </summary>
        private TextBlock _title;

        /// <summary>
        /// The _body
        /// </summary>
        private TextBlock _body;

        /// <summary>
        /// The _image
        /// </summary>
        private Image _image;

        /// <summary>
        /// The _grid
        /// </summary>
        private Grid _grid;

        /// <summary>
        /// The title text property
        /// </summary>
        public static readonly DependencyProperty TitleTextProperty = DependencyProperty.Register("TitleText", typeof(string), typeof(GALDALINBalloonPopup));

        /// <summary>
        /// The first body text property
        /// </summary>
        public static readonly DependencyProperty FirstBodyTextProperty = DependencyProperty.Register("FirstBodyText", typeof(string), typeof(GALDALINBalloonPopup));

        /// <summary>
        /// The second body text property
        /// </summary>
        public static readonly DependencyProperty SecondBodyTextProperty = DependencyProperty.Register("SecondBodyText", typeof(string), typeof(GALDALINBalloonPopup));

        /// <summary>
        /// The balloon icon property
        /// </summary>
        public static readonly DependencyProperty BalloonIconProperty = DependencyProperty.Register("BalloonIcon", typeof(BalloonIcons), typeof(GALDALINBalloonPopup));

        /// <summary>
        /// The balloon border property
        /// </summary>
        public static readonly DependencyProperty BalloonBorderProperty = DependencyProperty.Register("BalloonBorder", typeof(Color), typeof(GALDALINBalloonPopup));

        /// <summary>
        /// The balloon background property
        /// </summary>
        public static readonly DependencyProperty BalloonBackgroundProperty = DependencyProperty.Register("BalloonBackground", typeof(Brush), typeof(GALDALINBalloonPopup));

        /// <summary>
        /// The balloon title foreground property
        /// </summary>
        public static readonly DependencyProperty BalloonTitleForegroundProperty = DependencyProperty.Register("BalloonTitleForeground", typeof(Brush), typeof(GALDALINBalloonPopup));

        /// <summary>
        /// The balloon title font size property
        /// </summary>
        public static readonly DependencyProperty BalloonTitleFontSizeProperty = DependencyProperty.Register("BalloonTitleFontSize", typeof(int), typeof(GALDALINBalloonPopup));

        /// <summary>
        /// The balloon title font family property
        /// </summary>
        public static readonly DependencyProperty BalloonTitleFontFamilyProperty = DependencyProperty.Register("BalloonTitleFontFamily", typeof(FontFamily), typeof(GALDALINBalloonPopup));

        /// <summary>
        /// The balloon text font size property
        /// </summary>
        public static readonly DependencyProperty BalloonTextFontSizeProperty = DependencyProperty.Register("BalloonTextFontSize", typeof(int), typeof(GALDALINBalloonPopup));

        /// <summary>
        /// The balloon text font family property
        /// </summary>
        public static readonly DependencyProperty BalloonTextFontFamilyProperty = DependencyProperty.Register("BalloonTextFontFamily", typeof(FontFamily), typeof(GALDALINBalloonPopup));

        /// <summary>
        /// The balloon maximum width property
        /// </summary>
        public static readonly DependencyProperty BalloonMaxWidthProperty = DependencyProperty.Register("BalloonMaxWidthFamily", typeof(double), typeof(GALDALINBalloonPopup));

        /// <summary>
        /// Initializes the <see cref="GALDALINBalloonPopup" /> class.
        /// </summary>
        static GALDALINBalloonPopup()
        {
        }

        /// <summary>
        /// The _timer
        /// </summary>
        private System.Windows.Threading.DispatcherTimer _timer = new System.Windows.Threading.DispatcherTimer(System.Windows.Threading.DispatcherPriority.Normal);

        /// <summary>
        /// Initializes a new instance of the <see cref="GALDALINBalloonPopup" /> class.
        /// </summary>
        protected GALDALINBalloonPopup()
        {
            // This is required to support transparency.
            this.AllowsTransparency = true;
            // AllowsTransparency must be true for Slide animation to take effect, and lets the
            // transparent outer grid and rounded corners show through.
            this.PopupAnimation = PopupAnimation.Slide;
            this.BalloonIcon = BalloonIcons.None;
            // Default border color, built from hexadecimal channel strings.
            this.BalloonBorder = Color.FromRgb(Convert.ToByte("95", 16), Convert.ToByte("96", 16), Convert.ToByte("9A", 16));
            this.BalloonTitleFontFamily = new FontFamily("Segoe UI");
            this.BalloonTitleFontSize = 16;
            this.BalloonTextFontFamily = new FontFamily("Segoe UI");
            this.BalloonTextFontSize = 12;
            Color lightPurple = Color.FromRgb(Convert.ToByte("E7", 16), Convert.ToByte("E7", 16), Convert.ToByte("F3", 16));
            // Vertical gradient from white at the top to the lighter color at the bottom.
            this.BalloonBackground = new LinearGradientBrush(Colors.White, lightPurple, new Point(0.5, 0), new Point(0.5, 1));
            this.BalloonTitleForeground = new SolidColorBrush(Color.FromRgb(Convert.ToByte("00", 16), Convert.ToByte("33", 16), Convert.ToByte("99", 16)));
            // The width limit applies to the title and body text blocks, not to the popup itself.
            this.BalloonMaxWidth = 414;

            // Default auto close time of 10 seconds; SetTimeOutValue can change it, and OnClosed
            // sets it back to 10.
            _timer.Interval = TimeSpan.FromSeconds(10);
            _timer.Tick += new EventHandler(ColseBalloon);
            Closed += new EventHandler(this.GALDALINBalloonPopup_Closed);
        }

        /// <summary>
        /// Empty handler attached in the constructor; cleanup is done in OnClosed.
        /// </summary>
        private void GALDALINBalloonPopup_Closed(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Gets the instance.
        /// </summary>
        /// <returns>galdalin baloon popup with default values</returns>
        public static GALDALINBalloonPopup GetInstance()
        {
            // Only one balloon exists at a time: each call disposes the previous one, closing it
            // if it is still open, before building a new one.
            if (_instance != null)
            {
                _instance.Dispose();
                _instance = null;
            }

            // The constructor is protected, so this method is the only public way to create a
            // balloon.
            _instance = new GALDALINBalloonPopup();
            return _instance;
        }

        /// <summary>
        /// Shows the balloon.
        /// </summary>
        /// <param name="placementTarget">The placement target.</param>
        /// <param name="targetControlHeight">Height of the target control.</param>
        /// <param name="titleText">The title text.</param>
        /// <param name="firstBodyText">The first body text.</param>
        /// <param name="secondBodyText">The second body text.</param>
        /// <param name="ballonIcon">The ballon icon.</param>
        public static void ShowBalloon(UIElement placementTarget, double targetControlHeight, string titleText, string firstBodyText, string secondBodyText, BalloonIcons ballonIcon)
        {
            // GetInstance always returns a fresh instance, so the null check never fails here and
            // every call shows a new balloon.
            GALDALINBalloonPopup visual = GALDALINBalloonPopup.GetInstance();
            if (visual != null)
            {
                // The zero sized placement rectangle is moved down by the target height less 5, so
                // the popup opens just under the target's bottom edge and overlaps it by 5 pixels.
                Rect headerheight = new Rect(0, targetControlHeight - 5, 0, 0);
                visual.PlacementRectangle = headerheight;

                // With a null target the popup keeps its default placement target.
                if (placementTarget != null)
                {
                    visual.PlacementTarget = placementTarget;
                }

                visual.BalloonIcon = ballonIcon;

                // Null or empty texts are skipped, which leaves the property at its unset null
                // value on the new instance.
                if (titleText != null && titleText != string.Empty)
                {
                    visual.TitleText = titleText;
                }

                if (firstBodyText != null && firstBodyText != string.Empty)
                {
                    visual.FirstBodyText = firstBodyText;
                }

                if (secondBodyText != null && secondBodyText != string.Empty)
                {
                    visual.SecondBodyText = secondBodyText;
                }

                // The icon and text are copied into the visual elements only in OnOpened, so all
                // properties must be set before IsOpen is set to true.
                if (!visual.IsOpen)
                {
                    visual.IsOpen = true;
                }
            }
        }

        /// <summary>
        /// Raises the <see cref="E:Opened" /> event.
        /// </summary>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        protected override void OnOpened(EventArgs e)
        {
            // The countdown starts on every open; on a tick, ColseBalloon closes the popup.
            this._timer.Start();

            // The icon is rebuilt from the Windows Forms system icon handle each time the popup
            // opens.
            switch (this.BalloonIcon)
            {
                case BalloonIcons.Warning:
                    this._image.Source = Imaging.CreateBitmapSourceFromHIcon(SystemIcons.Warning.Handle, Int32Rect.Empty, null);
                    break;
                case BalloonIcons.Asterisk:
                    this._image.Source = Imaging.CreateBitmapSourceFromHIcon(SystemIcons.Asterisk.Handle, Int32Rect.Empty, null);
                    break;
                case BalloonIcons.Error:
                    this._image.Source = Imaging.CreateBitmapSourceFromHIcon(SystemIcons.Error.Handle, Int32Rect.Empty, null);
                    break;
                case BalloonIcons.Exclamation:
                    this._image.Source = Imaging.CreateBitmapSourceFromHIcon(SystemIcons.Exclamation.Handle, Int32Rect.Empty, null);
                    break;
                case BalloonIcons.Information:
                    this._image.Source = Imaging.CreateBitmapSourceFromHIcon(SystemIcons.Information.Handle, Int32Rect.Empty, null);
                    break;
                case BalloonIcons.Question:
                    this._image.Source = Imaging.CreateBitmapSourceFromHIcon(SystemIcons.Question.Handle, Int32Rect.Empty, null);
                    break;
                case BalloonIcons.None:
                    this._image.Source = null;
                    break;
            }

            // Style and text properties are applied here, not in OnInitialized, so values set
            // after construction take effect on the next open.
            this._grid.Background = this.BalloonBackground;
            this._title.Text = this.TitleText;
            this._title.FontFamily = this.BalloonTitleFontFamily;
            this._title.FontSize = this.BalloonTitleFontSize;
            this._title.FontStyle = FontStyles.Normal;
            this._title.MaxWidth = this.BalloonMaxWidth;

            this._body.FontFamily = this.BalloonTextFontFamily;
            this._body.FontSize = this.BalloonTextFontSize;
            this._body.Text = this.FirstBodyText;
            this._body.MaxWidth = this.BalloonMaxWidth;
            this._body.FontStyle = FontStyles.Normal;
            this._body.Foreground = Brushes.Black;

            if (this.SecondBodyText != null)
            {
                if (this.SecondBodyText != string.Empty)
                {
                    // The second text is shown one blank line below the first.
                    this._body.Text = this.FirstBodyText + Environment.NewLine + Environment.NewLine + this.SecondBodyText;
                }
            }

            // Width is not set by this class, so it is NaN unless a caller sets it, and the text
            // blocks then size to their content within MaxWidth.
            this._body.Width = this.Width;
            this._title.Width = this.Width;

            // The adorner layer is looked up again on every open because the popup content is
            // hosted in a new window each time it opens.
            this._layer = AdornerLayer.GetAdornerLayer(this._grid);
            // Any earlier adorner is removed first so the border is not drawn twice on reopen.
            if (this._adorner != null)
            {
                this._layer.Remove(this._adorner);
            }

            this._adorner = new BalloonAdorner(this._grid, this.BalloonBorder);
            this._layer.Add(this._adorner);

            base.OnOpened(e);
        }

        /// <summary>
        /// Invoked whenever an unhandled <see cref="E:System.Windows.Input.Mouse.MouseDown" /> routed event
        /// reaches an element in its route that is derived from this class. Implement this method to add
        /// class handling for this event.
        /// </summary>
        /// <param name="e">The <see cref="T:System.Windows.Input.MouseButtonEventArgs" /> event data, reported by WPF input system.</param>
        protected override void OnMouseLeftButtonDown(System.Windows.Input.MouseButtonEventArgs e)
        {
            // Any left click on the balloon closes it.
            this.IsOpen = false;
            base.OnMouseLeftButtonDown(e);
        }

        /// <summary>
        /// Colses the balloon.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        private void ColseBalloon(object sender, EventArgs e)
        {
            this.IsOpen = false;
        }

        /// <summary>
        /// Raises the <see cref="E:System.Windows.Controls.Primitives.Popup.Closed" /> event.
        /// </summary>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        protected override void OnClosed(EventArgs e)
        {
            // Dispose can set _timer to null, so it is checked before use.
            if (this._timer != null)
            {
                this._timer.Stop();
                this._timer.Interval = TimeSpan.FromSeconds(10);
            }

            this.TitleText = string.Empty;
            this.FirstBodyText = string.Empty;
            this.SecondBodyText = string.Empty;
            this.PlacementTarget = null;
            // After closing, GetInstance no longer sees this popup, so it will not dispose it
            // later.
            _instance = null;

            // The adorner is removed on close; OnOpened creates a new one on the next open.
            if (this._layer != null && this._adorner != null)
            {
                this._layer.Remove(this._adorner);
                this._adorner = null;
            }

            base.OnClosed(e);
        }

        /// <summary>
        /// Raises the <see cref="E:System.Windows.FrameworkElement.Initialized" /> event.
        /// This method is invoked whenever IsInitialized is set to true internally.
        /// </summary>
        /// <param name="e">The event data for the <see cref="E:System.Windows.FrameworkElement.Initialized" /> event.</param>
        protected override void OnInitialized(EventArgs e)
        {
            // The outer grid has a 12 pixel top row that holds the connector area and a second row
            // with the content grid.
            Grid balloonGrid = new Grid();
            balloonGrid.Background = Brushes.Transparent;

            RowDefinition balloonGridRows = new RowDefinition();
            balloonGridRows.Height = new GridLength(12);

            RowDefinition balloonGridRows1 = new RowDefinition();
            balloonGridRows1.Height = GridLength.Auto;

            balloonGrid.RowDefinitions.Add(balloonGridRows);
            balloonGrid.RowDefinitions.Add(balloonGridRows1);

            this._grid = new Grid();

            // Content grid columns: 30 for the icon, Auto for the text, 5 for right padding; the
            // first and last rows are 5 pixel padding.
            ColumnDefinition baloonGridColum1 = new ColumnDefinition();
            baloonGridColum1.Width = new GridLength(30);

            ColumnDefinition baloonGridColum2 = new ColumnDefinition();
            baloonGridColum2.Width = GridLength.Auto;

            ColumnDefinition baloonGridColum3 = new ColumnDefinition();
            baloonGridColum3.Width = new GridLength(5);
            this._grid.ColumnDefinitions.Add(baloonGridColum1);
            this._grid.ColumnDefinitions.Add(baloonGridColum2);
            this._grid.ColumnDefinitions.Add(baloonGridColum3);

            RowDefinition balloonGridRow1 = new RowDefinition();
            balloonGridRow1.Height = new GridLength(5);

            RowDefinition balloonGridRow2 = new RowDefinition();
            balloonGridRow2.Height = GridLength.Auto;

            RowDefinition balloonGridRow3 = new RowDefinition();
            balloonGridRow3.Height = GridLength.Auto;

            RowDefinition balloonGridRow4 = new RowDefinition();
            balloonGridRow4.Height = new GridLength(5);

            this._grid.RowDefinitions.Add(balloonGridRow1);
            this._grid.RowDefinitions.Add(balloonGridRow2);
            this._grid.RowDefinitions.Add(balloonGridRow3);
            this._grid.RowDefinitions.Add(balloonGridRow4);

            balloonGrid.Children.Add(this._grid);
            Grid.SetRow(this._grid, 1);

            // The icon is shown at 16 by 16, whatever the size of the system icon.
            this._image = new Image();
            this._image.Width = 16;
            this._image.Height = 16;
            this._image.VerticalAlignment = VerticalAlignment.Top;

            this._title = new TextBlock();
            this._title.FontSize = this.BalloonTitleFontSize;
            this._title.FontFamily = this.BalloonTitleFontFamily;
            this._title.MaxWidth = this.BalloonMaxWidth;
            this._title.TextWrapping = TextWrapping.Wrap;
            this._title.VerticalAlignment = VerticalAlignment.Top;
            this._title.HorizontalAlignment = HorizontalAlignment.Left;
            this._title.Foreground = this.BalloonTitleForeground;

            this._body = new TextBlock();
            this._body.MaxWidth = this.BalloonMaxWidth;
            this._body.TextWrapping = TextWrapping.Wrap;
            this._body.VerticalAlignment = VerticalAlignment.Top;
            this._body.HorizontalAlignment = HorizontalAlignment.Left;

            this._grid.Children.Add(this._title);
            this._grid.Children.Add(this._body);
            this._grid.Children.Add(this._image);

            Grid.SetColumn(this._image, 0);
            Grid.SetColumn(this._title, 1);
            Grid.SetColumn(this._body, 1);
            Grid.SetRow(this._image, 1);
            Grid.SetRow(this._title, 1);
            Grid.SetRow(this._body, 2);
            // Setting Child here fixes the layout that BalloonAdorner.OnRender casts against.
            Child = balloonGrid;
            base.OnInitialized(e);
        }

        /// <summary>
        /// Gets or sets the title text.
        /// </summary>
        /// <value>The title text.</value>
        public string TitleText
        {
            get
            {
                return (string)GetValue(TitleTextProperty);
            }

            set
            {
                SetValue(TitleTextProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the first body text.
        /// </summary>
        /// <value>The first body text.</value>
        public string FirstBodyText
        {
            get
            {
                return (string)GetValue(FirstBodyTextProperty);
            }

            set
            {
                SetValue(FirstBodyTextProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the second body text.
        /// </summary>
        /// <value>The second body text.</value>
        public string SecondBodyText
        {
            get
            {
                return (string)GetValue(SecondBodyTextProperty);
            }

            set
            {
                SetValue(SecondBodyTextProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the balloon icon.
        /// </summary>
        /// <value>The balloon icon.</value>
        public BalloonIcons BalloonIcon
        {
            get
            {
                return (BalloonIcons)GetValue(BalloonIconProperty);
            }

            set
            {
                SetValue(BalloonIconProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the balloon border.
        /// </summary>
        /// <value>The balloon border.</value>
        public Color BalloonBorder
        {
            get
            {
                return (Color)GetValue(BalloonBorderProperty);
            }

            set
            {
                SetValue(BalloonBorderProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the balloon background.
        /// </summary>
        /// <value>The balloon background.</value>
        public Brush BalloonBackground
        {
            get
            {
                return (Brush)GetValue(BalloonBackgroundProperty);
            }

            set
            {
                SetValue(BalloonBackgroundProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the balloon title foreground.
        /// </summary>
        /// <value>The balloon title foreground.</value>
        public Brush BalloonTitleForeground
        {
            get
            {
                return (Brush)GetValue(BalloonTitleForegroundProperty);
            }

            set
            {
                SetValue(BalloonTitleForegroundProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the size of the balloon title font.
        /// </summary>
        /// <value>The size of the balloon title font.</value>
        public int BalloonTitleFontSize
        {
            get
            {
                return (int)GetValue(BalloonTitleFontSizeProperty);
            }

            set
            {
                SetValue(BalloonTitleFontSizeProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the balloon title font family.
        /// </summary>
        /// <value>The balloon title font family.</value>
        public FontFamily BalloonTitleFontFamily
        {
            get
            {
                return (FontFamily)GetValue(BalloonTitleFontFamilyProperty);
            }

            set
            {
                SetValue(BalloonTitleFontFamilyProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the size of the balloon text font.
        /// </summary>
        /// <value>The size of the balloon text font.</value>
        public int BalloonTextFontSize
        {
            get
            {
                return (int)GetValue(BalloonTextFontSizeProperty);
            }

            set
            {
                SetValue(BalloonTextFontSizeProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the balloon text font family.
        /// </summary>
        /// <value>The balloon text font family.</value>
        public FontFamily BalloonTextFontFamily
        {
            get
            {
                return (FontFamily)GetValue(BalloonTextFontFamilyProperty);
            }

            set
            {
                SetValue(BalloonTextFontFamilyProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the width of the balloon maximum.
        /// </summary>
        /// <value>The width of the balloon maximum.</value>
        public double BalloonMaxWidth
        {
            get
            {
                return (double)GetValue(BalloonMaxWidthProperty);
            }

            set
            {
                SetValue(BalloonMaxWidthProperty, value);
            }
        }

        /// <summary>
        /// To set time for no mouse event.
        /// </summary>
        /// <value>The set time out value.</value>
        public double SetTimeOutValue
        {
            set
            {
                // The value is in seconds and applies from the next timer start, which happens on
                // open.
                this._timer.Interval = TimeSpan.FromSeconds(value);
            }
        }

        /// <summary>
        /// Cleans up any resources used by the pop up balloon
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources
        /// </summary>
        /// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Closing first runs OnClosed, which removes the adorner and clears the shared
                // instance.
                if (this.IsOpen)
                {
                    this.IsOpen = false;
                }

                if (this._grid != null)
                {
                    // Removing the children lets the text blocks and image be detached before the
                    // references are dropped.
                    this._grid.Children.RemoveRange(0, this._grid.Children.Count);
                    this._grid = null;
                }

                if (this._timer != null)
                {
                    // The timer is set to null only while it is running; a stopped timer keeps its
                    // reference.
                    if (this._timer.IsEnabled)
                    {
                        this._timer.Stop();
                        this._timer = null;
                    }
                }

                if (this._image != null)
                {
                    this._image = null;
                }

                if (this._body != null)
                {
                    this._body = null;
                }

                if (this._layer != null)
                {
                    if (this._adorner != null)
                    {
                        this._layer.Remove(this._adorner);
                    }

                    this._layer = null;
                }

                if (this._adorner != null)
                {
                    this._adorner = null;
                }

                if (this._title != null)
                {
                    this._title = null;
                }

                // Clears the shared instance even if it refers to a different balloon.
                if (_instance != null)
                {
                    _instance = null;
                }
            }
        }
    }
}
