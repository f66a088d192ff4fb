/*
 * Runs the portal sign-in dialog, which can authenticate in two ways. In one, the embedded browser
 * loads the page configured under PortalThinClientUrl; through the scripting bridge, that page
 * reads UserName and Password and later pushes a token into SetTokenInfo. In the other, the OK
 * button validates the native fields and calls the security service directly. On success, either
 * path stores the outcome in _loginResponse, copies the token and its idle and expiry times onto
 * the shared PortalServiceFactory, starts its expiry timer and closes the dialog with a true
 * result. The static helpers build the dialog, show it modally and return _loginResponse only on a
 * true result.
 */
using System;
using Melrilix.Galdalin.Portal.Services.PortalAdmin;
using Melrilix.Galdalin.Portal.Services.PortalCredentialService;
using OPT = Melrilix.Galdalin.Portal.Services.PortalSecurityService;
using System.ServiceModel;
using System.ServiceModel.Description;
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
using Microsoft.Win32;
using MELRILIX.Nextgen.Portal.Service.Resource;
using System.Windows.Interop;
using System.Windows.Threading;
using System.Text;
using System.Runtime.Serialization.Json;
using User = Melrilix.Galdalin.Portal.Services.PortalSecurityService.User;

namespace Melrilix.Portal.UI.SDKCore.Dialogs
{
    /// <summary>
    /// Interaction logic for LoginDialog.xaml
    /// </summary>
    internal partial class LoginDialog
    {
        /// <summary>
        /// Filled by a successful sign-in on either path and read by the static helpers after
        /// ShowDialog returns; the licensing branches clear it.
        /// </summary>
        private Melrilix.Galdalin.Portal.Services.PortalSecurityService.LoginResponse _loginResponse;
        private Melrilix.Portal.UI.SDKCore.UIClasses.PortalServiceFactory _factory;
        /// <summary>
        /// HKLM subkey read to find the installed browser's version.
        /// </summary>
        const string InternetExplorerRootKey = @"Software\Microsoft\Internet Explorer";

        /// <summary>
        /// Offered to the web page as JSON through the bridge's SendData.
        /// </summary>
        public string UserName
        {
            get; set;
        }

        public string Password
        {
            get; set;
        }


        /// <summary>
        /// The browser-emulation value is written before Navigate is called, and the factory is
        /// stored after navigation starts.
        /// </summary>
        public LoginDialog(PortalServiceFactory factory)
        {
            InitializeComponent();

            // The first command-line argument is the running executable's path; its file name
            // names the per-process registry value that sets the browser control's rendering mode.
            var exeName = System.IO.Path.GetFileName(System.Environment.GetCommandLineArgs()[0]);
            if (!string.IsNullOrEmpty(exeName))
            {
                EnsureBrowserEmulationEnabled(exeName);
            }
            GaldalinPortalBrowser.ObjectForScripting = new HtmlNewClientDialogBridge(this);
            // If the PortalThinClientUrl app setting is missing, the indexer yields null and
            // reading Value throws.
            string url = PortalServiceFactory.GetConfig().AppSettings.Settings["PortalThinClientUrl"].Value;
            GaldalinPortalBrowser.Navigate(url);
            _factory = factory;
            Title = UIResource.SDKCore_Msg_LoginDialogTitle;
            // Registers txtUserID_Validate so that ValidationHelper.Validate(this) runs it.
            ValidationHelper.SetValidation(this.txtUserID, string.Empty, new ValidateCallBack(txtUserID_Validate));
        }

