/*
 * Builds SQL Server SELECT text over the account type, account class and ratio class tables of one
 * trial balance and returns it as a string for callers to run; nothing here opens a connection or
 * executes anything. Every method takes the trial balance id and splices it into a WHERE or join
 * condition, so each query only reaches rows of that trial balance. String filters are wrapped in
 * single quotes after any embedded quote is doubled, and a null filter becomes an empty literal.
 * Each method follows one pattern: build the text, return it, and on an exception write it to
 * GaldalinTrace and rethrow it unchanged.
 */
using Galdalin.CommonLibrary.Tracing;
using PostSharp.Patterns.Diagnostics;
using System;
namespace Galdalin.TrialBalance.Translation
{
    public static class AccountClassificationsQuery
    {
        #region AccountType
        /// <summary>
        /// Returns every account type row of the trial balance with its timestamp, in no set order;
        /// for id 12 the filter reads TrialBalanceIntID = 12.
        /// </summary>
        [Log(AttributePriority = 3)]
        public static String AccountTypeSelAll(int trialbalanceid)
        {
            // The try only guards the string building; the catch logs through GaldalinTrace and
            // uses a bare throw so callers still see the original exception and stack trace.
            try
            {
                String query = String.Empty;
                query = " SELECT TrialBalanceIntId,AccountTypeIntId,Name,Description,LastUpdatedDtTm "
                     + " FROM   AccountType "
                     + " WHERE TrialBalanceIntID = " + trialbalanceid.ToString();

                return query;
            }
            catch (Exception exp)
            {
                GaldalinTrace.WriteException(exp);
                throw;
            }
        }
        #endregion
        #region AccountClass


        /// <summary>
        /// Yields a single Abbrev column for the trial balance's account classes, sorted by their
        /// Sequence values.
        /// </summary>
        [Log(AttributePriority = 3)]
        public static String AccountClassSelAbbrevbySequence(int trialbalanceid)
        {
            try
            {
                String query = String.Empty;
                query = " SELECT Abbreviation as Abbrev "
                     + " FROM   AccountClass "
                     + " WHERE  TrialBalanceIntID = " + trialbalanceid.ToString()
                     + " Order By Sequence ";
                return query;
            }
            catch (Exception exp)
            {
                GaldalinTrace.WriteException(exp);
                throw;
            }
        }

