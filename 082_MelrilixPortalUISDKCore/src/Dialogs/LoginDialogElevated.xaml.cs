/*
 * Runs a second sign-in that seeks firm-administrator rights on top of an existing session, passed
 * in as the previous login response. As in the ordinary login dialog, either the embedded page
 * signs in and reports back through the bridge to SetTokenInfo, or the OK button calls the
 * security service. Either way, the new login is accepted only for a non-integrated administrator
 * with UserArea 0 in the same firm as the previous login. An accepted login is kept in
 * _newLogonResponse, which GetElevatedPermissionPresenter wraps in a presenter with its own
 * factory.
 */
using System;
using Melrilix.Galdalin.Portal.Services.PortalAdmin;
using OPT = Melrilix.Galdalin.Portal.Services.PortalSecurityService;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Diagnostics.CodeAnalysis;
using Melrilix.Portal.UI.SDKCore.Common;
using Melrilix.Portal.UI.SDKCore.UIClasses;
using Melrilix.Galdalin.Portal.Services.PortalSecurityService;
using Melrilix.Portal.UI.SDKCore.Views;
using System.Windows.Media.Animation;
using Melrilix.Portal.UI.Common.Resources;
using Melrilix.Portal.UI.Common.UIClasses;
using MELRILIX.CommonUIFramework.Controls;
using Melrilix.Portal.UI.SDKCore.Services;
using MELRILIX.Nextgen.Portal.Service.Resource;
using System.Windows.Interop;
using System.Runtime.Serialization.Json;
using User = Melrilix.Galdalin.Portal.Services.PortalSecurityService.User;

namespace Melrilix.Portal.UI.SDKCore.Dialogs
{
    /// <summary>
    /// Interaction logic for LoginDialogElevated.xaml
    /// </summary>
    internal partial class LoginDialogElevated
    {
        /// <summary>
        /// Minimal ILoginInfo that only carries the elevated response, used as the presenter's
        /// view.
        /// </summary>
        private class ElevatedLoginInfo : ILoginInfo
        {
            public ElevatedLoginInfo(LoginResponse response)
            {
                LoginInfo = response;
            }
            public LoginResponse LoginInfo { get; set; }
        }

        /// <summary>
        /// Session being elevated; its FirmIntID is the one the new user must match.
        /// </summary>
        private LoginResponse _previousLogonResponse;
        /// <summary>
        /// Null unless a sign-in passed every check; the failure branches reset it.
        /// </summary>
        public LoginResponse _newLogonResponse;
        private PortalServiceFactory _factory;

        /// <summary>
        /// Unlike the ordinary login dialog, writes no browser-emulation registry value before
        /// navigating.
        /// </summary>
        public LoginDialogElevated(LoginResponse previousLogonResponse, PortalServiceFactory factory)
        {
            InitializeComponent();
            GaldalinPortalBrowser.ObjectForScripting = new HtmlNewClientDialogBridge(this);
            string url = PortalServiceFactory.GetConfig().AppSettings.Settings["PortalThinClientUrl"].Value;
            GaldalinPortalBrowser.Navigate(url);
            _factory = factory;
            _previousLogonResponse = previousLogonResponse;
            ValidationHelper.SetValidation(this.txtUserID, string.Empty, new ValidateCallBack(txtUserID_Validate));
        }

        /// <summary>
        /// A blank password fails whatever the field validators return; otherwise their result is
        /// returned.
        /// </summary>
        public bool Validate()
        {
            pwdbxPassword.Tag = null;
            bool isValid = true;
            isValid = ValidationHelper.Validate(this);
            if (String.IsNullOrEmpty(pwdbxPassword.Password.Trim()))
            {
                pwdbxPassword.Focus();
                pwdbxPassword.Tag = UIResource.UserOption_Msg_PortalUserInvalidPassword;
                return false;
            }
           
            return isValid;
        }

