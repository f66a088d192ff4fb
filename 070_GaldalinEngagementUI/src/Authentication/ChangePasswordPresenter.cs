/*
 * Drives a change-password dialog: the constructor keeps the user id, password and reason passed
 * from the login dialog, Attach stores the view, Refresh builds and binds a view model from those
 * values, and ShowView opens the dialog modally. Attach must come before Refresh, and both
 * SubmitChanges and the property handler depend on the view model that Refresh creates. Edits to
 * the new password are validated through the request sink, and submitting sends a change request
 * whose result closes the dialog, flags the existing password, shows a message or applies
 * validation results.
 */
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.CommonUI;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.Engagement.BL;
using Galdalin.Engagement.BL.Features.Passwords;
using Galdalin.Engagement.BL.Features.PasswordRules;
using System.ComponentModel;
using System.Windows.Forms;

namespace Galdalin.Engagement.UI.Authentication
{
    public class ChangePasswordPresenter : IChangePasswordPresenter
    {
        private readonly string _launchReason;
        private readonly string _passwordFromLoginDialog;
        private readonly string _userIdFromLoginDialog;
        private readonly IChangePasswordViewModelBuilder _viewModelBuilder;
        private readonly IAuthenticationResultsTranslator _translator;
        private IChangePasswordView _view;
        private ChangePasswordViewModel _viewModel;

        public ChangePasswordPresenter(string userIdFromLoginDialog, 
            string passwordFromLoginDialog, 
            string launchReason,
            IChangePasswordViewModelBuilder viewModelBuilder, 
            IAuthenticationResultsTranslator translator)
        {
            _userIdFromLoginDialog = userIdFromLoginDialog;
            _passwordFromLoginDialog = passwordFromLoginDialog;
            _launchReason = launchReason;
            _viewModelBuilder = viewModelBuilder;
            _translator = translator;
            // Stays false unless a submission succeeds, so a caller checking it after the dialog
            // closes by other means sees false.
            Success = false;
        }

        public void Attach(IChangePasswordView view)
        {
            _view = view;
        }

        public void Refresh()
        {
            _viewModel = _viewModelBuilder.SetupViewModel(_userIdFromLoginDialog, _passwordFromLoginDialog, _launchReason);
            // Each Refresh builds a fresh view model and subscribes to it, so later edits reach
            // ViewModel_PropertyChanged.
            _viewModel.PropertyChanged += ViewModel_PropertyChanged;
            _view.Set(_viewModel);
            _view.DataBind();
        }

        public void ShowView()
        {
            _view.ShowDialog();
        }

        public void SubmitChanges()
        {
            try
            {
                var changePasswordRequest = new ChangePasswordRequest
                {
                    UserId = _viewModel.UserId,
                    ExistingPassword = _viewModel.ExistingPassword,
                    ProposedPassword = _viewModel.NewPassword,
                    UpdateLastChangedBy = true,
                };

                using (var context = Context.Instance)
                {
                    // Reset before the request is handled so an exception or failed outcome leaves
                    // Success false.
                    Success = false;
                    // The view must be a Form; if it is not, the cast throws, and the catch below
                    // leads to the generic error message.
                    using (new ScopeWaitCursor((Form)_view))
                        context.RequestSink.Handle(changePasswordRequest);

                    // Every listed case returns, so only an exception or an unlisted result value
                    // reaches the message after the try block.
                    switch (changePasswordRequest.Results.Success)
                    {
                        case ChangePasswordRequest.Result.SuccessValues.Success:
                            Success = true;
                            _view.Close();
                            return;
                        case ChangePasswordRequest.Result.SuccessValues.FailedAuthentication:
                            var error = _translator.TranslateChangePasswordAuthenticationResults(changePasswordRequest.Results.AuthenticationResults);
                            _viewModel.SetError("ExistingPassword", (string)error);
                            // Raising the change makes bound controls show the error; the name is
                            // not NewPassword, so it does not trigger revalidation.
                            _viewModel.OnPropertyChanged("ExistingPassword");
                            return;
                        case ChangePasswordRequest.Result.SuccessValues.FailedChange:
                            AppMessageBox.ShowError("System error when trying to change your password");
                            return;
                        case ChangePasswordRequest.Result.SuccessValues.FailedValidation:
                            Apply(changePasswordRequest.Results.ValidationResults);
                            return;
                    }
                }
            }
            catch (System.Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            AppMessageBox.ShowInfo("System Error", "");
        }

        public bool Success { get; private set; }

        private void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only NewPattern-independent changes are ignored here: a NewPassword change sends a
            // validation request synchronously and applies its results at once.
            if (e.PropertyName == "NewPassword")
            {
                var results = new ValidateProposedPasswordRequest(_viewModel.UserId, _viewModel.NewPassword);

                using (var context = Context.Instance)
                {
                    context.RequestSink.Handle(results);
                    Apply(results.Results.ValidationResults);
                }
            }
        }

        /// <summary>
        /// Used by both the live validation path and the FailedValidation case, so both results
        /// reach the view model the same way.
        /// </summary>
        private void Apply(PasswordValidationResults validationResults)
        {
            _viewModel.Apply(validationResults);
        }
    }
}
