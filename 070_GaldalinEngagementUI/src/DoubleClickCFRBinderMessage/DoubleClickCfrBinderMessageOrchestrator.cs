namespace Galdalin.Engagement.UI.DoubleClickCFRBinderMessage
{
    using BL;
    using BL.Features.BinderContentView;

    public class DoubleClickCfrBinderMessageOrchestrator : IDoubleClickCfrBinderMessageOrchestrator
    {
        private readonly SelectedBinder _selectedBinder;
        /// <summary>
        /// Cancel is the default, so closing the dialog without Ok or Cancel leaves the caller with
        /// Cancel.
        /// </summary>
        private RemoteBinderAction _remoteBinderAction = RemoteBinderAction.Cancel;

        public DoubleClickCfrBinderMessageOrchestrator(SelectedBinder selectedBinder)
        {
            _selectedBinder = selectedBinder;
        }

        /// <summary>
        /// Shows the dialog modally; when it returns, the choice is read through
        /// GetRemoteBinderAction.
        /// </summary>
        public void Run()
        {
                // Create new instances of the View and use View as the
                // parameter to create a new instance of the Presenter. The
                // Presenter is dependant on its View so, pass the View as a constructor.
                using (var dialog = new DoubleClickCfrBinderMessageView())
                {
                    var presenter = new DoubleClickCfrBinderMessagePresenter(this, _selectedBinder, dialog);
                    dialog.Attach(presenter);
                    presenter.RefreshView();
                    dialog.ShowDialog();
                }
        }

        public void SetRemoteBinderAction(RemoteBinderAction value)
        {
            _remoteBinderAction = value;
        }

        public RemoteBinderAction GetRemoteBinderAction()
        {
            return _remoteBinderAction;
        }
    }
}
