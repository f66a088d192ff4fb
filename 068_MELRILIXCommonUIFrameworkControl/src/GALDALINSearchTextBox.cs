/*
 * Provides a search text box whose template button and keys raise a bubbling Search routed event
 * in one of two modes. In Instant mode each text change restarts a DispatcherTimer, and Search is
 * raised once SearchEventTimeDelay (500 ms by default) passes with no further edit; the button and
 * Escape clear the text. In Delayed mode Enter or the button raises Search and switches the button
 * image to a cross. A later click on the cross clears the text, raises Search again and switches
 * back, and any edit resets the image to the search icon. HasText records whether the text has
 * non-whitespace content and gates most of these actions.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using MELRILIX.CommonUIFramework.Controls;
using Infragistics.Windows.Controls;
using Infragistics.Windows.Selection;
using Infragistics.Windows.DataPresenter;
using Infragistics.Windows;
 namespace MELRILIX.CommonUIFramework.Controls
{
    /// <summary>
    /// This control creates a look of search like IE.
    /// </summary>
    public class GALDALINSearchTextBox : TextBox
    {
        public enum ImageIconType
        {
            SearchIcon,
            CrossIcon
        }

        /// <summary>
        /// Image Type to Display
        /// </summary>
        public ImageIconType ImageIcon
        {
            get { return _imageIcon; }
            set {
                // The value is stored even before the template image is found; the picture only
                // changes once SearchButton_Loaded has set IconImage.
                _imageIcon = value;

                if (IconImage != null)
                {
                    switch (value)
                    {
                        case ImageIconType.SearchIcon:                           
                            IconImage.Source = new BitmapImage(new Uri("pack://application:,,,/MELRILIX.CommonUIFramework.Controls.Resources;component/Images/search_16.png"));
                            break;
                        case ImageIconType.CrossIcon:
                            IconImage.Source = new BitmapImage(new Uri("pack://application:,,,/MELRILIX.CommonUIFramework.Controls.Resources;component/Images/cancel_button_11.png"));
                            break;                      
                    }
                }
            }
        }

        /// <summary>
        /// Enables or disables search button from keyboard tab key
        /// </summary>
        public bool IsSearchButtonTabStop
        {
            // SearchButton is set only by OnApplyTemplate, so this property needs the template
            // applied and its PART_SearchIconButton part present.
            get { return this.SearchButton.IsTabStop; }
            set { this.SearchButton.IsTabStop = value; }
        }

        public static DependencyProperty LabelTextProperty =
            DependencyProperty.Register("LabelText",
                                        typeof(string),
                                        typeof(GALDALINSearchTextBox));

        public static DependencyProperty LabelTextColorProperty =
            DependencyProperty.Register("LabelTextColor",
                                        typeof(Brush),
                                        typeof(GALDALINSearchTextBox));

        public static DependencyProperty SearchModeProperty =
            DependencyProperty.Register("SearchMode",
                                        typeof(SearchMode),
                                        typeof(GALDALINSearchTextBox),
                                        new PropertyMetadata(SearchMode.Delayed));

        /// <summary>
        /// Registered read-only; only this class holds the key, so HasText can be set only through
        /// its private setter.
        /// </summary>
        private static DependencyPropertyKey HasTextPropertyKey =
            DependencyProperty.RegisterReadOnly("HasText",
                                                typeof(bool),
                                                typeof(GALDALINSearchTextBox),
                                                new PropertyMetadata());

        public static DependencyProperty HasTextProperty = HasTextPropertyKey.DependencyProperty;

        /// <summary>
        /// Default delay of 500 ms; changes are pushed into the timer by
        /// OnSearchEventTimeDelayChanged.
        /// </summary>
        public static DependencyProperty SearchEventTimeDelayProperty =
            DependencyProperty.Register("SearchEventTimeDelay",
                                        typeof(Duration),
                                        typeof(GALDALINSearchTextBox),
                                        new FrameworkPropertyMetadata(new Duration(new TimeSpan(0, 0, 0, 0, 500)),
                                                                      OnSearchEventTimeDelayChanged));

        /// <summary>
        /// Image inside the button, found by name when the button loads; null until then.
        /// </summary>
        private System.Windows.Controls.Image IconImage;

        private ImageIconType _imageIcon;

        /// <summary>
        /// Identifies the Search routed event.
        /// </summary>
        public static readonly RoutedEvent SearchEvent =
            EventManager.RegisterRoutedEvent("Search", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(GALDALINSearchTextBox));

        public string LabelText
        {
            get { return (string)GetValue(LabelTextProperty); }
            set { SetValue(LabelTextProperty, value); }
        }

        public Brush LabelTextColor
        {
            get { return (Brush)GetValue(LabelTextColorProperty); }
            set { SetValue(LabelTextColorProperty, value); }
        }

        public SearchMode SearchMode
        {
            get { return (SearchMode)GetValue(SearchModeProperty); }
            set { SetValue(SearchModeProperty, value); }
        }

        public bool HasText
        {
            get { return (bool)GetValue(HasTextProperty); }
            private set { SetValue(HasTextPropertyKey, value); }
        }

        public Duration SearchEventTimeDelay
        {
            get { return (Duration)GetValue(SearchEventTimeDelayProperty); }
            set { SetValue(SearchEventTimeDelayProperty, value); }
        }

        private Button SearchButton;

        private DispatcherTimer searchEventDelayTimer;

        static GALDALINSearchTextBox()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(GALDALINSearchTextBox),
                                                                      new FrameworkPropertyMetadata(typeof(GALDALINSearchTextBox)));
        }

        public GALDALINSearchTextBox()
        {
            // The interval is copied from the property's value at construction; later changes
            // arrive through OnSearchEventTimeDelayChanged.
            this.searchEventDelayTimer = new DispatcherTimer();
            this.searchEventDelayTimer.Interval = this.SearchEventTimeDelay.TimeSpan;
            this.searchEventDelayTimer.Tick += new EventHandler(this.OnSeachEventDelayTimerTick);
        }

        /// <summary>
        /// Invokes Search Event
        /// </summary>
        /// <param name="o"></param>
        /// <param name="e"></param>
        private void OnSeachEventDelayTimerTick(object o, EventArgs e)
        {
            // Stopping first makes each burst of typing yield one Search: three letters typed 200
            // ms apart with a 500 ms delay raise Search once, 500 ms after the last letter.
            this.searchEventDelayTimer.Stop();
            this.RaiseSearchEvent();
        }

        private static void OnSearchEventTimeDelayChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            GALDALINSearchTextBox control = o as GALDALINSearchTextBox;
            if (control != null)
            {
                // Stopping also drops any pending tick, so a search still waiting on the old delay
                // is not raised.
                control.searchEventDelayTimer.Interval = ((Duration)e.NewValue).TimeSpan;
                control.searchEventDelayTimer.Stop();
            }
        }

        protected override void OnTextChanged(TextChangedEventArgs e)
        {
            base.OnTextChanged(e);

            // Whitespace-only text such as "  " counts as no text.
            this.HasText = !String.IsNullOrWhiteSpace(this.Text);

            if (this.SearchMode == SearchMode.Instant)
            {
                // Stop followed by Start restarts the countdown from zero on every edit.
                this.searchEventDelayTimer.Stop();
                this.searchEventDelayTimer.Start();
            }
            else if (this.SearchMode == SearchMode.Delayed)
            {
                // Any edit in Delayed mode turns a cross back into the search icon, so the next
                // click searches instead of clearing.
                this.ImageIcon = ImageIconType.SearchIcon;
            }
          
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // Handlers are attached only if the template provides this part; without it, none of
            // the button behaviour takes effect.
            this.SearchButton = GetTemplateChild("PART_SearchIconButton") as Button;
            if (this.SearchButton != null)
            {
                this.SearchButton.Loaded += SearchButton_Loaded;
                this.SearchButton.Click += new RoutedEventHandler(this.SearchButton_Click);
            }
        }
                
        private void SearchButton_Loaded(object sender, RoutedEventArgs e)
        {
            if (sender is Button)
            {
                // Finds the image by name inside the button, then sets the default icon so the
                // picture matches ImageIcon.
                System.Windows.Controls.Image iconImage = Infragistics.Windows.Utilities.GetDescendantFromName(sender as Button, "IconImage") as System.Windows.Controls.Image;
                if (iconImage != null)
                {
                    IconImage = iconImage;

                    ImageIcon = ImageIconType.SearchIcon; // Sets The Image to Icon to Default
                }
            }
        }

        private void SearchButton_Click(object sender, RoutedEventArgs e)
        {
            // With empty or whitespace-only text, HasText is false and a click does nothing in
            // either mode.
            if (this.HasText && this.SearchMode == SearchMode.Instant)
            {
                // Clearing fires OnTextChanged, which restarts the timer, so Search is raised for
                // the empty text after the delay.
                this.Text = "";
            }
            else if (this.HasText && this.SearchMode == SearchMode.Delayed)
            {                
                if (this.ImageIcon == ImageIconType.SearchIcon)// Only Raise Search Event When Image is Search (magnifying glass) O/W Clear Search first
                {
                    this.RaiseSearchEvent();
                }
                else if(this.ImageIcon == ImageIconType.CrossIcon)
                {
                    // Clearing first triggers OnTextChanged, which already sets the search icon;
                    // Search is then raised for the empty text.
                    this.Text = "";
                    this.RaiseSearchEventForEmptyText();
                    this.ImageIcon = ImageIconType.SearchIcon;
                }
            }            
        }
               
        protected override void OnKeyDown(KeyEventArgs e)
        {
            // Escape clears the text and is not passed on to the base TextBox.
            if (e.Key == Key.Escape && this.SearchMode == SearchMode.Instant)
            {
                this.Text = "";
                return;
            }
            else if(e.Key == Key.Return || e.Key == Key.Enter)
            {
                // In Delayed mode Enter is marked handled and not passed on, even for
                // whitespace-only text, in which case no Search is raised.
                if (this.SearchMode == SearchMode.Delayed)
                {
                    if (this.HasText) {
                        this.RaiseSearchEvent();                                              
                    }
                    else if (string.IsNullOrEmpty(Text))
                    {
                        this.RaiseSearchEventForEmptyText();
                    }
                   
                    e.Handled = true;
                    return;
                }
            }           

            base.OnKeyDown(e);
        }

        private void RaiseSearchEvent()
        {
            // The icon changes before handlers run, so after any search the button offers
            // clearing.
            ImageIcon = ImageIconType.CrossIcon;

            RoutedEventArgs routedEventArgs = new RoutedEventArgs(GALDALINSearchTextBox.SearchEvent);
            RaiseEvent(routedEventArgs);
        }

        private void RaiseSearchEventForEmptyText()
        {
            // Unlike RaiseSearchEvent, this leaves the icon unchanged.
            RoutedEventArgs routedEventArgs = new RoutedEventArgs(GALDALINSearchTextBox.SearchEvent);
            RaiseEvent(routedEventArgs);
        }

        /// <summary>
        /// Occurs when search button is clicked or [enter] key
        /// is entered while the focus is in this control.
        /// </summary>
        public event RoutedEventHandler Search
        {
            // Wraps the routed event, so handlers added with ordinary event syntax receive Search
            // from the button, the Enter key and the timer.
            add { AddHandler(GALDALINSearchTextBox.SearchEvent, value); }
            remove { RemoveHandler(GALDALINSearchTextBox.SearchEvent, value); }
        }
    }
}