        /// <summary>
        /// Clears any earlier password message first. A blank or whitespace-only password returns
        /// false and shows the invalid-password text, whatever the field validators returned;
        /// otherwise their result is returned.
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
        /// Reads and trims the text box itself. An empty, whitespace-only or malformed address
        /// focuses the box, attaches the invalid-user-name message and fails.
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
        /// Native sign-in with the typed user ID and password. Only a Success status that passes
        /// the integrated-portal check closes the dialog; every other outcome returns with the
        /// dialog still open, and any exception goes to ExceptionHelper.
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
                        _loginResponse = loginResponse;
                        _factory.AuthenticationToken = loginResponse.Token;
                        if (IsUserBelongstoIntegratedPortal(_factory, loginResponse))
                        {
                            GALDALINMessageBox.Show(MELRILIX.CommonUIFramework.Controls.GALDALINMessageBoxType.Error, UIResource.Common_Title, UIResource.SDKCore_Msg_Theuserbelongstoanintegratedportal, false);
                            return;
                        }
                        _factory.AuthenticationToken = _loginResponse.Token;
                        // TokenRefreshTime and TokenTimeout arrive as strings; non-numeric text
                        // makes int.Parse throw, and the catch below handles it without closing
                        // the dialog.
                        _factory._AllowedTokenIdleTime = int.Parse(loginResponse.TokenRefreshTime);
                        _factory._AllowedTokenExpiryTime = int.Parse(loginResponse.TokenTimeout);
                        _factory.InitiateExpiredTokenTimer();
                        DialogResult = true;
                    }
                    else if (loginResponse.LoginStatus == OPT.LoginStatus.SessionMaxedOut && loginResponse.CurrentSessionGuid != Guid.Empty)
                    {
                        // Reached for SessionMaxedOut with a non-empty CurrentSessionGuid. A
                        // SessionMaxedOut with an empty GUID falls through to the final else,
                        // which shows the same licensing dialog.
                        LicensingIssue licensingIssueDlg = new LicensingIssue();
                        licensingIssueDlg.ShowDialog();
                        _loginResponse = null;
                        return;
                    }
                    else if (loginResponse.LoginStatus == OPT.LoginStatus.Failed)
                    {
                        // Shows the text ServiceMessageProvider returns for the response's
                        // Message.
                        GALDALINMessageBox.Show(MELRILIX.CommonUIFramework.Controls.GALDALINMessageBoxType.Error, UIResource.Common_Title, ServiceMessageProvider.GetString(loginResponse.Message), false);
                        return;
                    }
                    else
                    {
                        LicensingIssue licensingIssueDlg = new LicensingIssue();
                        licensingIssueDlg.ShowDialog();
                        _loginResponse = null;
                        return;
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.Handle(ex);
            }
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public static LoginResponse AuthenticatePortalCredentials(PortalServiceFactory factory, string username, string password, Guid firmUserGuid)
        {
            if(string.IsNullOrWhiteSpace(username) || string.IsNullOrWhiteSpace(password))
            {
                if (firmUserGuid != Guid.Empty)
                {
                    try
                    {
                        PortalLoginCredential loginCredentialSDK = null;
                        using (PortalCredentialServiceClient credentialClient = new PortalCredentialServiceClient())
                        {
                            loginCredentialSDK = credentialClient.GetPortalLoginCredentialByUserGuid(firmUserGuid);
                        }
                        if (loginCredentialSDK != null)
                        {
                            username = loginCredentialSDK.UserName;
                            password = loginCredentialSDK.Password;
                        }
                    }
                    catch (Exception ex)
                    {
                        ExceptionHelper.Handle(ex);
                    }
                }
            }
            var dlg = new LoginDialog(factory)
            {
                UserName = username,
                Password = password
            };
            var result = dlg.ShowDialog();
            // A false or null dialog result yields null.
            return result.HasValue && result.Value ? dlg._loginResponse : null;
        }

        /// <summary>
        /// Shows the dialog with nothing for the page to prefill.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public static LoginResponse AuthenticatePortalCredentials(PortalServiceFactory factory)
        {
            // To start with the username and the password are null
            var dlg = new LoginDialog(factory);
            var result = dlg.ShowDialog();
            return result.HasValue && result.Value ? dlg._loginResponse : null;
        }

        /// <summary>
        /// Unlike the other helpers, a false or null dialog result does not give null. It gives a
        /// fresh response marked SessionMaxedOut, which is also published as
        /// PortalServiceFactory.CurrentLoginResponce.
        /// </summary>
        public static LoginResponse AuthenticatePortalCredentialsNonInteractive(PortalServiceFactory factory, string username, string password)
        {
            var dlg = new LoginDialog(factory)
            {
                UserName = username,
                Password = password
            };
            var result = dlg.ShowDialog();
            if (result.HasValue && result.Value)
            {
                return dlg._loginResponse;
            }
            dlg._loginResponse = new LoginResponse() { LoginStatus = LoginStatus.SessionMaxedOut };
            PortalServiceFactory.CurrentLoginResponce = dlg._loginResponse;
            return dlg._loginResponse;
        }

        /// <summary>
        /// True only when FirmType equals "Integrated" exactly, using a case-sensitive comparison;
        /// null or any other value gives false.
        /// </summary>
        public static bool IsUserBelongstoIntegratedPortal(PortalServiceFactory factory, LoginResponse loginResponse)
        {
            if (loginResponse.FirmType == "Integrated")
            {

                return true;
            }
            return false;
        }

