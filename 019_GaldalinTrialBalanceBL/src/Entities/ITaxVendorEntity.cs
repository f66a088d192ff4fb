/*
 * Describes a tax vendor by its short id and data model. It lists the vendor's years, and each
 * year carries its own tax lines and option codes.
 */
using LanteLio.RefactoringTask;
using Galdalin.TrialBalance.Data.DataModels.Aoptx;
using System.Collections.Generic;

namespace Galdalin.TrialBalance.BL.Entities
{
  [DoAsDescribed ("Rename to IAoptxVendorEntity")]
  public interface ITaxVendorEntity
  {
    [DoAsDescribed ("Rename to AoptxVendorId")]
    short TaxVendorId { get; }

    TaxVendorDataModel DataModel { get; }

    List<ITaxVendorYearEntity> Years { get; }
  }
}
