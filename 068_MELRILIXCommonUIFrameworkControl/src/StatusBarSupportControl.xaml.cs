using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Configuration;
using System.Windows.Interop;
using System.Windows.Threading;
using Melrilix.Galdalin.ResourceLibrary;
using System.Globalization;

namespace MELRILIX.CommonUIFramework.Controls
{
    /// <summary>
    /// Input for the support page address; GetUrl turns Parameters into the query string.
    /// </summary>
    public class StatusBarSupportData
    {
        /// <summary>
        /// Gets or sets the parameters.
        /// </summary>
        /// <value>The parameters.</value>
        public Dictionary<string, string> Parameters { get; set; }

        /// <summary>
        /// Gets or sets the application containt.
        /// </summary>
        /// <value>The application containt.</value>
        public string AppContaint { get; set; }

        /// <summary>
        /// Gets or sets the first name.
        /// </summary>
        /// <value>The first name.</value>
        public string FirstName { get; set; }

        /// <summary>
        /// Gets or sets the last name.
        /// </summary>
        /// <value>The last name.</value>
        public string LastName { get; set; }

        /// <summary>
        /// Gets or sets the middle name.
        /// </summary>
        /// <value>The middle name.</value>
        public string MiddleName { get; set; }

        /// <summary>
        /// Gets or sets the prefix.
        /// </summary>
        /// <value>The prefix.</value>
        public string Prefix { get; set; }

        /// <summary>
        /// Gets or sets the suffix.
        /// </summary>
        /// <value>The suffix.</value>
        public string Suffix { get; set; }

        /// <summary>
        /// Gets or sets the email.
        /// </summary>
        /// <value>The email.</value>
        public string Email { get; set; }

        /// <summary>
        /// Gets or sets the account number.
        /// </summary>
        /// <value>The account number.</value>
        public string AccountNumber { get; set; }

        /// <summary>
        /// Gets or sets the module code.
        /// </summary>
        /// <value>The module code.</value>
        public string ModuleCode { get; set; }

        /// <summary>
        /// Gets the URL.
        /// </summary>
        /// <returns></returns>
        internal string GetUrl()
        {
            string url = string.Empty;
            var contact = string.Empty;
            var baseWebUrl = string.Empty;
            // A missing SupportBaseWebUrl setting leaves the base null, and string concatenation
            // treats it as empty, giving a bare "?..." address.
            baseWebUrl = ConfigurationManager.AppSettings["SupportBaseWebUrl"];
            //remove the trialing "/" in the base url if there is one.
            if (!string.IsNullOrEmpty(baseWebUrl) && baseWebUrl.Trim().EndsWith("/", StringComparison.CurrentCultureIgnoreCase))
            { baseWebUrl = baseWebUrl.Remove(baseWebUrl.Length - 1, 1); }
            // The "t" value tells the page whether the install is on-premise or hosted;
            // IsOPInstall returns false when the setting cannot be read.
            if (this.IsOPInstall())
            {
                contact = "NgOpUS";
            }
            else
            {
                contact = "NgSaasUS";
            }
            if (this.Parameters == null)
            {
                this.Parameters = new Dictionary<string, string>();
            }
            // A "t" entry the caller already supplied wins over the computed contact value.
            if (!this.Parameters.Keys.Contains("t"))
            {
                this.Parameters.Add("t", contact);
            }

            List<string> items = new List<string>();
            foreach (KeyValuePair<string, string> kv in this.Parameters)
            {
                items.Add(constructQueryString(kv.Key, kv.Value));
            }

            // Pairs with an empty key or value come back as empty strings and are dropped here.
            // Distinct only removes exact duplicate "key=value" text. Pairs are joined in
            // dictionary enumeration order, for example "base?c=ADB&n=123&t=NgOpUS".
            url = baseWebUrl + @"?" + string.Join("&", items.Where(s => !string.IsNullOrWhiteSpace(s)).Distinct().ToList());

            return url;
        }

        /// <summary>
        /// Constructs the query string.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <param name="value">The value.</param>
        /// <returns></returns>
        private string constructQueryString(string key, string value)
        {
            string result = string.Empty;
            // Values are inserted as given with no escaping, so callers must escape them first, as
            // GetSupportDataParameters does for the name and e-mail.
            if (!string.IsNullOrEmpty(key) && !string.IsNullOrEmpty(value))
            {
                result = string.Format(System.Globalization.CultureInfo.InvariantCulture,
                    @"{0}={1}", key, value);
            }
            return result;
        }