        /// <summary>
        /// Reads svcVersion, falling back to Version, and parses the digits before the first dot;
        /// for example, "12.34" gives 12. A missing key or value, a value with no dot, a
        /// non-numeric prefix or any exception, including denied access, leaves 0.
        /// </summary>
        public int GetInternetExplorerMajorVersion()
        {
            int result = 0;

            try
            {
                RegistryKey ieKey = Registry.LocalMachine.OpenSubKey(InternetExplorerRootKey);
                if (ieKey != null)
                {
                    // Windows 8.1 uses svcVersion
                    // Windows 8 and below uses Version
                    object value = ieKey.GetValue("svcVersion", null) ?? ieKey.GetValue("Version", null);
                    if (value != null)
                    {
                        string version = value.ToString();
                        int separator = version.IndexOf('.');
                        if (separator != -1)
                        {
                            int.TryParse(version.Substring(0, separator), out result);
                        }
                    }
                }
            }
            catch (System.UnauthorizedAccessException)
            {

            }
            catch (Exception)
            {

            }

            return result;
        }

        /// <summary>
        /// A major version below 11, including 0 from a failed read, shows a message and asks the
        /// application to shut down. In the per-user FEATURE_BROWSER_EMULATION key, the value named
        /// after the executable is written as DWORD 11001 only if absent, so an existing setting is
        /// kept; uninstall deletes it instead. Every exception is swallowed, such as the one
        /// DeleteValue throws for a missing value.
        /// </summary>
        public void EnsureBrowserEmulationEnabled(string exename, bool uninstall = false)
        {
            try
            {
                if (GetInternetExplorerMajorVersion() < 11)
                {
                    System.Windows.MessageBox.Show("Please install internet explorer version:11");
                    System.Windows.Application.Current.Shutdown();
                }

                using (var key = Registry.CurrentUser.CreateSubKey(@"SOFTWARE\Microsoft\Internet Explorer\Main\FeatureControl\FEATURE_BROWSER_EMULATION"))
                {
                    if (!uninstall)
                    {
                        if (key.GetValue(exename) == null)
                            key.SetValue(exename, 11001, RegistryValueKind.DWord);
                    }
                    else
                    {
                        key.DeleteValue(exename);
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Called through the bridge when the web page finishes sign-in. Builds _loginResponse from
        /// the page's fields, puts the token and both time limits on the factory, then asks the
        /// admin service for the rest of the user's identity. A null answer leaves those identity
        /// fields unset. The response is published as PortalServiceFactory.CurrentLoginResponce
        /// before the expiry timer starts.
        /// </summary>
        public void SetTokenInfo(ThinClientLoginResponse loginResponse)
        {
            DialogResult = true;
            _loginResponse = new LoginResponse { TokenRefreshTime = loginResponse.TokenRefreshTime, Token = loginResponse.Token, TokenTimeout = loginResponse.TokenTimeout,
                User = new User { UserArea = loginResponse.UserArea, AdminFlg = loginResponse.AdminFlg,UserID = loginResponse.UserID }, FirmType = loginResponse.FirmType };
            _factory.AuthenticationToken = loginResponse.Token;
            _factory._AllowedTokenIdleTime = int.Parse(loginResponse.TokenRefreshTime);
            _factory._AllowedTokenExpiryTime = int.Parse(loginResponse.TokenTimeout);
            using (AdminServiceClient adminclient = _factory.GetAdminService())
            {
                var loginInfo = adminclient.PortalSDKDataOnLogin();
                if (loginInfo != null)
                {
                    _loginResponse.User.UserIntID = loginInfo.UserIntID;
                    _loginResponse.User.FirmIntID = loginInfo.FirmIntID;
                    _loginResponse.User.UserGUID = loginInfo.UserGuid;
                    _loginResponse.User.FirmGUID = loginInfo.FirmGuid;
                    _loginResponse.User.FirstName = loginInfo.FirstName;
                    // UserID keeps the page's value, while EmailAddress takes the service's
                    // UserID.
                    _loginResponse.User.UserID = loginResponse.UserID;
                    _loginResponse.User.EmailAddress =loginInfo.UserID;
                }
            }
            PortalServiceFactory.CurrentLoginResponce = _loginResponse;

            _factory.InitiateExpiredTokenTimer();
        }
    }
}
