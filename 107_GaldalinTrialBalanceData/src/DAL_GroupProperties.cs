/*
 * Builds SQL Server statements for the grouping lists, groupings, ratio classes and account
 * classes of one trial balance, and runs them through the AccessDataLayer instance each caller
 * supplies. Reads return the DataSet from GetConnDataSetCI. Writes go either through
 * GetConnDataSetCI or through ExecuteStoredProcedureADODB, and most of them call the
 * USP_TB_Bin_GroupingUpd or USP_TB_Bin_SubGroupUpd procedures. Every statement filters on or
 * passes TrialBalanceIntID. Quoted text goes through EscapeText or GlobalFunctions.EscapeForSql,
 * and integer ids that arrive as strings go through IntegerLiteral. The class holds no state, and
 * each catch block rethrows with throw; so the original exception and stack trace reach the
 * caller.
 */
using System;
using System.Data;
using System.Globalization;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.DAL.COMInterop;

namespace Galdalin.TrialBalance.Data
{
	public class DAL_GroupProperties
	{
		/// <summary>
		/// Returns null unchanged instead of calling EscapeForSql. Because C# concatenation turns
		/// null into an empty string, a null argument ends up as '' inside the quotes of the built
		/// statement.
		/// </summary>
		private static string EscapeText(string value)
		{
			return value == null ? null : GlobalFunctions.EscapeForSql(value);
		}