        /// <summary>
        /// is the install on the OP or not.
        /// </summary>
        /// <returns></returns>
        public bool IsOPInstall()
        {
            bool isOP = false;
            try
            {
                // Convert.ToBoolean returns false for a null setting and throws on text other than
                // "true" or "false"; the catch treats that as a hosted install.
                isOP = Convert.ToBoolean(ConfigurationManager.AppSettings["OPInstall"], CultureInfo.InvariantCulture);
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
            return isOP;
        }
    }

    /// <summary>
    /// Interaction logic for StatusBarSupportControl.xaml
    /// </summary>
    public partial class StatusBarSupportControl : UserControl, System.ComponentModel.INotifyPropertyChanged
    {
        private static void OnAccessKeyPressed(object sender, AccessKeyPressedEventArgs e)
        {
            // Marks unscoped access keys as handled unless Alt is held, which keeps a mnemonic
            // typed without Alt from reaching this control.
            if (!e.Handled && (e.Scope == null) && (e.Target == null) && ((Keyboard.Modifiers & ModifierKeys.Alt) != ModifierKeys.Alt))
            {
                e.Target = null;
                e.Handled = true;
            }
        }

        #region Ctor
        public StatusBarSupportControl()
        {
            InitializeComponent();
        }
        #endregion

        #region dp
        public static readonly DependencyProperty PupupHeightProperty = DependencyProperty.Register
            ("PupupHeight", typeof(double), typeof(StatusBarSupportControl), new PropertyMetadata(400.0d, new PropertyChangedCallback(PopupHightCallback)));

        /// <summary>
        /// Gets or sets the PUPUP height.
        /// </summary>
        /// <value>The PUPUP height.</value>
        public double PupupHeight
        {
            get { return (double)GetValue(PupupHeightProperty); }
            set
            {
                SetValue(PupupHeightProperty, value);
            }

        }

