/*
 * A ribbon search box that builds a web address from the typed text and opens it through
 * Process.Start. The address prefix comes from appSettings and is chosen by the exact
 * CurrentUICulture name, either en-CA or en-US. Mouse and keyboard focus handlers on the
 * IntelliConnect element open a popup and switch the text between an italic placeholder style and
 * normal style. When focus moves elsewhere, they clear the text. Dispatcher ShutdownStarted and
 * Dispose(bool) both detach the same handlers and null the element fields, so whichever runs first
 * does the cleanup and the other finds nothing left to do.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Diagnostics;
using MELRILIX.CommonUIFramework.WeakEvents;
using System.Windows.Threading;
using System.Configuration;
using System.Diagnostics.CodeAnalysis;
using EventManager = System.Windows.EventManager;

namespace MELRILIX.CommonUIFramework.Controls.IntelliConnectControl
{
    /// <summary>
    /// Interaction logic for IntelliConnectControl.xaml
    /// </summary>
    public partial class IntelliConnectControl:UserControl, IDisposable
    {
        #region VARIABLES

        private const string EnglishCanada = "en-CA";
        private const string EnglishUS = "en-US";
        private const string IntelliConnectUrlForUSProduct = "IntelliConnectUrlForUSProduct";
        private const string IntelliConnectUrlForCanadaProduct = "IntelliConnectUrlForCanadaProduct";
        private const string LearnMoreUrlForUSProduct = "LearnMoreUrlForUSProduct";
        private const string LearnMoreUrlForCanadaProduct = "LearnMoreUrlForCanadaProduct";
        private const string IntelliConnect_LABLE_TEXT_SEARCH = "Search MELRILIX Research with Google";
        private const string IntelliConnect_TOOLTIP_TEXT_SEARCH = "Search MELRILIX Research";
        
        #endregion

        #region CONSTRUCTOR

        /// <summary>
        /// constructor of IntelliConnect
        /// </summary>
        public IntelliConnectControl()
        {
            // Must run first, because every following line uses elements named in the XAML.
            InitializeComponent();

            this.IntelliConnect.Command = IntelliConnectCommand;
            
            // Binds the shared static command to this instance with an Executed handler whose body
            // is empty.
            CommandBinding commandBindingSearchIntelliConnect = new CommandBinding(IntelliConnectCommand, OnExecuteRibbonbarCommand);

            this.CommandBindings.Add(commandBindingSearchIntelliConnect);

            this.IntelliConnect.LostKeyboardFocus += intelliConnectSearchTextBox_LostFocus;
            // PreviewMouseDown, not GotFocus, drives the focus-in behaviour, so every click inside
            // IntelliConnect, including a click on the search button, reopens the popup and
            // refocuses the text box.
            this.IntelliConnect.PreviewMouseDown += intelliConnectSearchTextBox_GotFocus;
            this.IntelliConnect.PreviewGotKeyboardFocus += IntelliConnect_PreviewGotKeyboardFocus;

            // Runs after InitializeComponent because it applies the text box template to find the
            // search button part.
            LoadIntelliConnectControl();

            intelliConnectSearchTextBox.Search += intelliConnectSearchTextBox_Search;

            DevComponents.WpfRibbon.Ribbon.SetIsCustomizable(this, true);

            // Starts in italic, the placeholder style; the focus handlers switch to Normal, and
            // the lost-focus handler restores Italic only when the text is empty.
            intelliConnectSearchTextBox.FontStyle = FontStyles.Italic;

            // Subscribes by event name through CustomWeakEventManager; the handler performs the
            // same detach as Dispose(bool).
            CustomWeakEventManager<Dispatcher, EventArgs>.AddHandler(this.Dispatcher, "ShutdownStarted",
                                                                     Dispatcher_ShutdownStarted);
            
        }

        /// <summary>
        /// Event raised when application shuts down
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void Dispatcher_ShutdownStarted(object sender, EventArgs e)
        {
            // After the first cleanup IntelliConnect is null, so a later shutdown or Dispose skips
            // the unsubscriptions.
            if (IntelliConnect != null)
            {
                IntelliConnect.LostKeyboardFocus -= intelliConnectSearchTextBox_LostFocus;
                IntelliConnect.PreviewMouseDown -= intelliConnectSearchTextBox_GotFocus;
                IntelliConnect.PreviewGotKeyboardFocus -= IntelliConnect_PreviewGotKeyboardFocus;

                intelliConnectSearchTextBox.Search -= intelliConnectSearchTextBox_Search;

                IntelliConnect = null;
            }

            if (intelliConnectSearchTextBox != null)
            {
                intelliConnectSearchTextBox = null;
            }
        }

        #endregion
        #region REGION COMMANDS

        #region Hide Unhide IntelliConnect

        /// <summary>
        /// Static, so every instance shares one command object while each instance adds its own
        /// CommandBinding in the constructor.
        /// </summary>
        public static RoutedCommand IntelliConnectCommand = new RoutedCommand();
       
        private void OnExecuteRibbonbarCommand(object sender, ExecutedRoutedEventArgs e)
        {
        }

        #endregion Hide Unhide IntelliConnect

        #endregion Get focus and lost focus events

        private void LoadIntelliConnectControl()
        {
             // Forces the template to be built now; otherwise Template.FindName can find nothing
             // before first layout, and the Click handler would not be attached.
             intelliConnectSearchTextBox.ApplyTemplate();
            Button searchBtn = intelliConnectSearchTextBox.Template.FindName("PART_SearchIconButton", intelliConnectSearchTextBox) as Button;
            

            intelliConnectSearchTextBox.LabelText = IntelliConnect_LABLE_TEXT_SEARCH;

            intelliConnectSearchTextBox.ToolTip = IntelliConnect_TOOLTIP_TEXT_SEARCH;

            // If the template has no part of that name, the button gets no Click handler.
            if (searchBtn != null)
            {
                //commandes to execute search on SearchIconButton clicked event
                searchBtn.Click += searchBtn_Click;
                
            }
        }
      
        private void intelliConnectSearchTextBox_Search(object sender, System.Windows.RoutedEventArgs e)
        {
            StartIntelliconnectSearch();
        }

        private void StartIntelliconnectSearch()
        {
            // Skips the search after cleanup has nulled the text box, or while it is Hidden or
            // Collapsed.
            if ((intelliConnectSearchTextBox != null) && (intelliConnectSearchTextBox.Visibility == Visibility.Visible))
            {
                try
                {
                    string url = string.Empty;

                    // Culture names are compared exactly, so "fr-CA" or "en-GB" leaves url empty.
                    // A missing appSettings key yields null, which concatenates as an empty
                    // string.
                    if(System.Globalization.CultureInfo.CurrentUICulture.Name.Equals(EnglishCanada))
                    {
                        url = ConfigurationManager.AppSettings[IntelliConnectUrlForCanadaProduct];
                    }
                    else if(System.Globalization.CultureInfo.CurrentUICulture.Name.Equals(EnglishUS))
                    {
                        url = ConfigurationManager.AppSettings[IntelliConnectUrlForUSProduct];
                    }

                    // The typed text is appended without escaping, so with an empty prefix the
                    // text alone must form a full http or https address to open anything.
                    string strInputUrl = url + intelliConnectSearchTextBox.Text;

                    intelliConnectSearchTextBox.ImageIcon = GALDALINSearchTextBox.ImageIconType.SearchIcon;

                    Uri targetSite;
                    // Only absolute http or https addresses are opened; relative text or other
                    // schemes such as file or mailto are silently ignored.
                    if (Uri.TryCreate(strInputUrl, UriKind.Absolute, out targetSite))
                    {
                        if (targetSite.Scheme.Equals(Uri.UriSchemeHttp) || targetSite.Scheme.Equals(Uri.UriSchemeHttps))
                        {
                            Process.Start(targetSite.ToString());
                        }
                    }

                    // The popup closes after every attempt, whether or not an address was opened.
                    popup.IsOpen = false;
                }
                catch (Exception)
                {
                    // Rethrows unchanged, so configuration or Process.Start failures reach the
                    // event's caller.
                    throw;
                }
            }
        }

        private void intelliConnectSearchTextBox_GotFocus(object sender, MouseButtonEventArgs e)
        {
            intelliConnectSearchTextBox.FontStyle = FontStyles.Normal;

            popup.IsOpen = true;

            intelliConnectSearchTextBox.Focus();
        }

        private void intelliConnectSearchTextBox_LostFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            popup.IsOpen = false;
            // Focus moving to any button other than the search button clears the text. The search
            // button keeps it so its click can still use the text.
            if (e.NewFocus is Button)
            {
                if (!(e.NewFocus as Button).Name.Equals("PART_SearchIconButton"))
                {
                    intelliConnectSearchTextBox.Text = string.Empty;
                }
            }
            else if (e.OldFocus is Button)
            {
                if (!(e.OldFocus as Button).Name.Equals("PART_SearchIconButton"))
                {
                    intelliConnectSearchTextBox.Text = string.Empty;
                }
            }
            else if (e.OldFocus is GALDALINSearchTextBox && e.NewFocus == null)
            {

            }
            else
            {
                // Any other move clears the text; for example, tabbing from the search box into an
                // ordinary TextBox lands here.
                intelliConnectSearchTextBox.Text = string.Empty;
            }

            if (string.IsNullOrEmpty(intelliConnectSearchTextBox.Text))
            {
                intelliConnectSearchTextBox.FontStyle = FontStyles.Italic;
            }
            // Marks the event handled so this LostKeyboardFocus stops at IntelliConnect and does
            // not bubble to ancestors.
            e.Handled = true;
        }

        /// <summary>
        /// Keyboard entry, such as tabbing in, gets the same popup and normal style as the mouse
        /// path, without an explicit Focus call because focus is already arriving.
        /// </summary>
        private void IntelliConnect_PreviewGotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {   
            intelliConnectSearchTextBox.FontStyle = FontStyles.Normal;   

            popup.IsOpen = true;
        }

        private void GaldalinRibbonWindow_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // GetWindow returns null when the text box is not hosted in a Window, and then nothing
            // is attached.
            Window w = Window.GetWindow(intelliConnectSearchTextBox);
            if (w != null)
            {
                // The LocationChanged handler is removed before it is added, so only one is
                // attached. Nudging the offset by one and back makes the popup reposition when the
                // window moves.
                w.LocationChanged -= Window_LocationChanged;
                w.LocationChanged += Window_LocationChanged;
            }
        }

        private void Window_LocationChanged(object sender, EventArgs e)
        {
            // Setting an unchanged value raises no change, so the offset goes through a different
            // value: 10 becomes 11, then 10 again.
            var horizontalOffset = popup.HorizontalOffset;
            popup.HorizontalOffset = horizontalOffset + 1;
            popup.HorizontalOffset = horizontalOffset;
        }

        ///<summary>
        ///Learn the details of control
        /// </summary>
        ///
        private void LearnMore_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Uses the same culture selection as the search, but opens the configured address
            // alone, with no text appended.
            string url = string.Empty;

            try
            {
                if (System.Globalization.CultureInfo.CurrentUICulture.Name.Equals(EnglishCanada))
                {
                    url = ConfigurationManager.AppSettings[LearnMoreUrlForCanadaProduct];
                }
                else if (System.Globalization.CultureInfo.CurrentUICulture.Name.Equals(EnglishUS))
                {
                    url = ConfigurationManager.AppSettings[LearnMoreUrlForUSProduct];
                }

                Uri targetSite;
                // Only an absolute URL is accepted, so an empty URL for a culture that is not
                // en-CA or en-US opens nothing.
                if (Uri.TryCreate(url,UriKind.Absolute,out targetSite))
                {
                    if (targetSite.Scheme.Equals(Uri.UriSchemeHttp) || targetSite.Scheme.Equals(Uri.UriSchemeHttps))
                    {
                        Process.Start(new Uri(url).ToString());
                    }
                }

                // The popup closes even when no culture matched and nothing was opened.
                popup.IsOpen = false;

            }
            catch (Exception)
            {
                throw;
            }
        }

        #region Events

       private void searchBtn_Click(object sender, System.Windows.RoutedEventArgs e)
        {
         
            // Searches only when the box is empty; with en-US and empty text, this opens the
            // configured prefix by itself if it is an absolute http or https address. With text
            // present this click does nothing.
            if (string.IsNullOrEmpty(intelliConnectSearchTextBox.Text))
            {
                StartIntelliconnectSearch();
            }
        }

        /// <summary>
        /// Closes the popup when the hosting window is deactivated.
        /// </summary>
        private void GaldalinRibbonWindow_Deactivated(object sender, EventArgs e)
        {
            popup.IsOpen = false;
        }

        #endregion Events

        #region IDisposable Members

        /// <summary>
        /// <see cref="IDisposable.Dispose()"/>
        /// </summary>
        public void Dispose()
        {
            // The disposing flag passed here is never read; both values run the same detach.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Handles cleanup
        /// </summary>
        /// <param name="disposing"></param>
        protected virtual void Dispose(bool disposing)
        {
            if (IntelliConnect != null)
            {
                IntelliConnect.LostKeyboardFocus -= intelliConnectSearchTextBox_LostFocus;
                IntelliConnect.PreviewMouseDown -= intelliConnectSearchTextBox_GotFocus;
                IntelliConnect.PreviewGotKeyboardFocus -= IntelliConnect_PreviewGotKeyboardFocus;
                
                intelliConnectSearchTextBox.Search -= intelliConnectSearchTextBox_Search;

                IntelliConnect = null;
            }

            if (intelliConnectSearchTextBox != null)
            {
                intelliConnectSearchTextBox = null;
            }
        }

        #endregion
    }
}
