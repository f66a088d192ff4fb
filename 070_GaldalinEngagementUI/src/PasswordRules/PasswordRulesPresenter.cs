/*
 * Presenter between the password-rules view and the business layer. Refresh builds a view model
 * and binds it to the attached view. SubmitChanges turns that same view model into a request and
 * hands it to the context's RequestSink. It then either closes the view or shows an error. Attach
 * must be called before Refresh, ShowView or SubmitChanges, since each of them uses _view.
 */
using System;
using Galdalin.CommonLibrary;
using Galdalin.Engagement.BL;
using Galdalin.Engagement.BL.Features.PasswordRules;

namespace Galdalin.Engagement.UI.PasswordRules
{
    public class PasswordRulesPresenter : IPasswordRulesPresenter
    {
        private readonly IChangePasswordRulesRequestBuilder _changePasswordRulesRequestBuilder;
        private readonly IPasswordRulesViewModelBuilder _viewModelBuilder;
        private IPasswordRulesView _view;
        private PasswordRulesViewModel _viewModel;

        public PasswordRulesPresenter(IPasswordRulesViewModelBuilder viewModelBuilder, IChangePasswordRulesRequestBuilder changePasswordRulesRequestBuilder)
        {
            _viewModelBuilder = viewModelBuilder;
            _changePasswordRulesRequestBuilder = changePasswordRulesRequestBuilder;
        }

        public void Refresh()
        {
            // SubmitChanges builds its request from this stored _viewModel, so Refresh must run
            // first.
            _viewModel = _viewModelBuilder.Build();
            _view.ViewModel = _viewModel;
            _view.DataBind();
        }

        public void ShowView()
        {
            _view.ShowDialog();
        }

        public void Attach(IPasswordRulesView view)
        {
            _view = view;
        }

        public void SubmitChanges()
        {
            ChangeStrongPasswordRulesetRequest request = _changePasswordRulesRequestBuilder.Build(_viewModel);
            using (IContext context = Context.Instance)
            {
                context.RequestSink.Handle(request);
            }

            // The outcome is read from the request after handling. Success closes the dialog.
            // Otherwise an exception's message is shown in preference to the validation messages,
            // which are joined with newlines.
            if (request.Results.Succeeded)
                _view.Close();
            else if (request.Results.Exception != null)
                AppMessageBox.ShowError(request.Results.Exception.Message);
            else
                AppMessageBox.ShowError(request.Results.ValidationResult.AccumulateMessages(Environment.NewLine));
        }
    }
}