        /// <summary>
        /// Empty, whitespace-only or malformed addresses fail and get the invalid-user-name
        /// message.
        /// </summary>
        private bool txtUserID_Validate(string value)
        {
            if (String.IsNullOrEmpty(txtUserID.Text.Trim()) || !CommonHelper.ValidateEmailAddress(txtUserID.Text.Trim()))
            {
                txtUserID.Focus();
                ValidationHelper.SetValidationErrorMessage(this.txtUserID, UIResource.UserOption_Msg_PortalUserInvalidUserName);
                return false;
            }
            return true;
        }

        /// <summary>
        /// On Success the checks run in order: same firm, then not integrated, then administrator.
        /// The first failure shows its message and leaves the dialog open. Example: an
        /// administrator with UserArea 2 in the same firm passes the first two checks and is
        /// rejected by the third.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (!Validate())
                {
                    return;
                }
                using (SecurityServiceClient secClient = _factory.GetSecurityService())
                {
                    var loginResponse = secClient.LoginUser(this.txtUserID.Text, pwdbxPassword.Password);
                    if (loginResponse.LoginStatus == OPT.LoginStatus.Success)
                    {
                        if (loginResponse.User.FirmIntID != _previousLogonResponse.User.FirmIntID)
                        {
                            GALDALINMessageBox.Show(MELRILIX.CommonUIFramework.Controls.GALDALINMessageBoxType.Error, UIResource.Common_Title, UIResource.SDKCore_Msg_Pleaseloginwithauserwhoisonthesamefirm, false);
                            return;
                        }
                        if (LoginDialog.IsUserBelongstoIntegratedPortal(_factory, loginResponse))
                        {
                            GALDALINMessageBox.Show(MELRILIX.CommonUIFramework.Controls.GALDALINMessageBoxType.Error, UIResource.Common_Title, UIResource.SDKCore_Msg_Theuserbelongstoanintegratedportal, false);
                            return;
                        }
                        if (!loginResponse.User.AdminFlg || loginResponse.User.UserArea != 0)
                        {
                            GALDALINMessageBox.Show(MELRILIX.CommonUIFramework.Controls.GALDALINMessageBoxType.Error, UIResource.Common_Title, UIResource.SDKCore_Msg_Pleaseloginusingfirmadministratorcredentials, false);
                            return;
                        }
                        // Unlike SetTokenInfo, this path neither changes the shared factory's
                        // token nor starts its timer.
                        _newLogonResponse = loginResponse;
                        DialogResult = true;
                    }
                    else if (loginResponse.LoginStatus == OPT.LoginStatus.SessionMaxedOut && loginResponse.CurrentSessionGuid != Guid.Empty)
                    {
                        LicensingIssue licensingIssueDlg = new LicensingIssue();
                        licensingIssueDlg.ShowDialog();
                        _newLogonResponse = null;
                        return;
                    }
                    else
                    {
                        // Any other status, including Failed and SessionMaxedOut with an empty
                        // GUID, shows the service's message.
                        GALDALINMessageBox.Show(MELRILIX.CommonUIFramework.Controls.GALDALINMessageBoxType.Error, UIResource.Common_Title, ServiceMessageProvider.GetString(loginResponse.Message), false);
                        _newLogonResponse = null;
                        return;
                    }                    
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.Handle(ex);
            }
        }

        /// <summary>
        /// Returns null until a sign-in is accepted. The presenter gets a new PortalServiceFactory
        /// built from the elevated token rather than the shared one.
        /// </summary>
        public PublishDocumentsPresenter GetElevatedPermissionPresenter()
        {
            if (_newLogonResponse == null) return null;
            var tempFactory = new PortalServiceFactory(_newLogonResponse.Token,true);
            return new PublishDocumentsPresenter(tempFactory) { View = new ElevatedLoginInfo(_newLogonResponse) };
        }