        /// <summary>
        /// Popup hight callbacks the specified obj.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <param name="e">The <see cref="System.Windows.DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
        private static void PopupHightCallback(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {

        }

        public static readonly DependencyProperty PupupWidthProperty = DependencyProperty.Register
            ("PupupWidth", typeof(double), typeof(StatusBarSupportControl), new PropertyMetadata(400.0d, new PropertyChangedCallback(PupupWidthCallback)));

        /// <summary>
        /// Gets or sets the PUPUP width.
        /// </summary>
        /// <value>The PUPUP width.</value>
        public double PupupWidth
        {
            get
            {
                return (double)GetValue(PupupWidthProperty);
            }
            set
            {
                SetValue(PupupWidthProperty, value);
            }
        }

        /// <summary>
        /// Pupups the width callback.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <param name="e">The <see cref="System.Windows.DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
        private static void PupupWidthCallback(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {

        }
        #endregion

        #region property
        /// <summary>
        /// Gets or sets the GALDALIN window popup browser.
        /// </summary>
        /// <value>The GALDALIN window popup browser.</value>
        public GALDALINWindowPopupBrowser GALDALINWindowPopupBrowser
        {
            get { return _myPopupWindow; }
            set
            {
                // Listeners are told before the reference changes, so they can still detach from
                // the old window, and then again after.
                NotifyPropertyChanged("RemoveGALDALINWindowClosingEvent");
                _myPopupWindow = value;
                NotifyPropertyChanged("GALDALINWindowPopupBrowser");

            }
        }
        private GALDALINWindowPopupBrowser _myPopupWindow = null;
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        #endregion

        /// <summary>
        /// Gets or sets the status bar support object data.
        /// </summary>
        /// <value>The status bar support object data.</value>
        public StatusBarSupportData StatusBarSupportObjectData { get; set; }

        /// <summary>
        /// Gets or sets the application context.
        /// </summary>
        /// <value>The application context.</value>
        public string AppContext { get; set; }


        /// <summary>
        /// Handles the Click event of the DropDownImageButton1 control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void DropDownImageButton1_Click(object sender, RoutedEventArgs e)
        {
            ShowpopupDialog();
        }

        /// <summary>
        /// Shows the popup dialog and load the correct web url base onthe case.
        /// </summary>
        public void ShowpopupDialog()
        {
            if (this.StatusBarSupportObjectData != null)
            {
                // Parameters are rebuilt on every click, which replaces any dictionary set
                // earlier, including a caller's "t".
                this.StatusBarSupportObjectData.Parameters = GetSupportDataParameters();
            }

            // A window that is still loaded is reused; only its position is checked, and it is
            // focused if it is on screen.
            if (this.GALDALINWindowPopupBrowser != null && this.GALDALINWindowPopupBrowser.IsLoaded)
            {
                CheckDialogWindowOut();
                return;
            }

            this.GALDALINWindowPopupBrowser = new GALDALINWindowPopupBrowser();
            this.GALDALINWindowPopupBrowser.PlacementTarget = this.DropDownImageButton1;
            // Owner may be null when the control is not hosted in a Window; the Title line
            // below then uses an empty owner title.
            Window parentWindow = Window.GetWindow(this);
            this.GALDALINWindowPopupBrowser.Owner = parentWindow;

            string url = string.Empty;

            if (this.StatusBarSupportObjectData != null)
            {
                url = this.StatusBarSupportObjectData.GetUrl();
                this.GALDALINWindowPopupBrowser.Title = FAMCommonMessages.Get_Support_For + (parentWindow != null ? parentWindow.Title : string.Empty);
                this.GALDALINWindowPopupBrowser.Navigate(url);
            }
            this.GALDALINWindowPopupBrowser.Show();
            // Runs at Background priority so the position check sees the window after it has shown
            // and laid out.
            Dispatcher.BeginInvoke(DispatcherPriority.Background,
                      new Action(() => { CheckDialogWindowOut(); }));
        }

        private void CheckDialogWindowOut()
        {
            System.Windows.Forms.Screen screen = System.Windows.Forms.Screen.FromHandle(
                new WindowInteropHelper(this.GALDALINWindowPopupBrowser).Handle);
            System.Drawing.Rectangle workingArea = screen.WorkingArea;

            // Only the top-left corner is tested, so a window that mostly hangs off screen still
            // counts as visible.
            if (workingArea.X <= this.GALDALINWindowPopupBrowser.Left
                && this.GALDALINWindowPopupBrowser.Left <= (workingArea.X + workingArea.Size.Width)
                && workingArea.Y <= this.GALDALINWindowPopupBrowser.Top
                && this.GALDALINWindowPopupBrowser.Top <= (workingArea.Y + workingArea.Size.Height))
            {
                this.GALDALINWindowPopupBrowser.Focus();
                return;
            }


            // Fallback content size, used when the settings are missing or do not parse.
            double browserWidth = 698d;
            double browserHeight = 421d;

            double configuredDialogWidth;
            double configuredDialogHeight;
            if (double.TryParse(ConfigurationManager.AppSettings["DefaultDialogHeight"], out configuredDialogHeight))
            {
                browserHeight = configuredDialogHeight;
            }
            // The setting key is "DefaultDialogwidth" with a lower-case w, and AppSettings keys
            // are looked up case-sensitively.
            if (double.TryParse(ConfigurationManager.AppSettings["DefaultDialogwidth"], out configuredDialogWidth))
            {
                browserWidth = configuredDialogWidth;
            }

            // The 15 and 37 are added to the content size, presumably to allow for the window
            // frame and title bar; centring below uses the size without them.
            this.GALDALINWindowPopupBrowser.Width = browserWidth + 15;
            this.GALDALINWindowPopupBrowser.Height = browserHeight + 37;

            // Centres the window on its owner, for example a 1200-wide owner with a 698 content
            // width gives Left = ownerLeft + 251.
            // Without an owner there is nothing to centre on, and the position is left as it is.
            if (this.GALDALINWindowPopupBrowser.Owner != null)
            {
                this.GALDALINWindowPopupBrowser.Left = this.GALDALINWindowPopupBrowser.GetWindowLeft(this.GALDALINWindowPopupBrowser.Owner) + (this.GALDALINWindowPopupBrowser.Owner.ActualWidth - browserWidth) / 2;
                this.GALDALINWindowPopupBrowser.Top = this.GALDALINWindowPopupBrowser.GetWindowTop(this.GALDALINWindowPopupBrowser.Owner) + (this.GALDALINWindowPopupBrowser.Owner.ActualHeight - browserHeight) / 2;
            }

            this.GALDALINWindowPopupBrowser.WindowStartupLocation = WindowStartupLocation.CenterOwner;
        }


        /// <summary>
        /// Gets the support data parameters.
        /// </summary>
        /// <returns></returns>
        private Dictionary<string, string> GetSupportDataParameters()
        {
            Dictionary<string, string> parameters = new Dictionary<string, string>();
            string context = string.Empty;
            Window mainWindow = Window.GetWindow(this);
            // A null AppContaint is treated as empty; unknown names leave the context empty, so no
            // "c" parameter is added.
            switch ((this.StatusBarSupportObjectData.AppContaint ?? string.Empty).ToUpperInvariant())
            {
                case "DASHBOARDPROFILE":
                    context = "ADB";
                    break;
                case "STAFFPROFILE":
                    context = "ASM";
                    break;
                case "CLIENTDASHBOARD":
                    context = "ACD";
                    break;
                case "CLIENTPROFILE":
                    context = "ACM";
                    break;
                case "TAXMANAGERPROFILE":
                    context = "TRM";
                    break;
                case "PRODPROCPROFILE":
                    context = "TBM";
                    break;

                case "DOCUMENTCENTRALPROFILE":
                    context = "DOC";
                    break;


                // Time capture and time entry share one help context.
                case "TIMECAPTUREPROFILE":
                case "TIMEENTRYPROFILE":
                    context = "PTC";
                    break;


                case "WORKFLOWPROFILE":
                    context = "WSM";
                    break;
                case "BILLINGPROFILE":
                    context = "PBI";
                    break;
                case "ISFDOCUMENTCONTENTMANAGERPROFILE":
                    context = "PIC";
                    break;
                case "ARPROFILE":
                    context = "PAR";
                    break;
                case "REPORTMANAGERPROFILE":
                    context = "RPT";
                    break;
            }

            if (context != string.Empty)
            {
                parameters.Add("c", context);
            }

            // The dictionary is new, so the ContainsKey checks always pass; they only guard
            // against duplicate-key exceptions if the order changes.
            if (!parameters.ContainsKey("n") && !string.IsNullOrEmpty(this.StatusBarSupportObjectData.AccountNumber))
            {
                // The account number is not escaped, unlike the name and e-mail fields below.
                parameters.Add("n", this.StatusBarSupportObjectData.AccountNumber);
            }
            if (!parameters.ContainsKey("nf") && !string.IsNullOrEmpty(this.StatusBarSupportObjectData.FirstName))
            {
                parameters.Add("nf", Uri.EscapeDataString(this.StatusBarSupportObjectData.FirstName));
            }
            if (!parameters.ContainsKey("nl") && !string.IsNullOrEmpty(this.StatusBarSupportObjectData.LastName))
            {
                parameters.Add("nl", Uri.EscapeDataString(this.StatusBarSupportObjectData.LastName));
            }
            if (!parameters.ContainsKey("nm") && !string.IsNullOrEmpty(this.StatusBarSupportObjectData.MiddleName))
            {
                parameters.Add("nm", Uri.EscapeDataString(this.StatusBarSupportObjectData.MiddleName));
            }
            if (!parameters.ContainsKey("np") && !string.IsNullOrEmpty(this.StatusBarSupportObjectData.Prefix))
            {
                parameters.Add("np", Uri.EscapeDataString(this.StatusBarSupportObjectData.Prefix));
            }
            if (!parameters.ContainsKey("ns") && !string.IsNullOrEmpty(this.StatusBarSupportObjectData.Suffix))
            {
                parameters.Add("ns", Uri.EscapeDataString(this.StatusBarSupportObjectData.Suffix));
            }
            if (!parameters.ContainsKey("e") && !string.IsNullOrEmpty(this.StatusBarSupportObjectData.Email))
            {
                parameters.Add("e", Uri.EscapeDataString(this.StatusBarSupportObjectData.Email));
            }
            return parameters;

        }

        /// <summary>
        /// Notify My Forms Changed
        /// </summary>
        /// <param name="info">Changed Info</param>
        private void NotifyPropertyChanged(string info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(info));
            }
        }
    }
}
