/*
 * Holds a trial balance, a grouping list and a read-only flag for managing tax groupings, and
 * CancelIfLinkedTaxIsNotOpened returns a bool.
 */
using Galdalin.TrialBalance.BL.Entities;

namespace Galdalin.TrialBalance.BL.Models
{
    public interface IManageTaxGroupingsModel
    {
        ITrialBalanceEntity TrialBalance { get; set; }
        IGroupingListEntity GroupingList { get; set; }
        bool IsReadOnly { get; set; }
        bool CancelIfLinkedTaxIsNotOpened();
    }
}
