using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Net.NetworkInformation;
using System.Windows;
using System.Windows.Controls;
using Melrilix.Galdalin.Portal.Services.PortalAdmin;
using Melrilix.Galdalin.Portal.Services.PortalSecurityService;
using Melrilix.Portal.UI.Common.UIClasses;
using MELRILIX.CommonUIFramework.Controls;
using MELRILIX.Nextgen.Portal.Service.Resource;
using Melrilix.Portal.UI.SDKCore.UIClasses;

namespace Melrilix.Portal.UI.SDKCore.Views
{
    using Common = MELRILIX.Nextgen.Portal.Service.Resource.Common;

    /// <summary>
    /// This interaction logic class for SelectPortalView.xaml
    /// </summary>
    internal sealed partial class SelectPortalView
    {
        /// <summary>
        /// To Hold the Portal Service object
        /// </summary>
        private PortalServiceFactory _factory;

        /// <summary>
        /// To hold the login information as an out parameter
        /// </summary>
        public LoginResponse LoginInfo { get; private set; }

        /// <summary>
        /// To hold the Selected portal ID from the view
        /// </summary>
        public long SelectedPortalIntID;

        /// <summary>
        /// Flag to indicate TO close the portal
        /// </summary>
        private bool closeFlag = false;

        //////////////////////////////////////////////////////////////////////////////////////////////////////
        // Methods declarations
        // -- [Constructors]
        // -- [Methods]
        // -- [Properties]
        //////////////////////////////////////////////////////////////////////////////////////////////////////

        // ------------------------------------------------------------------------------------------------------
        // Constructors
        // ------------------------------------------------------------------------------------------------------

        /// <summary>
        /// Contructor for Selectportal view
        /// </summary>
        public SelectPortalView(PortalServiceFactory factory, LoginResponse loginInformation)
        {
            // InitializeComponent must run first so the named controls exist before the title, the
            // status handler and the portal list touch them.
            InitializeComponent();
            this.Title = Convert.ToString(Common.Portal_SDK_SelectPortalViewTitle, System.Globalization.CultureInfo.CurrentCulture);
            _factory = factory;
            this.LoginInfo = loginInformation;
            // This is a static event, so the handler keeps this window reachable for as long as
            // the subscription stays in place.
            NetworkChange.NetworkAddressChanged += new NetworkAddressChangedEventHandler(this.NetworkChange_NetworkAddressChanged);
            // Every close goes through SelectPortal_Closing, including the title bar close button,
            // so that path also asks for confirmation.
            this.Closing += this.SelectPortal_Closing;
            PopulatePortals();
        }

