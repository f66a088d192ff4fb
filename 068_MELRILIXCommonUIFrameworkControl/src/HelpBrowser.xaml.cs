/*
 * Shows help either in an embedded WinForms web browser or by launching an external process,
 * depending on which of ID and SearchString is set. On every SizeChanged the control resizes the
 * hosted WinForms child to its own actual size. Callers set BaseURL and then ID or SearchString
 * before calling OpenHelp. NavigateProdHelp opens BaseURL unchanged in the embedded browser.
 */
namespace MELRILIX.CommonUIFramework.Controls
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using WinForms = System.Windows.Forms;
	using System.Diagnostics.CodeAnalysis;

    /// <summary>
    /// Interaction logic for HelpBrowser.xaml
    /// </summary>
    public partial class HelpBrowser : UserControl
    {
        private string baseURL = string.Empty;
        private string id;
        private string searchString;
        
        public HelpBrowser()
        {
            InitializeComponent();
            this.SizeChanged += new SizeChangedEventHandler(this.HelpBrowser_SizeChanged);
        }

        
        /// <summary>
        /// Runs on every resize so the hosted child always matches this control's actual width and
        /// height.
        /// </summary>
        private void HelpBrowser_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            this.BrowserWidth = this.ActualWidth;
            this.BrowserHeight = this.ActualHeight;
        }
        
        /// <summary>
        /// Both size properties assume the first child of Stack1 is a WindowsFormsHost, or the cast
        /// throws. The setter truncates, so 300.7 becomes 300.
        /// </summary>
        public double BrowserWidth
        {
            set
            {
                WinForms.Integration.WindowsFormsHost wfhost = (WinForms.Integration.WindowsFormsHost)this.Stack1.Children[0];
                wfhost.Child.Width = (int)value;
            }
            get
            {
                WinForms.Integration.WindowsFormsHost wfhost = (WinForms.Integration.WindowsFormsHost)this.Stack1.Children[0];
                return wfhost.Child.Width;
            }
        }
        
        public double BrowserHeight
        {
            set
            {
                WinForms.Integration.WindowsFormsHost wfhost = (WinForms.Integration.WindowsFormsHost)this.Stack1.Children[0];
                wfhost.Child.Height = (int)value;
            }
            get
            {
                WinForms.Integration.WindowsFormsHost wfhost = (WinForms.Integration.WindowsFormsHost)this.Stack1.Children[0];
                return wfhost.Child.Height;
            }
        }
        
        public string BaseURL
        {
            get
            {
                return baseURL;
            }
            set
            {
               baseURL = value;
            }
        }

        public string SearchString
        {
            get
            {
                return searchString;
            }
            set
            {
                searchString = value;
            }
        }
        
        public string ID
        {
            get
            {
                return id;
            }
            set
            {
                id = value;
            }
        }

        /// <summary>
        /// Opens the help.
        /// </summary>
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope", Justification = "TODO: Review suppression.")]
        public void OpenHelp()
        {
            // The child of host must be a WinForms WebBrowser, or this cast throws.
            WinForms.WebBrowser webBrowser = (WinForms.WebBrowser)host.Child;

            // A non-empty ID takes priority over SearchString and opens an external process
            // instead of the embedded browser.
            if ((id != null) && (id.Length > 0))
            {
                System.Diagnostics.Process p = new System.Diagnostics.Process();
                p.StartInfo.UseShellExecute = true;
                p.StartInfo.CreateNoWindow = true;
                p.StartInfo.FileName = "iexplore.exe";               
                // The ID is percent-escaped and appended directly after BaseURL with nothing in
                // between. For example, an ID of "a b" yields "id=a%20b".
                p.StartInfo.Arguments = this.BaseURL.ToString() + "id=" + Uri.EscapeDataString(id);
                p.Start();
            }
            else if ((this.searchString != null) && (this.searchString.Length > 0))
            {
                // Shown in the embedded browser rather than in an external process.
                webBrowser.Navigate(this.BaseURL + "searchstring=" + this.searchString);
            }
            else if (string.IsNullOrEmpty(id))
            {
                System.Diagnostics.Process p = new System.Diagnostics.Process();
                p.StartInfo.UseShellExecute = true;
                p.StartInfo.CreateNoWindow = true;
                // BaseURL must be non-null for this branch and for the ID branch, since ToString
                // is called on it.
                p.StartInfo.FileName = this.BaseURL.ToString();
                p.Start();
            }
        }

        /// <summary>
        /// Ignores ID and SearchString.
        /// </summary>
        public void NavigateProdHelp()
        {
            WinForms.WebBrowser webBrowser = (WinForms.WebBrowser)host.Child;
            webBrowser.Navigate(this.BaseURL);
        }
    }
}
