/*
 * Shows the modal login dialog, wires a LoginPresenter to it, and after the dialog closes turns a
 * successful login into the signed-in staff entity. On success the chosen server is written into
 * the static DataContext settings before the staff lookup, so the lookup runs against that server.
 * Any exception is traced and the method returns null.
 */
using System;
using Galdalin.Engagement.BL;
using Galdalin.Engagement.BL.Entities;
using Galdalin.Engagement.Data;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.Engagement.BL.Features.ElevationService;
using Galdalin.Engagement.UI.ExceptionHandling;

namespace Galdalin.Engagement.UI.Login
{
    public class LoginOrchestrator
    {
        private readonly string _title;
        private readonly string _label1;
        private readonly string _label2;
        private readonly bool _enableServerSelection;
        /// <summary>
        /// Called by the presenter with the user name and password; its boolean result decides
        /// whether the login succeeds.
        /// </summary>
        private readonly Func<string, string, bool> _authenticationFunction;

        public bool Success { get; private set; }
        public string SelectedServer { get; private set; }

        public LoginOrchestrator(string title, string label1, string label2, bool enableServerSelection, Func<string, string, bool> authenticationFunction)
        {
            _title = title;
            _label1 = label1;
            _label2 = label2;
            _enableServerSelection = enableServerSelection;
            _authenticationFunction = authenticationFunction;
            Success = false;
        }

        [CfrExceptionTranslation(CfrExceptionTranslationAdvice.DoNotTranslateInDebug)]
        public IStaffEntity Run()
        {
            try
            {
                using (var view = new LoginForm(_title, _label1, _label2, _enableServerSelection))
                {
                    var presenter = new LoginPresenter(_title, _label1, _label2, string.Empty, true, view, _authenticationFunction);
                    view.AttachToPresenter(presenter);
                    // Blocks until the form closes. The presenter closes it only after successful
                    // authentication, so presenter.Success is false when the user dismissed the
                    // dialog another way.
                    view.ShowDialog();
                    if (presenter.Success)
                    {
                        SelectedServer = view.SelectedServer ;
                        DataContext.SingletonSqlComputerName = SelectedServer;
                        DataContext.SingletonIsCentral = true;
                        // The staff record is looked up by the user name typed into the form, and
                        // the context is disposed once the lookup returns.
                        using (var context = Context.Instance)
                        {
                            return context.GetStaffByUserId(view.UserName);
                        }
                    }
                }
            }
            catch (Exception ex )
            {
                GaldalinTrace.WriteException(ex);
            }
            // Reached when the login did not succeed or an exception was traced.
            return null;
        }
    }
}
