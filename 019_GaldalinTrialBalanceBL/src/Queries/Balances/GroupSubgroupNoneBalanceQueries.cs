namespace Galdalin.TrialBalance.BL.Queries.Balances
{
    using Entities;
    using Entities.Balances;
    using System.Linq;

    /// <summary>
    /// This class implements the queries for the balances that make up a Group balances cube for groups without subgroups.  
    /// Such a balances cube is the collection of balances columns for a group.
    /// </summary>
    public class GroupSubgroupNoneBalanceQueries 
        : BalanceQueries<IGroupEntity>
    {

        public GroupSubgroupNoneBalanceQueries(IEntityFactory factory)
            : base(factory)
        {
        }

        protected override void PopulateRawBalances(IBalanceCube<IGroupEntity> cube, IColumnEntity periodBalanceType)
        {
            cube[periodBalanceType] = Factory.CreateBalanceList(cube, periodBalanceType);
        }

        public override void PopulateBalance(IBalance<IGroupEntity> balance)
        {
            var periodBalanceType = balance.PeriodBalanceType;
            var trialBalance = balance.BalanceList.Cube.TrialBalance;
            // A group with no mapped accounts sums to zero. Every mapped account must already have
            // a balance in this period column, since the lookup is by indexer.
            var sum = balance.Entity.MappedAccounts.Select(a => trialBalance.AccountBalances[periodBalanceType][a].RawBalance).Sum();
            PopulateRawBalance(balance, periodBalanceType, sum);
        }

        /// <summary>
        /// Clears this level and every total built on it, so later reads recompute from accounts
        /// rather than reuse stale sums.
        /// </summary>
        public override void SetDirty(IBalanceCube<IGroupEntity> cube)
        {
            cube.TrialBalance.GroupSubgroupNoneBalances.RemoveAll();
            cube.TrialBalance.GroupBalances.RemoveAll();
            cube.TrialBalance.RatioClassBalances.RemoveAll();
            cube.TrialBalance.AccountClassBalances.RemoveAll();
            cube.TrialBalance.AccountTypeBalances.RemoveAll();
        }

        public override void SetDirty(IBalanceCube<IGroupEntity> cube, IGroupEntity entity)
        {
            // Clearing a single entry is not supported; use the whole-cube overload.
            throw new System.NotSupportedException();
        }
    }
}
