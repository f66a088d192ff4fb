/*
 * Declares a grouping list owned by a trial balance: ids, flags, status, name, sequence, tax
 * entity number, optional vendor type, its groups, and the linked tax vendor and vendor year.
 * Changes arrive through the Handle overloads, one per request type: adding and deleting tax
 * properties, adding tax groups, deleting groupings and ungrouping accounts.
 */
using System.Collections.Generic;
using LanteLio.RefactoringTask;
using Galdalin.TrialBalance.BL.Requests;

namespace Galdalin.TrialBalance.BL.Entities
{
    public interface IGroupingListEntity
    {
        int Id { get; }
        short CreationYear { get; }
        string DoNotDeleteFlag { get; }
        short M3Status { get; }
        string Name { get; }
        string SelectedGroupingListFlag { get; }
        int Sequence { get; }
        short TaxEntityNumber { get; }
        short? VendorTypeId { get; }
        List<IGroupEntity> Groups { get; }

        ITrialBalanceEntity TrialBalance { get; }
        [DoAsDescribed(@"Rename to AoptxVendor")]
        ITaxVendorEntity TaxVendor { get; }
        [DoAsDescribed(@"Rename to AoptxVendorYear")]
        ITaxVendorYearEntity TaxVendorYear { get; }


        string ToString();
        void Handle(TaxPropertyAddRequest request);
        void Handle(TaxPropertyDeleteRequest request);
        void Handle(TaxGroupAddRequest request);
        void Handle(GroupingDeleteRequest request);
        void Handle(GroupingUngroupAccountsRequest request);
    }
}
