/*
 * Computes a balance for each pair of a grouping list and an account class. It adds up the group
 * and subgroup raw balances that the trial balance already holds. The list for a column starts
 * empty and PopulateBalance fills its entries. Invalidation clears both this level and the
 * account-type level that is built on it.
 */
using System;
using System.Linq;

using PostSharp.Aspects;
using PostSharp.Extensibility;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.BL.Entities.Balances;
using Galdalin.TrialBalance.BL.Queries.Balances;

namespace Galdalin.TrialBalance.BL.Queries.Balances
{
    public class AccountClassBalanceQueries : BalanceQueries<Tuple<IGroupingListEntity, IAccountClassEntity>>
    {
        public AccountClassBalanceQueries(IEntityFactory factory) : base(factory) { }

        protected override void PopulateRawBalances(IBalanceCube<Tuple<IGroupingListEntity, IAccountClassEntity>> cube, IColumnEntity periodBalanceType)
        {
            // Only an empty list is created here, and PopulateBalance computes each entry.
            cube[periodBalanceType] = Factory.CreateBalanceList(cube, periodBalanceType);
        }

        /// <summary>
        /// Item1 is the grouping list and Item2 the account class; a group or subgroup of that list
        /// counts only when its own class is Item2.
        /// </summary>
        public override void PopulateBalance(IBalance<Tuple<IGroupingListEntity, IAccountClassEntity>> balance)
        {
            var periodBalanceType = balance.PeriodBalanceType;
            var trialBalance = balance.BalanceList.Cube.TrialBalance;
            var groupRawBalance =
                from g in balance.Entity.Item1.Groups
                where g.AccountClass == balance.Entity.Item2
                select trialBalance.GroupSubgroupNoneBalances[periodBalanceType][g].RawBalance;
            var subgroupRawBalance =
                from sg in balance.Entity.Item1.Groups.SelectMany(g => g.Subgroups)
                where sg.AccountClass == balance.Entity.Item2
                select trialBalance.SubgroupBalances[periodBalanceType][sg].RawBalance;
            // Sum over decimal? skips nulls and gives 0 when nothing matches, so groups of 100 and
            // null plus a subgroup of 50 give 150.
            PopulateRawBalance(balance, periodBalanceType, groupRawBalance.Sum() + subgroupRawBalance.Sum());
        }

        public override void SetDirty(IBalanceCube<Tuple<IGroupingListEntity, IAccountClassEntity>> cube)
        {
            // Account-type balances are summed from account-class balances, so both are cleared
            // together.
            cube.TrialBalance.AccountClassBalances.RemoveAll();
            cube.TrialBalance.AccountTypeBalances.RemoveAll();
        }

        public override void SetDirty(IBalanceCube<Tuple<IGroupingListEntity, IAccountClassEntity>> cube, Tuple<IGroupingListEntity, IAccountClassEntity> entity)
        {
            // Clearing a single entry is not supported here; callers use the whole-cube SetDirty.
            throw new NotSupportedException();
        }
    }
}
