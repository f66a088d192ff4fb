#region File Header

/********************************************************************************************
 * CREATION DATE     : 10/08/3014 9:28:52 PM
 * DESCRIPTION       : This is the cs file for the PFXpopup controls.
 * EXTERNAL DEPENDANCY:
 * ******************************************************************************************
 * Name of the File  : GALDALINPopup.xaml.cs
 * Version No 	     : 16.2
 * CHANGE LOG        : None
 * ******************************************************************************************/

#endregion File Header

using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;

namespace MELRILIX.CommonUIFramework.Controls
{
    /// <summary>
    /// Interaction logic for GaldalinPopup.xaml. This class is used for displaying the text in popup.
    /// </summary>
    public partial class GALDALINPopup 
    {
        #region members

        /// <summary>
        /// Body of popup
        /// </summary>
        private LinearGradientBrush _bodyGradientBrush;

        /// <summary>
        /// Popup Border dependency property
        /// </summary>
        public static readonly DependencyProperty PopupBorderProperty;

      
        /// <summary>
        /// Popup Background dependency property
        /// </summary>
        public static readonly DependencyProperty PopupBackgroundProperty;

        /// <summary>
        /// Popup Title Foreground dependency property
        /// </summary>
        public static readonly DependencyProperty PopupTitleForegroundProperty;

        /// <summary>
        /// Popup Title Font Size dependency property
        /// </summary>
        public static readonly DependencyProperty PopupTitleFontSizeProperty;

        /// <summary>
        /// Popup Title Font Family dependency property
        /// </summary>
        public static readonly DependencyProperty PopupTitleFontFamilyProperty;

        /// <summary>
        /// Popup Text Font Size dependency property
        /// </summary>
        public static readonly DependencyProperty PopupTextFontSizeProperty;

        /// <summary>
        /// Popup Text Font Family dependency property
        /// </summary>
        public static readonly DependencyProperty PopupTextFontFamilyProperty;

        /// <summary>
        /// Popup MaxWidth dependency property
        /// </summary>
        public static readonly DependencyProperty PopupMaxWidthProperty;

        /// <summary>
        /// Popup MaxHeidht dependency property
        /// </summary>
        public static readonly DependencyProperty PopupMaxHeightProperty;

        /// <summary>
        /// Title Text dependency property
        /// </summary>
        public static readonly DependencyProperty TitleTextProperty;

        /// <summary>
        /// Body Text dependency property
        /// </summary>
        public static readonly DependencyProperty BodyTextProperty;


        /// <summary>
        /// Footer Text dependency property
        /// </summary>
        public static readonly DependencyProperty FooterTextProperty;

        /// <summary>
        /// Popup Type dependency property
        /// </summary>
        public static readonly DependencyProperty PopupTypeProperty;


        /// <summary>
        /// Infotip dependency property
        /// </summary>
        public static readonly DependencyProperty InfotipTextProperty;

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the Popup Border of the inline popup.
        /// </summary>
        /// <value>The Popup Border</value>
        public Color PopupBorder
        {
            // Color is a struct, so this cast never sees null; an unset value reads as the default
            // Color with all channels zero.
            get { return (Color)GetValue(PopupBorderProperty); }
            set { SetValue(PopupBorderProperty, value); }
        }

      

        /// <summary>
        /// Gets or sets the popup Background of the inline popup.
        /// </summary>
        /// <value>The popup Background.</value>
        public Brush PopupBackground
        {
            get { return (Brush)GetValue(PopupBackgroundProperty); }
            set { SetValue(PopupBackgroundProperty, value); }
        }

        /// <summary>
        /// Gets or sets the popup MaxWidth of the inline popup.
        /// </summary>
        /// <value>The popup MaxWidth</value>
        public double PopupMaxWidth
        {
            get { return (double)GetValue(PopupMaxWidthProperty); }
            set { SetValue(PopupMaxWidthProperty, value); }
        }

