/*
 * Builds one SQL query that lists the groupings of a grouping list together with the accounts
 * mapped to each, and returns it as text for callers to execute.
 */
using Galdalin.CommonLibrary.Tracing;
using System;
using PostSharp.Patterns.Diagnostics;

namespace Galdalin.TrialBalance.Translation
{
    public static class AccountGroupingQuery
    {
        #region Account Grouping Queries

        /// <summary>
        /// Groupings are the left side of both outer joins, so a grouping with no mapped accounts
        /// still returns one row with NULL account columns. The placeholder order is reversed: {0}
        /// is the grouping list id and {1} the trial balance id, so getGroupsSubgroups(7, 3)
        /// filters GroupingListIntID = 3 AND TrialBalanceIntID = 7. The alias [Grouping.UID] needs
        /// brackets because it contains a dot. The MERGE hints force merge joins, and rows sort by
        /// Sequence, then Account.
        /// </summary>
        [Log(AttributePriority = 3)]
        public static string getGroupsSubgroups(int trialBalanceIntID, int groupingListIntID)
        {
            try
            {
                string query = string.Format(@"
SELECT     
    Grouping.GroupingIntID AS [Grouping.UID], 
    Grouping.FirstLevelIndex AS RootID1, 
    Grouping.SecondLevelIndex AS RootID2, 
    Grouping.Name, 
    Grouping.GroupingLevel AS grpLevel, 
    Grouping.Sequence, 
    Grouping.SendDataToTaxFlg AS bDetail, 
    Account.AccountIntID AS [AccountDetail.UID], 
    Account.AccountCharNo AS Account, 
    Account.Description,
    Grouping.Sequence as Sequence
FROM 
    Grouping 
    LEFT OUTER MERGE JOIN MapAccountGrouping ON (	
            Grouping.TrialBalanceIntID  = MapAccountGrouping.TrialBalanceIntID 
        AND Grouping.GroupingIntID = MapAccountGrouping.GroupingIntID) 
    LEFT OUTER MERGE JOIN Account ON (	
            Account.TrialBalanceIntID  = MapAccountGrouping.TrialBalanceIntID 
        AND Account.AccountIntID = MapAccountGrouping.AccountIntID ) 
WHERE
        Grouping.GroupingListIntID = {0}           
    AND Grouping.TrialBalanceIntID = {1}
ORDER BY 
    Grouping.Sequence, 
    Account", groupingListIntID, trialBalanceIntID);
                return query;
            }
            catch (Exception exp)
            {
                GaldalinTrace.WriteException(exp);
                throw;
            }
        }
        #endregion


    }
}
