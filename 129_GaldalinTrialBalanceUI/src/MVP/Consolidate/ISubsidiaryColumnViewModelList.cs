/*
 * Lists subsidiary column view models, with lookups by subsidiary entity or by surrogate key.
 */
using System.Collections.Generic;
using Galdalin.TrialBalance.BL.Entities;

namespace Galdalin.TrialBalance.UI.MVP.Consolidate
{
  public interface ISubsidiaryColumnViewModelList : IList<ColumnViewModel>
  {
    ColumnViewModel GetColumnViewModel(ISubsidiaryEntity subsidiary);
    ColumnViewModel GetColumnViewModel(string surrogateKey);
  }
}