        /// <summary>
        /// Monitor network status using NetworkAddressChanged event
        /// </summary>
        /// <param name="sender">Reference to the object which triggers this event</param>
        /// <param name="e">Argument passed for the event</param>
        private void NetworkChange_NetworkAddressChanged(object sender, EventArgs e)
        {
            // NetworkAddressChanged is raised on a thread-pool thread, so the controls are updated
            // through the application dispatcher rather than directly.
            if (NetworkInterface.GetIsNetworkAvailable())
            {
                Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    txtConnectionStatus.Text = Common.Portal_Info_ConnectedtoPortalServer;
                    System.Windows.Media.Imaging.BitmapImage uriSource = new System.Windows.Media.Imaging.BitmapImage();
                    uriSource.BeginInit();
                    // Both status images come from the shared controls resource assembly as pack
                    // URIs and must exist there, or the image stays empty.
                    uriSource.UriSource = new Uri("pack://application:,,,/MELRILIX.CommonUIFramework.Controls.Resources;component/Images/connected_online_16.png");
                    uriSource.EndInit();
                    imgConnectionStatus.Source = uriSource;
                }));
            }
            else
            {
                Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    txtConnectionStatus.Text = Common.Portal_Info_DisconnectedfromPortalServer;
                    System.Windows.Media.Imaging.BitmapImage uriSource = new System.Windows.Media.Imaging.BitmapImage();
                    uriSource.BeginInit();
                    uriSource.UriSource = new Uri("pack://application:,,,/MELRILIX.CommonUIFramework.Controls.Resources;component/Images/disconnected_offline_16.png");
                    uriSource.EndInit();
                    imgConnectionStatus.Source = uriSource;

                }));
            }

        }

        /// <summary>
        /// Closing the selected portal
        /// </summary>
        ///<param name="sender">sender obj</param>
        ///<param name="e"> event parameter</param>
        private void SelectPortal_Closing(object sender, CancelEventArgs e)
        {
            // closeFlag is set only by Continue and by a confirmed Cancel, which have already made
            // their choice, so those closes skip the prompt.
            if (!closeFlag)
            {
                // In this message box, the Cancel result confirms leaving, so returning here lets
                // the window close.
                if (GALDALINMessageBox.Show(GALDALINMessageBoxType.OkCancel, Common.Portal_Cancel_Publish_ProSystem_fx, Common.Portal_Cancel_Publish_ProSystem_fx_Message1, Common.Portal_Cancel_Publish_ProSystem_fx_Message2, GALDALINMessageBoxImage.Question) == GALDALINMessageBoxResult.Cancel)
                {
                    return;
                }

                // Any other answer keeps the dialog open.
                e.Cancel = true;
            }
        }


        // ------------------------------------------------------------------------------------------------------
        // Methods
        // ------------------------------------------------------------------------------------------------------

        /// <summary>
        /// Method to populate the portal names from the service
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private void PopulatePortals()
        {
            try
            {
                AdminServiceClient admin = _factory.GetAdminService();
                // SingleOrDefault throws if more than one permission matches module 107 with
                // portal 0; that lands in the catch below and leaves the Add button disabled.
                var addPermission = _factory.PortalServiceRetry(() => admin.GetPermissions(LoginInfo.User.UserIntID)).Where(p => p.ModuleCode == 107 && p.PortalIntID == 0).SingleOrDefault();

                // The button is enabled only when such a permission exists and it grants Add.
                if (addPermission != null && addPermission.Add)
                {
                    btnAddPortal.IsEnabled = true;
                }
                else
                {
                    btnAddPortal.IsEnabled = false;
                }

                // A second proxy is requested for the list call instead of reusing the one from
                // the permission lookup.
                AdminServiceClient proxy = _factory.GetAdminService();
                var portalList = _factory.PortalServiceRetry(() => proxy.GetManagePortalList(LoginInfo.User.UserIntID));
                // Portals are shown sorted by name, and their PortalIntID is the selected value
                // that Continue reads.
                cmbSelectPortals.ItemsSource = portalList.OrderBy(x => x.PortalName);
            }
            catch (Exception e)
            {
                ExceptionHelper.Handle(e);
            }
        }

        #region Controls events
        /// <summary>
        /// Method to Create a new Portal
        /// </summary>
        /// <param name="sender">Reference to the object which triggers this event</param>
        /// <param name="e">Argument passed for the event</param>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private void btnAddPortal_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                CreatePortal ManagePortal = new CreatePortal(_factory, LoginInfo);
                // ShowDialog returns a non-null bool once the modal window has closed, and the
                // list is reloaded only when the new portal dialog returns true.
                if (ManagePortal.ShowDialog().Value)
                {
                    AdminServiceClient admin = _factory.GetAdminService();
                    var portalList = _factory.PortalServiceRetry(() => admin.GetManagePortalList(LoginInfo.User.UserIntID));
                    // The source is replaced with a freshly sorted list, so the new portal appears
                    // in name order.
                    cmbSelectPortals.ItemsSource = portalList.OrderBy(x => x.PortalName);
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.Handle(ex);
            }
        }

        /// <summary>
        /// Method to Cancel
        /// </summary>
        /// <param name="sender">Reference to the object which triggers this event</param>
        /// <param name="e">Argument passed for the event</param>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (GALDALINMessageBox.Show(GALDALINMessageBoxType.OkCancel, Common.Portal_Cancel_Publish_ProSystem_fx, Common.Portal_Cancel_Publish_ProSystem_fx_Message1, Common.Portal_Cancel_Publish_ProSystem_fx_Message2, GALDALINMessageBoxImage.Question) == GALDALINMessageBoxResult.Cancel)
                {
                    // closeFlag is set before Close so that the Closing handler does not ask
                    // again.
                    closeFlag = true;
                    // Zero tells the caller that no portal was chosen.
                    this.SelectedPortalIntID = 0;
                    this.Close();
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.Handle(ex);
            }

        }

        /// <summary>
        /// Method to Continue
        /// </summary>
        /// <param name="sender">Reference to the object which triggers this event</param>
        /// <param name="e">Argument passed for the event</param>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private void btnContinue_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Continue is only enabled after a selection, but the check also guards the cast
                // below.
                if (cmbSelectPortals.SelectedValue != null)
                {
                    closeFlag = true;
                    // SelectedValuePath is PortalIntID, so the unboxing cast needs that value to
                    // be a boxed long.
                    this.SelectedPortalIntID = (long)cmbSelectPortals.SelectedValue;
                    Close();
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.Handle(ex);
            }

        }

        /// <summary>
        /// Method to handle portal Selection Changes 
        /// </summary>
        /// <param name="sender">Reference to the object which triggers this event</param>
        /// <param name="e">Argument passed for the event</param>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private void cmbSelectPortals_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                if (cmbSelectPortals.SelectedValue != null)
                {
                    // Once enabled, the button is never disabled again here, because a cleared
                    // selection is caught by the null check in Continue.
                    btnContinue.IsEnabled = true;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.Handle(ex);
            }
        }
        #endregion Controls events 
    }
}
