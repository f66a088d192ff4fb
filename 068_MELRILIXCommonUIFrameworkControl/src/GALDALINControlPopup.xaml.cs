using System;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Interop;
using System.Windows.Navigation;

namespace MELRILIX.CommonUIFramework.Controls
{
	/// <summary>
	/// Interaction logic for GALDALINWindowPopupBrowser.xaml
	/// </summary>
	public partial class GALDALINWindowPopupBrowser : Window
	{
	    #region PlacementTarget

	    public static readonly DependencyProperty PlacementTargetProperty =
	        DependencyProperty.Register("PlacementTarget", typeof(FrameworkElement), typeof(GALDALINWindowPopupBrowser), new PropertyMetadata(null, PlacementTargetCallback));

	    public FrameworkElement PlacementTarget
	    {
	        get { return (FrameworkElement)GetValue(PlacementTargetProperty); }
	        set { SetValue(PlacementTargetProperty, value); }
	    }
	    private static void PlacementTargetCallback(DependencyObject obj, DependencyPropertyChangedEventArgs e) {
        }

	    #endregion

	    /// <summary>
	    /// Fixed key under which this window's persisted settings are stored; changing it orphans
	    /// previously saved values.
	    /// </summary>
	    public const string SUPPORTCONTROL_WINDOW_PERSISTENCE_KEY = "BDDF9F33-9173-4607-8E75-4EF495B0ACBF";

		/// <summary>
		/// Last known owner position, used as a baseline so each owner move shifts the popup by the
		/// same delta.
		/// </summary>
		private double initialOwnerTop;
		private double initialOwnerLeft;

		private bool navigationRequested;

		public GALDALINWindowPopupBrowser()
		{
			InitializeComponent();

			// Loaded Event Handler
			this.Loaded += new RoutedEventHandler(View1_Loaded);
		}

        public void Navigate(string source)
        {
            try
            {
                // Navigation failures are swallowed, so a bad address leaves the popup on its
                // current page without notice.
                navigationRequested = true;
                webBrowser1.Navigate(source);
            }
            catch (Exception)
            {
                navigationRequested = false;
            }
        }

        private void View1_Loaded(object sender, RoutedEventArgs e)
		{
			// for some reason windows popup always has these flags, they should be removed to prevent resizing cursor from appearing when the window becomes WS_POPUP
			IntPtr windowHandle = new WindowInteropHelper(this).Handle;
			// Removes the maximize and minimize style bits from the window style before the owner
			// is hooked up.
			int intex = -16; // GWL_STYLE
			int maximizeBox = 0x10000; // WS_MAXIMIZEBOX
			int minimizeBox = 0x20000; // WS_MINIMIZEBOX
			var returnValue = NativeMethods.GetWindowLong(windowHandle, intex);
			NativeMethods.SetWindowLong
			(
				windowHandle, 
				intex, 
				returnValue & ~(maximizeBox) & ~(minimizeBox)
			);

			// subscribe to movement notifications of the owner window
			var parentWindow = this.Owner;

			// With no owner there is no window to follow.
			if (parentWindow != null)
			{
				initialOwnerTop = this.GetWindowTop(this.Owner);
				initialOwnerLeft = this.GetWindowLeft(this.Owner);

				parentWindow.Unloaded += this.w_Unloaded;
				parentWindow.LocationChanged += this.w_LocationChanged;
				parentWindow.SizeChanged += w_SizeChanged;
			}
			positionWindow();


            webBrowser1.AllowDrop = false;
            webBrowser1.Navigating += webBrowser1_Navigating;
		}

        /// <summary>
        /// Every navigation raised by the WPF browser is cancelled, except one started by
        /// Navigate.
        /// </summary>
        private void webBrowser1_Navigating(object sender, NavigatingCancelEventArgs e)
        {
            if (navigationRequested)
            {
                navigationRequested = false;
                return;
            }
            e.Cancel = true;
        }

	    private void positionWindow()
		{
            // These defaults are overwritten by TryParse, which writes zero when the setting is
            // missing or not a number, so an absent setting gives a minimum size of 0 rather than
            // 300.
            double minheight = 300;
            double minwidth = 300;

            double.TryParse(System.Configuration.ConfigurationManager.AppSettings["MinDialogHeight"], out minheight);
            double.TryParse(System.Configuration.ConfigurationManager.AppSettings["MinDialogWidth"], out minwidth);

            MinHeight = minheight;
            MinWidth = minwidth;
		}

		#region manage parent window events

		/// <summary>
		/// determine if the window is not maximized based on Left and Top property of the element passed
		/// if the window is maximized then they will auto-populate with a negative value
		/// return this value if not maximized else get the offset from the window left and top properties
		/// </summary>
		public double GetWindowLeft(Window window)
		{
			// A maximized window reports its restored Left and Top, so the private actual position
			// fields are read through reflection instead.
			if (window.WindowState == WindowState.Maximized)
			{
				var value = typeof(Window).GetField("_actualLeft", BindingFlags.NonPublic | BindingFlags.Instance);
				return (double)value.GetValue(window);
			}
			else
				return window.Left;
		}

		public double GetWindowTop(Window window)
		{
			if (window.WindowState == WindowState.Maximized)
			{
				var value = typeof(Window).GetField("_actualTop", BindingFlags.NonPublic | BindingFlags.Instance);
				return (double)value.GetValue(window);
			}
			else
				return window.Top;
		}

		private void w_Unloaded(object sender, RoutedEventArgs e)
		{
            try
            {
                this.webBrowser1.Dispose();
            }
            catch (Exception)
            {
            }
		}

		/// <summary>
		/// The repositioning runs queued at Background priority, after the owner's move or resize
		/// has been processed. A non-Window sender makes this a no-op.
		/// </summary>
		private void positionWindow(Window window, EventArgs e)
		{
			if (window != null)
			{
				// trick to force the event to run on the UI thread since this is a sub-control
				this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background, new System.Action(() =>
				{
					var newOwnerLeft = GetWindowLeft(this.Owner);
					var newOwnerTop = GetWindowTop(this.Owner);

					// update the controls only to the extent that the window moved
					this.Top += newOwnerTop - initialOwnerTop;
					initialOwnerTop = newOwnerTop;

					this.Left += newOwnerLeft - initialOwnerLeft;
					initialOwnerLeft = newOwnerLeft;
				}));
			}
		}

		private void w_LocationChanged(object sender, EventArgs e)
		{
            // Any exception while repositioning is swallowed so a move of the owner never fails.
            try
            {
                var parentWindow = sender as Window;
			positionWindow(parentWindow, e);
            }
            catch (Exception)
            {
            }
		}

		private void w_SizeChanged(object sender, SizeChangedEventArgs e)
		{
			var parentWindow = sender as Window;
			positionWindow(parentWindow, e);
		}

		#endregion
	}
}
