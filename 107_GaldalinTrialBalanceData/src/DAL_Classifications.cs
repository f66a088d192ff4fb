/*
 * Reads and writes the account type, account class and ratio class rows of one trial balance, each
 * call scoped by the trial balance id and run through the AccessDataLayer passed in. Reads are
 * SELECT text with NOLOCK hints. Writes are stored procedure calls built as text, with integers
 * formatted in directly and strings passed through EscapeSql and wrapped in single quotes. Queries
 * and updates return the DataSet from GetConnDataSetCI, while resequencing and deletes go through
 * ExecuteStoredProcedureADODB and return nothing. Each delete first runs a grouping procedure for
 * the same id, then the delete procedure.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Galdalin.TrialBalance.DAL.COMInterop;
using PostSharp.Aspects;
namespace Galdalin.TrialBalance.Data
{
	public class DAL_Classifications
	{

        /// <summary>
        /// Doubles every single quote so the value stays inside its quoted SQL literal, e.g. Bob's
        /// becomes Bob''s. A null passes through, and string.Format writes null as nothing, which
        /// gives an empty literal ''.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

		public static DataSet DAL_GetAccountTypes(AccessDataLayer dal, int trialBalanceIntId)
		{
            string sQuery = string.Format(@"
SELECT 
    AccountTypeIntId, 
    Name, 
    Description 
FROM 
    AccountType with (NOLOCK)
WHERE 
    TrialBalanceIntID = {0} ORDER BY Name", trialBalanceIntId);

            DataSet returnvalDataset = dal.GetConnDataSetCI(sQuery);
            return returnvalDataset;
		}

        public static DataSet DAL_UpdateAccountTypeByName(AccessDataLayer dal, int trialbalanceIntId, string name, string description)
		{
            // Only the description carries a ChgFlg of 'T'; the name is sent with no flag, beside
            // the trial balance id.
            string sCmd = string.Format(@"
exec USP_TB_Bin_AccountTypeUpdByName
    @i_iTrialBalanceIntID = {0}, 
    @i_sName = '{1}',
    @i_sDescription = '{2}', 
    @i_cDescription_ChgFlg ='T'", trialbalanceIntId, EscapeSql(name), EscapeSql(description));

            DataSet returnvalDataset = dal.GetConnDataSetCI(sCmd);
            return returnvalDataset;
		}

		public static DataSet DAL_GetAccountClasses(AccessDataLayer dal, int trialBalanceIntId)
		{
            // Classes with the abbreviation MEM are left out, and the rest come ordered by
            // Sequence, the value DAL_UpdateAccountClassSequence sets.
            string sQuery = string.Format(@"
SELECT 
    AccountClassIntId, 
    Abbreviation, 
    Description, 
    AccountTypeIntId, 
    Sequence
FROM 
    AccountClass with (NOLOCK)
WHERE 
        TrialBalanceIntID = {0}   
    AND Abbreviation <> 'MEM'
ORDER BY 
    Sequence", trialBalanceIntId);

            DataSet returnvalDataset = dal.GetConnDataSetCI(sQuery);
            return returnvalDataset;
		}

		public static void DAL_ReSequenceAccountClass(AccessDataLayer dal, int trialBalanceIntId)
		{
            string sCmd = string.Format(@"
exec USP_TB_Bin_AccountClassResequence 
    @i_iTrialBalanceIntID = {0}", trialBalanceIntId);

            dal.ExecuteStoredProcedureADODB(sCmd);
		}

		public static DataSet DAL_UpdateAccountClass(AccessDataLayer dal, int trialBalanceIntId, int accountClassIntId, string abbreviation, string description, short? accountTypeIntId)
		{
            // A null accountTypeIntId is written as the bare SQL keyword NULL rather than an empty
            // value: 5 gives @i_iAccountTypeIntID= 5 and null gives @i_iAccountTypeIntID= NULL.
            // All three fields are flagged 'T' and sent together.
            string sCmd = string.Format(@"
exec USP_TB_Bin_AccountClassUpd 
    @i_iTrialBalanceIntID = {0}, 
    @i_iAccountClassIntID = {1}, 
    @i_sAbbreviation = '{2}', 
    @i_cAbbreviation_ChgFlg='T',
    @i_sDescription = '{3}', 
    @i_cDescription_ChgFlg='T',
    @i_iAccountTypeIntID= {4}, 
    @i_cAccountTypeIntID_ChgFlg='T'",
                trialBalanceIntId, 
                accountClassIntId, 
                EscapeSql(abbreviation), 
                EscapeSql(description), 
                ((accountTypeIntId == null)? "NULL" : accountTypeIntId.ToString()));

            DataSet returnvalDataset = dal.GetConnDataSetCI(sCmd);
            return returnvalDataset;
		}

		public static DataSet DAL_UpdateAccountClassSequence(AccessDataLayer dal, int trialBalanceIntId, int accountClassIntId, short sequence)
		{
            // This calls the same procedure as DAL_UpdateAccountClass, but only the sequence is
            // sent and flagged for change.
            string sCmd = string.Format(@"
exec USP_TB_Bin_AccountClassUpd
    @i_iTrialBalanceIntID = {0},
    @i_iAccountClassIntID = {1}, 
    @i_iSequence = {2},
    @i_cSequence_ChgFlg ='T'", trialBalanceIntId, accountClassIntId, sequence);

            DataSet returnvalDataset = dal.GetConnDataSetCI(sCmd);
            return returnvalDataset;
		}

        public static void DAL_DeleteAccountClass(AccessDataLayer dal, int trialBalanceIntId, int accountClassIntId)
		{
            // The grouping procedure for this class id runs before the class delete, as two
            // separate calls with no transaction around them in this method.
            DAL_SetGroupingAccountClassToNull(dal, trialBalanceIntId, accountClassIntId);

            string sCmd = string.Format(@"
exec USP_TB_Bin_AccountClassDel 
    @i_iTrialBalanceIntID = {0},
    @i_iAccountClassIntID = {1}", trialBalanceIntId, accountClassIntId);

            dal.ExecuteStoredProcedureADODB(sCmd);
		}

		private static void DAL_SetGroupingAccountClassToNull(AccessDataLayer dal, int trialBalanceIntId, int classIntId)
		{
            string sCmd = string.Format(@"
exec USP_TB_Bin_GroupingUpdAccIdRatioClassIDtoNull
    @i_iTrialBalanceIntID = {0}, 
    @i_iAccountClassIntID = {1}", trialBalanceIntId, classIntId);

            dal.ExecuteStoredProcedureADODB(sCmd);
		}

		public static DataSet DAL_GetRatioClasses(AccessDataLayer dal, int trialBalanceIntId)
		{
            // Each ratio class carries the AccountClassIntId it points to, and rows come ordered
            // by Abbreviation.
            string sQuery = string.Format(@"
SELECT 
    RatioClassIntId, 
    Abbreviation, 
    Description, 
    AccountClassIntId
FROM   
    RatioClass with (NOLOCK)
WHERE 
    TrialBalanceIntID = {0} 
ORDER BY 
    Abbreviation", trialBalanceIntId);

            DataSet returnvalDataset = dal.GetConnDataSetCI(sQuery);
            return returnvalDataset;
		}

		public static DataSet DAL_UpdateRatioClass(AccessDataLayer dal, int trialBalanceIntId, int ratioClassIntId, string abbreviation, string description, int accountClassIntId)
		{
            // As in the account class update, all three fields go out flagged 'T'. Here
            // accountClassIntId is a plain int, so unlike accountTypeIntId above it can never be
            // sent as NULL.
            string sCmd = string.Format(@"
exec USP_TB_BIN_RatioClassUpd
    @i_iTrialBalanceIntID = {0}, 
    @i_iRatioClassIntID = {1}, 
    @i_sAbbreviation = '{2}', 
    @i_cAbbreviation_ChgFlg='T', 
    @i_sDescription = '{3}',
    @i_cDescription_ChgFlg='T', 
    @i_iAccountClassIntId= {4}, 
    @i_cAccountClassIntId_ChgFlg='T'",
                    trialBalanceIntId, 
                    ratioClassIntId, 
                    EscapeSql(abbreviation), 
                    EscapeSql(description), 
                    accountClassIntId);

            DataSet returnvalDataset = dal.GetConnDataSetCI(sCmd);
            return returnvalDataset;
		}

		public static void DAL_DeleteRatioClass(AccessDataLayer dal, int trialBalanceIntId, int ratioClassIntId)
		{
            // This uses the same order as DAL_DeleteAccountClass: the grouping procedure for this
            // ratio class runs first, then the ratio class delete.
            DAL_SetGroupingRatioAndClassToNull(dal, trialBalanceIntId, ratioClassIntId);

            string sCmd = string.Format(@"
exec USP_TB_Bin_RatioClassDel
    @i_iTrialBalanceIntID = {0}, 
    @i_iRatioClassIntID = {1}", trialBalanceIntId, ratioClassIntId);

            dal.ExecuteStoredProcedureADODB(sCmd);
		}

		private static void DAL_SetGroupingRatioAndClassToNull(AccessDataLayer dal, int trialBalanceIntId, int ratioClassIntId)
		{
            string sCmd = string.Format(@"
exec USP_TB_Bin_GroupingUpdRatioClassIDtoNull
    @i_iTrialBalanceIntID = {0}, 
    @i_iRatioClassIntID = {1}", trialBalanceIntId, ratioClassIntId);

            dal.ExecuteStoredProcedureADODB(sCmd);
		}
	}
}
