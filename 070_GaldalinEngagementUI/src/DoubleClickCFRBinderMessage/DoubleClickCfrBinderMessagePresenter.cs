/*
 * Handles the dialog's OK and Cancel by writing the chosen remote-binder action back to the
 * orchestrator, which keeps it after the dialog closes. RefreshView must run before Ok, since it
 * creates the view model that Ok reads; it starts that model with SynchronizeAndOpen set and binds
 * it to the view. Choosing Synchronize first asks the request sink whether the selected binder's
 * staff id is assigned to that binder, and a refusal records Cancel and returns without closing
 * the view.
 */
using Galdalin.CommonLibrary;
using Galdalin.Engagement.BL.Features.Authorization;
using Galdalin.Engagement.BL.Features.BinderContentView;
using Galdalin.Engagement.BL;
using System.Windows.Forms;

namespace Galdalin.Engagement.UI.DoubleClickCFRBinderMessage
{
    public class DoubleClickCfrBinderMessagePresenter : IDoubleClickCfrBinderMessagePresenter
    {
        private readonly DoubleClickCfrBinderMessageOrchestrator _orchestrator;
        private readonly SelectedBinder _selectedBinder;
        private readonly IDoubleClickCfrBinderMessageView _view;
        private DoubleClickCfrBinderMessageViewModel _viewModel;

        public DoubleClickCfrBinderMessagePresenter(DoubleClickCfrBinderMessageOrchestrator orchestrator, SelectedBinder selectedBinder, IDoubleClickCfrBinderMessageView view)
        {
            _orchestrator = orchestrator;
            _selectedBinder = selectedBinder;
            _view = view;
        }

        public void Ok()
        {

            // Only Synchronize needs the staff check; every other action is stored exactly as
            // chosen.
            if (_viewModel.SelectedAction == RemoteBinderAction.Synchronize)
                if (!CheckAssignedToBinder())
                {
                    AppMessageBox.ShowError("You have not been assigned to this binder. Please contact your adminstrator to be added to the binder staff.");
                    _orchestrator.SetRemoteBinderAction(RemoteBinderAction.Cancel);
                    return;
                }


            _orchestrator.SetRemoteBinderAction(_viewModel.SelectedAction);
            _view.Close();
        }

        public void Cancel()
        {
            _orchestrator.SetRemoteBinderAction(RemoteBinderAction.Cancel);
            _view.Close();
        }

        public void RefreshView()
        {
            _viewModel = new DoubleClickCfrBinderMessageViewModel();
            _viewModel.SynchronizeAndOpen = true;
            _view.Attach(_viewModel);
            _view.DataBind();
        }

        //Validate that the current user is still assigned to the binder that they want to open.
        public bool CheckAssignedToBinder()
        {
            // The request carries the file room, binder and staff ids of the selected binder, and
            // handling it fills Results with the authorization outcome read below.
            var authRequest = new IsStaffAssignedToBinderRequest(_selectedBinder.FileRoomId, _selectedBinder.BinderId, _selectedBinder.StaffId);

            using (var context = Context.Instance)
            {
                context.RequestSink.Handle(authRequest);
                return authRequest.Results.AuthorizationResult.IsAuthorized;
            }
        }
    }
}
