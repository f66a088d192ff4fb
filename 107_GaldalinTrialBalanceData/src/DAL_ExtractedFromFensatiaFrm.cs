/*
 * Builds balance and write-up journal commands for one trial balance with string.Format and runs
 * each through the AccessDataLayer passed last. Two methods return the ADORecordSetHelper from
 * GetConnDataSetCI, one reduces the result to a double, and the two writers discard what comes
 * back.
 */
using System;
using System.Windows.Forms;
using UpgradeHelpers.VB6.DB.ADO;
using Galdalin.TrialBalance.DAL.COMInterop;
using Galdalin.TrialBalance.Infrastructure;
using PostSharp.Aspects;
namespace Galdalin.TrialBalance.Data
{
	public static class DAL_ExtractedFromFensatiaFrm
	{
		public static void UpdateAllBalances(int balanceTypePeriodMappingIntId, int trialBalanceIntId, AccessDataLayer accessDataLayer)
		{
            // The new amount is hard-coded to 0, the only inputs are the trial balance id and the
            // mapping id, and whatever the call returns is not kept.
            string sCmd = string.Format(@"
USP_TB_Bin_AllAccountBalanceUpd 
    @i_iTrialBalanceIntID = {0},
    @i_iBalanceTypePeriodMappingIntID = {1},
    @i_iNewBalanceAmount = 0 ", trialBalanceIntId, balanceTypePeriodMappingIntId);

            accessDataLayer.GetConnDataSetCI(sCmd);
		}

		public static ADORecordSetHelper GetAccountsByWriteUpTransaction(int trialBalanceIntId, AccessDataLayer accessDataLayer)
		{
            // DISTINCT yields each account that has write-up journal entries once, under the
            // column name AccountID.
            string sCmd = string.Format(@"
SELECT 
    DISTINCT AccountIntID AS AccountID 
FROM 
    WriteUpJournalEntry  with (NOLOCK)
WHERE 
    TrialBalanceIntID = {0}", trialBalanceIntId);

			ADORecordSetHelper rs = accessDataLayer.GetConnDataSetCI(sCmd);

            return rs;
		}

        public static void InsertAccountBalance(int iColumnUID, string sAccountUID, double iValue, int trialBalanceIntId, AccessDataLayer accessDataLayer)
		{
            // The account id and the amount go in as quoted literals. iColumnUID fills the balance
            // type period mapping id, and GlobalFunctions.FormatAsStringForSql turns the double
            // into text.
            string sCmd = string.Format(@"
EXEC USP_TB_Bin_AccountBalanceIns
    @i_iTrialBalanceIntID = {0},
    @i_iAccountIntID = '{1}',
    @i_iBalanceTypePeriodMappingIntID = {2},
    @i_iNewBalanceAmount = '{3}'",
                trialBalanceIntId,
                sAccountUID == null ? null : sAccountUID.Replace("'", "''"), 
                iColumnUID,
                GlobalFunctions.FormatAsStringForSql(iValue));

            accessDataLayer.GetConnDataSetCI(sCmd);
		}

        public static double GetWriteUpSumByAccountAndDateRange(
            string sCPBDate,
            string sCPEDate,
            int lAcctID,
            int trialBalanceIntId,
            AccessDataLayer accessDataLayer)
		{
            // Both dates are parsed by DateTime.Parse under the current culture and rewritten as
            // yyyy-MM-dd. A string Parse cannot read throws FormatException before any SQL runs.
            // BETWEEN includes both ends. SUM yields NULL when no entry matches, and that result
            // goes to GlobalFunctions.GetDoubleFromDatabaseValue with 0 as its second argument.
            string sCmd = string.Format(@"
SELECT 
    SUM(Amount) 
FROM 
    WriteUpJournalEntry  with (NOLOCK)
WHERE 
        AccountIntID = {0} 
    AND TransactionDT BETWEEN '{1}'AND '{2}'
    AND TrialBalanceIntID = {3}", lAcctID, DateTime.Parse(sCPBDate).ToString(@"yyyy-MM-dd"), DateTime.Parse(sCPEDate).ToString(@"yyyy-MM-dd"), trialBalanceIntId);

            double value = GlobalFunctions.GetDoubleFromDatabaseValue(accessDataLayer.GetConnDataSetCI(sCmd), 0);
            return value;
		}

        public static ADORecordSetHelper GetBalanceTypesByJeTypeAndCategory3(int lDefSelectJEType, int trialBalanceIntId, AccessDataLayer accessDataLayer)
		{
            // lDefSelectJEType is matched against BalanceTypePeriodMappingIntID, and only balance
            // types in category 3 pass. DISTINCT folds the repeats that several ViewColumns rows
            // for one mapping would produce.
            string sCmd = string.Format(@"
SELECT    
    DISTINCT   b.Abbreviation, 
    b.Description, 
    b.BalanceTypePeriodMappingIntID
FROM
    BalanceTypePeriodMapping  with (NOLOCK)b 
    INNER JOIN ViewColumns v  with (NOLOCK) ON 
            b.TrialBalanceIntID = v.TrialBalanceIntID 
        AND b.BalanceTypePeriodMappingIntID = v.BalanceTypePeriodMappingIntID 
    INNER JOIN luBalanceType t  with (NOLOCK) ON 
        b.BalanceTypeIntID = t.BalanceTypeIntID
Where 
        t.CategoryIntID = 3
    AND b.BalanceTypePeriodMappingIntID = {0} 
    AND b.TrialBalanceIntID = {1}", lDefSelectJEType, trialBalanceIntId);

            ADORecordSetHelper rs = accessDataLayer.GetConnDataSetCI(sCmd);
            return rs;
		}

	}
}
