/*
 * Builds SQL SELECT strings for single-row lookups on grouping lists and groupings, and for ratio
 * classes reached through their account class, each scoped to one trial balance. The methods only
 * return text. On failure each one logs the exception through GaldalinTrace and rethrows it.
 */
using Galdalin.CommonLibrary.Tracing;
using System;
using PostSharp.Patterns.Diagnostics;

namespace Galdalin.TrialBalance.Translation
{
    public class AdvancedAccountGroupingQuery
    {
        #region TaxEntityNumber
        /// <summary>
        /// Reads the TaxEntityNumber of the grouping list matching both ids, aliased iTax.
        /// </summary>
        [Log(AttributePriority = 3)]
        public static String GroupingListM3StatusbyGLID(int trialbalanceid, int GroupingListIntID)
        {
            try
            {
                String query = String.Empty;
                query = "SELECT   TaxEntityNumber AS iTax "
                    + "FROM     GroupingList "
                    + "WHERE    GroupingListIntID = " + GroupingListIntID.ToString()
                    + " AND     TrialBalanceIntID = " + trialbalanceid.ToString();

                return query;
            }
            catch (Exception exp)
            {
                GaldalinTrace.WriteException(exp);
                throw;
            }
        }
        #endregion


        #region RatioClass
        /// <summary>
        /// The abbreviation filters on the account class, not the ratio class. The join on account
        /// class id and trial balance id returns the abbreviation and description of every ratio
        /// class under that account class, ordered by RatioClassIntID. Quotes in the abbreviation
        /// are doubled, and null becomes an empty literal.
        /// </summary>
        [Log(AttributePriority = 3)]
        public static String RatioClassAbbrevNameJoinbyRatioClassIntID(int trialbalanceid, String Abbreviation)
        {
            try
            {
                String query = String.Empty;
                query = "SELECT       " +
                        "RatioClass.Abbreviation AS Abbrev, RatioClass.Description AS Name "
                        + "FROM         RatioClass INNER JOIN "
                        + "  AccountClass ON "
                        + "          RatioClass.AccountClassIntId = AccountClass.AccountClassIntId AND "
                        + "         RatioClass.TrialBalanceIntId = AccountClass.TrialBalanceIntID "
                        + "WHERE        AccountClass.Abbreviation = '" + (Abbreviation ?? String.Empty).Replace("'", "''") + "'"
                        + " AND         RatioClass.TrialBalanceIntID = " + trialbalanceid.ToString()
                        + " ORDER BY    RatioClass.RatioClassIntID ";
                return query;
            }
            catch (Exception exp)
            {
                GaldalinTrace.WriteException(exp);
                throw;
            }
        }
        #endregion

        #region Advance

        /// <summary>
        /// Fetches the root index, name and ratio and account class ids of one grouping, with
        /// FirstLevelIndex aliased RootID1 as in getGroupsSubgroups.
        /// </summary>
        [Log(AttributePriority = 3)]
        public static String SelectRootNameRatioAccountGroupingByUID(int trialBalanceIntID, int groupingIntID)
        {
            try
            {
                String query = String.Empty;
                query = "SELECT " +
                        "  FirstLevelIndex AS RootID1, Name, RatioClassIntID AS RatioClassID, " +
                        "AccountClassIntID AS AccClassID " +
                        "FROM " +
                        "    Grouping " +
                        "WHERE " +
                        "   GroupingIntID =" + groupingIntID.ToString() +
                        " AND " +
                        "    TrialBalanceIntID = " + trialBalanceIntID.ToString();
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