		/// <summary>
		/// Turns an id passed as a string into an SQL integer literal or the keyword NULL. For
		/// example, " 0042 " becomes 42 and "+5" becomes 5. A null, blank or non-numeric value
		/// throws FormatException, and a value beyond the long range throws OverflowException, in
		/// both cases before any statement is sent.
		/// </summary>
		private static string IntegerLiteral(string value)
		{
			string trimmed = value == null ? string.Empty : value.Trim();
			// The match is case-insensitive and runs after trimming, so "null" and " Null " both
			// yield an unquoted SQL NULL.
			if (string.Equals(trimmed, "NULL", StringComparison.OrdinalIgnoreCase))
				return "NULL";
			// Parsing and re-formatting with the invariant culture means only digits and an
			// optional minus sign from the input ever reach the SQL text.
			return long.Parse(trimmed, NumberStyles.Integer, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// Returns the row, if any, for one grouping list, with columns renamed to the aliases
		/// (UID, GrpName, bNoDelete and so on) that readers of the DataSet use.
		/// </summary>
		public static DataSet DAL_GetGroupingList(int groupingListId, int trialBalanceIntId, AccessDataLayer accessDataLayer)
		{
			DataSet ret = null;
			string selectStmt;
			try {
				// WITH (NOLOCK) reads without taking shared locks, so the result can include
				// uncommitted changes from other sessions. All the SELECTs here use the hint.
				selectStmt = @"
SELECT     
    GroupingListIntID AS UID, 
    VendorTypeIntID AS VendorTypeID, 
    Name AS GrpName, 
    DoNotDeleteFlg AS bNoDelete, 
    TaxEntityNumber AS iTax, 
    SelectedGroupingListFlg AS Selected, 
    Sequence, 
    M3IntStatus AS iM3Status, 
    CreationIntYear AS iYear
From 
    GroupingList with (NOLOCK)
WHERE     
        GroupingListIntID = " + groupingListId + @" 
    AND TrialBalanceIntID = " + trialBalanceIntId + @"";

				ret = accessDataLayer.GetConnDataSetCI(selectStmt); // SELECT STATEMENT
				
				return ret;

			}
			catch {
				throw;
			}
		}

		/// <summary>
		/// COUNT(*) always yields one row with a single unnamed column, 0 when no grouping in the
		/// list has this first-level index. This overload calls EscapeForSql directly rather than
		/// through EscapeText.
		/// </summary>
		public static DataSet DAL_GetGroupingCount(string firstLevelIndex, int groupingListIntId, int trialBalanceIntId, AccessDataLayer accessDataLayer)
		{
			DataSet ret = null;
			string selectStmt;

			try {
				selectStmt = @"
SELECT 
    count(*) 
from 
    grouping with (NOLOCK) 
WHERE 
        GroupingListIntID = " + groupingListIntId.ToString() + @" 
    AND FirstLevelIndex = '" + GlobalFunctions.EscapeForSql(firstLevelIndex) + @"'
    AND TrialbalanceIntID = " + trialBalanceIntId + @"";

				ret = accessDataLayer.GetConnDataSetCI(selectStmt); // SELECT STATEMENT

				return ret;

			}
			catch {
				throw;
			}
		}

		/// <summary>
		/// Adds a SecondLevelIndex match. A null index becomes '' through EscapeText, so it counts
		/// rows whose index is an empty string, not rows where the column is NULL.
		/// </summary>
		public static DataSet DAL_GetGroupingCount(string firstLevelIndex, string secondLevelIndex, int groupingListIntId, int trialBalanceIntId, AccessDataLayer accessDataLayer)
		{
			DataSet ret = null;
			string selectStmt;
			try {
				selectStmt = @"
SELECT 
    count(*) 
from 
    grouping with (NOLOCK) 
WHERE 
        GroupingListIntID = " + groupingListIntId.ToString() + @" 
    AND FirstLevelIndex = '" + EscapeText(firstLevelIndex) + @"'
    AND SecondLevelIndex = '" + EscapeText(secondLevelIndex) + @"'
    AND TrialbalanceIntID = " + trialBalanceIntId + @"";


				ret = accessDataLayer.GetConnDataSetCI(selectStmt); // SELECT STATEMENT

				return ret;

			}
			catch {
				throw;
			}
		}

		/// <summary>
		/// Finds the highest Sequence among first-level rows (SecondLevelIndex IS NULL) for one
		/// grouping. MAX over no matching rows still returns one row holding NULL, so readers get
		/// DBNull rather than an empty table.
		/// </summary>
		public static DataSet DAL_GetGroupingMaxSequence(string groupingIntId, int groupingListIntId, int trialBalanceIntId, AccessDataLayer accessDataLayer)
		{
			DataSet ret = null;
			string selectStmt;
			try {
				selectStmt = @"
SELECT 
    MAX(Sequence) 
FROM 
    Grouping with (NOLOCK) 
where 
        GroupingIntID =" + IntegerLiteral(groupingIntId) + @" 
    AND GroupingListIntID = " + groupingListIntId + @" 
    AND  SecondLevelIndex is NULL
    AND TrialbalanceIntID = " + trialBalanceIntId + @"";

				ret = accessDataLayer.GetConnDataSetCI(selectStmt); // SELECT STATEMENT

				return ret;

			}
			catch {
				throw;
			}
		}

		/// <summary>
		/// Finds the highest Sequence among the second-level rows under one first-level index. The
		/// overload is chosen by argument order, int then string here versus string then int above,
		/// and the two run different queries.
		/// </summary>
		public static DataSet DAL_GetGroupingMaxSequence(int groupingListIntId, string firstLevelIndex, int trialBalanceIntId, AccessDataLayer accessDataLayer)
		{
			DataSet ret = null;
			string selectStmt;
			try {
				selectStmt = @"
SELECT 
    MAX(Sequence) 
FROM 
    Grouping with (NOLOCK) 
where 
        GroupingListIntID =" + groupingListIntId.ToString() + @" 
    AND  SecondLevelIndex is not NULL
    AND  FirstLevelIndex = '" + EscapeText(firstLevelIndex) + @"'
    AND TrialbalanceIntID = " + trialBalanceIntId + @"";


				ret = accessDataLayer.GetConnDataSetCI(selectStmt); // SELECT STATEMENT

				return ret;

			}
			catch {
				throw;
			}
		}

		/// <summary>
		/// Opens a gap in the list's ordering by adding 1 to every Sequence greater than the one
		/// given. For example, sequences 1,2,3,4 with sequence = 2 become 1,2,4,5, which frees 3.
		/// The row whose sequence equals the argument is not moved.
		/// </summary>
		public static void DAL_UpdateGrouping(int sequence, int groupingListIntId, int trialBalanceIntId, AccessDataLayer accessDataLayer)
		{
			string updateStmt;
			try {
				updateStmt = @"
Update grouping set 
    sequence = sequence + 1 
where 
        GroupingListIntID = " + groupingListIntId + @" 
    AND TrialbalanceIntID = " + trialBalanceIntId + @" 
    And sequence > " + sequence + @"";


				// The UPDATE runs through the dataset call, and its result is discarded.
				accessDataLayer.GetConnDataSetCI(updateStmt); // UPDATE STATEMENT
				return;

			}
			catch {
				throw;
			}
		}

		/// <summary>
		/// Sends only the option code to USP_TB_Bin_GroupingUpd, with its _ChgFlg argument set to
		/// 'T'. Like the overload at 163, it runs through GetConnDataSetCI.
		/// </summary>
		public static void DAL_UpdateGrouping(int groupIntId, string strOption, int trialBalanceIntId, AccessDataLayer accessDataLayer)
		{
			string updateStmt;
			try {
				updateStmt = @"
exec USP_TB_Bin_GroupingUpd
    @i_iTrialBalanceIntID = " + trialBalanceIntId + @",
    @i_iGroupingIntID = " + Convert.ToString(groupIntId) + @",
    @i_sOptionCode = '" + EscapeText(strOption) + @"',
    @i_cOptionCode_ChgFlg = 'T'";


				accessDataLayer.GetConnDataSetCI(updateStmt); // UPDATE STATEMENT
				return;
			}
			
			catch {
				throw;
			}
		}

		/// <summary>
		/// groupIndex is trimmed before escaping, so a null argument throws NullReferenceException
		/// here, and padded input still matches the stored index.
		/// </summary>
		public static DataSet DAL_GetGroupingIntIdByFirstLevelIndex(int groupingListIntId, string groupIndex, int trialBalanceIntId, AccessDataLayer accessDataLayer)
		{
			DataSet ret = null;
			string selectStmt;
			try {
				selectStmt = @"
select 
    groupingintid 
from 
    grouping with (NOLOCK)
Where 
        TrialBalanceIntID = " + trialBalanceIntId + @" 
    AND GroupingListIntID = " + groupingListIntId.ToString() + @" 
    AND FirstLevelIndex = '" + EscapeText(groupIndex.Trim()) + @"'";


				ret = accessDataLayer.GetConnDataSetCI(selectStmt); // SELECT STATEMENT

				return ret;
			}
			catch {
				throw;
			}
		}

		/// <summary>
		/// Sends the first-level index and the send-to-tax flag, which ConvertToTorF turns from a
		/// bool into the quoted flag value. Each value is paired with a _ChgFlg of 'T', and the
		/// call runs through ExecuteStoredProcedureADODB.
		/// </summary>
		public static void DAL_UpdateGrouping(int groupIntId, string firstLevelIndex, bool sendDataToTaxFlag, int trialBalanceIntId, AccessDataLayer accessDataLayer)
		{
			string updateStmt;
			try {
				updateStmt = @"
exec USP_TB_Bin_GroupingUpd
    @i_iTrialBalanceIntID = " + trialBalanceIntId + @",
    @i_iGroupingIntID = " + Convert.ToString(groupIntId) + @",
    @i_sFirstLevelIndex = '" + EscapeText(firstLevelIndex) + @"',
    @i_cFirstLevelIndex_ChgFlg = 'T',
    @i_cSendDataToTaxFlg = '" + GlobalFunctions.ConvertToTorF(sendDataToTaxFlag) + @"' ,
    @i_cSendDataToTaxFlg_ChgFlg = 'T'";


				accessDataLayer.ExecuteStoredProcedureADODB(updateStmt); // UPDATE STATEMENT
				return;
			}
			
			catch {
				throw;
			}
		}

		/// <summary>
		/// Same as the previous overload, plus the second-level index and its _ChgFlg.
		/// </summary>
		public static void DAL_UpdateGrouping(int groupIntId, string firstLevelIndex, string secondLevelIndex, bool sendDataToTaxFlag, int trialBalanceIntId, AccessDataLayer accessDataLayer)
		{
			string updateStmt;
			try {
				updateStmt = @"
exec USP_TB_Bin_GroupingUpd 
    @i_iTrialBalanceIntID = " + trialBalanceIntId + @",
    @i_iGroupingIntID = " + Convert.ToString(groupIntId) + @",
    @i_sFirstLevelIndex = '" + EscapeText(firstLevelIndex) + @"',
    @i_cFirstLevelIndex_ChgFlg = 'T',
    @i_sSecondLevelIndex = '" + EscapeText(secondLevelIndex) + @"',
    @i_cSecondLevelIndex_ChgFlg = 'T',
    @i_cSendDataToTaxFlg = '" + GlobalFunctions.ConvertToTorF(sendDataToTaxFlag) + @"',
    @i_cSendDataToTaxFlg_ChgFlg = 'T'";


				accessDataLayer.ExecuteStoredProcedureADODB(updateStmt); // UPDATE STATEMENT
				return;
			}
			catch {
				throw;
			}
		}

		/// <summary>
		/// Returns the level-2 rows under one first-level index. The value of groupIntId is matched
		/// against the GroupingListIntID column, and SendDataToTaxFlg comes back aliased as
		/// bDetail.
		/// </summary>
		public static DataSet DAL_GetSubGroup(int groupIntId, string firstLevelIndex, int trialBalanceIntId, AccessDataLayer accessDataLayer)
		{
			DataSet ret = null;
			string selectStmt;
			
			try {
				selectStmt = @"
SELECT     
    groupingintid as UID,
    FirstLevelIndex AS RootID1, 
    SecondLevelIndex AS RootID2,
    GroupingLevel AS grpLevel, 
    GroupingListIntID AS groupingListID,
    SendDataToTaxFlg As bDetail
From 
    Grouping with (NOLOCK)
Where 
        TrialBalanceIntID = " + trialBalanceIntId + @" 
    AND GroupingListIntID = " + Convert.ToString(groupIntId) + @" 
    AND GroupingLevel = 2
    AND FirstLevelIndex = '" + EscapeText(firstLevelIndex) + @"'";


				ret = accessDataLayer.GetConnDataSetCI(selectStmt); // SELECT STATEMENT

				return ret;

			}
			catch {
				throw;
			}
		}

		public static void DAL_UpdateGroupingForAllSubGroups(int groupIntId, string origFirstLevelIndex, string newFirstLevelIndex, bool ibDetail, int trialBalanceIntId, AccessDataLayer accessDataLayer)
		{
			string updateStmt;
			try {
				updateStmt = @"
exec USP_TB_Bin_SubGroupUpd
    @i_iTrialBalanceIntID = " + trialBalanceIntId + @",
    @i_iGroupingListIntID = " + Convert.ToString(groupIntId) + @",
    @i_sFirstLevelIndex = '" + EscapeText(origFirstLevelIndex) + @"',
    @i_sNewFirstLevelIndex = '" + EscapeText(newFirstLevelIndex) + @"',
    @i_cSendDataToTaxFlg = '" + GlobalFunctions.ConvertToTorF(ibDetail) + @"',
    @i_cSendDataToTaxFlg_ChgFlg = 'T'";


				accessDataLayer.ExecuteStoredProcedureADODB(updateStmt); // UPDATE STATEMENT
				return;
			}
			catch {
				throw;
			}
		}

		/// <summary>
		/// Updates one first-level grouping's index, name, account class, ratio class, send-to-tax
		/// flag and option code in a single procedure call. A class id of "NULL" sends SQL NULL,
		/// and a non-numeric id throws before the call is made. firstLevelDesc goes straight to
		/// EscapeForSql rather than through EscapeText.
		/// </summary>
		public static void DAL_UpdateGrouping(string accountClassId, string ratioClassId, bool bSendToTax, string optionCode, string firstLevelIndex, string firstLevelDesc, int groupIntId, int trialBalanceIntId, AccessDataLayer accessDataLayer)
		{
			string updateStmt;
			try {
				updateStmt = @"
exec USP_TB_Bin_GroupingUpd
    @i_iTrialBalanceIntID = " + trialBalanceIntId + @",
    @i_iGroupingIntID = " + Convert.ToString(groupIntId) + @",
    @i_sFirstLevelIndex = '" + EscapeText(firstLevelIndex) + @"',
    @i_cFirstLevelIndex_ChgFlg = 'T',
    @i_sName = '" + GlobalFunctions.EscapeForSql(firstLevelDesc) + @"',
    @i_cName_ChgFlg = 'T',
    @i_iAccountClassIntID = " + IntegerLiteral(accountClassId) + @",
    @i_cAccountClassIntID_ChgFlg = 'T',
    @i_iRatioClassIntID = " + IntegerLiteral(ratioClassId) + @",
    @i_cRatioClassIntID_ChgFlg = 'T',
    @i_cSendDataToTaxFlg = '" + GlobalFunctions.ConvertToTorF(bSendToTax) + @"',
    @i_cSendDataToTaxFlg_ChgFlg = 'T',
    @i_sOptionCode = '" + EscapeText(optionCode) + @"',
    @i_cOptionCode_ChgFlg = 'T'";


				accessDataLayer.ExecuteStoredProcedureADODB(updateStmt); // UPDATE STATEMENT
				return;
			}
			
			catch {
				throw;
			}
		}

		/// <summary>
		/// Same procedure as the other DAL_UpdateGroupingForAllSubGroups, but it sends only the two
		/// first-level indexes, with no send-to-tax arguments.
		/// </summary>
		public static void DAL_UpdateGroupingForAllSubGroups(string origFirstLevelIndex, string newFirstLevelIndex, int groupingListIntId, int trialBalanceIntId, AccessDataLayer accessDataLayer)
		{
			string updateStmt;
			try {
				updateStmt = @"
exec USP_TB_Bin_SubGroupUpd
    @i_iTrialBalanceIntID = " + trialBalanceIntId + @",
    @i_iGroupingListIntID = " + Convert.ToString(groupingListIntId) + @",
    @i_sFirstLevelIndex = '" + EscapeText(origFirstLevelIndex) + @"',
    @i_sNewFirstLevelIndex = '" + EscapeText(newFirstLevelIndex) + @"'";


				accessDataLayer.ExecuteStoredProcedureADODB(updateStmt); // UPDATE STATEMENT
				return;
			}
			catch {
				throw;
			}
		}

		/// <summary>
		/// Same as the overload at 333, without the send-to-tax flag and the option code.
		/// </summary>
		public static void DAL_UpdateGrouping(string accountClassId, string ratioClassId, string firstLevelIndex, string firstLevelDesc, int groupIntId, int trialBalanceIntId, AccessDataLayer accessDataLayer)
		{
			string updateStmt;
			try {
				updateStmt = @"
exec USP_TB_Bin_GroupingUpd
    @i_iTrialBalanceIntID = " + trialBalanceIntId + @",
    @i_iGroupingIntID = " + Convert.ToString(groupIntId) + @",
    @i_sFirstLevelIndex = '" + EscapeText(firstLevelIndex) + @"',
    @i_cFirstLevelIndex_ChgFlg = 'T',
    @i_sName = '" + GlobalFunctions.EscapeForSql(firstLevelDesc) + @"',
    @i_cName_ChgFlg = 'T',
    @i_iAccountClassIntID = " + IntegerLiteral(accountClassId) + @",
    @i_cAccountClassIntID_ChgFlg = 'T',
    @i_iRatioClassIntID = " + IntegerLiteral(ratioClassId) + @",
    @i_cRatioClassIntID_ChgFlg = 'T'";


				accessDataLayer.ExecuteStoredProcedureADODB(updateStmt); // UPDATE STATEMENT
				return;
			}
			
			catch {
				throw;
			}
		}

		/// <summary>
		/// The second-level counterpart: it sets SecondLevelIndex instead of FirstLevelIndex, along
		/// with the name, classes, flag and option code. Unlike the first-level overloads, it runs
		/// through GetConnDataSetCI.
		/// </summary>
		public static void DAL_UpdateGrouping(int groupIntId, string secondLevelIndex, string secondLevelDesc, string accClassId, string ratioClassId, bool ibDetail, string strOption, int trialBalanceIntId, AccessDataLayer accessDataLayer)
		{
			string updateStmt;
			try {
				updateStmt = @"
exec USP_TB_Bin_GroupingUpd 
    @i_iTrialBalanceIntID = " + trialBalanceIntId + @",
    @i_iGroupingIntID = " + groupIntId.ToString() + @",
    @i_sSecondLevelIndex = '" + EscapeText(secondLevelIndex) + @"',
    @i_cSecondLevelIndex_ChgFlg = 'T',
    @i_sName = '" + GlobalFunctions.EscapeForSql(secondLevelDesc) + @"',
    @i_cName_ChgFlg = 'T',
    @i_iAccountClassIntID = " + IntegerLiteral(accClassId) + @",
    @i_cAccountClassIntID_ChgFlg = 'T',
    @i_iRatioClassIntID = " + IntegerLiteral(ratioClassId) + @",
    @i_cRatioClassIntID_ChgFlg = 'T',
    @i_cSendDataToTaxFlg = '" + GlobalFunctions.ConvertToTorF(ibDetail) + @"',
    @i_cSendDataToTaxFlg_ChgFlg = 'T',
    @i_sOptionCode = '" + EscapeText(strOption) + @"',
    @i_cOptionCode_ChgFlg = 'T'";


				accessDataLayer.GetConnDataSetCI(updateStmt); // UPDATE STATEMENT
				return;
			}
			
			catch {
				throw;
			}
		}

		/// <summary>
		/// Returns the TaxEntityNumber column for one grouping list. The table is empty when the id
		/// does not exist.
		/// </summary>
		public static DataSet DAL_GetTaxEntityNumber(int groupingListId, int trialBalanceIntId, AccessDataLayer accessDataLayer)
		{
			DataSet ret = null;
			string selectStmt;
			try {
				selectStmt = @"
SELECT 
    TaxEntityNumber 
From 
    GroupingList with (NOLOCK)
WHERE 
        GroupingListIntID = " + Convert.ToString(groupingListId) + @" 
    AND TrialBalanceIntID = " + trialBalanceIntId + @"";


				ret = accessDataLayer.GetConnDataSetCI(selectStmt); // SELECT STATEMENT

				return ret;

			}
			catch {
				throw;
			}
		}

		/// <summary>
		/// Ratio classes that belong to one account class, ordered by Abbreviation and then
		/// Description. The columns and aliases match the overload below, so both DataSets have the
		/// same shape.
		/// </summary>
		public static DataSet DAL_GetRatioClass(int accountClassId, int trialBalanceIntId, AccessDataLayer accessDataLayer)
		{
			DataSet ret = null;
			string selectStmt;
			try {
				selectStmt = @"
SELECT 
    RatioClassIntID AS UID, 
    Abbreviation AS Abbrev, 
    Description AS Name,
    AccountClassIntID AS AccClass 
FROM 
    RatioClass with (NOLOCK)
WHERE 
        TrialBalanceIntID = " + trialBalanceIntId + @" 
    AND AccountClassIntID = " + accountClassId + @" 
ORDER BY 
    Abbreviation,
    Description";


				ret = accessDataLayer.GetConnDataSetCI(selectStmt); // SELECT STATEMENT
				
				return ret;

			}
			catch {
				throw;
			}
		}

		/// <summary>
		/// All ratio classes of the trial balance, with the same columns and order as the filtered
		/// overload above.
		/// </summary>
		public static DataSet DAL_GetRatioClass(int trialBalanceIntId, AccessDataLayer accessDataLayer)
		{
			DataSet ret = null;
			string selectStmt;
			try {
				selectStmt = @"
SELECT 
    RatioClassIntID AS UID, 
    Abbreviation AS Abbrev, 
    Description AS Name ,
    AccountClassIntID AS AccClass 
FROM 
    RatioClass with (NOLOCK)
WHERE 
    TrialBalanceIntID = " + trialBalanceIntId + @" 
ORDER BY 
    Abbreviation,
    Description";


				ret = accessDataLayer.GetConnDataSetCI(selectStmt); // SELECT STATEMENT
				
				return ret;

			}
			catch {
				throw;
			}
		}

		/// <summary>
		/// Account classes ordered by their Sequence column first and by Abbreviation only to break
		/// ties.
		/// </summary>
		public static DataSet DAL_GetAccountClassBySeqAbbrev(int trialBalanceIntId, AccessDataLayer accessDataLayer)
		{
			DataSet ret = null;
			string selectStmt;
			try {
				selectStmt = @"
SELECT     
    AccountClassIntID AS UID, 
    Abbreviation AS Abbrev, 
    Description AS Name 
From 
    AccountClass with (NOLOCK)
WHERE      
    TrialBalanceIntID =" + trialBalanceIntId + @" 
ORDER BY   
    Sequence,
    Abbreviation";


				ret = accessDataLayer.GetConnDataSetCI(selectStmt); // SELECT STATEMENT
				return ret;
			}
			catch {
				throw;
			}
		}

		/// <summary>
		/// Looks up the AccountClassIntID of a single ratio class. The table is empty when no ratio
		/// class with that id exists in the trial balance.
		/// </summary>
		public static DataSet DAL_GetAccountClassByRatioId(int ratioClassIntId, int trialBalanceIntId, AccessDataLayer accessDataLayer)
		{
			DataSet ret = null;
			string selectStmt;
			try {
				selectStmt = @"
SELECT     
    AccountClassIntID 
From 
    RatioClass with (NOLOCK)
WHERE     
        RatioClassIntID =" + ratioClassIntId + @" 
    AND TrialBalanceIntID =" + trialBalanceIntId + @"";


				ret = accessDataLayer.GetConnDataSetCI(selectStmt); // SELECT STATEMENT
				return ret;
			}
			catch {
				throw;
			}
		}
	}
}
