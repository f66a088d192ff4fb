/*
 * Starts group classifications work for a trial balance, grouping list and data layer, and exposes
 * whether changes happened.
 */
using Galdalin.TrialBalance.DAL.COMInterop;

namespace Galdalin.TrialBalance.UI.MVP.GroupClassifications
{
  using Infrastructure;

  public interface IGroupClassificationsOrchestrator
  {
    void Run(WorkpaperGuid trialBalanceGuid, int groupingListId, bool isReadOnly, int trialBalanceId, AccessDataLayer accessDataLayer);
    bool ChangesHappened { get; }
  }
}
