/*
 * Builds SQL SELECT text for trial balance types and for the account lists of one trial balance,
 * optionally with each account's unadjusted balance for a chosen period. Each method only returns
 * the string; exceptions are traced and rethrown.
 */
using Galdalin.CommonLibrary.Tracing;
using System;
using PostSharp.Patterns.Diagnostics;
namespace Galdalin.TrialBalance.Translation
{
    public static class ChartOfAccountsQuery
    {
        /// <summary>
        /// Has no filter, so it returns one row per trial balance in TB_LocalAdmin, with a NULL
        /// type reported as 0.
        /// </summary>
        public static string SelectAllTBTypeList()
        {
            try
            {
                string query = string.Empty;
                query = "SELECT     ISNULL(TrialBalanceTypeIntID,0) AS Type "
                + "  FROM     TB_LocalAdmin.dbo.TrialBalance ";
                return query;
            }
            catch (Exception exp)
            {
                GaldalinTrace.WriteException(exp);
                throw;
            }
        }

        /// <summary>
        /// The period filter sits inside the derived table rather than in the WHERE, so the LEFT
        /// JOIN keeps accounts with no balance for that period and gives them a NULL Balance.
        /// selectedcolumnsid is matched against PeriodIntNo with PeriodTypeIntID fixed at 0. An
        /// account with several matching balance rows appears once per row.
        /// </summary>
        [Log(AttributePriority = 3)]
        public static string SelectAllChartOfAccountsList(int trialbalanceid, int selectedcolumnsid)
        {
            try
            {
                string query = string.Empty;
                query = "SELECT   T1.AccountIntID AS UID,T1.AccountCharNo AS Account,T1.Description, T2.UnadjustedBalance AS Balance "
                + "FROM     Account AS T1 "+
                "LEFT JOIN (SELECT *  FROM CommonBalance Where PeriodTypeIntID = 0 AND PeriodIntNo = " + selectedcolumnsid.ToString() + ") AS T2 ON "+
                "T1.AccountIntID = T2.AccountIntID AND T1.TrialBalanceIntID = T2.TrialBalanceIntID "+
                "WHERE     T1.TrialBalanceIntID = " + trialbalanceid.ToString() +
                " ORDER BY  T1.AccountCharNo";
                return query;
            }
            catch (Exception exp)
            {
                GaldalinTrace.WriteException(exp);
                throw;
            }
        }

        /// <summary>
        /// Rounding, bDelete and XBRL are returned as constant 0 here, whereas GetAccountInfoByUID
        /// reads the stored rounding and delete flags, so this list carries no rounding or delete
        /// information.
        /// </summary>
        [Log(AttributePriority = 3)]
        public static string SelectAllAccountsList(int trialbalanceid)
        {
            try
            {
                string query = string.Empty;
                query = "SELECT"+
"	TrialBalanceIntID , "+
" AccountIntID AS UID, "+
" AccountCharNo AS Account,Description, AccountClassIntID, RatioClassIntID, DivisionIntID, ForeignCurrencyExchangeRateTypeIntID, 0 AS Rounding, 0 AS bDelete, CurrencySymbol, SignFlg, FlipDisplayFlg, InactiveFlg AS Inactive, 0 AS XBRL, IsRetainedEarningsAccountFlg AS RetEarn, LastUpdatedDtTm "+
"FROM ACCOUNT "+
"WHERE TrialBalanceIntID = " + trialbalanceid.ToString() + 
" ORDER BY AccountCharNo";
return query;
            }
            catch (Exception exp)
            {
                GaldalinTrace.WriteException(exp);
                throw;
            }
        }


        /// <summary>
        /// Narrows the same column set to one account id. Rounding and bDelete come from
        /// IsRoundingAccountFlg and AllowDeleteFlg, while XBRL stays 0.
        /// </summary>
        [Log(AttributePriority = 3)]
        public static string GetAccountInfoByUID(int trialbalanceid,int accountintid)
        {
            try
            {
                string query = string.Empty;
                query = "SELECT" +
"	TrialBalanceIntID , " +
" AccountIntID AS UID, " +
" AccountCharNo AS Account,Description, AccountClassIntID, RatioClassIntID, DivisionIntID, ForeignCurrencyExchangeRateTypeIntID, IsRoundingAccountFlg AS Rounding, AllowDeleteFlg AS bDelete, CurrencySymbol, SignFlg, FlipDisplayFlg, InactiveFlg AS Inactive, 0 AS XBRL, IsRetainedEarningsAccountFlg AS RetEarn, LastUpdatedDtTm " +
"FROM ACCOUNT " +
"WHERE TrialBalanceIntID = " + trialbalanceid.ToString() +
" AND AccountIntId = "+accountintid.ToString()+
" ORDER BY AccountCharNo";
return query;
            }
            catch (Exception exp)
            {
                GaldalinTrace.WriteException(exp);
                throw;
            }
        }
    }

}
