/*
 * Provides a WPF view where a user enters an email user name and a password for the portal. The
 * identity comes from the authentication service at construction. Load fills the fields from the
 * service through the presenter, and Validate enforces the field rules. Save builds a
 * PortalLoginCredential and sends it through the presenter. Load and Save catch every exception
 * and show it in an error dialog instead of rethrowing.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;

using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using Microsoft.Practices.CompositeUI;
using Melrilix.Portal.UI.Common.UIClasses;
using Melrilix.Portal.UI.Common;
using Melrilix.Galdalin.Portal.Services.PortalCredentialService;
using MELRILIX.CommonUIFramework.Controls;
using MELRILIX.CommonUIFramework.Infrastructure.Interface.Services;

namespace Melrilix.Portal.UI.UserOptions.Views
{
    /// <summary>
    ///     Interaction logic for LoginCredentials.xaml
    /// </summary>
    /// 
    [SmartPart]
    public sealed partial class LoginCredentials : System.Windows.Controls.UserControl, ILoginCredentials, IDisposable
    {
        /// <summary>
        /// Injected through the Presenter setter; Save and Load use it without a null check, so
        /// they require the injection to have happened.
        /// </summary>
        private LoginCredentialsPresenter _presenter;
        private String messageTitle = Melrilix.Portal.UI.Common.Resources.UIResource.UserOption_Title;
        /// <summary>
        /// Both GUIDs are fixed at construction and identify whose credentials are read and
        /// written.
        /// </summary>
        private Guid _userGuid;
        private Guid _firmGuid;
        private PortalLoginCredential portalLoginCredential;
        private bool isDisposed;

        #region Constructor
        [InjectionConstructor]
        public LoginCredentials([ServiceDependency] WorkItem workItem)
        {
            MELRILIX.CommonUIFramework.Infrastructure.Interface.Services.IAuthenticationService authService
                = workItem.Services.Get<MELRILIX.CommonUIFramework.Infrastructure.Interface.Services.IAuthenticationService>();

            // new Guid throws if UserGUID is not in a GUID string format, which stops construction
            // of the view.
            _userGuid = new Guid(authService.UserGUID);
            _firmGuid = authService.FirmGuid;

            // InitializeComponent must run before SetValidation, because it creates txtUserName.
            InitializeComponent();
            ValidationHelper.SetValidation(txtUserName, String.Empty, (txtUserName_Validate));
        }

        /// <summary>
        /// Registered validator for the user name. It returns false with a message in two cases:
        /// when a password is given without a user name, and when the name is empty or not a valid
        /// email address.
        /// </summary>
        bool txtUserName_Validate(String value)
        {
            // Because == binds tighter than &&, this reads: password non-empty AND user name
            // empty. For example, password "x" with user name "" fails here.
            if (!string.IsNullOrEmpty(txtUserPassword.Password.Trim()) && !string.IsNullOrEmpty(txtUserName.Text.Trim()) == false)
            {
                txtUserName.Focus();
                ValidationHelper.SetValidationErrorMessage(txtUserName, Melrilix.Portal.UI.Common.Resources.UIResource.UserOption_Msg_PortalUserPwdWithoutUserName);
                return false;
            }

            // If the user name is non-empty, it must pass CommonHelper.ValidateEmailAddress after
            // trimming.
            if (string.IsNullOrEmpty(this.txtUserName.Text.Trim()) ||
                !(CommonHelper.ValidateEmailAddress(this.txtUserName.Text.Trim())))
            {
                txtUserName.Focus();
                ValidationHelper.SetValidationErrorMessage(txtUserName, Melrilix.Portal.UI.Common.Resources.UIResource.UserOption_Msg_PortalUserInvalidUserName);
                return false;
            }

            return true;
        }

        #endregion

        #region Public Properties

        [CreateNew]
        public LoginCredentialsPresenter Presenter
        {
            set
            {
                _presenter = value;
                // Links the presenter back to this view; the link is cleared in Dispose.
                _presenter.View = this;
            }
        }

        #endregion

        #region ILoginCredentials Members

        /// <summary>
        /// This method persists any changes made in UI.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public void Save()
        {
            try
            {
                // Reuses the object returned by the last Load, or creates a new one when nothing
                // was loaded.
                if (portalLoginCredential == null)
                { portalLoginCredential = new PortalLoginCredential(); }

                portalLoginCredential.UserName = txtUserName.Text.Trim();
                portalLoginCredential.Password = txtUserPassword.Password.Trim();

                //Firm Information 
                portalLoginCredential.FirmIntID = 0;
                portalLoginCredential.FirmGUID = _firmGuid;

                //Corresponding User Information
                portalLoginCredential.UserIntID = 0;
                // The integer IDs are sent as 0, and the firm and user are identified only by the
                // GUIDs.
                portalLoginCredential.UserGUID = _userGuid;

                // Any service exception, including a rewrapped validation fault, is caught below,
                // and its message is appended to the failure text.
                _presenter.UpdatePortalLoginCredential(portalLoginCredential);
            }
            catch (Exception ex)
            {
                ExceptionHelper.DisplayErrorMessage(messageTitle, Melrilix.Portal.UI.Common.Resources.UIResource.UserOption_Msg_PortalUpdateCredentialFailed + ex.Message);
            }
        }


        /// <summary>
        /// Loads the saved portal login credentials into the UI.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public void Load()
        {
            try
            {

                // A null result leaves both text fields unchanged.
                portalLoginCredential = _presenter.GetPortalLoginCredential(_userGuid);
                if (portalLoginCredential != null)
                {
                    txtUserName.Text = portalLoginCredential.UserName;
                    txtUserPassword.Password = portalLoginCredential.Password;
                }

            }
            catch (Exception ex)
            {
                ExceptionHelper.DisplayErrorMessage(messageTitle, Melrilix.Portal.UI.Common.Resources.UIResource.UserOption_Msg_PortalGetCredentialFailed + ex.Message);
            }
        }



        /// <summary>
        /// Returns true when both fields are empty, so clearing the credentials counts as valid.
        /// Otherwise it runs the registered validation and then requires a non-empty password that
        /// passes CommonHelper.ValidatePassword. A password error is stored in txtUserPassword.Tag
        /// and returns false, regardless of the name check.
        /// </summary>
        public bool Validate()
        {
            //If both userID and password is empty  not validate.
            if (string.IsNullOrEmpty(txtUserName.Text.Trim()) && string.IsNullOrEmpty(txtUserPassword.Password.Trim()))
            {
                return true;
            }
               
            //Clear any error on password
            txtUserPassword.Tag = null;
            // Holds the result of the user name validation, returned only if both password checks
            // pass.
            bool bRslt = true;


            bRslt = ValidationHelper.Validate(this);

            if (string.IsNullOrEmpty(txtUserPassword.Password.Trim()))
            {
                txtUserPassword.Focus();
                txtUserPassword.Tag = null;
                txtUserPassword.Tag = Melrilix.Portal.UI.Common.Resources.UIResource.UserOption_Msg_PortalUserInvalidPassword;    
                return false;
            }

            if (!CommonHelper.ValidatePassword(txtUserPassword.Password.Trim()))
            {
                txtUserPassword.Focus();
                txtUserPassword.Tag = null;
                txtUserPassword.Tag = Melrilix.Portal.UI.Common.Resources.UIResource.UserOption_Msg_PortalPasswordRule;
                return false;
            }
            return bRslt;          
        }
        #endregion ILoginCredentials Members

        #region IDisposable Members

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public void Dispose()
        {
            // Runs once. Any exception ends cleanup early, but isDisposed is still set afterwards.
            if (!isDisposed)
            {
                try
                {
                    lblPortalLoginCredentials.Dispose();
                    lblSubHeader.Dispose();
                    lblUserName.Dispose();
                    txtUserName.Dispose();
                    lblPassword.Dispose();
                    portalLoginCredential = null;

                    // Detaches the content and clears children and resources before dropping the
                    // presenter link.
                    this.Content = null;
                    grdMain.Children.RemoveRange(0, grdMain.Children.Count);
                    this.Resources.MergedDictionaries.Clear();
                    this.Resources.Clear();
                    this.Resources = null;
                    _presenter.View = null;
                    _presenter = null;

                }
                catch { }
                isDisposed = true;
            }
        }
        #endregion IDisposable Members
    }
}
