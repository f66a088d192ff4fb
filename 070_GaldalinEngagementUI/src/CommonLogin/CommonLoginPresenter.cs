/*
 * Drives the login dialog. Refresh builds a new view model and binds it to the view, and ShowView
 * displays the view. SubmitAuthentication sends the entered credentials to
 * Context.Instance.RequestSink and branches on the result: it closes the view on a pass, launches
 * a change-password flow when a change is requested, or puts the translated text in Messages on
 * failure. Success holds the latest outcome from either path. Attach must run before Refresh, and
 * Refresh before SubmitAuthentication or LaunchChangePassword, since both read _viewModel.
 */
using System.ComponentModel;
using Galdalin.CommonLibrary;
using Galdalin.Engagement.BL;
using Galdalin.Engagement.BL.Features.Authentication;
using Galdalin.Engagement.BL.Features.PasswordRules;
using Galdalin.Engagement.UI.Authentication;

namespace Galdalin.Engagement.UI.CommonLogin
{
    public class CommonLoginPresenter : ICommonLoginPresenter
    {
        private readonly IChangePasswordFactory _changePasswordFactory;
        private readonly string _productTitle;
        private ICommonLoginView _view;
        private CommonLoginViewModel _viewModel;

        public CommonLoginPresenter(string productTitle, IChangePasswordFactory changePasswordFactory)
        {
            _productTitle = productTitle;
            _changePasswordFactory = changePasswordFactory;
        }

        public void Attach(ICommonLoginView view)
        {
            _view = view;
        }

        /// <summary>
        /// Passes the current credentials and the reason to a new change-password orchestrator and
        /// copies its Success. On success only the password is cleared, so the login dialog stays
        /// open for the user to log in again with the new password.
        /// </summary>
        public void LaunchChangePassword(string launchReason)
        {
            IChangePasswordOrchestrator orchestrator = 
                _changePasswordFactory.NewOrchestrator(_viewModel.UserId, _viewModel.Password, launchReason);
            orchestrator.Run();
            Success = orchestrator.Success;
            if (orchestrator.Success)
            {
                _viewModel.Password = string.Empty;
                AppMessageBox.ShowInfo("Password successfully changed. You can now login with your new password.", "");
            }
        }

        public void Refresh()
        {
            SetupViewModel();
            _view.Attach(_viewModel);
            _view.DataBind();
        }

        public void ShowView()
        {
            _view.ShowDialog();
            // This is called after ShowDialog returns, not before it.
            _view.SetInitialFocus();
        }

        public void SubmitAuthentication()
        {
            var request = new AuthenticationRequest {UserId = _viewModel.UserId, Password = _viewModel.Password};
            using (var context = Context.Instance)
            {
                // The request is handled first, so launchReason is translated from the
                // authentication outcome the handler applied to request.Results.
                context.RequestSink.Handle(request);
                // The translator turns the handler's results into text. If translation fails,
                // launchReason stays empty, so later branches get an empty reason or message.
                var result = _changePasswordFactory.GetAuthenticationResultTranslator().Translate(request.Results);
                string launchReason = string.Empty;
                if (result.Succeeded)
                {
                    launchReason = result.Value;
                }

                // Result values not listed here leave Success, Messages and the dialog unchanged.
                switch (request.Results.Value)
                {
                    case PasswordRuleResultValue.Pass:
                        _viewModel.Messages = string.Empty;
                        Success = true;
                        _view.Close();
                        break;
                    // All three change-request outcomes hand the translated text to the
                    // change-password flow as its launch reason.
                    case PasswordRuleResultValue.PassRequestChangeExpired:
                    case PasswordRuleResultValue.PassRequestChangeMustChange:
                    case PasswordRuleResultValue.PassRequestChangeNewRuleset:
                        LaunchChangePassword(launchReason);
                        break;
                    // Failures keep the dialog open and show the translated text. For example, a
                    // Fail whose translation did not succeed sets Messages to an empty string.
                    case PasswordRuleResultValue.Fail:
                    case PasswordRuleResultValue.FailIncorrectCaseOnly:
                        Success = false;
                        _viewModel.Messages = launchReason;
                        break;
                }
            }
        }

        public bool Success { get; private set; }

        private void SetupViewModel()
        {
            // A new model is built on every Refresh, so any UserId, Password or Messages entered
            // earlier are reset to empty.
            _viewModel = new CommonLoginViewModel
                             {
                                 FormTitle = "Log In",
                                 ProductName = GetLocalizedProductName(),
                                 Messages = string.Empty,
                                 UserIdLabel = "<color=red>*</color> Login Name:",
                                 UserId = string.Empty,
                                 PasswordLabel = "  Password",  //two spaces for indentation.
                                 Password = string.Empty,
                                 ShowLocation = false,
                                 LocationLabel = string.Empty,
                                 Locations = GetLocations(),
                                 OkButtonText = "OK",
                                 CancelButtonText = "Cancel",
                                 ChangePasswordButtonText = "Change Password ...",
                                 VersionText = "Version x.x.x.x.",
                                 CopywriteText = GetLocalizedCopywriteText()
                             };
        }

        private BindingList<string> GetLocations()
        {
            // This always returns an empty list, which matches ShowLocation being false.
            return new BindingList<string>();
        }

        private string GetLocalizedProductName()
        {
            // Appends fixed markup, split by <br> line breaks, after the supplied product title.
            return _productTitle + "<br>Northwind®<br>LedgerSuite <i>nx®</i><br>Workspace";
        }

        private string GetLocalizedCopywriteText()
        {
            return "©2017 Northwind Incorporated and its affiliates and licensors. All rights reserved";
        }
    }
}
