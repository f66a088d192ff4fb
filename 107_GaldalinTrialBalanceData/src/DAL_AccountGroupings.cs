/*
 * Builds SQL text for the trial balance's account groupings and hands it to an AccessDataLayer.
 * SELECTs go through GetConnDataSetCI and come back as a DataSet, while stored procedure calls go
 * through ExecuteStoredProcedureADODB and return nothing. The queries treat groupings as a
 * two-level tree inside a grouping list: level-1 rows carry a FirstLevelIndex and a NULL
 * SecondLevelIndex, level-2 rows repeat their parent's FirstLevelIndex and add a SecondLevelIndex,
 * and Sequence orders siblings. Accounts attach to groupings through MapAccountGrouping, which is
 * what the assigned and unassigned account queries join on. Every method is static and keeps no
 * state, string arguments pass through EscapeSqlText before they go into quoted literals, and
 * integers are written into the text as they stand.
 */
using Galdalin.Common.UpgradeHelpers.VB6.DB;
using PostSharp.Patterns.Diagnostics;
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Windows.Forms;
using Galdalin.CommonLibrary.DataAccessHelper;
using Galdalin.Engagement.DAL;
using Galdalin.Engagement.Infrastructure.Logger;
using Galdalin.TrialBalance.DAL;
using Galdalin.TrialBalance.DAL.COMInterop;
using Galdalin.TrialBalance.Infrastructure;
using static Galdalin.TrialBalance.DAL.COMInterop.AccessDataLayer;

namespace Galdalin.TrialBalance.Data
{
    /// <summary>
    /// Callers find the result columns by the aliases chosen here (RootID1, RootID2, UID, Account,
    /// MaxSequence, iTax), so renaming an alias changes what they must look up. The count queries
    /// leave their single column unnamed, so it can only be read by position.
    /// </summary>
    public class DAL_AccountGroupings
    {
        /// <summary>
        /// Doubles single quotes so a value can be placed inside a quoted SQL literal.
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static string EscapeSqlText(string value)
        {
            // Doubling is how a single quote is written inside a T-SQL string literal, so the
            // server reads back the original text: for example, Cash 'A' becomes Cash ''A''. A
            // null input returns null, which C# interpolation writes as nothing, so the literal
            // ends up as two adjacent quotes rather than SQL NULL.
            return value?.Replace("'", "''");
        }

