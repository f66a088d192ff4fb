/*
 * Reports one UngroupedAccountsDiagnostic for each grouping list that leaves at least one of the
 * trial balance's accounts unmapped. The count looks at accounts mapped directly to groups or to
 * their immediate subgroups.
 */
#region using

using System;
using System.Collections.Generic;
using System.Linq;
using Galdalin.TrialBalance.BL.Entities;

#endregion

namespace Galdalin.TrialBalance.BL.Diagnostics
{
    internal class UngroupedAccountsDiagnosticCalculator : IDiagnosticCalculator
    {
        #region IDiagnosticCalculator Members

        public List<IDiagnostic> Calculate(ITrialBalanceEntity trialBalance)
        {
            var retVal = new List<IDiagnostic>();

            // A trial balance with no grouping lists yields an empty list.
            foreach (var groupingList in trialBalance.GroupingLists)
            {
                int numberOfUngroupedAccounts = CountUnGroupedAccounts(trialBalance, groupingList);

                if (numberOfUngroupedAccounts > 0)
                {
                    retVal.Add(new UngroupedAccountsDiagnostic(groupingList, numberOfUngroupedAccounts));
                }
            }

            return retVal;
        }

        /// <summary>
        /// Builds a list of mapped accounts from every group and every first-level subgroup;
        /// subgroups of subgroups are not visited. It then counts the trial balance accounts
        /// missing from that list. For example, 5 accounts with 2 mapped to groups and 1 to a
        /// subgroup give 2. An account mapped twice is still counted only once.
        /// </summary>
        public int CountUnGroupedAccounts(ITrialBalanceEntity trialBalance, IGroupingListEntity groupingList)
        {
            int retVal = 0;

            var groupedAccounts = new List<IAccountEntity>();

            groupedAccounts.AddRange(groupingList.Groups.SelectMany(g => g.MappedAccounts));
            groupedAccounts.AddRange(groupingList.Groups.SelectMany(g => g.Subgroups).SelectMany(sg => sg.MappedAccounts));

            // Contains matches accounts with their Equals method and scans the list linearly for
            // each account.
            retVal = trialBalance.Accounts.Count(a => !groupedAccounts.Contains(a));

            return retVal;
        }

        /// <summary>
        /// Only the trial balance passed in is reported as affected.
        /// </summary>
        public List<ITrialBalanceEntity> GetAffectedTrialBalances(ITrialBalanceEntity trialBalance)
        {
            return new List<ITrialBalanceEntity> { trialBalance };
        }

        #endregion
    }
}
