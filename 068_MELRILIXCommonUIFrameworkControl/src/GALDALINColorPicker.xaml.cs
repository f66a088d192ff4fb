/*
 * Wraps a button whose context menu is used to pick a color. A left-button release on the button
 * opens the menu below it; when the menu closes, cp's CustomColor is raised through
 * SelectedColorChanged, painted into recContent and stored in HexValue. Text and Source are copied
 * into tbctext and imgcolor once, on Loaded. The _isContexMenuOpened flag is set by the menu's
 * Opened handler and cleared by its Closed handler, so a click while the menu is shown does not
 * reopen it. Dispose detaches the menu handlers, empties the panels and drops references to child
 * elements.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace MELRILIX.CommonUIFramework.Controls
{
    /// <summary>
    /// Interaction logic for GALDALINColorPicker.xaml
    /// </summary>
    public partial class GALDALINCustomColorPicker : UserControl, IDisposable
    {
        #region Dependency Properties

        /// <summary>
        /// Registered under the name "Text" to match the Text wrapper below; its value reaches the
        /// display only when Loaded fires.
        /// </summary>
        public static readonly DependencyProperty TextValueProperty = DependencyProperty.Register("Text", typeof(string), typeof(GALDALINCustomColorPicker));

        public static readonly DependencyProperty SourceValueProperty = DependencyProperty.Register("Source", typeof(ImageSource), typeof(GALDALINCustomColorPicker));
        #endregion Dependency Properties

        #region Events
        /// <summary>
        /// Raised with the chosen color each time the context menu closes, not when SelectedColor
        /// is assigned.
        /// </summary>
        public event Action<Color> SelectedColorChanged;

        #endregion Events

        #region Properties
        public string Text
        {
            get { return (string)GetValue(TextValueProperty); }
            set { SetValue(TextValueProperty, value); }
        }

        public ImageSource Source
        {
            get { return (ImageSource)GetValue(SourceValueProperty); }
            set { SetValue(SourceValueProperty, value); }
        }

        private string _hexValue = string.Empty;
        public string HexValue
        {
            get
            {
                return _hexValue;
            }
            set
            {
                _hexValue = value;               
            }
        }

        private Color selectedColor;

        public Color SelectedColor
        {
            get
            {
                return selectedColor;
            }

            set
            {
                // Assigning the current color does nothing, so no new brush is built; this setter
                // raises no event.
                if( selectedColor != value)
                {
                    selectedColor = value;
                    recContent.Fill = new SolidColorBrush(value);
                }
            }
        }
        #endregion Properties

        /// <summary>
        /// Initializes a new instance of the <see cref="GALDALINCustomColorPicker"/> class.
        /// </summary>
        public GALDALINCustomColorPicker()
        {
            InitializeComponent();

            // Requires btncolor to have a ContextMenu after InitializeComponent, or these lines
            // throw.
            this.btncolor.ContextMenu.Closed += new RoutedEventHandler(ContextMenu_Closed);
            this.btncolor.ContextMenu.Opened += new RoutedEventHandler(ContextMenu_Opened);

            // A tunneling preview event, so this handler sees the release before the button's own
            // handling.
            this.btncolor.PreviewMouseLeftButtonUp += new MouseButtonEventHandler(btncolor_PreviewMouseLeftButtonUp);
            this.Loaded += new RoutedEventHandler(GALDALINCustomColorPicker_Loaded);

        }

        /// <summary>
        /// The cleanup below runs the same way whether disposing is true or false.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if( this.stkpanel != null)
            {
                this.stkpanel.Children.RemoveRange(0, this.stkpanel.Children.Count);
                this.stkpanel = null;
            }

            if(this.btncolor != null)
            {
                // Removing with new delegate instances works because delegates compare equal by
                // target and method.
                this.btncolor.ContextMenu.Closed -= new RoutedEventHandler(ContextMenu_Closed);
                this.btncolor.ContextMenu.Opened -= new RoutedEventHandler(ContextMenu_Opened);
                this.btncolor.Dispose();
                this.btncolor = null;
            }

            if (this.btncolor != null)
            {
                this.btncolor.PreviewMouseLeftButtonUp -= new MouseButtonEventHandler(btncolor_PreviewMouseLeftButtonUp);
            }

            if(this.cp != null)
            {
                this.cp.Style = null;
                this.cp.Dispose();
            }

            if(this.bd != null)
            {
                this.bd.Child = null;
            }

            if (this.btncolor != null)
            {
                this.btncolor.ContextMenu = null;
            }
          
            if(this.stkpanel1 != null)
            {
                this.stkpanel1.Children.RemoveRange(0, this.stkpanel1.Children.Count);
                this.stkpanel1 = null;
            }

            if (this.stkpanel2 != null)
            {
                this.stkpanel2.Children.RemoveRange(0, this.stkpanel2.Children.Count);
                this.stkpanel2 = null;
            }
          

            // Clearing the event field drops every subscriber, so the control no longer holds
            // references to them.
            if (this.SelectedColorChanged != null)
            {
                this.SelectedColorChanged = null;
            }

            if (this.imgcolor != null)
            {
                this.imgcolor = null;
            }

            if(this.tbctext != null)
            {
                this.tbctext.Dispose();
                this.tbctext = null;
            }
        }

        private void GALDALINCustomColorPicker_Loaded(object sender, RoutedEventArgs e)
        {
            // A one-time copy: later changes to Text or Source do not update tbctext or imgcolor.
            this.tbctext.Text = this.Text;
            this.imgcolor.Source = this.Source;
        }

        private bool _isContexMenuOpened = false;
        void ContextMenu_Opened(object sender, RoutedEventArgs e)
        {
            this._isContexMenuOpened = true;
        }

        void ContextMenu_Closed(object sender, RoutedEventArgs e)
        {
            // Acts only if the menu has really closed, then reports and shows the color.
            if (!this.btncolor.ContextMenu.IsOpen)
            {
                if (this.SelectedColorChanged != null)
                    this.SelectedColorChanged(this.cp.CustomColor);
                this.recContent.Fill = new SolidColorBrush(this.cp.CustomColor);
                // Color.ToString() gives "#AARRGGBB"; Substring(1) drops the '#' and the format
                // adds it back, so opaque red becomes "#FFFF0000", alpha included.
                this.HexValue = string.Format("#{0}", this.cp.CustomColor.ToString().Substring(1));
            }
            this._isContexMenuOpened = false;
        }

        void btncolor_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // While the flag says the menu is open, a click on the button does not try to open it
            // again.
            if (!this._isContexMenuOpened)
            {
                if (this.btncolor.ContextMenu != null)
                {
                    if (!this.btncolor.ContextMenu.IsOpen)
                    {
                        // Placement is set both on the menu and through ContextMenuService, so the
                        // menu opens directly under the button.
                        this.btncolor.ContextMenu.PlacementTarget = this.btncolor;
                        this.btncolor.ContextMenu.Placement = System.Windows.Controls.Primitives.PlacementMode.Bottom;
                        ContextMenuService.SetPlacement(this.btncolor, System.Windows.Controls.Primitives.PlacementMode.Bottom);
                        this.btncolor.ContextMenu.IsOpen = true;
                    }
                }
            }
        }

        #region IDisposable Members

        /// <summary>
        /// Runs the full cleanup and tells the garbage collector that no finalizer call is needed.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion IDisposable Members
    }
}
