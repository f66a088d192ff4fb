/*
 * Runs one change-password session. It stores the user id, password and launch reason given at
 * construction. On Run it creates a view, asks the factory for a presenter, links the two in both
 * directions, refreshes and shows the view, and then copies the presenter's outcome into Success.
 * The context and the view are both disposed when Run ends.
 */
using Galdalin.Engagement.BL;

namespace Galdalin.Engagement.UI.Authentication
{
    /// <summary>
    /// ChangePasswordOrchestrator
    /// </summary>
    public class ChangePasswordOrchestrator : IChangePasswordOrchestrator
    {
        #region main members
        private readonly IChangePasswordFactory _factory;
        private readonly string _launchReason;
        private readonly string _password;
        private readonly string _userId;
        #endregion

        #region constructor
        public ChangePasswordOrchestrator(IChangePasswordFactory factory, string userId, string password, string launchReason)
        {
            #region preconditions
            #endregion

            #region code
            _factory = factory;
            _userId = userId;
            _password = password;
            _launchReason = launchReason;
            #endregion
        }
        #endregion

        #region publicly callable methods
        public void Run()
        {
            #region preconditions
            #endregion

            #region code
            // Success is reset first, so a run that throws before the end leaves it false.
            Success = false;

            // The using statement disposes Context.Instance when the block exits, including when
            // an exception is thrown.
            using (Context.Instance)
            {
                using (IChangePasswordView view = new ChangePassWordView())
                {

                    IChangePasswordPresenter presenter = _factory.NewPresenter(_userId, _password, _launchReason);

                    // Both links are made before Refresh, so the presenter can fill the view it is
                    // attached to.
                    view.Attach(presenter);
                    presenter.Attach(view);

                    presenter.Refresh();

                    presenter.ShowView();

                    // Success is read after ShowView returns but before the using block disposes
                    // the view.
                    Success = presenter.Success;
                }
            }
            #endregion
        }
        #endregion

        #region properties
        public bool Success { get; private set; }
        #endregion
    }
}