        /// <summary>
        /// DAL_GetUnassignedAccounts
        /// </summary>
        /// <param name="groupingListId"></param>
        /// <param name="trialBalanceIntId"></param>
        /// <param name="accessDataLayer"></param>
        /// <returns></returns>
        public static DataSet DAL_GetUnassignedAccounts(int groupingListId, int trialBalanceIntId, AccessDataLayer accessDataLayer)
        {
            try
            {
                // The derived table am holds every account mapped to any grouping of this list in
                // this trial balance. The left join keeps all of the trial balance's accounts, and
                // the IS NULL test then keeps only those with no match. For example, when querying
                // list 3, an account mapped only to a grouping of list 4 still appears, but an
                // account mapped to any grouping of list 3 drops out. The [A.GroupingID] column is
                // therefore NULL in every returned row. The merge hints make SQL Server use merge
                // joins for both joins.
                string strSQL = $@"
SELECT     
    a.AccountCharNo AS Account, 
    a.Description, a.AccountIntID AS UID, 
    am.GroupingIntID AS [A.GroupingID]
From 
    account a with (NOLOCK) Left outer merge join (
        Select 
            AccountIntID, 
            g.GroupingIntID
        From MapAccountGrouping m with (NOLOCK) Inner merge join Grouping g with (NOLOCK) On 
                m.TrialBalanceIntID = g.TrialBalanceIntID 
            And m.GroupingIntID = g.GroupingIntID
        Where 
                g.groupinglistintid = {groupingListId} 
            and m.trialBalanceIntID = {trialBalanceIntId} ) am On 
        a.accountintid = am.accountintid 
Where 
        A.trialBalanceIntID = {trialBalanceIntId} 
    And am.accountintid IS NULL
ORDER BY 
    AccountCharNo";

                // Rows come back ordered by AccountCharNo, with AccountIntID exposed as UID; that
                // is the same value DAL_GetAccount and DAL_GetMapAccountGrouping take as
                // accountId.
                return accessDataLayer.GetConnDataSetCI(strSQL);
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// DAL_GetGroupingFirstLevelIndex
        /// </summary>
        /// <param name="groupId"></param>
        /// <param name="trialBalanceIntId"></param>
        /// <param name="accessDataLayer"></param>
        /// <returns></returns>
        public static DataSet DAL_GetGroupingFirstLevelIndex(string groupId, int trialBalanceIntId, AccessDataLayer accessDataLayer)
        {
            try
            {
                // Unlike DAL_GetGroup, which takes the grouping id as an int and writes it bare,
                // this method takes groupId as a string and compares GroupingIntID against a
                // quoted, escaped literal. When no grouping matches, the result is an empty table
                // rather than a row holding NULL.
                string strSQL = $@"
SELECT     
    FirstLevelIndex AS RootID1
From 
    Grouping with (NOLOCK)
Where 
        GroupingIntID = '{EscapeSqlText(groupId)}' 
    and trialBalanceIntID = {trialBalanceIntId}";   

                return accessDataLayer.GetConnDataSetCI(strSQL);

            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// DAL_GetGroupingDoNotModifyFlag
        /// </summary>
        /// <param name="groupId"></param>
        /// <param name="trialBalanceIntId"></param>
        /// <param name="accessDataLayer"></param>
        /// <returns></returns>
        public static DataSet DAL_GetGroupingDoNotModifyFlag(string groupId, int trialBalanceIntId, AccessDataLayer accessDataLayer)
        {
            try
            {
                // Uses the same string-id lookup as DAL_GetGroupingFirstLevelIndex but returns
                // DoNotModifyFlag unaliased, so callers read it under its column name.
                string strSQL = $@"
SELECT     
    DoNotModifyFlag
From 
    Grouping with (NOLOCK)
WHERE     
        TrialBalanceIntID = {trialBalanceIntId} 
    AND GroupingIntID = '{EscapeSqlText(groupId)}'";   
 
                return accessDataLayer.GetConnDataSetCI(strSQL);

            } catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// DAL_MapAccountGroupingDelete
        /// </summary>
        /// <param name="groupIntId"></param>
        /// <param name="accountIntId"></param>
        /// <param name="trialBalanceIntId"></param>
        /// <param name="accessDataLayer"></param>
        public static void DAL_MapAccountGroupingDelete(string groupIntId, int accountIntId, int trialBalanceIntId, AccessDataLayer accessDataLayer)
        {
            try
            {

                // Removes the mapping between one account and one grouping in this trial balance.
                // The grouping id is sent as an escaped quoted literal, while the trial balance
                // and account ids go in as bare integers; named parameters make their order in the
                // text irrelevant.
                string sql = $@"
EXEC USP_TB_Bin_MapAccountGroupingDel 
    @i_iTrialBalanceIntID = {trialBalanceIntId},
    @i_iGroupingIntID = '{EscapeSqlText(groupIntId)}',
    @i_iAccountIntID = {accountIntId}";

                accessDataLayer.ExecuteStoredProcedureADODB(sql);
            }
            catch (Exception ex)
            {
                throw;
            }
            
        }

        /// <summary>
        /// DAL_ImportGroupInsert
        /// </summary>
        /// <param name="filePath"></param>
        /// <param name="trialBalanceIntId"></param>
        /// <param name="accessDataLayer"></param>
        public static void DAL_ImportGroupInsert(string filePath, int trialBalanceIntId, AccessDataLayer accessDataLayer)
        {
            try
            {
                // Hands the file path to the import procedure as an escaped literal together with
                // the tab-delimiter flag 'T'. DAL_MapAccountGroupingInsert sends the same three
                // arguments to a different procedure.
                string sql = $@"
Exec [USP_TB_Bin_ASCiiImportPKGroupsInsert] 
    @i_iTrialBalanceIntID  ={trialBalanceIntId},
    @i_sFilePath ='{EscapeSqlText(filePath)}',
    @i_cTabDelimiterFlg='T'";

                accessDataLayer.ExecuteStoredProcedureADODB(sql);
            }
            catch (Exception ex)
            {
                throw;
            }
            
        }

        /// <summary>
        /// DAL_MapAccountGroupingInsert
        /// </summary>
        /// <param name="filePath"></param>
        /// <param name="trialBalanceIntId"></param>
        /// <param name="accessDataLayer"></param>
        public static void DAL_MapAccountGroupingInsert(string filePath, int trialBalanceIntId, AccessDataLayer accessDataLayer)
        {
            try
            {
                // Builds the same arguments as DAL_ImportGroupInsert but calls the procedure that
                // imports the account-to-grouping mappings.
                string sql = $@"
Exec [USP_TB_Bin_ASCiiImportPKMapAccountGroupingInsert] 
    @i_iTrialBalanceIntID  ={trialBalanceIntId},
    @i_sFilePath ='{EscapeSqlText(filePath)}',
    @i_cTabDelimiterFlg='T'";

                accessDataLayer.ExecuteStoredProcedureADODB(sql);
            }
            catch (Exception ex)
            {
                throw;
            }
            
        }
        
        /// <summary>
        /// DAL_GetAccountsAssignedtoGroups
        /// </summary>
        /// <param name="groupId"></param>
        /// <param name="trialBalanceIntId"></param>
        /// <param name="accessDataLayer"></param>
        /// <returns></returns>
        public static DataSet DAL_GetAccountsAssignedtoGroups(string groupId, int trialBalanceIntId, AccessDataLayer accessDataLayer)
        {
            try
            {
                // The inner join matches on both AccountIntID and TrialBalanceIntID, so only
                // accounts of this trial balance that are mapped to the given grouping are
                // returned. These rows use the same UID, Account and Description names as
                // DAL_GetUnassignedAccounts and are ordered by the Account alias, which is
                // AccountCharNo.
                string strSQL = $@"
SELECT     
    ad.AccountIntID AS UID, 
    ad.AccountCharNo AS Account, 
    ad.Description
FROM 
    Account AS ad  with (NOLOCK) INNER JOIN
    MapAccountGrouping AS al  with (NOLOCK) ON 
            ad.AccountIntID = al.AccountIntID
        AND ad.TrialBalanceIntID = al.TrialBalanceIntID
Where 
        al.GroupingIntID = '{EscapeSqlText(groupId)}' 
    and ad.TrialBalanceIntID = {trialBalanceIntId} 
ORDER BY 
    Account ASC";

                return accessDataLayer.GetConnDataSetCI(strSQL);
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// DAL_GetBalanceTypePeriods
        /// </summary>
        /// <param name="balanceTypeId"></param>
        /// <param name="trialBalanceIntId"></param>
        /// <param name="accessDataLayer"></param>
        /// <returns></returns>
        public static DataSet DAL_GetBalanceTypePeriods(int balanceTypeId, int trialBalanceIntId, AccessDataLayer accessDataLayer)
        {
            try
            {
                // No column of luBalanceType is selected; the inner join only drops period
                // mappings whose BalanceTypeIntID has no row in that lookup table. The
                // Abbreviation column is returned under the alias Abbrev.
                string strSQL = $@"
SELECT     
    BalanceTypePeriodMapping.BalanceTypePeriodMappingIntID AS UID, 
    BalanceTypePeriodMapping.Description AS Name,
    BalanceTypePeriodMapping.Abbreviation AS Abbrev 
FROM 
    BalanceTypePeriodMapping  with (NOLOCK) INNER JOIN 
    luBalanceType  with (NOLOCK) ON 
        BalanceTypePeriodMapping.BalanceTypeIntID = luBalanceType.BalanceTypeIntID 
WHERE 
        BalanceTypePeriodMapping.BalanceTypeIntID ={balanceTypeId} 
    and BalanceTypePeriodMapping.trialbalanceintid = {trialBalanceIntId}";
                
                return accessDataLayer.GetConnDataSetCI(strSQL);
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// DAL_GetGroupingListTax
        /// </summary>
        /// <param name="groupListId"></param>
        /// <param name="trialBalanceIntId"></param>
        /// <param name="accessDataLayer"></param>
        /// <returns></returns>
        public static DataSet DAL_GetGroupingListTax(string groupListId, int trialBalanceIntId, AccessDataLayer accessDataLayer)
        {
            try
            {
                // The grouping list id is compared as an escaped quoted literal, and
                // TaxEntityNumber is returned under the alias iTax.
                string strSQL = $@"
SELECT 
    TaxEntityNumber AS iTax
From GroupingList with (NOLOCK) 
WHERE      
        TrialBalanceIntID = {trialBalanceIntId} 
    AND GroupingListIntID = '{EscapeSqlText(groupListId)}'"; 

                return accessDataLayer.GetConnDataSetCI(strSQL);
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// DAL_GetUnassignedAccountCount
        /// </summary>
        /// <param name="groupingListId"></param>
        /// <param name="trialBalanceIntId"></param>
        /// <param name="accessDataLayer"></param>
        /// <returns></returns>
        public static DataSet DAL_GetUnassignedAccountCount(int groupingListId, int trialBalanceIntId, AccessDataLayer accessDataLayer)
        {
            try
            {
                // Applies the same derived table, left join and IS NULL filter as
                // DAL_GetUnassignedAccounts, so the count equals the number of rows that method
                // returns. The two must be changed together to stay in step. The result is one row
                // with one unnamed column, which is 0 when every account is mapped within the
                // list.
                string strSQL = $@"
select 
    Count(a.AccountIntID)
from 
    account a with (NOLOCK) left outer merge join (
        select 
            AccountIntID, 
            g.GroupingIntID
        from 
            MapAccountGrouping m with (NOLOCK) inner merge join 
            Grouping g with (NOLOCK) on (  
                    m.TrialBalanceIntID = g.TrialBalanceIntID
                and   m.GroupingIntID = g.GroupingIntID
            )
        Where 
            g.groupinglistintid = {groupingListId} 
        and m.trialBalanceIntID = {trialBalanceIntId} 
        ) am on 
            a.accountintid = am.accountintid 
Where 
        A.trialBalanceIntID = {trialBalanceIntId} 
    and am.accountintid IS NULL";

                return accessDataLayer.GetConnDataSetCI(strSQL);
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// DAL_GetGroupsCount
        /// </summary>
        /// <param name="firstLevelIndex"></param>
        /// <param name="groupingListId"></param>
        /// <param name="trialBalanceIntId"></param>
        /// <param name="accessDataLayer"></param>
        /// <returns></returns>
        public static DataSet DAL_GetGroupsCount(string firstLevelIndex, int groupingListId, int trialBalanceIntId, AccessDataLayer accessDataLayer)
        {
            try
            {
                // Counts every grouping in the list whose FirstLevelIndex matches, whatever its
                // level. A level-1 entry and its subgroups share that index, so a parent with two
                // subgroups gives a count of 3.
                string strSQL = $@"
SELECT     
    Count(*)
From 
    Grouping with (NOLOCK)
Where 
        FirstLevelIndex = '{EscapeSqlText(firstLevelIndex)}' 
    And GroupingListIntID = {groupingListId} 
    And trialBalanceIntID = {trialBalanceIntId}";

                return accessDataLayer.GetConnDataSetCI(strSQL);
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// DAL_GetGroupingWithoutSequenceCount
        /// </summary>
        /// <param name="groupingListId"></param>
        /// <param name="trialBalanceIntId"></param>
        /// <param name="accessDataLayer"></param>
        /// <returns></returns>
        public static DataSet DAL_GetGroupingWithoutSequenceCount(int groupingListId, int trialBalanceIntId, AccessDataLayer accessDataLayer)
        {
            try
            {
                // Uses the same NULL-or-zero Sequence test as DAL_GetGroupsWithNoSequence, so this
                // count matches that method's row count. The first DAL_GroupingUpdate overload
                // writes Sequence 0, so a grouping it touches is counted here until
                // DAL_GroupingUpdateSequence gives it a nonzero value.
                string strSQL = $@"
select 
    count(*)  
from 
    grouping  with (NOLOCK)
Where 
        groupinglistintid = {groupingListId} 
    AND trialbalanceintid = {trialBalanceIntId} 
    AND (Sequence IS NULL OR Sequence = 0)";

                return accessDataLayer.GetConnDataSetCI(strSQL);
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// DAL_GetGroupsCount
        /// </summary>
        /// <param name="firstLevelIndex"></param>
        /// <param name="secondLevelIndex"></param>
        /// <param name="groupingListId"></param>
        /// <param name="trialBalanceIntId"></param>
        /// <param name="accessDataLayer"></param>
        /// <returns></returns>
        public static DataSet DAL_GetGroupsCount(string firstLevelIndex, string secondLevelIndex, int groupingListId, int trialBalanceIntId, AccessDataLayer accessDataLayer)
        {
            try
            {
                // Counts only exact first-and-second index pairs. A null secondLevelIndex is
                // written as an empty literal, and the equality test never matches a row whose
                // SecondLevelIndex is NULL, so level-1 rows are not counted by this overload.
                string strSQL = $@"
SELECT     
    Count(*)
From 
    Grouping with (NOLOCK)
Where 
        FirstLevelIndex = '{EscapeSqlText(firstLevelIndex)}' 
    AND SecondLevelIndex = '{EscapeSqlText(secondLevelIndex)}' 
    And GroupingListIntID = {groupingListId} 
    And trialBalanceIntID = {trialBalanceIntId}";

                return accessDataLayer.GetConnDataSetCI(strSQL);
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// DAL_GetMapAccountGrouping
        /// </summary>
        /// <param name="accountId"></param>
        /// <param name="groupingListId"></param>
        /// <param name="trialBalanceIntId"></param>
        /// <param name="accessDataLayer"></param>
        /// <returns></returns>
        public static DataSet DAL_GetMapAccountGrouping(int accountId, int groupingListId, int trialBalanceIntId, AccessDataLayer accessDataLayer)
        {
            try
            {
                // The join to Grouping is what limits the account's mappings to groupings of the
                // requested list. If the account is mapped to more than one grouping in that list,
                // one row comes back per grouping; if it is mapped to none, the table is empty.
                string strSQL = $@"
SELECT  
    m.GroupingIntID AS GroupingID
FROM
    MapAccountGrouping m  with (NOLOCK) INNER JOIN 
    Grouping g  with (NOLOCK) ON 
            m.TrialBalanceIntID = g.TrialBalanceIntID 
        AND m.GroupingIntID = g.GroupingIntID
Where 
        m.AccountIntID = {accountId} 
    AND g.GroupingListIntID = {groupingListId} 
    AND m.TrialBalanceIntID = {trialBalanceIntId}"; 

                return accessDataLayer.GetConnDataSetCI(strSQL);
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// DAL_GetGroupingSecondLevelIndex
        /// </summary>
        /// <param name="groupId"></param>
        /// <param name="trialBalanceIntId"></param>
        /// <param name="accessDataLayer"></param>
        /// <returns></returns>
        public static DataSet DAL_GetGroupingSecondLevelIndex(int groupId, int trialBalanceIntId, AccessDataLayer accessDataLayer)
        {
            try
            {
                // Takes the grouping id as an int and returns its SecondLevelIndex as RootID2; for
                // a level-1 grouping that value is NULL.
                string strSQL = $@"
SELECT     
    SecondLevelIndex AS RootID2
From 
    Grouping with (NOLOCK)
WHERE  
        GroupingIntID = {groupId} 
    AND TrialBalanceIntID = {trialBalanceIntId}";   

                return accessDataLayer.GetConnDataSetCI(strSQL);
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// DAL_GetGroup
        /// </summary>
        /// <param name="groupId"></param>
        /// <param name="trialBalanceIntId"></param>
        /// <param name="accessDataLayer"></param>
        /// <returns></returns>
        public static DataSet DAL_GetGroup(int groupId, int trialBalanceIntId, AccessDataLayer accessDataLayer)
        {
            try
            {
                // Returns both indexes, the option code and the name of one grouping in a single
                // row. DAL_SelectIndexByGroupId gives a narrower view of the same row.
                string strSQL = $@"
SELECT     
    FirstLevelIndex AS RootID1, 
    OptionCode,
    SecondLevelIndex AS RootID2, 
    Name
From 
    Grouping with (NOLOCK)
WHERE  
        GroupingIntID = {groupId}
    AND TrialBalanceIntID = {trialBalanceIntId}";

                return accessDataLayer.GetConnDataSetCI(strSQL);
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// DAL_GroupingUpdate
        /// </summary>
        /// <param name="firstLevelIndex"></param>
        /// <param name="groupId"></param>
        /// <param name="trialBalanceIntId"></param>
        /// <param name="accessDataLayer"></param>
        public static void DAL_GroupingUpdate(string firstLevelIndex, int groupId, int trialBalanceIntId, AccessDataLayer accessDataLayer)
        {
            try
            {
                // Turns the grouping into a level-1 entry by writing the new FirstLevelIndex,
                // setting SecondLevelIndex to NULL, Sequence to 0 and GroupingLevel to 1, with
                // each value's _ChgFlg set to 'T'. Afterwards the row is returned by DAL_GetGroups
                // and by the DAL_GetGroupId overload that tests SecondLevelIndex IS NULL. Because
                // Sequence is 0, it also shows up in DAL_GetGroupsWithNoSequence until
                // DAL_GroupingUpdateSequence sets it.
                string sql = $@"
exec USP_TB_Bin_GroupingUpd
    @i_iTrialBalanceIntID = {trialBalanceIntId},
    @i_iGroupingIntID = {groupId},
    @i_sFirstLevelIndex = '{EscapeSqlText(firstLevelIndex)}',
    @i_cFirstLevelIndex_ChgFlg = 'T',
    @i_sSecondLevelIndex = NULL,
    @i_cSecondLevelIndex_ChgFlg = 'T',
    @i_iSequence = 0,
    @i_cSequence_ChgFlg = 'T',
    @i_iGroupingLevel = 1,
    @i_cGroupingLevel_ChgFlg = 'T'";

                accessDataLayer.ExecuteStoredProcedureADODB(sql);
            }
            catch (Exception ex)
            {
                throw;
            }
            
        }

        /// <summary>
        /// DAL_GroupingUpdate
        /// </summary>
        /// <param name="firstLevelIndex"></param>
        /// <param name="secondLevelIndex"></param>
        /// <param name="taxSuffix"></param>
        /// <param name="bSendToTax"></param>
        /// <param name="optionCode"></param>
        /// <param name="groupId"></param>
        /// <param name="trialBalanceIntId"></param>
        /// <param name="accessDataLayer"></param>
        public static void DAL_GroupingUpdate(string firstLevelIndex, string secondLevelIndex, int taxSuffix, bool bSendToTax, string optionCode, int groupId, int trialBalanceIntId, AccessDataLayer accessDataLayer)
        {
            try
            {
                // Writes the grouping as a level-2 entry and also sets its tax return line,
                // send-to-tax flag and option code. The bool is turned into the flag text by
                // GlobalFunctions.ConvertToTorF. Sequence is neither sent nor flagged here, so it
                // keeps its current value.
                string sql = $@"
exec USP_TB_Bin_GroupingUpd
    @i_iTrialBalanceIntID = {trialBalanceIntId},
    @i_iGroupingIntID = {groupId},
    @i_sFirstLevelIndex = '{EscapeSqlText(firstLevelIndex)}',
    @i_cFirstLevelIndex_ChgFlg = 'T',
    @i_sSecondLevelIndex = '{EscapeSqlText(secondLevelIndex)}',
    @i_cSecondLevelIndex_ChgFlg = 'T',
    @i_iGroupingLevel = 2,
    @i_cGroupingLevel_ChgFlg = 'T',
    @i_iLineNumInTaxReturn = {taxSuffix},
    @i_cLineNumInTaxReturn_ChgFlg = 'T',
    @i_cSendDataToTaxFlg = '{GlobalFunctions.ConvertToTorF(bSendToTax)}',
    @i_cSendDataToTaxFlg_ChgFlg = 'T',
    @i_sOptionCode = '{EscapeSqlText(optionCode)}',
    @i_cOptionCode_ChgFlg = 'T'";

                accessDataLayer.ExecuteStoredProcedureADODB(sql);
            }
            catch (Exception ex)
            {
                throw;
            }
            
        }

        /// <summary>
        /// DAL_GroupingUpdate
        /// </summary>
        /// <param name="firstLevelIndex"></param>
        /// <param name="secondLevelIndex"></param>
        /// <param name="taxSuffix"></param>
        /// <param name="optionCode"></param>
        /// <param name="groupId"></param>
        /// <param name="trialBalanceIntId"></param>
        /// <param name="accessDataLayer"></param>
        public static void DAL_GroupingUpdate(string firstLevelIndex, string secondLevelIndex, int taxSuffix, string optionCode, int groupId, int trialBalanceIntId, AccessDataLayer accessDataLayer)
        {
            try
            {
                // Matches the previous overload except that the send-to-tax flag and its _ChgFlg
                // are omitted. The arguments are named, so their different order in this text has
                // no effect.
                string sql = $@"
exec USP_TB_Bin_GroupingUpd
    @i_iTrialBalanceIntID = {trialBalanceIntId},
    @i_iGroupingIntID = {groupId},
    @i_sFirstLevelIndex = '{EscapeSqlText(firstLevelIndex)}',
    @i_cFirstLevelIndex_ChgFlg = 'T',
    @i_sSecondLevelIndex = '{EscapeSqlText(secondLevelIndex)}',
    @i_cSecondLevelIndex_ChgFlg = 'T',
    @i_sOptionCode = '{EscapeSqlText(optionCode)}',
    @i_cOptionCode_ChgFlg = 'T',
    @i_iLineNumInTaxReturn = {taxSuffix},
    @i_cLineNumInTaxReturn_ChgFlg = 'T',
    @i_iGroupingLevel = 2,
    @i_cGroupingLevel_ChgFlg = 'T'";

                accessDataLayer.ExecuteStoredProcedureADODB(sql);
            }
            catch (Exception ex)
            {
                throw;
            }
            
        }

        /// <summary>
        /// DAL_GroupingUpdateSequence
        /// </summary>
        /// <param name="sequence"></param>
        /// <param name="groupId"></param>
        /// <param name="trialBalanceIntId"></param>
        /// <param name="accessDataLayer"></param>
        public static void DAL_GroupingUpdateSequence(int sequence, int groupId, int trialBalanceIntId, AccessDataLayer accessDataLayer)
        {
            try
            {
                // Sends only Sequence and its _ChgFlg, so the grouping's indexes, level and tax
                // fields are left out of this call. A nonzero value takes the grouping out of the
                // no-sequence queries.
                string sql = $@"
exec USP_TB_Bin_GroupingUpd
    @i_iTrialBalanceIntID = {trialBalanceIntId},
    @i_iGroupingIntID = {groupId},
    @i_iSequence = {sequence},
    @i_cSequence_ChgFlg = 'T'";

                accessDataLayer.ExecuteStoredProcedureADODB(sql);
            }
            catch (Exception ex)
            {
                throw;
            }
            
        }

        /// <summary>
        /// DAL_GetInValidGroupingforNFP
        /// </summary>
        /// <param name="groupingListId"></param>
        /// <param name="trialBalanceIntId"></param>
        /// <param name="accessDataLayer"></param>
        /// <returns></returns>
        public static DataSet DAL_GetInValidGroupingforNFP(int groupingListId, int trialBalanceIntId, AccessDataLayer accessDataLayer)
        {
            try
            {
                // CHARINDEX returns a 1-based position, or 0 when the character is absent, so each
                // >0 test means the character is present anywhere in FirstLevelIndex. Both tests
                // must hold, in either order: Cash (net) and )x( match, while Cash ( does not.
                string strSQL = $@"
SELECT 
    Grouping.FirstLevelIndex AS RootID1 
FROM 
    Grouping with (NOLOCK)
WHERE 
    (
            (CHARINDEX('(',Grouping.FirstLevelIndex )>0)  
        AND (CHARINDEX(')',Grouping.FirstLevelIndex)>0)
    )  
    AND TrialBalanceIntID = {trialBalanceIntId} 
    AND GroupingListIntID = {groupingListId}";  

                return accessDataLayer.GetConnDataSetCI(strSQL);
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// DAL_MoveOrphanedGroupingsToFirstLevel
        /// </summary>
        /// <param name="groupingListId"></param>
        /// <param name="trialBalanceIntId"></param>
        /// <param name="accessDataLayer"></param>
        public static void DAL_MoveOrphanedGroupingsToFirstLevel(int groupingListId, int trialBalanceIntId, AccessDataLayer accessDataLayer)
        {
            try
            {
                // Runs the orphan move for one grouping list in one trial balance and returns
                // nothing; afterwards, callers re-query with DAL_GetGroups or DAL_GetSubGroups to
                // see the result.
                string sql = $@"
EXEC USP_TB_Bin_MoveOrphanedGroupingsToFirstLevel
    @i_iTrialBalanceIntID = {trialBalanceIntId},
    @i_iGroupingListIntID = {groupingListId}";

                accessDataLayer.ExecuteStoredProcedureADODB(sql);
            }
            catch (Exception ex)
            {
                throw;
            }
            
        }

        /// <summary>
        /// DAL_GetGroups
        /// </summary>
        /// <param name="groupingListId"></param>
        /// <param name="trialBalanceId"></param>
        /// <param name="accessDataLayer"></param>
        /// <returns></returns>
        public static DataSet DAL_GetGroups(int groupingListId, int trialBalanceId, AccessDataLayer accessDataLayer)
        {
            try
            {
                // After the groupingLevel = 1 filter, the first ORDER BY key is constant, so rows
                // are ordered by Sequence and then FirstLevelIndex. SQL Server sorts NULL first in
                // ascending order, so unsequenced groups come before sequenced ones.
                string strSQL = $@"
Select 
    FirstLevelIndex as RootID1, 
    Sequence, 
    GroupingIntID 
FROM 
    Grouping with (NOLOCK) 
WHERE 
        groupingLevel = 1
    AND GroupingListIntID = {groupingListId} 
    AND TrialBalanceIntID = {trialBalanceId} 
ORDER BY 
    groupingLevel,
    Sequence,
    FirstLevelIndex";

                return accessDataLayer.GetConnDataSetCI(strSQL);
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// DAL_GetSubGroups
        /// </summary>
        /// <param name="firstLevelIndex"></param>
        /// <param name="iGroupingList"></param>
        /// <param name="trialBalanceId"></param>
        /// <param name="accessDataLayer"></param>
        /// <returns></returns>
        public static DataSet DAL_GetSubGroups(string firstLevelIndex, int iGroupingList, int trialBalanceId, AccessDataLayer accessDataLayer)
        {
            try
            {
                // Returns the level-2 children of one parent. This uses the same ordering as
                // DAL_GetGroups but breaks Sequence ties by SecondLevelIndex.
                string strSQL = $@"
Select 
    FirstLevelIndex as RootID1, 
    SecondLevelIndex as RootID2, 
    Sequence, 
    GroupingIntID 
FROM 
    Grouping with (NOLOCK)
WHERE 
        groupingLevel = 2
    AND FirstLevelIndex = '{EscapeSqlText(firstLevelIndex)}' 
    AND GroupingListIntID = {iGroupingList} 
    AND TrialBalanceIntID = {trialBalanceId} 
ORDER BY 
    groupingLevel,
    Sequence,
    SecondLevelIndex";

                return accessDataLayer.GetConnDataSetCI(strSQL);
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// DAL_GetGroupingMaxSequence
        /// </summary>
        /// <param name="groupingListId"></param>
        /// <param name="trialBalanceId"></param>
        /// <param name="accessDataLayer"></param>
        /// <returns></returns>
        public static DataSet DAL_GetGroupingMaxSequence(int groupingListId, int trialBalanceId, AccessDataLayer accessDataLayer)
        {
            try
            {
                // Takes the maximum over both levels of the list. It always yields exactly one
                // row, whose MaxSequence is NULL when the list has no groupings or none has a
                // sequence; for sequences 1, 4 and 2, the result is 4.
                string strSQL = $@"
SELECT     
    MAX(Sequence) AS MaxSequence
From 
    Grouping with (NOLOCK)
WHERE
        TrialBalanceIntID = {trialBalanceId} 
    AND GroupingListIntID = {groupingListId}";

                return accessDataLayer.GetConnDataSetCI(strSQL);
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// DAL_GetGroupingMaxSequence
        /// </summary>
        /// <param name="firstLevelIndex"></param>
        /// <param name="groupingListId"></param>
        /// <param name="trialBalanceId"></param>
        /// <param name="accessDataLayer"></param>
        /// <returns></returns>
        public static DataSet DAL_GetGroupingMaxSequence(string firstLevelIndex, int groupingListId, int trialBalanceId, AccessDataLayer accessDataLayer)
        {
            try
            {
                // The SecondLevelIndex IS NOT NULL test limits the maximum to the parent's
                // children, so the parent's own Sequence is excluded. As with the other overload,
                // a parent with no sequenced children gives one row with NULL.
                string strSQL = $@"
SELECT     
    MAX(Sequence) AS MaxSequence
From 
    Grouping with (NOLOCK)
WHERE
        TrialBalanceIntID = {trialBalanceId} 
    AND FirstLevelIndex =  '{EscapeSqlText(firstLevelIndex)}'
    AND SecondLevelIndex is not NULL
    AND GroupingListIntID = {groupingListId}";

                return accessDataLayer.GetConnDataSetCI(strSQL);
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// DAL_GetGroupsWithNoSequence
        /// </summary>
        /// <param name="groupingListId"></param>
        /// <param name="trialBalanceId"></param>
        /// <param name="accessDataLayer"></param>
        /// <returns></returns>
        public static DataSet DAL_GetGroupsWithNoSequence(int groupingListId, int trialBalanceId, AccessDataLayer accessDataLayer)
        {
            try
            {
                // Returns rows of both levels, ordered by FirstLevelIndex and then
                // SecondLevelIndex. Because NULL sorts first, a level-1 row comes before its own
                // children.
                string strSQL = $@"
Select 
    FirstLevelIndex as RootID1, 
    SecondLevelIndex as RootID2, 
    Sequence, 
    GroupingIntID 
FROM 
    Grouping with (NOLOCK) 
WHERE 
        (Sequence is NULL or Sequence = 0)
    AND GroupingListIntID = {groupingListId} 
    AND TrialBalanceIntID = {trialBalanceId} 
ORDER BY 
    FirstLevelIndex, 
    SecondLevelIndex";

                return accessDataLayer.GetConnDataSetCI(strSQL);
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// DAL_GetGroupId
        /// </summary>
        /// <param name="firstLevelIndex"></param>
        /// <param name="secondLevelIndex"></param>
        /// <param name="groupingListId"></param>
        /// <param name="trialBalanceId"></param>
        /// <param name="accessDataLayer"></param>
        /// <returns></returns>
        public static DataSet DAL_GetGroupId(string firstLevelIndex, string secondLevelIndex, int groupingListId, int trialBalanceId, AccessDataLayer accessDataLayer)
        {
            try
            {
                // Finds a level-2 grouping by its exact index pair. A null secondLevelIndex is
                // written as an empty literal, which never matches a NULL column, so level-1 rows
                // need the other overload.
                string strSQL = $@"
SELECT 
    GroupingIntID as UID
From 
    Grouping with (NOLOCK)
Where 
        GroupingListIntID = {groupingListId} 
    AND FirstLevelIndex ='{EscapeSqlText(firstLevelIndex)}' 
    AND SecondLevelIndex ='{EscapeSqlText(secondLevelIndex)}' 
    And trialBalanceIntID = {trialBalanceId}";

                return accessDataLayer.GetConnDataSetCI(strSQL);
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// DAL_GetGroupId
        /// </summary>
        /// <param name="firstLevelIndex"></param>
        /// <param name="groupingListId"></param>
        /// <param name="trialBalanceId"></param>
        /// <param name="accessDataLayer"></param>
        /// <returns></returns>
        public static DataSet DAL_GetGroupId(string firstLevelIndex, int groupingListId, int trialBalanceId, AccessDataLayer accessDataLayer)
        {
            try
            {
                // The SecondLevelIndex IS NULL test selects the level-1 row for this
                // FirstLevelIndex and leaves out its children, which share the same
                // FirstLevelIndex.
                string strSQL = $@"
SELECT     
    GroupingIntID AS UID
From 
    Grouping with (NOLOCK)
Where 
        FirstLevelIndex = '{EscapeSqlText(firstLevelIndex)}' 
    AND SecondLevelIndex IS NULL
    And GroupingListIntID = {groupingListId} 
    And trialBalanceIntID = {trialBalanceId}"; 

                return accessDataLayer.GetConnDataSetCI(strSQL);
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// DAL_MapAccountGroupingUpdate
        /// </summary>
        /// <param name="groupId"></param>
        /// <param name="accountId"></param>
        /// <param name="newGroupId"></param>
        /// <param name="newAccountId"></param>
        /// <param name="trialBalanceIntId"></param>
        /// <param name="accessDataLayer"></param>
        public static void DAL_MapAccountGroupingUpdate(int groupId, int accountId, int newGroupId, int newAccountId, int trialBalanceIntId, AccessDataLayer accessDataLayer)
        {
            try
            {
                // The old grouping and account ids identify the existing mapping, and the new pair
                // gives its replacement. To move an account to another grouping, pass the same
                // account id in both account arguments.
                string sql = $@"
EXEC USP_TB_Bin_MapAccountGroupingUpd
    @i_iTrialBalanceIntID = {trialBalanceIntId},
    @i_iGroupingIntID = {groupId},
    @i_iAccountIntID = {accountId},
    @i_iNewGroupingIntID = {newGroupId},
    @i_iNewAccountIntID = {newAccountId}";

                accessDataLayer.ExecuteStoredProcedureADODB(sql);
            }
            catch (Exception ex)
            {
                throw;
            }
            
        }

        /// <summary>
        /// DAL_SelectIndexByGroupId
        /// </summary>
        /// <param name="level"></param>
        /// <param name="groupId"></param>
        /// <param name="trialBalanceId"></param>
        /// <param name="accessDataLayer"></param>
        /// <returns></returns>
        public static DataSet DAL_SelectIndexByGroupId(int level, int groupId, int trialBalanceId, AccessDataLayer accessDataLayer)
        {
            try
            {
                // Level 1 selects SecondLevelIndex, and any other level selects FirstLevelIndex;
                // for example, level 2 returns FirstLevelIndex. Either column comes back under the
                // alias RootID1, so callers read the same name whichever level they pass. The
                // surrounding spaces in the column text make no difference to the SQL.
                string strIndex = level == 1 ? " SecondLevelIndex " : "FirstLevelIndex ";

                string strSQL = $@"
SELECT 
    {strIndex} AS RootID1, 
    Name 
FROM 
    Grouping with (NOLOCK)
WHERE 
        GroupingIntID = {groupId} 
    AND trialBalanceIntID = {trialBalanceId}";

                return accessDataLayer.GetConnDataSetCI(strSQL);
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// DAL_GetAccount
        /// </summary>
        /// <param name="accountId"></param>
        /// <param name="trialBalanceId"></param>
        /// <param name="accessDataLayer"></param>
        /// <returns></returns>
        public static DataSet DAL_GetAccount(int accountId, int trialBalanceId, AccessDataLayer accessDataLayer)
        {
            try
            {
                // Returns the account number under the alias Account together with its
                // description; an empty table means no account has that id in this trial balance.
                string strSQL = $@"
SELECT     
    AccountCharNo AS Account, 
    Description
From 
    Account with (NOLOCK)
Where 
        AccountIntID = {accountId} 
    And TrialBalanceIntID = {trialBalanceId}"; 

                return accessDataLayer.GetConnDataSetCI(strSQL);
            }
            catch (Exception ex)
            {
                throw;
            }
        }
    }
}
