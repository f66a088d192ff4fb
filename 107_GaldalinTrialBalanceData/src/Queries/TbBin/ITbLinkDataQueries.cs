/*
 * Declares lookups that each return one decimal balance for a trial balance at a given level:
 * account type, account class, ratio class, group, subgroup, single account, and group entries
 * with no subgroup. Each level pairs a balance method with an imported-balance method. Most take
 * the same selector set of grouping list id, balance type period mapping id, fund link type and
 * fund index.
 */
using Galdalin.TrialBalance.Data.DataModels.TbAdmin;

namespace Galdalin.TrialBalance.Data.Queries.TbBin
{
    public interface ITbLinkDataQueries
    {
        /// <summary>
        /// Account type, account class and ratio class lookups share one shape: the third argument
        /// is an abbreviation string, and the remaining arguments carry the grouping list, period
        /// mapping and fund values.
        /// </summary>
        decimal GetAccountTypeBalance(TrialBalanceDataModel trialBalance, int groupingListIntId, string accountTypeAbbreviation, int balanceTypePeriodMappingIntId, string fundLinkType, string fundIndex);
        decimal GetAccountTypeImportedBalance(TrialBalanceDataModel trialBalance, int groupingListIntId, string accountTypeAbbreviation, int balanceTypePeriodMappingIntId, string fundLinkType, string fundIndex);

        decimal GetAccountClassBalance(TrialBalanceDataModel trialBalance, int groupingListIntId, string accountClassAbbreviation, int balanceTypePeriodMappingIntId, string fundLinkType, string fundIndex);
        decimal GetAccountClassImportedBalance(TrialBalanceDataModel trialBalance, int groupingListIntId, string accountClassAbbreviation, int balanceTypePeriodMappingIntId, string fundLinkType, string fundIndex);

        decimal GetRatioClassBalance(TrialBalanceDataModel trialBalance, int groupingListIntId, string ratioClassAbbreviation, int balanceTypePeriodMappingIntId, string fundLinkType, string fundIndex);
        decimal GetRatioClassImportedBalance(TrialBalanceDataModel trialBalance, int groupingListIntId, string ratioClassAbbreviation, int balanceTypePeriodMappingIntId, string fundLinkType, string fundIndex);

        decimal GetGroupBalance(TrialBalanceDataModel trialBalance, int groupingListIntId, string groupIndex, int balanceTypePeriodMappingIntId, string fundLinkType, string fundIndex);
        decimal GetGroupImportedBalance(TrialBalanceDataModel trialBalance, int groupingListIntId, string groupIndex, int balanceTypePeriodMappingIntId, string fundLinkType, string fundIndex);

        /// <summary>
        /// Subgroup lookups take a group index and then a subgroup index. Both are strings, so
        /// swapping them still compiles.
        /// </summary>
        decimal GetSubgroupBalance(TrialBalanceDataModel trialBalance, int groupingListIntId, string groupIndex, string subgroupIndex, int balanceTypePeriodMappingIntId, string fundLinkType, string fundIndex);
        decimal GetSubgroupImportedBalance(TrialBalanceDataModel trialBalance, int groupingListIntId, string groupIndex, string subgroupIndex, int balanceTypePeriodMappingIntId, string fundLinkType, string fundIndex);

        /// <summary>
        /// Account-level lookups take no grouping list id. The imported variant below also takes no
        /// fund link type or fund index, so the two calls are not interchangeable argument for
        /// argument.
        /// </summary>
        decimal GetAccountBalance(TrialBalanceDataModel trialBalance, string accountIndex,int balanceTypePeriodMappingIntId, string fundLinkType, string fundIndex);
        decimal GetAccountImportedBalance(TrialBalanceDataModel trialBalance, string accountIndex, int balanceTypePeriodMappingIntId);

        /// <summary>
        /// The lookups for group entries with no subgroup take exactly the same arguments as the
        /// group lookups, so callers choose between them by method name only.
        /// </summary>
        decimal GetGroupSubgroupNoneBalance(TrialBalanceDataModel trialBalance, int groupingListIntId, string groupIndex, int balanceTypePeriodMappingIntId, string fundLinkType, string fundIndex);
        decimal GetGroupSubgroupNoneImportedBalance(TrialBalanceDataModel trialBalance, int groupingListIntId, string groupIndex, int balanceTypePeriodMappingIntId, string fundLinkType, string fundIndex);
    }
}
