/*
 * Defines the data source for the consolidation screen. It covers lists of subsidiary and
 * consolidated trial balances, grouping lists, subsidiary columns and rounding options, and
 * lookups of grouping lists and columns by surrogate key string. HandleLiveEdit takes a
 * consolidated trial balance and returns a flag. HandleLiveEditUnload receives the previous
 * read-only flag and workpaper guid.
 */
using System;
using System.Collections.Generic;
using Galdalin.TrialBalance.BL.Models;

namespace Galdalin.TrialBalance.UI.MVP.Consolidate
{
  public interface IConsolidateModel
  {
    List<TrialBalanceViewModel> AllAvailableSubsidiaryTrialBalancesInABinder();
    List<TrialBalanceViewModel> AllConsolidatedTrialBalancesInABinder();
    /// <summary>
    /// Takes the consolidated document id, a list of subsidiary document ids whose entries may be
    /// null, and an optional current subsidiary id.
    /// </summary>
    List<Guid> UsedSubsidiaries(Guid currentConsolidatedAlternativeDocId, List<Guid?> subsidiaryDocIds, Guid? currentSubsidiaryDocId);
    List<SubsidiaryViewModel> GetSubsidiariesFor(Infrastructure.TrialBalanceGuid consolidatedTrialBalanceGuid);
    List<GroupingListViewModel> AllGroupingListsInABinder();
    List<ColumnViewModel> AllSubsidiaryColumnsInABinder();
    List<RoundingViewModel> AllRoundingOptions();
    TrialBalanceViewModel GetInitiallySelectedTrialBalance(Infrastructure.WorkpaperGuid selectedTrialBalanceWorkpaperGuid);
    bool HandleLiveEdit(TrialBalanceViewModel consolidatedEntity);
    void Initialize();
    GroupingListViewModel GetGroupingListViewModel(string surrogateKey);
    ColumnViewModel GetColumnViewModel(string surrogateKey);
    void HandleLiveEditUnload(bool oldIsReadOnly, Infrastructure.WorkpaperGuid oldTrialBalanceGuid);
  }
}
