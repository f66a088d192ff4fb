/*
 * Runs the login dialog once. Inside a using block over Context.Instance it creates a view and a
 * presenter and attaches each to the other. It then has the presenter build and bind its view
 * model, shows the view, and copies the presenter's Success onto its own Success.
 */
using Galdalin.CommonLibrary;
using Galdalin.Engagement.BL;
using Galdalin.Engagement.UI.Authentication;

namespace Galdalin.Engagement.UI.CommonLogin
{

    public class CommonLoginOrchestrator : ICommonLoginOrchestrator
    {
        private readonly string _productTitle;
        private readonly IChangePasswordFactory _changePasswordFactory;

        public CommonLoginOrchestrator(string productTitle, IChangePasswordFactory changePasswordFactory)
        {
            _productTitle = productTitle;
            _changePasswordFactory = changePasswordFactory;
        }

        public void Run()
        {
                using (Context.Instance)
                {
                    using (ICommonLoginView view = new CommonLoginView())
                    {
                        ICommonLoginPresenter presenter = new CommonLoginPresenter(_productTitle, _changePasswordFactory);
                        view.Attach(presenter);
                        // The presenter needs the view before Refresh, because Refresh calls
                        // _view.Attach and _view.DataBind.
                        presenter.Attach(view);
                        presenter.Refresh();
                        presenter.ShowView();

                        // This is read only after ShowView returns, so it reflects the last
                        // outcome the presenter recorded. It stays false until Run gets here.
                        Success = presenter.Success;
                    }
                }
            
        }

        public bool Success { get; private set; }
    }
}
