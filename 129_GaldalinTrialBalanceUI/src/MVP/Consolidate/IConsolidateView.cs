/*
 * Defines the consolidation dialog, which holds the view model, receives its presenter, shows
 * percentage progress and is disposable.
 */
using System;

namespace Galdalin.TrialBalance.UI.MVP.Consolidate
{
  public interface IConsolidateView : IDisposable
  {
    ConsolidateViewModel ViewModel { get; set; }
    void SetPresenter(IConsolidatePresenter presenter);
    void UpdateProgress(int percent);
    void ShowDialog();
    void RefreshSubsidiaries();
    void RefreshView();
    void EnableControls();
    void FocusGridFirstRow();
  }
}
