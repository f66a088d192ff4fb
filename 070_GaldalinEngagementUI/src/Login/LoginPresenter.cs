/*
 * Drives the login form. On load it fills the server list from numbered registry values. On OK it
 * points the shared data context at the selected server and runs the injected authentication
 * function. If that passes, it saves a newly typed server in the registry and then closes the
 * form. HandleOnLoad must run before HandleOk, because the counter it sets picks the registry
 * value name under which the next new server is saved.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galdalin.Engagement.BL;
using Galdalin.Engagement.BL.Entities;
using Galdalin.Engagement.BL.Features.ElevationService;
using Galdalin.Engagement.BL.Interfaces.Presentation;
using Galdalin.Engagement.Data;
using Galdalin.CommonLibrary;
using Galdalin.Engagement.UI.ExceptionHandling;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.Engagement.UI.Login
{
    public class LoginPresenter : ILoginPresenter
    {
        private readonly ILoginView _view;
        private readonly Func<string,string,bool> _authenticationFunction;

        public bool Success { get; private set; }

        public IStaffEntity LoginStaff { get; private set; }
        
        /// <summary>
        /// Number of server-name registry values found by HandleOnLoad, which is also the suffix
        /// for the next value written.
        /// </summary>
        private int _CfrServerNameCounter;

        [CfrExceptionTranslation(CfrExceptionTranslationAdvice.DoNotTranslateInDebug)]
        public LoginPresenter(string title, string label1, string label2, string sqlComputerName, bool isCentral, LoginForm view, Func<string, string, bool> authenticationFunction)
        {
            this._view = view;
            _authenticationFunction = authenticationFunction;
            
            this._view.UtilityTitle = title;
            this._view.UtilityLabel1 = label1;
            this._view.UtilityLabel2 = label2;
            Success = false;
        }
        
        [CfrExceptionTranslation(CfrExceptionTranslationAdvice.DoNotTranslateInDebug)]
        public void HandleOk()
        {            
            using (var context = Context.Instance)
            using (var elevatedRegistryAccess = new ElevatedRegistryAccessLayer())
            {
                GaldalinTrace.WriteLine(string.Format("elevatedRegistryAccess not null: {0}", elevatedRegistryAccess != null));
                DataContext.SingletonIsCentral = true;
                DataContext.SingletonSqlComputerName = _view.SelectedServer;
                // A failed authentication leaves the form open so the user can try again.
                Success = AuthenticateUser(_authenticationFunction);
                if (Success)
                {
                    // Only a server not already in the loaded list is saved, so choosing a known
                    // server adds no registry value.
                    if (!_view.ServerNames.Contains(_view.SelectedServer))
                    {
                        // With no saved servers the counter is 0 and the plain name is used. With
                        // two saved, 'CFR Server Name' and 'CFR Server Name 1', it is 2, which
                        // gives 'CFR Server Name 2'.
                        var valueName = (_CfrServerNameCounter > 0) ? string.Format("CFR Server Name {0}", _CfrServerNameCounter) : string.Format("CFR Server Name");
                        try
                        {
                            elevatedRegistryAccess.ElevatedRegistrySetValue(RegKeys.HKLM_ADMIN, valueName, _view.SelectedServer, Microsoft.Win32.RegistryValueKind.String);
                        }
                        catch (Exception){}
                    }

                    _view.CloseForm();
                }
            }
        }

        public bool AuthenticateUser(Func<string, string, bool> authenticationAction)
        {
            // Also sets Success, so the outcome is visible through the property whether this is
            // called from HandleOk or directly.
            Success = authenticationAction(_view.UserName, _view.Password);
            return Success;
        }
        
        [CfrExceptionTranslation(CfrExceptionTranslationAdvice.DoNotTranslateInDebug)]
        public void HandleOnLoad()
        {
            var cfrServerNames = new List<string>();
            var valueName = string.Format("CFR Server Name");
            short count = 0;
            string cfrSqlServerName = RegistryHelper.GetStringSafely(RegKeys.HKLM_ADMIN, valueName, string.Empty);
            // Values are read in sequence and the scan stops at the first missing or empty one, so
            // any values after a gap are not loaded.
            while (!string.IsNullOrEmpty(cfrSqlServerName))
            {
                cfrServerNames.Add(cfrSqlServerName);
                count += 1;
                valueName = string.Format("CFR Server Name {0}", count);
                cfrSqlServerName = RegistryHelper.GetStringSafely(RegKeys.HKLM_ADMIN, valueName, string.Empty);
            }

            _CfrServerNameCounter = count;
            _view.ServerNames = cfrServerNames;
        }
    }
}
