/*
 * Flags a consolidated trial balance when the figures it holds for a subsidiary no longer match
 * that subsidiary's own trial balance. For each subsidiary, Calculate picks a comparison by
 * consolidation level: account, group, or groups plus subgroups. Each comparison sorts both sides
 * by key and hands them to one shared merge walk. That walk compares balances after the
 * subsidiary's rounding and checks the rounding residue it adds up against an account numbered
 * ROUND. GetAffectedTrialBalances walks upward from a trial balance to every consolidation that
 * includes it, directly or through other consolidations.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.BL.Models.Consolidate;

namespace Galdalin.TrialBalance.BL.Diagnostics
{
    public class ConsolidationDiagnosticCalculator : IDiagnosticCalculator
    {
        /// <summary>
        /// Matched against upper-cased account numbers, so "round" and "Round" also count as the
        /// rounding account.
        /// </summary>
        private const string RoundingAccountNo = "ROUND";

        private bool IsApplicable(ITrialBalanceEntity trialBalance)
        {
            return trialBalance?.IsConsolidated == true;
        }

        public List<IDiagnostic> Calculate(ITrialBalanceEntity trialBalance)
        {
            var diagnostics = new List<IDiagnostic>();

            // A null or non-consolidated trial balance gives an empty list rather than an error.
            if (!IsApplicable(trialBalance)) return diagnostics;

            foreach (var subsidiary in trialBalance.Subsidiaries)
            {
                // Cannot consolidate
                if (subsidiary.SubsidiaryTrialBalance == null)
                    continue;
                // Only checked when the subsidiary's trial balance was updated at or after the
                // subsidiary's own timestamp; otherwise it is skipped.
                if (subsidiary.SubsidiaryTrialBalance.LastUpdateDtTm < subsidiary.LastUpdatedDtTm)
                    continue;

                // The null checks must come first, because the balance comparisons index by
                // SubsidiarySourceColumn and read the grouping list.
                if (subsidiary.SubsidiaryGroupingList == null || 
                    subsidiary.SubsidiarySourceColumn == null ||
                    SubsidiaryBalancesChanged(trialBalance, subsidiary) ||
                    SubsidiaryAccountGroupingsChanged(subsidiary))
                {
                    // At most one diagnostic per subsidiary, carrying the subsidiary's trial
                    // balance.
                    diagnostics.Add(new ConsolidationDiagnostic(subsidiary.SubsidiaryTrialBalance));
                }
            }

            return diagnostics;
        }

        private bool SubsidiaryBalancesChanged(ITrialBalanceEntity trialBalance, ISubsidiaryEntity subsidiary)
        {
            // A level outside the three handled ones is reported as changed.
            switch (subsidiary.ConsolidationLevel)
            {
                case ConsolidationLevels.Group:
                    return SubsidiaryGroupBalanceChanged(trialBalance, subsidiary);
                case ConsolidationLevels.Subgroup:
                    return SubsidiarySubgroupBalanceChanged(trialBalance, subsidiary);
                case ConsolidationLevels.Account:
                    return SubsidiaryAccountBalanceChanged(trialBalance, subsidiary);
                default:
                    return true;
            }
        }

        private bool SubsidiaryAccountBalanceChanged(ITrialBalanceEntity trialBalance, ISubsidiaryEntity subsidiary)
        {
            // Both sides are sorted by account number because the merge walk advances them in step
            // and relies on them sharing one order.
            using (var consAccounts = trialBalance.Accounts.OrderBy(a => a.AccountCharNo).GetEnumerator())
            using (var subAccounts = subsidiary.SubsidiaryTrialBalance.Accounts.OrderBy(a => a.AccountCharNo).GetEnumerator())
            {
                return SubsidiaryBalancesChanged(consAccounts, account => ((IAccountEntity)account).AccountCharNo,
                    account => trialBalance.AccountBalances[subsidiary.ConsolidatedColumn][(IAccountEntity)account].Balance
                        .GetValueOrDefault(), subAccounts,
                    account => ((IAccountEntity)account).AccountCharNo,
                    account => subsidiary.SubsidiaryTrialBalance.AccountBalances[subsidiary.SubsidiarySourceColumn]
                        [(IAccountEntity)account].Balance.GetValueOrDefault(),
                    balance => RoundSubsidiaryBalance(subsidiary, balance));
            }
        }

        private bool SubsidiarySubgroupBalanceChanged(ITrialBalanceEntity trialBalance, ISubsidiaryEntity subsidiary)
        {
            // At subgroup level, groups and subgroups are merged into one sequence. A group's key
            // is its FirstLevelIndex and a subgroup's is "first-second", so group "3" sorts just
            // before its subgroup "3-2".
            List<object> subgroupEntities = new List<object>();
            subgroupEntities.AddRange(subsidiary.SubsidiaryGroupingList.Groups);
            subgroupEntities.AddRange(subsidiary.SubsidiaryGroupingList.Groups.SelectMany(g => g.Subgroups));
            using (var consAccounts = trialBalance.Accounts.OrderBy(a => a.AccountCharNo).GetEnumerator())
            using (var subGroups = subgroupEntities.OrderBy(o =>
                o is IGroupEntity ? ((IGroupEntity)o).FirstLevelIndex :
                string.Format("{0}-{1}", ((ISubgroupEntity)o).FirstLevelIndex, ((ISubgroupEntity)o).SecondLevelIndex)).GetEnumerator())
            {
                // Consolidated account numbers are matched against these group and subgroup keys.
                // Group totals come from GroupSubgroupNoneBalances here, not GroupBalances.
                return SubsidiaryBalancesChanged(consAccounts, account => ((IAccountEntity)account).AccountCharNo,
                    account => trialBalance.AccountBalances[subsidiary.ConsolidatedColumn][(IAccountEntity)account].Balance
                        .GetValueOrDefault(), subGroups,
                    group => group is IGroupEntity ? ((IGroupEntity)group).FirstLevelIndex :
                        string.Format("{0}-{1}", ((ISubgroupEntity)group).FirstLevelIndex, ((ISubgroupEntity)group).SecondLevelIndex),
                    group => group is IGroupEntity ?
                        subsidiary.SubsidiaryTrialBalance.GroupSubgroupNoneBalances[subsidiary.SubsidiarySourceColumn][(IGroupEntity)group]
                            .Balance.GetValueOrDefault() :
                        subsidiary.SubsidiaryTrialBalance.SubgroupBalances[subsidiary.SubsidiarySourceColumn]
                            [(ISubgroupEntity)group].Balance.GetValueOrDefault(),
                balance => RoundSubsidiaryBalance(subsidiary, balance));
            }
        }

        /// <summary>
        /// At group level, each consolidated account number is matched against a group's
        /// FirstLevelIndex, and the value compared is the group's total in the source column.
        /// </summary>
        private bool SubsidiaryGroupBalanceChanged(ITrialBalanceEntity trialBalance, ISubsidiaryEntity subsidiary)
        {
            using (var consAccounts = trialBalance.Accounts.OrderBy(a => a.AccountCharNo).GetEnumerator())
            using (var subGroups = subsidiary.SubsidiaryGroupingList.Groups.OrderBy(a => a.FirstLevelIndex).GetEnumerator())
            {
                return SubsidiaryBalancesChanged(consAccounts, account => ((IAccountEntity)account).AccountCharNo,
                    account => trialBalance.AccountBalances[subsidiary.ConsolidatedColumn][(IAccountEntity)account].Balance
                        .GetValueOrDefault(), subGroups,
                    group => ((IGroupEntity)group).FirstLevelIndex,
                    group => subsidiary.SubsidiaryTrialBalance.GroupBalances[subsidiary.SubsidiarySourceColumn][(IGroupEntity)group]
                        .Balance.GetValueOrDefault(),
                    balance => RoundSubsidiaryBalance(subsidiary, balance));
            }
        }

        /// <summary>
        /// Rounds to the chosen unit, with halves going away from zero. For example, Hundred turns
        /// 1250 into 12.5, then 13, then 1300, and turns -1250 into -1300. An unknown option
        /// throws.
        /// </summary>
        private decimal RoundSubsidiaryBalance(ISubsidiaryEntity subsidiary, decimal balance)
        {
            switch (subsidiary.RoundToNearestDigit)
            {
                case ConsolidationRoundingOptions.None:
                    return balance;
                case ConsolidationRoundingOptions.One:
                    return decimal.Round(balance, MidpointRounding.AwayFromZero);
                case ConsolidationRoundingOptions.Ten:
                    return decimal.Round(balance / 10, MidpointRounding.AwayFromZero) * 10;
                case ConsolidationRoundingOptions.Hundred:
                    return decimal.Round(balance / 100, MidpointRounding.AwayFromZero) * 100;
                case ConsolidationRoundingOptions.Thousand:
                    return decimal.Round(balance / 1000, MidpointRounding.AwayFromZero) * 1000;
                default:
                    throw new System.ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Merge walk over two enumerators sorted by key, already positioned before their first
        /// item. It returns true at the first key found only in the subsidiary, at a nonzero
        /// consolidated-only balance, or at a mismatched rounded balance. It also returns true when
        /// the rounding residue does not equal the consolidated ROUND balance.
        /// </summary>
        private bool SubsidiaryBalancesChanged(System.Collections.IEnumerator conAccounts,
            System.Func<object, string> getConAccountNo, System.Func<object, decimal> getConBalance,
            System.Collections.IEnumerator subAccounts, System.Func<object, string> getSubAccountNo,
            System.Func<object, decimal> getSubBalance, System.Func<decimal, decimal> roundSubBalance)
        {
            // Sum of subsidiary balance minus its rounded value over matched accounts, plus any
            // subsidiary ROUND balance.
            decimal roundedDifferences = 0;
            bool continueConLoop = conAccounts.MoveNext();
            bool continueSubLoop = subAccounts.MoveNext();
            object roundingAccount = null;

            while (continueConLoop | continueSubLoop)
            {
                int compareResult;
                // Once the consolidated side is exhausted, or its current item is null, every
                // remaining subsidiary item counts as missing from the consolidation.
                if (conAccounts.Current == null || !continueConLoop)
                    compareResult = 1;
                else if (subAccounts.Current == null || !continueSubLoop)
                    compareResult = -1;
                else
                    compareResult = string.Compare(getConAccountNo(conAccounts.Current), getSubAccountNo(subAccounts.Current),
                        System.StringComparison.CurrentCultureIgnoreCase);

                // Keys are compared ignoring case here, so both sides' sort order must agree with
                // this comparison for matches to be found.
                if (compareResult < 0)
                {
                    // Account present in consolidated TB but not in Subsidiary
                    if (getConAccountNo(conAccounts.Current).ToUpper() == RoundingAccountNo)
                        roundingAccount = conAccounts.Current;
                    else if (getConBalance(conAccounts.Current) != 0)
                        return true;
                    // Only the consolidated side advances; the subsidiary item is compared again
                    // with the next consolidated key.
                    continueConLoop = conAccounts.MoveNext();
                }
                else if (compareResult > 0)
                {
                    // Account present in subsidiary but not in consolidated TB
                    return true;
                }
                else
                {
                    // A subsidiary ROUND balance is not compared directly. It is added unrounded
                    // to the residue that the consolidated ROUND account must carry.
                    if (getConAccountNo(conAccounts.Current).ToUpper() == RoundingAccountNo)
                    {
                        roundingAccount = conAccounts.Current;
                        roundedDifferences += getSubBalance(subAccounts.Current);
                    }
                    else
                    {
                        var subBalance = getSubBalance(subAccounts.Current);
                        var roundedSubBalance = roundSubBalance(subBalance);
                        if (getConBalance(conAccounts.Current) != roundedSubBalance)
                            return true;
                        // For example, 1234.56 with One rounding must appear as 1235 and adds
                        // -0.44 to the residue.
                        roundedDifferences += subBalance - roundedSubBalance;
                    }
                    continueConLoop = conAccounts.MoveNext();
                    continueSubLoop = subAccounts.MoveNext();
                }
            }

            // A residue with no ROUND account in the consolidation has nowhere to be carried, so
            // it counts as a change.
            if (roundedDifferences != 0)
            {
                if (roundingAccount == null)
                    return true;
            }

            // A ROUND account is checked even when the residue is zero, in which case its balance
            // must be zero. For example, residues of -0.44 and 0.30 require a ROUND balance of
            // exactly -0.14.
            if (roundedDifferences != 0 || roundingAccount != null)
            {
                if (getConBalance(roundingAccount) != roundedDifferences)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Applies only at account level. It flags the subsidiary when the MapAccountGrouping table
        /// was updated after the subsidiary's timestamp.
        /// </summary>
        private bool SubsidiaryAccountGroupingsChanged(ISubsidiaryEntity subsidiary)
        {
            return subsidiary.ConsolidationLevel == ConsolidationLevels.Account &&
                subsidiary.SubsidiaryTrialBalance.TablesLastUpdateDtTm.Any(t =>
                    t.TableName == "MapAccountGrouping" && t.LastUpdatedDtTm > subsidiary.LastUpdatedDtTm);
        }

        /// <summary>
        /// The result starts with the given trial balance, followed by each consolidation reached
        /// from it, each listed once.
        /// </summary>
        public List<ITrialBalanceEntity> GetAffectedTrialBalances(ITrialBalanceEntity trialBalance)
        {
            var affectedTrialBalances = new List<ITrialBalanceEntity>();
            GetAffectedTrialBalances(trialBalance, affectedTrialBalances);
            return affectedTrialBalances;
        }

        private void GetAffectedTrialBalances(ITrialBalanceEntity trialBalance,
            List<ITrialBalanceEntity> affectedTrialBalances)
        {
            // Added before recursing. The filter below is evaluated lazily while iterating, so
            // trial balances added by deeper calls are skipped, and a cycle of consolidations
            // cannot recurse forever.
            affectedTrialBalances.Add(trialBalance);
            var binder = trialBalance.Binder;
            foreach (var tb in binder.GetConsolidatedTrialBalanceWorkpapers().Select(tb =>
                        binder.GetTrialBalance(tb.WorkpaperGuid)).Where(tb => !affectedTrialBalances.Contains(tb)))
            {
                // Recurses only into consolidations that list this exact trial balance object as a
                // subsidiary.
                if (tb.Subsidiaries.Any(sub => sub.SubsidiaryTrialBalance == trialBalance))
                    GetAffectedTrialBalances(tb, affectedTrialBalances);
            }
        }
    }
}
