/*
 * Declares a read-only interface pairing an account, by number and integer id, with a grouping and
 * grouping-list id.
 */
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.BL
{
    public interface IAccountMapping
    {
        string AccountNumber { get; }
        int AccountIntId { get; }
        int GroupingListIntId { get; }
        IGroupingIdentity Grouping { get; }
    }
}