        /// <summary>
        /// Gets or sets the popup MaxHeight of the inline popup.
        /// </summary>
        /// <value>The popup MaxHeight</value>
        public double PopupMaxHeight
        {
            get { return (double)GetValue(PopupMaxHeightProperty); }
            set { SetValue(PopupMaxHeightProperty, value); }
        }

        /// <summary>
        /// Gets or sets the popup Foreground of the inline popup.
        /// </summary>
        /// <value>The popup title Foreground.</value>
        public Brush PopupTitleForeground
        {
            get { return (Brush)GetValue(PopupTitleForegroundProperty); }
            set { SetValue(PopupTitleForegroundProperty, value); }
        }

        /// <summary>
        /// Gets or sets the popup title font size of the inline popup.
        /// </summary>
        /// <value>The popup title font size.</value>
        public int PopupTitleFontSize
        {
            // The value is stored as an int, so fractional font sizes cannot be set here even
            // though TextBlock.FontSize is a double.
            get { return (int)GetValue(PopupTitleFontSizeProperty); }
            set { SetValue(PopupTitleFontSizeProperty, value); }
        }

        /// <summary>
        /// Gets or sets the popup title font family of the inline popup.
        /// </summary>
        /// <value>The popup title font family.</value>
        public FontFamily PopupTitleFontFamily
        {
            get { return (FontFamily)GetValue(PopupTitleFontFamilyProperty); }
            set { SetValue(PopupTitleFontFamilyProperty, value); }
        }

        /// <summary>
        /// Gets or sets the popup text font size of the inline popup.
        /// </summary>
        /// <value>The popup text font size.</value>
        public int PopupTextFontSize
        {
            get { return (int)GetValue(PopupTextFontSizeProperty); }
            set { SetValue(PopupTextFontSizeProperty, value); }
        }

        /// <summary>
        ///Gets or sets the popup text font family of the inline popup.
        /// </summary>
        /// <value>The popup text font family.</value>
        public FontFamily PopupTextFontFamily
        {
            get { return (FontFamily)GetValue(PopupTextFontFamilyProperty); }
            set { SetValue(PopupTextFontFamilyProperty, value); }
        }

