namespace Galdalin.TrialBalance.BL.Queries.Balances
{
    using Entities;
    using Entities.Balances;
    using System;
    using System.Linq;

    /// <summary>
    /// This class implements the queries for the balances that make up a RatioClass balances cube.  
    /// A RatioClass balances cube is the collection of balances columns for a RatioClass.
    /// </summary>
    public class RatioClassBalanceQueries 
        : BalanceQueries<Tuple<IGroupingListEntity, IRatioClassEntity>>
    {

        public RatioClassBalanceQueries(IEntityFactory factory)
            : base(factory)
        {
        }

        protected override void PopulateRawBalances(IBalanceCube<Tuple<IGroupingListEntity, IRatioClassEntity>> cube, IColumnEntity periodBalanceType)
        {
            cube[periodBalanceType] = Factory.CreateBalanceList(cube, periodBalanceType);
        }

        /// <summary>
        /// Entity pairs a grouping list with a ratio class; only groups of that list are
        /// considered.
        /// </summary>
        public override void PopulateBalance(IBalance<Tuple<IGroupingListEntity, IRatioClassEntity>> balance)
        {
            var periodBalanceType = balance.PeriodBalanceType;
            var trialBalance = balance.BalanceList.Cube.TrialBalance;

            // Groups and subgroups are summed separately because a ratio class can be assigned at
            // either level; each total counts only items whose own RatioClass matches.
            var groupSum = balance.Entity.Item1.Groups
                .Where(g=>g.RatioClass == balance.Entity.Item2)
                .Select(g => trialBalance.GroupSubgroupNoneBalances[periodBalanceType][g].RawBalance).Sum();
            var subgroupSum = balance.Entity.Item1.Groups.SelectMany(g=>g.Subgroups).Where(sg=>sg.RatioClass == balance.Entity.Item2)
                .Select(sg => trialBalance.SubgroupBalances[periodBalanceType][sg].RawBalance).Sum();
            // Example: groups totalling 100 plus subgroups totalling 25 give 125 for this period
            // column.
            var sum = groupSum + subgroupSum;
            PopulateRawBalance(balance, periodBalanceType, sum);
        }

        public override void SetDirty(IBalanceCube<Tuple<IGroupingListEntity, IRatioClassEntity>> cube)
        {
            // No total is built on ratio class totals, so only this level is cleared.
            cube.TrialBalance.RatioClassBalances.RemoveAll();
        }

        public override void SetDirty(IBalanceCube<Tuple<IGroupingListEntity, IRatioClassEntity>> cube, Tuple<IGroupingListEntity, IRatioClassEntity> entity)
        {
            // Clearing a single entry is not supported; use the whole-cube overload.
            throw new NotSupportedException();
        }
    }
}
