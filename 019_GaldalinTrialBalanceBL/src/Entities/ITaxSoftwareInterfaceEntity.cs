/*
 * Ties a trial balance to a tax vendor, a vendor year and a tax return id. It also names the view,
 * column and grouping list used, with four separate flags for DynaLink, QuikLink, Access and
 * Globalfx.
 */
using LanteLio.RefactoringTask;

namespace Galdalin.TrialBalance.BL.Entities
{
  public interface ITaxSoftwareInterfaceEntity
  {
    [DoAsDescribed ("Rename to AoptxVendor")]
    ITaxVendorEntity TaxVendor { get; }

    [DoAsDescribed ("Rename to AoptxVendorYear")]
    ITaxVendorYearEntity TaxVendorYear { get; }

    string TaxReturnId { get; }

    ITbviewEntity TbView { get; }

    IColumnEntity Column { get; }

    IGroupingListEntity GroupingList { get; }

    bool IsDynaLinked { get; }

    bool IsQuikLinked { get; }

    bool IsAccess { get; }

    bool IsGlobalfx { get; }
  }
}
