/*
 * Lists grouping list view models, with lookups by subsidiary entity or by surrogate key string.
 */
using System.Collections.Generic;
using Galdalin.TrialBalance.BL.Entities;

namespace Galdalin.TrialBalance.UI.MVP.Consolidate
{
  public interface ISubsidiaryGroupingListViewModelList : IList<GroupingListViewModel>
  {
    GroupingListViewModel GetGroupingListViewModel(ISubsidiaryEntity subsidiary);
    GroupingListViewModel GetGroupingListViewModel(string surrogateKey);
  }
}