        /// <summary>
        /// Columns are aliased to UID, Abbrev, Name, Type and Sequence, which is the shape readers
        /// of the result rely on. ORDER BY UID refers to the alias, which SQL Server allows, so
        /// rows come back by AccountClassIntID.
        /// </summary>
        [Log(AttributePriority = 3)]
        public static String AccountClassSelAll(int trialBalanceIntID)
        {
            try
            {
                String query = String.Empty;
                query = " SELECT     AccountClassIntID AS UID, Abbreviation AS Abbrev, Description AS Name, "
                    + "AccountTypeIntID AS Type, Sequence "
                    + "FROM         AccountClass "
                    + "WHERE     TrialBalanceIntID = " + trialBalanceIntID.ToString()
                    + " ORDER BY UID";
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
        /// Same shape as the account class list but for ratio classes, with AccClassID carrying the
        /// id of the account class each ratio class belongs to.
        /// </summary>
        [Log(AttributePriority = 3)]
        public static String RatioClassSelAll(int trialBalanceIntID)
        {
            try
            {
                String query = String.Empty;
                query = "SELECT     RatioClassIntID AS UID, Abbreviation AS Abbrev, Description AS Name, "
                     + "AccountClassIntID AS AccClassID "
                     + "FROM         RatioClass WHERE     TrialBalanceIntID = "
                     + trialBalanceIntID.ToString()
                     + " ORDER BY UID";
                return query;
            }
            catch (Exception exp)
            {
                GaldalinTrace.WriteException(exp);
                throw;
            }
        }

        #endregion
        #region 


        /// <summary>
        /// Looks up an account class by exact description. Doubling quotes keeps the value inside
        /// the literal, so Owner's Equity becomes 'Owner''s Equity'. A null description matches
        /// only classes whose description is an empty string.
        /// </summary>
        [Log(AttributePriority = 3)]
        public static String AccountClassSelbyDescription(int trialbalanceid, String Description)
        {
            try
            {
                String query = String.Empty;
                query = " SELECT Description as Name "
                     + " FROM   AccountClass "
                     + " WHERE Description = '" + (Description ?? String.Empty).Replace("'", "''") + "' AND "
                     + " TrialBalanceIntID = " + trialbalanceid.ToString();
                return query;
            }
            catch (Exception exp)
            {
                GaldalinTrace.WriteException(exp);
                throw;
            }
        }

        /// <summary>
        /// Same exact-match lookup by abbreviation, returning id and abbreviation; an empty result
        /// means no such class exists in this trial balance.
        /// </summary>
        [Log(AttributePriority = 3)]
        public static String AccountClassSelbyAbbrev(int trialbalanceid, String Abbreviation)
        {
            try
            {
                String query = String.Empty;
                query = " SELECT AccountClassIntId as UID,Abbreviation as Abbrev "
                     + " FROM   AccountClass "
                     + " WHERE Abbreviation = '" + (Abbreviation ?? String.Empty).Replace("'", "''") + "' AND "
                     + " TrialBalanceIntID = " + trialbalanceid.ToString();
                return query;
            }
            catch (Exception exp)
            {
                GaldalinTrace.WriteException(exp);
                throw;
            }
        }

        /// <summary>
        /// Returns the descriptions of ratio classes attached to one account class. Both ids are
        /// integers, so they are spliced in unquoted. This method and RatioClassSelbyAbbrev carry
        /// no Log aspect, so PostSharp does not trace their calls.
        /// </summary>
        public static String RatioClassSelbyAccountClassId(int trialbalanceid, int AccountClassIntId)
        {
            try
            {
                String query = String.Empty;
                query = " SELECT Description as Name "
                    + " FROM   RatioClass "
                    + " WHERE AccountClassIntId = " + AccountClassIntId.ToString() + " AND "
                    + " TrialBalanceIntID = " + trialbalanceid.ToString();
                return query;
            }
            catch (Exception exp)
            {
                GaldalinTrace.WriteException(exp);
                throw;
            }
        }

        /// <summary>
        /// Ratio class counterpart of AccountClassSelbyAbbrev, quoting the abbreviation the same
        /// way.
        /// </summary>
        public static String RatioClassSelbyAbbrev(int trialbalanceid, String Abbreviation)
        {
            try
            {
                String query = String.Empty;
                query = " SELECT RatioClassIntId as UID,Abbreviation as Abbrev "
                     + " FROM   RatioClass "
                     + " WHERE Abbreviation = '" + (Abbreviation ?? String.Empty).Replace("'", "''") + "' AND "
                     + " TrialBalanceIntID = " + trialbalanceid.ToString();
                return query;
            }
            catch (Exception exp)
            {
                GaldalinTrace.WriteException(exp);
                throw;
            }
        }


        /// <summary>
        /// Ratio class counterpart of AccountClassSelbyDescription, with the same quote doubling
        /// and null handling.
        /// </summary>
        [Log(AttributePriority = 3)]
        public static String RatioClassSelbyDescription(int trialbalanceid, String Description)
        {
            try
            {
                String query = String.Empty;
                query = " SELECT Description as Name "
                     + " FROM   RatioClass "
                     + " WHERE Description = '" + (Description ?? String.Empty).Replace("'", "''") + "' AND "
                     + " TrialBalanceIntID = " + trialbalanceid.ToString();
                return query;
            }
            catch (Exception exp)
            {
                GaldalinTrace.WriteException(exp);
                throw;
            }
        }
        #endregion

        #region RatioClass - AccountClass

        /// <summary>
        /// Pairs each ratio class with its account class through both the trial balance id and the
        /// account class id, and adds the account class abbreviation as Class. Because this is an
        /// inner join, a ratio class whose account class is missing is dropped. The trial balance
        /// filter sits in the ON clause, which for an inner join limits rows just as a WHERE would.
        /// Rows are sorted by ratio class abbreviation.
        /// </summary>
        [Log(AttributePriority = 3)]
        public static String AccountRatioClassJoinSelbyAbbrev(int trialbalanceid)
        {
            try
            {
                String query = String.Empty;
                query = "" +
                " SELECT RatioClass.RatioClassIntId as UID,RatioClass.Abbreviation as Abbrev, " +
                " RatioClass.Description as Name, RatioClass.AccountClassIntId as AccClassId, "
                 + " AccountClass.Abbreviation as Class "
                 + " FROM   AccountClass "
                 + " INNER JOIN RatioClass "
                 + " ON AccountClass.TrialBalanceIntID = RatioClass.TrialBalanceIntId "
                 + " AND AccountClass.AccountClassIntId= RatioClass.AccountClassIntId "
                 + " AND "
                 + " AccountClass.TrialBalanceIntID = " + trialbalanceid.ToString()
                 + " ORDER BY RatioClass.Abbreviation ";
                return query;
            }
            catch (Exception exp)
            {
                GaldalinTrace.WriteException(exp);
                throw;
            }
        }
        /// <summary>
        /// Lists account classes with their account type name as Type, sorted by Sequence. Classes
        /// whose abbreviation is MEM are left out, and since &lt;&gt; yields unknown for NULL,
        /// classes with no abbreviation are left out too. A class whose type is absent from
        /// AccountType is also dropped by the inner join.
        /// </summary>
        [Log(AttributePriority = 3)]
        public static String AccountClassAccountTypeJoinSelNoMEM(int trialbalanceid)
        {
            try
            {
                String query = String.Empty;
                query = "" +
                    " SELECT     AccountClass.TrialBalanceIntID,  AccountClass.AccountClassIntID as UID, "
                    + "AccountClass.AccountTypeIntID as TypeId, AccountClass.Abbreviation as Abbrev, "
                    + "AccountClass.Description as Name, AccountClass.Sequence, AccountClass.LastUpdatedDtTm, "
                    + "AccountType.Name as Type "
                    + "FROM "
                    + " AccountClass INNER JOIN "
                    + " AccountType ON AccountClass.TrialBalanceIntID = AccountType.TrialBalanceIntID "
                    + " AND AccountClass.AccountTypeIntID = AccountType.AccountTypeIntID "
                    + " AND AccountClass.TrialBalanceIntId=" + trialbalanceid.ToString()
                    + " AND "
                    + "    AccountClass.Abbreviation <> 'MEM' "
                    + " ORDER BY AccountClass.Sequence ";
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
