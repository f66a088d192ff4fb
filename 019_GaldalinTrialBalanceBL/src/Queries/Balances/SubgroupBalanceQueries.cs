/*
 * Builds the subgroup level of the balance cubes. Each subgroup balance for a period balance type
 * is the sum of the raw balances of the subgroup's mapped accounts for that same type, read from
 * the trial balance. The group-without-subgroup, group, ratio class and other totals are built on
 * these values.
 */
namespace Galdalin.TrialBalance.BL.Queries.Balances
{
    using Entities;
    using Entities.Balances;
    using System.Linq;

    /// <summary>
    /// This class implements the queries for the balances that make up a Subgroup balances cube.  
    /// A Subgroup balances cube is the collection of balances columns for a subgroup.
    /// </summary>
    public class SubgroupBalanceQueries 
        : BalanceQueries<ISubgroupEntity>
    {

        public SubgroupBalanceQueries(IEntityFactory factory)
            : base(factory)
        {
        }

        protected override void PopulateRawBalances(IBalanceCube<ISubgroupEntity> cube, IColumnEntity periodBalanceType)
        {
            cube[periodBalanceType] = Factory.CreateBalanceList(cube, periodBalanceType);
        }

        public override void PopulateBalance(IBalance<ISubgroupEntity> balance)
        {
            var periodBalanceType = balance.PeriodBalanceType;
            var trialBalance = balance.BalanceList.Cube.TrialBalance;
            // A subgroup with no mapped accounts sums to 0; accounts holding 100 and -40 give 60.
            var sum = balance.Entity.MappedAccounts.Select(a => trialBalance.AccountBalances[periodBalanceType][a].RawBalance).Sum();
            PopulateRawBalance(balance, periodBalanceType, sum);
        }

        public override void SetDirty(IBalanceCube<ISubgroupEntity> cube)
        {
            // Ratio class totals add up subgroup balances, so every total level listed here is
            // cleared with this one.
            cube.TrialBalance.SubgroupBalances.RemoveAll();
            cube.TrialBalance.GroupSubgroupNoneBalances.RemoveAll();
            cube.TrialBalance.GroupBalances.RemoveAll();
            cube.TrialBalance.RatioClassBalances.RemoveAll();
            cube.TrialBalance.AccountClassBalances.RemoveAll();
            cube.TrialBalance.AccountTypeBalances.RemoveAll();
        }

        public override void SetDirty(IBalanceCube<ISubgroupEntity> cube, ISubgroupEntity entity)
        {
            // Only whole-cube invalidation is supported; a single subgroup cannot be marked dirty.
            throw new System.NotSupportedException();
        }
    }
}
