/*
 * Computes a balance for each pair of a grouping list and an account type. It adds the
 * account-class balances of the same grouping list for every class that belongs to the type. Those
 * account-class balances are read through the trial balance, and the results go into a list that
 * starts empty.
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
    public class AccountTypeBalanceQueries : BalanceQueries<Tuple<IGroupingListEntity, IAccountTypeEntity>>
    {
        public AccountTypeBalanceQueries(IEntityFactory factory) : base(factory) { }

        protected override void PopulateRawBalances(IBalanceCube<Tuple<IGroupingListEntity, IAccountTypeEntity>> cube, IColumnEntity periodBalanceType)
        {
            // Only an empty list is created here, and entries are computed one at a time by
            // PopulateBalance.
            cube[periodBalanceType] = Factory.CreateBalanceList(cube, periodBalanceType);
        }

        public override void PopulateBalance(IBalance<Tuple<IGroupingListEntity, IAccountTypeEntity>> balance)
        {
            var periodBalanceType = balance.PeriodBalanceType;
            var trialBalance = balance.BalanceList.Cube.TrialBalance;
            // Classes are matched by type id, not by object reference, and they come from the
            // trial balance's full list of account classes.
            var rawBalance =
                from ac in trialBalance.AccountClasses
                where ac.AccountTypeIntId == balance.Entity.Item2.Id
                select trialBalance.AccountClassBalances[periodBalanceType][new Tuple<IGroupingListEntity, IAccountClassEntity>(balance.Entity.Item1, ac)].RawBalance;
            // If no classes match, the sum is 0, not null.
            PopulateRawBalance(balance, periodBalanceType, rawBalance.Sum());
        }

        public override void SetDirty(IBalanceCube<Tuple<IGroupingListEntity, IAccountTypeEntity>> cube)
        {
            // Only this level is cleared; AccountClassBalanceQueries clears this level as well as
            // its own.
            cube.TrialBalance.AccountTypeBalances.RemoveAll();
        }

        public override void SetDirty(IBalanceCube<Tuple<IGroupingListEntity, IAccountTypeEntity>> cube, Tuple<IGroupingListEntity, IAccountTypeEntity> entity)
        {
            // Clearing one entry is not supported, so callers must clear the whole cube.
            throw new NotSupportedException();
        }    
    }
}
