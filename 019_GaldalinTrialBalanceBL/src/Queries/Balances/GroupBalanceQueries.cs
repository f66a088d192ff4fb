/*
 * Computes each group's balance as the group's own raw balance plus the raw balances of its
 * subgroups, all read from the trial balance. The list for a column starts empty and
 * PopulateBalance fills its entries. Invalidation clears group balances together with the
 * ratio-class, account-class and account-type balances.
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
    public class GroupBalanceQueries : BalanceQueries<IGroupEntity>
    {
        public GroupBalanceQueries(IEntityFactory factory) : base(factory) { }

        protected override void PopulateRawBalances(IBalanceCube<IGroupEntity> cube, IColumnEntity periodBalanceType)
        {
            cube[periodBalanceType] = Factory.CreateBalanceList(cube, periodBalanceType);
        }

        public override void PopulateBalance(IBalance<IGroupEntity> balance)
        {
            var periodBalanceType = balance.PeriodBalanceType;
            var trialBalance = balance.BalanceList.Cube.TrialBalance;
            // The group's own amount comes from GroupSubgroupNoneBalances, keyed by the group
            // itself.
            var groupRawBalance = trialBalance.GroupSubgroupNoneBalances[periodBalanceType][balance.Entity].RawBalance;
            var subgroupRawBalance =
                from sg in balance.Entity.Subgroups
                select trialBalance.SubgroupBalances[periodBalanceType][sg].RawBalance;
            // The + is lifted over decimal?, so a null group amount makes the result null (null +
            // 30 = null), while Sum skips any null subgroup amounts.
            PopulateRawBalance(balance, periodBalanceType, groupRawBalance + subgroupRawBalance.Sum());
        }

        public override void SetDirty(IBalanceCube<IGroupEntity> cube)
        {
            // Account-class and account-type balances are computed from group-level data, so they
            // are cleared along with group balances.
            cube.TrialBalance.GroupBalances.RemoveAll();
            cube.TrialBalance.RatioClassBalances.RemoveAll();
            cube.TrialBalance.AccountClassBalances.RemoveAll();
            cube.TrialBalance.AccountTypeBalances.RemoveAll();
        }

        public override void SetDirty(IBalanceCube<IGroupEntity> cube, IGroupEntity entity)
        {
            // Clearing one group is not supported; use the whole-cube SetDirty.
            throw new NotSupportedException();
        }
    }
}
