/*
 * Opens the conflict dialogs for a sync. ChooseWinners shows the list of conflicting documents.
 * ChooseWinner shows one item in detail and hands back its view model. Each call builds the view
 * and its presenter, attaches them, refreshes, and shows the dialog modally. The using block
 * disposes the view when the call returns.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Galdalin.Engagement.BL;
using Galdalin.CommonLibrary.UI;
using PostSharp.Patterns.Diagnostics;
using Galdalin.CommonLibrary.Utilities;
using Galdalin.Engagement.BL.Features.Sync.DataAccessLayer;
using Galdalin.Engagement.BL.Features.Sync.Binder;
using Galdalin.Engagement.UI.Features.Sync.Binder.ViewModel;

namespace Galdalin.Engagement.UI.Features.Sync.Binder
{
  public class ConflictOrchestrator : IConflictHandler
  {
    private readonly IWmAdminDataAccessLayer _localDataAccessLayer;

    [Tracing]
    public ConflictOrchestrator(IWmAdminDataAccessLayer localDataAccessLayer)
    {
      _localDataAccessLayer = localDataAccessLayer;
    }

    [Tracing]
    public bool ChooseWinners(string localFileRoomName, string remoteFileRoomName, List<ConflictDocResultInfo> conflicts)
    {
      using (var conflictView = new ConflictView())
      {
        // The presenter receives this orchestrator as its conflict handler, together with both
        // file room names and the conflict list.
        var conflictPresenter = new ConflictPresenter(this, conflictView, localFileRoomName, remoteFileRoomName, conflicts);
        conflictView.AttachToPresenter(conflictPresenter);
        conflictPresenter.RefreshView();

        // The dialog is owned by the engagement process's main window, wrapped as an IWin32Window.
        // Only OK returns true.
        return conflictView.ShowDialog(GetFileRoomFrameWindow()) == DialogResult.OK;
      }
    }

    [Tracing]
    public bool ChooseWinner(string localFileRoomName, string remoteFileRoomName, ConflictListItemViewModel conflictListItemViewModel, out ConflictDetailViewModel result)
    {
      using (var conflictView = new ConflictDetailView())
      {
        // The detail presenter gets the local data access layer that the constructor stored.
        var conflictPresenter = new ConflictDetailPresenter(conflictView, localFileRoomName, remoteFileRoomName, _localDataAccessLayer,  conflictListItemViewModel);
        conflictView.AttachToPresenter(conflictPresenter);
        conflictPresenter.RefreshView();

        var dialogResult= conflictView.ShowDialog() == DialogResult.OK;
        // The view model is read before the using block disposes the view. It is returned even on
        // cancel, so callers should check the return value first.
        result = conflictView.ViewModel;
        return dialogResult;
      }
    }

    [Tracing]
    private IWin32Window GetFileRoomFrameWindow()
    {

        return new Win32WindowWrapper(EngagementProcess.GetEngagementProcess().MainWindowHandle);
    }
  }
}
