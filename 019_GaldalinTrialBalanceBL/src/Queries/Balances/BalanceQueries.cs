/*
 * Shared base for the balance query classes. It builds a cube's balance list for a column and
 * recurses into the column that a calculated column is defined on. Subclasses supply raw-list
 * creation, per-entry computation and whole-cube invalidation. PopulateRawBalance is the common
 * path for writing a computed entry. The column-level SetDirty removes a column from every balance
 * level of the trial balance and then cascades to the columns that depend on it.
 */
using System.Collections.Generic;
using System.Linq;

using PostSharp.Aspects;
using PostSharp.Extensibility;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.BL.Entities.Balances;
using Galdalin.TrialBalance.BL.Queries.Balances;

namespace Galdalin.TrialBalance.BL.Queries.Balances
{
    public abstract class BalanceQueries<T> : IBalanceQueries<T>
    {
        protected readonly IEntityFactory Factory;

        protected BalanceQueries(IEntityFactory factory)
        {
            Factory = factory;
        }

        public void PopulateBalanceList(IBalanceCube<T> cube, IColumnEntity periodBalanceType)
        {
            // Calculated columns get no raw balances and only need a list for the column they
            // derive from; a calculated column with neither SumOfBetween nor And set gets no list
            // at all.
            if (periodBalanceType.IsCalculated)
            {
                if (periodBalanceType.SumOfBetween != null)
                {
                    // With SumOfBetween the column's own list is created before its source, and
                    // with And the source is built first.
                    cube[periodBalanceType] = Factory.CreateBalanceList(cube, periodBalanceType);

                    // The HasBalanceList check keeps an existing list from being rebuilt and ends
                    // the recursion once the source is present.
                    if (!cube.HasBalanceList(periodBalanceType.SumOfBetween))
                        PopulateBalanceList(cube, periodBalanceType.SumOfBetween);
                }
                else if (periodBalanceType.And != null)
                {
                    if (!cube.HasBalanceList(periodBalanceType.And))
                        PopulateBalanceList(cube, periodBalanceType.And);

                    cube[periodBalanceType] = Factory.CreateBalanceList(cube, periodBalanceType);
                }
            }
            else
            {
                PopulateRawBalances(cube, periodBalanceType);
            }
        }

        protected abstract void PopulateRawBalances(IBalanceCube<T> cube, IColumnEntity periodBalanceType);

        protected void PopulateRawBalance<TEntity>(IBalance<TEntity> balance, IColumnEntity periodBalanceType, decimal? rawBalance)
        {
            // A value is written when the cube is not eager, or when the cube already holds this
            // column's list; an eager cube without that list drops the value.
            if (!balance.BalanceList.Cube.Eager || balance.BalanceList.Cube.HasBalanceList(periodBalanceType))
            {
                var balanceList = balance.BalanceList.Cube[periodBalanceType];

                if (balanceList.HasBalance(balance.Entity))
                {
                    // An existing entry is updated in place, and its stored Balance is cleared so
                    // it no longer reflects the old raw value.
                    balanceList[balance.Entity].RawBalance = rawBalance;
                    balanceList[balance.Entity].Balance = null;
                }
                else
                {
                    balanceList[balance.Entity] = Factory.CreateBalance(balanceList, balance.Entity, periodBalanceType, rawBalance);
                }
            }
        }

        public abstract void PopulateBalance(IBalance<T> balance);

        public void SetDirty(IBalanceCube<T> cube, IColumnEntity periodBalanceType)
        {
            var trialBalance = cube.TrialBalance;

            // Every balance level is keyed by column, so the column is removed from all seven
            // levels.
            trialBalance.AccountBalances.Remove(periodBalanceType);
            trialBalance.SubgroupBalances.Remove(periodBalanceType);
            trialBalance.GroupSubgroupNoneBalances.Remove(periodBalanceType);
            trialBalance.GroupBalances.Remove(periodBalanceType);
            trialBalance.RatioClassBalances.Remove(periodBalanceType);
            trialBalance.AccountClassBalances.Remove(periodBalanceType);
            trialBalance.AccountTypeBalances.Remove(periodBalanceType);

            // Columns defined on this one through SumOfBetween or And are dirtied recursively: if
            // column C sums column A, dirtying A also removes C.
            foreach (var pbt in trialBalance.Columns.Where(pbt => pbt.SumOfBetween == periodBalanceType || pbt.And == periodBalanceType))
                SetDirty(cube, pbt);
        }

        public abstract void SetDirty(IBalanceCube<T> cube);
        public abstract void SetDirty(IBalanceCube<T> cube, T entity);
    }
}
