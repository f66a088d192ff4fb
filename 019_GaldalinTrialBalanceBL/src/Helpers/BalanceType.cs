// The balance type (BalanceTypePeriodMappingIntID) under which BalancesHelper writes the write-up journal entry
// balances that 129's UIStaticFunctions.UpdateWUJEBalance asks for; declared nowhere in the tree.
namespace Galdalin.TrialBalance.BL.Helpers
{
    public enum BalanceType
    {
        // numbered nowhere in the tree: 20000 collides with no balance type id (019's ColumnId runs 1..22)
        WriteUpTransactions = 20000
    }
}
