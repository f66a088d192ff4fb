using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;

namespace MELRILIX.CommonUIFramework.Controls
{
	/// <summary>
	/// Interaction logic for GaldalinBrowserControl.xaml
	/// </summary>
	public partial class GaldalinBrowserControl : System.Windows.Controls.UserControl, IDisposable
	{
		/// <summary>
		/// Control combined with one of these keys is marked as an input key, which the browser's
		/// own PreviewKeyDown handler uses to pass the stroke up to WPF.
		/// </summary>
		private static readonly HashSet<Keys> ControlKeysToStop = new HashSet<Keys>() { Keys.N, Keys.O, Keys.L };

		public GaldalinBrowserControl()
		{
			InitializeComponent();

			// Suppress Script Errors when the Browser loads
			browser.ScriptErrorsSuppressed = true;
			// Handlers are attached once in the constructor and never detached, so they live as
			// long as the browser instance.
			browser.PreviewKeyDown += new PreviewKeyDownEventHandler(browser_PreviewKeyDown);
			browser.DocumentCompleted += new WebBrowserDocumentCompletedEventHandler(browser_DocumentCompleted);
		}

		private void browser_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
		{
			// Pass Control -N -O and -L up to WPF to be handled there since do not work sending them to the embeded browser.
			e.IsInputKey = e.Control && ControlKeysToStop.Contains(e.KeyCode);
		}

		/// <summary>
		/// Take care of Automatic Cleanup of Windows Resources
		/// </summary>

		#region IDisposable Members

		private void Dispose(bool disposing)
		{
			// Both the host and the hosted Windows Forms browser are disposed only on an explicit
			// Dispose call; no finalizer is declared here.
			if (disposing)
			{
				host.Dispose();
				browser.Dispose();
			}
		}

		public void Dispose()
		{
			Dispose(true);

			// remove me from the Finalization queue 
			// since I have already been disposed
			GC.SuppressFinalize(this);
		}

		#endregion

		#region Properties

		public Uri Source
		{
			get
			{
				return browser.Url;
			}
			set
			{
				// UrlChangeStarted fires before the browser navigates, so a handler sees the
				// target while the old page is still loaded. A null value also raises it, with a
				// null NewUri.
				if (UrlChangeStarted != null)
					UrlChangeStarted(this, new UrlChangeEventArgs(value));

				browser.Url = value;
			}
		}

		public object ObjectForScripting
		{
			get
			{
				return browser.ObjectForScripting;
			}
			set
			{
				browser.ObjectForScripting = value;
			}
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// Call a Javascript Function. No parameters
		/// </summary>
		public object InvokeScript(string functionName)
		{
			// Returns null when no document is loaded yet, so a null result can mean either "not
			// loaded" or a script that returned nothing.
			if (browser.Document != null)
			{
				return browser.Document.InvokeScript(functionName);
			}

			return null;
		}

		/// <summary>
		/// Call a Javascript Function with Parameter
		/// </summary>
		public object InvokeScript(string functionName, object[] parameters)
		{
			if (browser.Document != null)
			{
				return browser.Document.InvokeScript(functionName, parameters);
			}

			return null;
		}

		/// <summary>
		/// Call the Navigate-Method for the Browser
		/// </summary>
		public void Navigate(string url)
		{
			browser.Navigate(url);
		}

		/// <summary>
		/// Refresh the current page (Equiv to pressing F5)
		/// </summary>
		public void Refresh()
		{
			browser.Refresh();
		}


		#endregion

		#region Event Handling

		/// <summary>
		/// Subscribe to this Event for Getting notified when Browser completed page load
		/// </summary>
		public delegate void DocumentCompletionHandler(GaldalinBrowserControl senderControl, EventArgs e);

		/// <summary>
		/// Subscribe to this Event for Getting notified when Browser completed page load
		/// </summary>
		public event DocumentCompletionHandler DocumentCompleted;

		/// <summary>
		/// Raised for every DocumentCompleted of the browser, which can be more than once per
		/// navigation when a page contains frames.
		/// </summary>
		private void browser_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs webBrowserDocumentCompletedEventArgs)
		{
			if (DocumentCompleted != null)
				DocumentCompleted(this, new EventArgs());
		}

		/// <summary>
		/// Subscribe to this Event to Get notified when the Url property value changes
		/// </summary>
		public delegate void UrlChangeStartHandler(GaldalinBrowserControl senderControl, UrlChangeEventArgs e);

		public class UrlChangeEventArgs : EventArgs
		{
			public UrlChangeEventArgs()
			{
				// nothing to do
			}

			/// <summary>
			/// Throws UriFormatException for a relative or malformed string, since the Uri(string)
			/// constructor requires an absolute URI.
			/// </summary>
			public UrlChangeEventArgs(string newUriString)
			{
				this.NewUri = new Uri(newUriString);
			}
			public UrlChangeEventArgs(Uri newUri)
			{
				this.NewUri = newUri;
			}


			/// <summary>
			/// The NewUri the control is being navigated to
			/// </summary>
			public Uri NewUri
			{
				get;
				private set;
			}
		}

		/// <summary>
		/// Subscribe to this Event to Get notified when the Url property value changes
		/// </summary>
		public event UrlChangeStartHandler UrlChangeStarted;

		#endregion

		/// <summary>
		/// Call the Refresh-Method for the Browser
		/// </summary>
		public void Refresh(WebBrowserRefreshOption opt = WebBrowserRefreshOption.Normal)
		{
			// With the default Normal option this is an ordinary refresh; pass Completely to
			// bypass the cache.
			browser.Refresh(opt);
		}
	}
}
