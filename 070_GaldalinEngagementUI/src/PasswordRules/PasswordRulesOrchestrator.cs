/*
 * Wires up and runs the password-rules dialog. It builds the view and a presenter from the
 * factory's view-model and request builders. It then links the view and presenter to each other,
 * loads the data and shows the dialog. Context.Instance and the view are both disposed when Run
 * returns.
 */
using Galdalin.Engagement.BL;
using Galdalin.Engagement.BL.Features.PasswordRules;

namespace Galdalin.Engagement.UI.PasswordRules
{
    public class PasswordRulesOrchestrator : IPasswordRulesOrchestrator
    {
        public void Run()
        {
            using (Context.Instance)
            {
                using (IPasswordRulesView view = new PasswordRulesView())
                {
                    IUiPasswordRulesFactory _uiFactory = new UiPasswordRulesFactory(new BlPasswordRulesFactory());
                    IPasswordRulesViewModelBuilder viewModelBuilder = _uiFactory.GetPasswordRulesViewModelBuilder();
                    IChangePasswordRulesRequestBuilder changePasswordRulesRequestBuilder = _uiFactory.GetChangePasswordRulesRequestBuilder();
                    IPasswordRulesPresenter presenter = new PasswordRulesPresenter(viewModelBuilder, changePasswordRulesRequestBuilder);
                    // Both attachments must come before Refresh, because Refresh writes to the
                    // presenter's _view field.
                    view.Attach(presenter);
                    presenter.Attach(view);
                    presenter.Refresh();
                    presenter.ShowView();
                }
            }
        }
    }
}
