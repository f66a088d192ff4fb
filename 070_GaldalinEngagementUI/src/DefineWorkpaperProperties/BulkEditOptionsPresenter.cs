/*
 * Runs a modal bulk-edit options dialog. It builds a view model through the builder, binds it to
 * the view, and keeps OK enabled only while a tab or a defined roll-forward value is chosen. On OK
 * it writes those choices into the request's results before closing. RefreshView, called by
 * ShowView, must run before the selection handlers, which read the stored view model.
 */
using System;
using Galdalin.Engagement.BL.Entities.Enums;
using Galdalin.Engagement.Infrastructure;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.UI.DefineWorkpaperProperties
{
  public class BulkEditOptionsPresenter : IBulkEditOptionsPresenter
  {
    private const int BulkEditOptionsHelpContextId = 676;

    private readonly IBulkEditOptionsViewModelBuilder
      _bulkEditOptionsViewModelBuilder;

    private readonly ShowBulkEditOptionsRequest _request;

    private readonly IBulkEditOptionsView _view;

    private BulkEditOptionsViewModel _viewModel;

    public BulkEditOptionsPresenter(IBulkEditOptionsView view,
      ShowBulkEditOptionsRequest request,
      IBulkEditOptionsViewModelBuilder rollForwardOptionsBuilder)
    {
      _view = view;
      _request = request;
      _bulkEditOptionsViewModelBuilder = rollForwardOptionsBuilder;
    }

    #region IBulkEditOptionsPresenter Members

    public void ShowView()
    {
      RefreshView();
      _view.ShowDialog();
    }

    public void RefreshView()
    {
      BulkEditOptionsViewModel viewModel =
        _bulkEditOptionsViewModelBuilder.BuildFormViewModel();
      _viewModel = viewModel;
      _view.ViewModel = viewModel;
      // OK starts disabled whatever the builder preselected; only a selection-change handler
      // re-evaluates it.
      viewModel.EnableOk = false;
      _view.DataBind();
    }

    public void SetResultsOk()
    {
      if (_viewModel != null)
      {
        // Re-checks the rule behind EnableOk, so an OK without either selection leaves the dialog
        // open and the results untouched.
        if (EnoughSetForOk())
        {
          _request.Results.ApplyChanges = true;

          // With no tab selected, the results carry an empty Guid cast to TabGuid.
          if (_viewModel.SelectedTab == null)
            _request.Results.Tab = (TabGuid)Guid.Empty;
          else
            _request.Results.Tab = (TabGuid)_viewModel.SelectedTab.Id;

          _request.Results.Rollforward = _viewModel.SelectedRollForward;

          _view.Close();
        }
      }
    }

    public void SetResultsCancel()
    {
      // Cancel clears ApplyChanges even when no view model was ever built.
      _request.Results.ApplyChanges = false;
      _view.Close();
    }

    public void ShowHelp(IntPtr handle)
    {
      ChmHelper.DisplayContextHelp(handle, BulkEditOptionsHelpContextId);
    }

    public void SelectedRollForwardChanged()
    {
      SetEnableOk();
    }

    public void SelectedTabChanged()
    {
      SetEnableOk();
    }

    #endregion

    private bool EnoughSetForOk()
    {
      bool tabIsSelected = _viewModel.SelectedTab != null &&
        _viewModel.SelectedTab.Id != Guid.Empty;
      // Enum.IsDefined rejects any value outside RollForward's declared members.
      bool rollForwardIsSelected =
        Enum.IsDefined(typeof(RollForward), _viewModel.SelectedRollForward);

      // Either selection alone is enough to allow OK.
      return tabIsSelected || rollForwardIsSelected;
    }

    private void SetEnableOk()
    {
      _viewModel.EnableOk = EnoughSetForOk();
    }
  }
}