        /// <summary>
        /// gets or sets the Titletext
        /// </summary>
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
        /// Gets or sets the Bodytext of the inline popup.
        /// </summary>
        /// <value>The popup body text.</value>
        public string BodyText
        {
            get
            {
                return (string)GetValue(BodyTextProperty);
            }
            set
            {
                SetValue(BodyTextProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the Footertext.
        /// </summary>
        /// <value>The popup footer text.</value>
        public string FooterText
        {
            get
            {
                return (string)GetValue(FooterTextProperty);
            }
            set
            {
                SetValue(FooterTextProperty, value);
            }
        }

        /// <summary>
        /// Sets the time in seconds after which the popup closes by itself.
        /// </summary>
        public double SetTimeOutValue
        {
            set
            {
                // TimeSpan.FromSeconds throws for NaN and for values outside the TimeSpan range,
                // and DispatcherTimer rejects negative intervals, so callers must pass a finite,
                // non-negative number.
                _timer.Interval = TimeSpan.FromSeconds(value);
            }
        }

        /// <summary>
        /// Source Popup,Notification Popup,Infotip  
        /// </summary>
        public PopupType PopupType
        {
            // The popup opens on click only when this is PopupType.Source; any other value leaves
            // the image inert.
            get { return (PopupType)GetValue(PopupTypeProperty); }
            set { SetValue(PopupTypeProperty, value); }
        }

        /// <summary>
        /// Gets or sets the infotip text.
        /// </summary>
        public string InfotipText
        {
            get { return (string)GetValue(InfotipTextProperty); }
            set { SetValue(InfotipTextProperty, value); }
        }
        #endregion

        #region Constructors

        /// <summary>
        /// static constructor for initialazing dependency properties.
        /// </summary>
        static GALDALINPopup()
        {
            // Dependency properties are registered without metadata, so each starts at its type
            // default: null for strings, brushes and font families, zero for the doubles and ints,
            // and the first enum member for PopupType.
            TitleTextProperty = DependencyProperty.Register("TitleText", typeof(string), typeof(GALDALINPopup));
            BodyTextProperty = DependencyProperty.Register("BodyText", typeof(string), typeof(GALDALINPopup));
            PopupBorderProperty = DependencyProperty.Register("PopupBorder", typeof(Color), typeof(GALDALINPopup));
            PopupBackgroundProperty = DependencyProperty.Register("PopupBackground", typeof(Brush), typeof(GALDALINPopup));
            PopupMaxWidthProperty = DependencyProperty.Register("PopupMaxWidth", typeof(double), typeof(GALDALINPopup));
            PopupMaxHeightProperty = DependencyProperty.Register("PopupMaxHeight", typeof(double), typeof(GALDALINPopup));
            PopupTitleForegroundProperty = DependencyProperty.Register("PopupTitleForeground", typeof(Brush), typeof(GALDALINPopup));
            PopupTitleFontSizeProperty = DependencyProperty.Register("PopupTitleFontSize", typeof(int), typeof(GALDALINPopup));
            PopupTitleFontFamilyProperty = DependencyProperty.Register("PopupTitleFontFamily", typeof(FontFamily), typeof(GALDALINPopup));
            PopupTextFontSizeProperty = DependencyProperty.Register("PopupTextFontSize", typeof(int), typeof(GALDALINPopup));
            PopupTextFontFamilyProperty = DependencyProperty.Register("PopupTextFontFamily", typeof(FontFamily), typeof(GALDALINPopup));
            FooterTextProperty = DependencyProperty.Register("FooterText", typeof(string), typeof(GALDALINPopup));
            PopupTypeProperty = DependencyProperty.Register("PopupType", typeof(PopupType), typeof(GALDALINPopup));
            InfotipTextProperty = DependencyProperty.Register("InfotipText", typeof(string), typeof(GALDALINPopup));
        }

        /// <summary>
        /// Timer that closes the popup automatically.
        /// </summary>
        private System.Windows.Threading.DispatcherTimer _timer = new System.Windows.Threading.DispatcherTimer(System.Windows.Threading.DispatcherPriority.Normal);
      
        /// <summary>
        /// Default constructor.
        /// </summary>
        public GALDALINPopup()
        {
            // InitializeComponent must run first because the later lines touch named elements from
            // the XAML, such as popup, which are null until it runs.
            InitializeComponent();
            // A default of 25 seconds; setting SetTimeOutValue later replaces it for the next time
            // the popup opens.
            SetTimeOutValue = 25;
            // The body brush is built once here and reused on every open, fading top to bottom
            // between two fixed greys.
            _bodyGradientBrush = new LinearGradientBrush((Color)ColorConverter.ConvertFromString("#F0EFEF"), (Color)ColorConverter.ConvertFromString("#DDDBDA"), new System.Windows.Point(0.5, 0), new System.Windows.Point(0.5, 1));
            PopupTitleFontFamily = new FontFamily("Segoe UI");
            PopupTextFontFamily = new FontFamily("Segoe UI");
            PopupTextFontSize = 11;
            PopupTitleFontSize = 11;
            PopupTitleForeground = (Brush)new BrushConverter().ConvertFromString("#003399");
            // The Tick handler and the Closed handler together make sure the timer stops however
            // the popup closes, by timeout, by the close text or by losing focus.
            _timer.Tick += _timer_Tick;
            popup.Closed += myPopup_Closed;
        }
        #endregion Constructors

        #region Methods

        /// <summary>
        /// Method used to Show the popup information
        /// </summary>
        /// <param name="sender">Parameter to store the sender.</param>
        /// <param name="e">Parameter to store the Event</param>
        private void MyButton_Click(object sender, RoutedEventArgs e)
        {
            // The styling below is reapplied on every click, so changes to the dependency
            // properties between openings take effect the next time the popup opens.
            if (this.PopupType == PopupType.Source)
            {
                // When TitleText is null, the previous title stays on screen because the TextBlock
                // is not cleared.
                if (this.TitleText != null)
                {
                    // Titles longer than 400 characters are cut to their first 400; for example, a
                    // 450-character title shows characters 0 to 399.
                    if (this.TitleText.Length > 400 )
                        titleText.Text = this.TitleText.Substring(0, 400);
                    else
                        titleText.Text = this.TitleText;
                }
                titleText.Foreground = this.PopupTitleForeground;
                titleText.FontFamily = this.PopupTitleFontFamily;
                titleText.FontSize = this.PopupTitleFontSize;
                titleText.FontWeight = System.Windows.FontWeights.Bold;
                titleText.HorizontalAlignment = HorizontalAlignment.Left;
                titleText.TextWrapping = TextWrapping.WrapWithOverflow;
                closeButton.VerticalAlignment = System.Windows.VerticalAlignment.Top;

                closeButton.FontFamily = this.PopupTextFontFamily;
                closeButton.FontSize = this.PopupTextFontSize;
                closeButton.Foreground = (Brush)new BrushConverter().ConvertFromString("#646464");
                // BodyText follows the same rule as the title: null keeps the old text, and
                // anything past 400 characters is dropped.
                if (this.BodyText != null)
                {
                    if (this.BodyText.Length > 400)
                        bodyTextBlock.Text = this.BodyText.Substring(0, 400);
                    else
                        bodyTextBlock.Text = this.BodyText;
                }                
                bodyTextBlock.FontFamily = this.PopupTextFontFamily;
                bodyTextBlock.FontSize = this.PopupTextFontSize;
                bodyTextBlock.HorizontalAlignment = HorizontalAlignment.Left;
                bodyTextBlock.Foreground = (Brush)new BrushConverter().ConvertFromString("#646464");
                bodyTextBlock.TextWrapping = TextWrapping.WrapWithOverflow;
                MainHelpText.FontFamily = new FontFamily("Segoe UI");
                MainHelpText.FontSize = 11;
                MainHelpText.Foreground = (Brush)new BrushConverter().ConvertFromString("#0066CC");
                // FooterText is copied without a length limit, and a null value clears the footer.
                MainHelpText.Text = this.FooterText;
                bodyStackPanel.Background = _bodyGradientBrush;
                popup.VerticalOffset = 0;
                popup.HorizontalOffset = 15;
                // The popup is anchored to the icon image rather than to the whole control, so its
                // position follows the icon.
                popup.PlacementTarget = _buttonImage;
                popup.Placement = PlacementMode.RelativePoint;
                // An empty rectangle placed 5 pixels above the bottom of the image marks the
                // anchor point; with a 20-pixel-tall image it sits at y = 15, and the popup then
                // shifts 15 pixels to the right.
                Rect r = new Rect(0, _buttonImage.RenderSize.Height - 5, 0, 0);
                popup.PlacementRectangle = r;
                popup.IsOpen = true;
                // Start on a running DispatcherTimer restarts its countdown, so a second click
                // gives the popup a full timeout again.
                _timer.Start();
            } 
        }

        /// <summary>
        /// Method used to close the popup information
        /// </summary>
        /// <param name="sender">Parameter to store the sender.</param>
        /// <param name="e">Parameter to store the Event</param>
        private void Close_Popup_Click(object sender, RoutedEventArgs e)
        {
            popup.IsOpen = false;
        }

        /// <summary>
        /// Method used to close the popup automation
        /// </summary>
        /// <param name="sender">Parameter to store the sender.</param>
        /// <param name="e">Parameter to store the Event</param>
        private void _timer_Tick(object sender, EventArgs e)
        {
            // Closing the popup raises Closed, and that handler stops the timer, so one tick
            // closes the popup only once.
            popup.IsOpen = false;
        }

        /// <summary>
        /// Method used to stop the popup close automation if we manuly close the popup information
        /// </summary>
        /// <param name="sender">Parameter to store the sender.</param>
        /// <param name="e">Parameter to store the Event</param>
        private void myPopup_Closed(object sender, EventArgs e)
        {
            // Stopping here covers a manual close, so a later tick cannot fire against a popup
            // that is already shut.
            _timer.Stop();
        }

        #endregion
    }
}
