using System;
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.Engagement.BL;
using Galdalin.Engagement.BL.Entities;
using Galdalin.Engagement.BL.Entities.Queries;
using Galdalin.Engagement.BL.Features.Authentication;
using Galdalin.Engagement.BL.Features.PasswordRules;
using Galdalin.Engagement.UI.Authentication;
using Galdalin.Engagement.UI.CommonLogin;
using Galdalin.Engagement.UI.DoubleClickCFRBinderMessage;
using Xunit;

namespace Galdalin.Engagement.UI.Tests
{
    public class EngagementUITests
    {
        private class FakeView : IDoubleClickCfrBinderMessageView
        {
            public DoubleClickCfrBinderMessageViewModel ViewModel;
            public bool Closed;
            public void DataBind() { }
            public void Attach(DoubleClickCfrBinderMessageViewModel viewModel) { ViewModel = viewModel; }
            public void Attach(IDoubleClickCfrBinderMessagePresenter presenter) { }
            public void ShowDialog() { }
            public void Close() { Closed = true; }
            public void Dispose() { }
        }

        [Fact]
        public void DoubleClickCfrBinder_OkStoresTheChosenActionAndCancelStoresCancel()
        {
            var orchestrator = new DoubleClickCfrBinderMessageOrchestrator(null);
            var view = new FakeView();
            var presenter = new DoubleClickCfrBinderMessagePresenter(orchestrator, null, view);

            presenter.RefreshView();
            Assert.Equal(RemoteBinderAction.Synchronize, view.ViewModel.SelectedAction);

            view.ViewModel.SynchronizeAndOpen = false;
            view.ViewModel.ViewBinderContents = true;
            presenter.Ok();
            Assert.Equal(RemoteBinderAction.ViewBinder, orchestrator.GetRemoteBinderAction());
            Assert.True(view.Closed);

            presenter.Cancel();
            Assert.Equal(RemoteBinderAction.Cancel, orchestrator.GetRemoteBinderAction());
        }

        [Fact]
        public void DoubleClickCfrBinder_ChoicesRankSynchronizeThenOpenLfrThenViewBinder()
        {
            var viewModel = new DoubleClickCfrBinderMessageViewModel { OpenLfr = true, ViewBinderContents = true };
            Assert.Equal(RemoteBinderAction.OpenLfr, viewModel.SelectedAction);

            viewModel.SynchronizeAndOpen = true;
            Assert.Equal(RemoteBinderAction.Synchronize, viewModel.SelectedAction);

            Assert.Equal(RemoteBinderAction.Cancel, new DoubleClickCfrBinderMessageViewModel().SelectedAction);
        }

        [Fact]
        public void AuthenticationResults_UnknownUserAndWrongPasswordShareOneMessage()
        {
            var translator = new AuthenticationResultsTranslator();
            string Login(PasswordRuleResultValue value) => translator.Translate(new AuthenticationResult { Value = value }).Value;

            Assert.Equal(string.Empty, Login(PasswordRuleResultValue.Pass));
            Assert.StartsWith("You have entered an invalid login name and/or password.", Login(PasswordRuleResultValue.Fail));
            Assert.Equal(Login(PasswordRuleResultValue.Fail), Login(PasswordRuleResultValue.FailIncorrectCaseOnly));
            Assert.Equal("You must change your password because it is expired.", Login(PasswordRuleResultValue.PassRequestChangeExpired));

            // Changing a password, the case-only mismatch gets its own hint; no outcome means nothing to show.
            var change = translator.TranslateChangePasswordAuthenticationResults(new AuthenticationResult { Value = PasswordRuleResultValue.FailIncorrectCaseOnly });
            Assert.StartsWith("You have typed your password with incorrect upper and lower case.", change.Value);
            Assert.Equal(string.Empty, translator.TranslateChangePasswordAuthenticationResults(null).Value);
        }

        private class LoginView : ICommonLoginView
        {
            public CommonLoginViewModel ViewModel;
            public void Attach(ICommonLoginPresenter presenter) { }
            public void Attach(CommonLoginViewModel viewModel) { ViewModel = viewModel; }
            public void DataBind() { }
            public void ShowDialog() { }
            public void Close() { }
            public void SetInitialFocus() { }
            public void Dispose() { }
        }

        // Answers every login with one outcome, through 148's request handler.
        private class Authenticator : IAuthenticator, IRequestSink
        {
            public PasswordRuleResultValue Value;
            public AuthenticationResult Authenticate(AuthenticationRequest request) => new AuthenticationResult { Value = Value };
            public RequestResult Handle<T>(T request) => new AuthenticationRequestHandler(this).Handle(request);
            public void Register(IRegisterableRequestHandler handler) { }
            public void Unregister(Guid handlerId) { }
            public void Dispose() { }
        }

        private class ChangePassword : IChangePasswordFactory, IChangePasswordOrchestrator
        {
            public string LaunchReason;
            public IChangePasswordOrchestrator NewOrchestrator(string userId, string password, string launchReason) { LaunchReason = launchReason; return this; }
            public IChangePasswordPresenter NewPresenter(string userId, string password, string launchReason) => null;
            public IChangePasswordView NewView() => null;
            public IAuthenticationResultsTranslator GetAuthenticationResultTranslator() => new AuthenticationResultsTranslator();
            public void Run() { }
            public bool Success => false;
        }

        // A wrong password shows the login message and an expired one opens the change password window with its
        // reason, both read from the handled outcome.
        [Fact]
        public void CommonLogin_MessageAndChangeReasonComeFromTheAuthenticationOutcome()
        {
            var authenticator = new Authenticator();
            var changePassword = new ChangePassword();
            var view = new LoginView();
            var presenter = new CommonLoginPresenter("Engagement", changePassword);
            presenter.Attach(view);
            presenter.Refresh();
            view.ViewModel.UserId = "user";
            using (Context.Holder.InjectInstance(new Context(new EntityFactory(), new EntityQueryFactory(null), null, authenticator)))
            {
                authenticator.Value = PasswordRuleResultValue.Fail;
                presenter.SubmitAuthentication();
                Assert.False(presenter.Success);
                Assert.StartsWith("You have entered an invalid login name and/or password.", view.ViewModel.Messages);

                authenticator.Value = PasswordRuleResultValue.PassRequestChangeExpired;
                presenter.SubmitAuthentication();
                Assert.Equal("You must change your password because it is expired.", changePassword.LaunchReason);
            }
        }

        // The login and admin windows that 124's LoginDialog and AdminViewFacade and 130's utility open are built with
        // their pictures and icons (the part's image table and each window's own resources).
        [Fact]
        public void TheLoginAndAdminWindowsAreBuiltWithTheirPicturesAndIcons()
        {
            foreach (var window in new System.Windows.Forms.Form[] { new Galdalin.Engagement.UI.CommonLogin.CommonLoginView(), new Galdalin.Engagement.UI.AdminView.AdminViewView(), new Galdalin.Engagement.UI.AdminView.Filters.AdminViewFiltersView(), new Galdalin.Engagement.UI.Authentication.ChangePassWordView() })
            {
                using (window)
                {
                    Assert.NotNull(window.Icon);
                }
            }
        }

        // Opened with no login name (an unknown staff), the change password window lets the user type one.
        [Fact]
        public void ChangePassword_WithoutLoginNameTheLoginBoxCanBeTyped()
        {
            using (var view = new ChangePassWordView())
            {
                view.Set(new ChangePasswordViewModel { UserId = string.Empty, FormMessage = string.Empty });
                view.DataBind();
                Assert.True(view.Controls.Find("_userIdTextBox", true)[0].Enabled);
            }
        }
    }
}
