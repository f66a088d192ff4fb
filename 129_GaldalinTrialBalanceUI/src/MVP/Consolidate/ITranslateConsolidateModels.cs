/*
 * Converts subsidiary, trial balance, grouping list and column entities to view models, and
 * subsidiary view models to request models.
 */
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.BL.Models.Consolidate;

namespace Galdalin.TrialBalance.UI.MVP.Consolidate
{
  public interface ITranslateConsolidateModels
  {
    SubsidiaryViewModel ToViewModel(ISubsidiaryEntity s);
    TrialBalanceViewModel ToViewModel(ITrialBalanceEntity tb);
    SubsidiaryRequestModel ToRequestModel(SubsidiaryViewModel viewModel);
    GroupingListViewModel ToViewModel(IGroupingListEntity gl);
    ColumnViewModel ToViewModel(IColumnEntity c);
  }
}