        /// <summary>
        /// Page-driven path. The integrated and administrator checks run on the page's own fields
        /// first. The firm check needs FirmIntID, which only the admin service supplies, so the
        /// shared factory is switched to the new token for that call. Its earlier token and time
        /// limits are saved and restored if the call throws, with the exception rethrown, or if the
        /// firm differs. A rejected login therefore leaves the existing session's factory as it
        /// was.
        /// </summary>
        public void SetTokenInfo(ThinClientLoginResponse loginResponse)
        {
            var response = new LoginResponse { TokenRefreshTime = loginResponse.TokenRefreshTime, Token = loginResponse.Token, TokenTimeout = loginResponse.TokenTimeout,
                User = new User { UserArea = loginResponse.UserArea, AdminFlg = loginResponse.AdminFlg }, FirmType = loginResponse.FirmType };
            if (LoginDialog.IsUserBelongstoIntegratedPortal(_factory, response))
            {
                GALDALINMessageBox.Show(MELRILIX.CommonUIFramework.Controls.GALDALINMessageBoxType.Error, UIResource.Common_Title, UIResource.SDKCore_Msg_Theuserbelongstoanintegratedportal, false);
                _newLogonResponse = null;
                return;
            }
            if (!response.User.AdminFlg || response.User.UserArea != 0)
            {
                GALDALINMessageBox.Show(MELRILIX.CommonUIFramework.Controls.GALDALINMessageBoxType.Error, UIResource.Common_Title, UIResource.SDKCore_Msg_Pleaseloginusingfirmadministratorcredentials, false);
                _newLogonResponse = null;
                return;
            }
            var previousToken = _factory.AuthenticationToken;
            var previousIdleTime = _factory._AllowedTokenIdleTime;
            var previousExpiryTime = _factory._AllowedTokenExpiryTime;
            bool sameFirm = false;
            try
            {
                _factory.AuthenticationToken = loginResponse.Token;
                // A non-numeric value makes int.Parse throw inside the try, so the saved values
                // are restored then too.
                _factory._AllowedTokenIdleTime = int.Parse(loginResponse.TokenRefreshTime);
                _factory._AllowedTokenExpiryTime = int.Parse(loginResponse.TokenTimeout);
                using (AdminServiceClient adminclient = _factory.GetAdminService())
                {
                    var loginInfo = adminclient.PortalSDKDataOnLogin();
                    if (loginInfo != null)
                    {
                        response.User.UserIntID = loginInfo.UserIntID;
                        response.User.FirmIntID = loginInfo.FirmIntID;
                        response.User.UserGUID = loginInfo.UserGuid;
                        response.User.FirmGUID = loginInfo.FirmGuid;
                        response.User.FirstName = loginInfo.FirstName;
                        response.User.UserID = loginInfo.UserID;
                        response.User.EmailAddress =loginInfo.UserID;
                        // A null previous response or user, or a null loginInfo that skips this
                        // line, leaves sameFirm false.
                        sameFirm = _previousLogonResponse != null && _previousLogonResponse.User != null
                            && response.User.FirmIntID == _previousLogonResponse.User.FirmIntID;
                    }
                }
            }
            catch
            {
                _factory.AuthenticationToken = previousToken;
                _factory._AllowedTokenIdleTime = previousIdleTime;
                _factory._AllowedTokenExpiryTime = previousExpiryTime;
                throw;
            }
            if (!sameFirm)
            {
                _factory.AuthenticationToken = previousToken;
                _factory._AllowedTokenIdleTime = previousIdleTime;
                _factory._AllowedTokenExpiryTime = previousExpiryTime;
                GALDALINMessageBox.Show(MELRILIX.CommonUIFramework.Controls.GALDALINMessageBoxType.Error, UIResource.Common_Title, UIResource.SDKCore_Msg_Pleaseloginwithauserwhoisonthesamefirm, false);
                _newLogonResponse = null;
                return;
            }
            // Only an accepted login keeps the new token on the shared factory and restarts its
            // expiry timer.
            _newLogonResponse = response;
            _factory.InitiateExpiredTokenTimer();
            DialogResult = true;
        }
      }
}
