/*
 * Loads trial balance report data from SQL Server for six report shapes: fund-level unclassified
 * reports by subgroup and by account detail, three journal entry listings with different
 * orderings, and a top-level unclassified group report. Each loader gets the selected groups,
 * funds, balance types or journal entry types from the Get...InString helpers, and uses the
 * instance fields tbIntID, groupinglistintid, columnViewID and showTotalColumnOnly. Grouping
 * structure comes from inline SQL and is handed to the Set... methods. Balances and journal
 * entries come from stored procedures; journal entry rows are stored in a DataStoreList under
 * "ALLJES". Every loader traces any exception and rethrows it.
 */
namespace Galdalin.TrialBalance.Reports.Engine.Data
{
    using Galdalin.CommonLibrary.Tracing;
    using Galdalin.TrialBalance.Reports.Interfaces;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.SqlClient;
    using System.Linq;
    using Galdalin.TrialBalance.Reports.CommonLibrary;

    public partial class ReportEngineData : SQLDAL, IDataSource, IDisposable
    {
        /// <summary>
        /// Builds the fund-by-subgroup view in three steps. It first reads a grouping/fund list
        /// with account counts, which SetGroupSubGroups, SetGroupFunds and SetSubGroupFunds use to
        /// build their structures. It then requests balances per group, subgroup and fund, and
        /// finally net income.
        /// </summary>
        private void LoadAllDataSetForFundUnClassfiedSubGroup()
        {
            try
            {
                // groupString and fundString are inserted directly after IN in the SQL text below,
                // so each must already be a parenthesised SQL list. The same strings are also
                // passed unchanged to the stored procedures as parameter values.
                string groupString = this.GetGroupParamInString();
                string fundString = this.GetFundParamInString();
                string balanceTypeString = this.GetBalanceTypeInString();
                string strSQLCmd = string.Empty;
                // The inner set x is a UNION of two branches. The first joins each grouping
                // through its mapped accounts to their funds, and the fund join matches only funds
                // in fundString. The second gives each grouping once with a null fund. UNION drops
                // duplicates, so a grouping whose accounts are all in unselected funds yields a
                // single null-fund row. x is then left-joined to mapped-account counts per
                // FirstLevelIndex and SecondLevelIndex. COALESCE to '' lets a null
                // SecondLevelIndex match. Example: group A, no subgroup, accounts in selected
                // funds 1 and 2, gives three rows (fund 1, fund 2, null fund), each with
                // CountAccount 2.
                strSQLCmd = string.Concat(new object[] { "select GroupingIntID, Name, x.FirstLevelIndex, x.SecondLevelIndex ,COALESCE(CountAccount, 0) AS CountAccount, CAST((CASE WHEN x.SecondLevelIndex IS NULL THEN NULL ELSE GroupingIntID END) AS VarChar(Max)) as SubGroupingIntID,funddesc, CAST(fundintid AS VarChar(Max)) as fundintid,  fundcharid from ( select  a.GroupingIntID, a.Name, a.FirstLevelIndex, a.SecondLevelIndex, a.Sequence , f.Description as funddesc, f.FundIntID as fundintid, f.FundCharID as fundcharid from Grouping a left outer  join MapAccountGrouping m1 on (a.TrialBalanceIntID = m1.TrialBalanceIntID and a.GroupingIntID = m1.GroupingIntID ) left outer  join Account act on (act.TrialBalanceIntID = m1.TrialBalanceIntID and act.AccountIntID = m1.AccountIntID ) Left outer join Fund f on ( f.TrialBalanceIntID = act.TrialBalanceIntID and f.FundIntID = act.FundIntID and f.FundIntID IN  ", fundString, ") where a.TrialBalanceIntID = ", this.tbIntID, " and a.GroupingListIntID = ", this.groupinglistintid, "  and FirstLevelIndex in ", groupString, " GROUP BY a.GroupingIntID, a.Name, a.FirstLevelIndex, a.SecondLevelIndex, a.Sequence ,  f.Description , f.FundIntID , fundcharid union select  a.GroupingIntID, a.Name, a.FirstLevelIndex, a.SecondLevelIndex, a.Sequence , NULL as funddesc, NULL as fundintid, NULL as fundcharid from Grouping a where a.FirstLevelIndex in ", groupString, " and a.TrialBalanceIntID = ", this.tbIntID, " and a.GroupingListIntID = ", this.groupinglistintid, " GROUP BY a.GroupingIntID, a.Name, a.FirstLevelIndex, a.SecondLevelIndex, a.Sequence  ) x left outer join ( select Firstlevelindex, ag.SecondLevelIndex,  SUM(CASE WHEN m.AccountIntID IS NULL THEN 0 ELSE 1 END) AS CountAccount from Grouping ag left outer join MapAccountGrouping m on (ag.TrialBalanceIntID = m.TrialBalanceIntID and ag.GroupingIntID = m.GroupingIntID ) where FirstLevelIndex in ", groupString, " and ag.TrialBalanceIntID = ", this.tbIntID, " and ag.GroupingListIntID = ", this.groupinglistintid, " group by Firstlevelindex, ag.SecondLevelIndex ) g on (x.FirstLevelIndex= g.FirstLevelIndex AND COALESCE(x.SecondLevelIndex, '') = COALESCE(g.SecondLevelIndex, '') )  order by Sequence " });
                // Rows come back ordered by Grouping.Sequence. SubGroupingIntID repeats
                // GroupingIntID only when SecondLevelIndex is present and is null for first-level
                // rows. The ids are cast to VarChar(Max), so they arrive as strings.
                DataTable tableBalance = this.GetDataSet(new QueryReturn(strSQLCmd, "GROUPS")).Tables[0];
                // All three Set calls read this same GROUPS table. Later assignments to
                // tableBalance point the variable at new tables and leave the one passed here
                // unchanged.
                this.SetGroupSubGroups(tableBalance);
                this.SetGroupFunds(tableBalance);
                this.SetSubGroupFunds(tableBalance);
                // The balance procedure takes its flags as single characters 'T' or 'F'. Here the
                // group and balance-type filters are on, and i_cFundInColumn is 'F', so funds do
                // not become columns.
                strSQLCmd = "USP_TB_Bin_TBFundReportSelectByGroupAndSubGroup";
                SqlParameter i_iTrialBalanceIntID = new SqlParameter("i_iTrialBalanceIntID", this.tbIntID);
                SqlParameter i_iGroupingListIntID = new SqlParameter("i_iGroupingListIntID", this.groupinglistintid);
                SqlParameter i_iViewIntID = new SqlParameter("i_iViewIntID", this.columnViewID);
                SqlParameter i_cFilterByFirstLevelIndexFlg = new SqlParameter("i_cFilterByFirstLevelIndexFlg", 'T');
                SqlParameter i_sFirstLevelIndexList = new SqlParameter("i_sFirstLevelIndexList", groupString);
                SqlParameter i_cFilterByBalanceTypePeriodFlg = new SqlParameter("i_cFilterByBalanceTypePeriodFlg", 'T');
                SqlParameter i_sBalanceTypePeriodMappingIntIDList = new SqlParameter("i_sBalanceTypePeriodMappingIntIDList", balanceTypeString);
                SqlParameter i_cFundInColumn = new SqlParameter("i_cFundInColumn", 'F');
                SqlParameter i_sFundIntIDs = new SqlParameter("i_sFundIntIDs", fundString);
                // Fund columns are hidden ('T') only when showTotalColumnOnly is true; otherwise
                // 'F'.
                SqlParameter i_sHideFundColumns = new SqlParameter("i_sHideFundColumns", this.showTotalColumnOnly ? 'T' : 'F');
                SqlParameter[] parameters = new SqlParameter[] { i_iTrialBalanceIntID, i_iGroupingListIntID, i_iViewIntID, i_cFilterByFirstLevelIndexFlg, i_sFirstLevelIndexList, i_cFilterByBalanceTypePeriodFlg, i_sBalanceTypePeriodMappingIntIDList, i_cFundInColumn, i_sFundIntIDs, i_sHideFundColumns };
                tableBalance = this.GetDataSetUsingStoredProcedure(new QueryReturn(strSQLCmd, "BALANCE", parameters)).Tables[0];
                // Assigning a DataTable primary key throws if any row repeats the
                // (FirstLevelIndex, SecondLevelIndex, SubGroupFundCharID) combination or has a
                // null in one of those columns. It also throws if a named column is absent from
                // the result. Once set, the key enables Rows.Find on these three values.
                DataColumn[] columnArray = new DataColumn[] { tableBalance.Columns["FirstLevelIndex"], tableBalance.Columns["SecondLevelIndex"], tableBalance.Columns["SubGroupFundCharID"] };
                tableBalance.PrimaryKey = columnArray;
                // Net income is requested with the group filter off: i_cFilterByFirstLevelIndexFlg
                // is 'F' and the list parameter carries the four-character text "NULL", not a
                // database null. This procedure also takes i_cIncludeFundType and
                // i_cIncludeFundSubType, both 'F'.
                strSQLCmd = "USP_TB_Bin_TBReportSelectNetIncome";
                i_iTrialBalanceIntID = new SqlParameter("i_iTrialBalanceIntID", this.tbIntID);
                i_iGroupingListIntID = new SqlParameter("i_iGroupingListIntID", this.groupinglistintid);
                i_iViewIntID = new SqlParameter("i_iViewIntID", this.columnViewID);
                i_cFilterByFirstLevelIndexFlg = new SqlParameter("i_cFilterByFirstLevelIndexFlg", 'F');
                i_sFirstLevelIndexList = new SqlParameter("i_sFirstLevelIndexList", "NULL");
                i_cFilterByBalanceTypePeriodFlg = new SqlParameter("i_cFilterByBalanceTypePeriodFlg", 'T');
                i_sBalanceTypePeriodMappingIntIDList = new SqlParameter("i_sBalanceTypePeriodMappingIntIDList", balanceTypeString);
                i_cFundInColumn = new SqlParameter("i_cFundInColumn", 'F');
                i_sFundIntIDs = new SqlParameter("i_sFundIntIDs", fundString);
                i_sHideFundColumns = new SqlParameter("i_sHideFundColumns", this.showTotalColumnOnly ? 'T' : 'F');
                SqlParameter i_cIncludeFundType = new SqlParameter("i_cIncludeFundType", 'F');
                SqlParameter i_cIncludeFundSubType = new SqlParameter("i_cIncludeFundSubType", 'F');
                parameters = new SqlParameter[] { i_iTrialBalanceIntID, i_iGroupingListIntID, i_iViewIntID, i_cFilterByFirstLevelIndexFlg, i_sFirstLevelIndexList, i_cFilterByBalanceTypePeriodFlg, i_sBalanceTypePeriodMappingIntIDList, i_cFundInColumn, i_sFundIntIDs, i_sHideFundColumns, i_cIncludeFundType, i_cIncludeFundSubType };
                tableBalance = this.GetDataSetUsingStoredProcedure(new QueryReturn(strSQLCmd, "NETINCOME", parameters)).Tables[0];
            }
            catch (Exception exception)
            {
                // The exception is traced, then the bare throw rethrows the same exception object
                // with its original stack trace, so the caller still sees the failure.
                GaldalinTrace.WriteException(exception);
                throw;
            }
        }

        /// <summary>
        /// Does the same grouping/fund load as the subgroup variant, then adds account-level
        /// detail. It loads accounts per grouping and fund, then balances per account and fund. It
        /// groups journal entry rows by account into JERowsList, and finally requests net income.
        /// </summary>
        private void LoadAllDataSetForFundUnClassifiedDetails()
        {
            try
            {
                string groupString = this.GetGroupParamInString();
                string fundString = this.GetFundParamInString();
                string balanceTypeString = this.GetBalanceTypeInString();
                string strSQLCmd = string.Empty;
                // tableBalance and columnArray are declared up front and reused for each result in
                // turn.
                DataTable tableBalance = null;
                DataColumn[] columnArray = null;
                // Differs from the subgroup query by returning SecondLevelIndex as '' instead of
                // null, which matches the accounts query below that coalesces the same way. The
                // count subquery also qualifies its FirstLevelIndex filter with ag.
                // SubGroupingIntID still tests the raw x.SecondLevelIndex, so it stays null for
                // first-level rows.
                strSQLCmd = string.Concat(new object[] { "select GroupingIntID, Name, x.FirstLevelIndex, COALESCE(x.SecondLevelIndex,'') as SecondLevelIndex ,COALESCE(CountAccount, 0) AS CountAccount, CAST((CASE WHEN x.SecondLevelIndex IS NULL THEN NULL ELSE GroupingIntID END) AS VarChar(Max)) as SubGroupingIntID,funddesc, CAST(fundintid AS VarChar(Max)) as fundintid,  fundcharid from ( select  a.GroupingIntID, a.Name, a.FirstLevelIndex, a.SecondLevelIndex, a.Sequence , f.Description as funddesc, f.FundIntID as fundintid, f.FundCharID as fundcharid from Grouping a left outer  join MapAccountGrouping m1 on (a.TrialBalanceIntID = m1.TrialBalanceIntID and a.GroupingIntID = m1.GroupingIntID ) left outer  join Account act on (act.TrialBalanceIntID = m1.TrialBalanceIntID and act.AccountIntID = m1.AccountIntID ) Left outer join Fund f on ( f.TrialBalanceIntID = act.TrialBalanceIntID and f.FundIntID = act.FundIntID and f.FundIntID IN  ", fundString, ") where a.TrialBalanceIntID = ", this.tbIntID, " and a.GroupingListIntID = ", this.groupinglistintid, "  and FirstLevelIndex in ", groupString, " GROUP BY a.GroupingIntID, a.Name, a.FirstLevelIndex, a.SecondLevelIndex, a.Sequence ,  f.Description , f.FundIntID , fundcharid union select  a.GroupingIntID, a.Name, a.FirstLevelIndex, a.SecondLevelIndex, a.Sequence , NULL as funddesc, NULL as fundintid, NULL as fundcharid from Grouping a where a.FirstLevelIndex in ", groupString, " and a.TrialBalanceIntID = ", this.tbIntID, " and a.GroupingListIntID = ", this.groupinglistintid, " GROUP BY a.GroupingIntID, a.Name, a.FirstLevelIndex, a.SecondLevelIndex, a.Sequence  ) x left outer join ( select Firstlevelindex, ag.SecondLevelIndex,  SUM(CASE WHEN m.AccountIntID IS NULL THEN 0 ELSE 1 END) AS CountAccount from Grouping ag left outer join MapAccountGrouping m on (ag.TrialBalanceIntID = m.TrialBalanceIntID and ag.GroupingIntID = m.GroupingIntID ) where ag.FirstLevelIndex in ", groupString, " and ag.TrialBalanceIntID = ", this.tbIntID, " and ag.GroupingListIntID = ", this.groupinglistintid, " group by Firstlevelindex, ag.SecondLevelIndex ) g on (x.FirstLevelIndex= g.FirstLevelIndex AND COALESCE(x.SecondLevelIndex, '') = COALESCE(g.SecondLevelIndex, '') )  order by Sequence " });
                tableBalance = this.GetDataSet(new QueryReturn(strSQLCmd, "GROUPS")).Tables[0];
                this.SetGroupSubGroups(tableBalance);
                this.SetGroupFunds(tableBalance);
                this.SetSubGroupFunds(tableBalance);
                // SetGroupSubGroupNone appears only in this detail loader, after the three shared
                // Set calls, and reads the same GROUPS table.
                this.SetGroupSubGroupNone(tableBalance);
                // Lists every grouping in the grouping list, left-joined to its mapped accounts
                // and their funds, with no group or fund filter. Groupings without accounts
                // therefore still appear, with null account and fund columns. Rows are ordered by
                // AccountCharNo, and SQL Server sorts nulls first in ascending order.
                strSQLCmd = string.Concat(new object[] { "select a.GroupingIntID, a.FirstLevelIndex, COALESCE(a.SecondLevelIndex,'') as SecondLevelIndex, b.AccountCharNo,b.AccountIntID, b.Description, d.FundIntID as fundintid, d.FundCharId from Grouping a LEFT OUTER JOIN dbo.MapAccountGrouping c ON (a.GroupingIntID = c.GroupingIntID and a.TrialBalanceIntID = c.TrialBalanceIntID) LEFT OUTER JOIN dbo.Account b ON (b.TrialBalanceIntID = a.TrialBalanceIntID and b.AccountIntID = c.AccountIntID) LEFT OUTER JOIN dbo.Fund d ON (d.TrialBalanceIntID = a.TrialBalanceIntID and d.FundIntID = b.FundIntID) where a.GroupingListIntID = ", this.groupinglistintid, " and a.TrialBalanceIntID = ", this.tbIntID, " order by b.AccountCharNo" });
                tableBalance = this.GetDataSet(new QueryReturn(strSQLCmd, "ACCOUNTS")).Tables[0];
                // This ACCOUNTS table feeds the group, subgroup and fund account setters in turn.
                this.SetGroupAccounts(tableBalance);
                this.SetSubGroupAccounts(tableBalance);
                this.SetFundAccounts(tableBalance);
                // Account-level balance procedure, called with the same ten parameter names and
                // values as the subgroup balance call; only the procedure name differs.
                strSQLCmd = "USP_TB_Bin_TBFundReportSelectByGroupSubGroupAccount";
                SqlParameter i_iTrialBalanceIntID = new SqlParameter("i_iTrialBalanceIntID", this.tbIntID);
                SqlParameter i_iGroupingListIntID = new SqlParameter("i_iGroupingListIntID", this.groupinglistintid);
                SqlParameter i_iViewIntID = new SqlParameter("i_iViewIntID", this.columnViewID);
                SqlParameter i_cFilterByFirstLevelIndexFlg = new SqlParameter("i_cFilterByFirstLevelIndexFlg", 'T');
                SqlParameter i_sFirstLevelIndexList = new SqlParameter("i_sFirstLevelIndexList", groupString);
                SqlParameter i_cFilterByBalanceTypePeriodFlg = new SqlParameter("i_cFilterByBalanceTypePeriodFlg", 'T');
                SqlParameter i_sBalanceTypePeriodMappingIntIDList = new SqlParameter("i_sBalanceTypePeriodMappingIntIDList", balanceTypeString);
                SqlParameter i_cFundInColumn = new SqlParameter("i_cFundInColumn", 'F');
                SqlParameter i_sFundIntIDs = new SqlParameter("i_sFundIntIDs", fundString);
                SqlParameter i_sHideFundColumns = new SqlParameter("i_sHideFundColumns", this.showTotalColumnOnly ? 'T' : 'F');
                SqlParameter[] parameters = new SqlParameter[] { i_iTrialBalanceIntID, i_iGroupingListIntID, i_iViewIntID, i_cFilterByFirstLevelIndexFlg, i_sFirstLevelIndexList, i_cFilterByBalanceTypePeriodFlg, i_sBalanceTypePeriodMappingIntIDList, i_cFundInColumn, i_sFundIntIDs, i_sHideFundColumns };
                tableBalance = this.GetDataSetUsingStoredProcedure(new QueryReturn(strSQLCmd, "BALANCE", parameters)).Tables[0];
                // The key is FirstLevelIndex, SecondLevelIndex, AccountCharNo and FundCharId. Each
                // returned row must have a distinct, non-null combination of these, or the
                // assignment throws.
                columnArray = new DataColumn[] { tableBalance.Columns["FirstLevelIndex"], tableBalance.Columns["SecondLevelIndex"], tableBalance.Columns["AccountCharNo"], tableBalance.Columns["FundCharId"] };
                tableBalance.PrimaryKey = columnArray;
                // JERowsList is replaced by a new dictionary on each call, so entries from an
                // earlier load are dropped.
                this.JERowsList = new Dictionary<string, IEnumerable<DataRow>>();
                // Keeps rows whose JESequence is above zero and groups them by AccountNoSequence,
                // preserving the procedure's row order within each group. JESequence must convert
                // to int, because Convert.ToInt32 throws on DBNull. Example: rows ("X", JESequence
                // 0), ("X", 1), ("X", 2) give one entry "X" holding the rows with JESequence 1 and
                // 2.
                foreach (IGrouping<string, DataRow> accountGroup in from d in tableBalance.AsEnumerable()
                                                                     where Convert.ToInt32(d["JESequence"]) > 0
                                                                     group d by d.Field<string>("AccountNoSequence") into g
                                                                     select g)
                {
                    // GroupBy yields distinct keys, so Add does not meet a duplicate.
                    // AccountNoSequence must be non-null on these rows, though, because Dictionary
                    // rejects a null key.
                    this.JERowsList.Add(accountGroup.Key, accountGroup);
                }
                // This net income call matches the subgroup variant's: the group filter is off,
                // and the fund settings come from fundString and showTotalColumnOnly.
                strSQLCmd = "USP_TB_Bin_TBReportSelectNetIncome";
                i_iTrialBalanceIntID = new SqlParameter("i_iTrialBalanceIntID", this.tbIntID);
                i_iGroupingListIntID = new SqlParameter("i_iGroupingListIntID", this.groupinglistintid);
                i_iViewIntID = new SqlParameter("i_iViewIntID", this.columnViewID);
                i_cFilterByFirstLevelIndexFlg = new SqlParameter("i_cFilterByFirstLevelIndexFlg", 'F');
                i_sFirstLevelIndexList = new SqlParameter("i_sFirstLevelIndexList", "NULL");
                i_cFilterByBalanceTypePeriodFlg = new SqlParameter("i_cFilterByBalanceTypePeriodFlg", 'T');
                i_sBalanceTypePeriodMappingIntIDList = new SqlParameter("i_sBalanceTypePeriodMappingIntIDList", balanceTypeString);
                i_cFundInColumn = new SqlParameter("i_cFundInColumn", 'F');
                i_sFundIntIDs = new SqlParameter("i_sFundIntIDs", fundString);
                i_sHideFundColumns = new SqlParameter("i_sHideFundColumns", this.showTotalColumnOnly ? 'T' : 'F');
                SqlParameter i_cIncludeFundType = new SqlParameter("i_cIncludeFundType", 'F');
                SqlParameter i_cIncludeFundSubType = new SqlParameter("i_cIncludeFundSubType", 'F');
                parameters = new SqlParameter[] { i_iTrialBalanceIntID, i_iGroupingListIntID, i_iViewIntID, i_cFilterByFirstLevelIndexFlg, i_sFirstLevelIndexList, i_cFilterByBalanceTypePeriodFlg, i_sBalanceTypePeriodMappingIntIDList, i_cFundInColumn, i_sFundIntIDs, i_sHideFundColumns, i_cIncludeFundType, i_cIncludeFundSubType };
                tableBalance = this.GetDataSetUsingStoredProcedure(new QueryReturn(strSQLCmd, "NETINCOME", parameters)).Tables[0];
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
                throw;
            }
        }

        /// <summary>
        /// Loads journal entry lines for the selected journal entry types and funds into one
        /// DataStoreList stored under "ALLJES". Rows are sorted by fund, then type, then entry
        /// number.
        /// </summary>
        private void LoadAllDataSetForJournalEntryByFund()
        {
            try
            {
                string jeTypeString = this.GetJEParamInString();
                string fundString = this.GetFundParamInString();
                string strSQLCmd = string.Empty;
                // The shared DataStoreList is emptied before the query runs. If the procedure call
                // throws, the list is left empty rather than holding an earlier report's data.
                this.DataStoreList.Clear();
                DataStoreList allJEs = new DataStoreList();
                strSQLCmd = "USP_TB_Bin_JEReportSelByTypeAndFund";
                SqlParameter i_iTrialBalanceIntID = new SqlParameter("i_iTrialBalanceIntID", this.tbIntID);
                SqlParameter i_sJournalEntryTypeIntIDs = new SqlParameter("i_sJournalEntryTypeIntIDs", jeTypeString);
                SqlParameter i_sFundIntIDs = new SqlParameter("i_sFundIntIDs", fundString);
                // The sort columns are passed as a text parameter value. FundCharID leads, so rows
                // come back clustered by fund.
                SqlParameter i_sOrdeyBy = new SqlParameter("i_sOrdeyBy", "FundCharID, JournalEntryTypeIntID, JournalEntryNo");
                SqlParameter[] parameters = new SqlParameter[] { i_iTrialBalanceIntID, i_sJournalEntryTypeIntIDs, i_sFundIntIDs, i_sOrdeyBy };
                // Only the first table of the result is read, and its rows are changed in place
                // before being stored.
                foreach (DataRow row in this.GetDataSetUsingStoredProcedure(new QueryReturn(strSQLCmd, "BALANCE", parameters)).Tables[0].Rows)
                {
                    // Credit and Debit are replaced by ConvertValue applied to their string form.
                    // A DBNull cell gives "" from ToString, so ConvertValue sees an empty string
                    // for a missing amount.
                    row["Credit"] = CommonFunctions.ConvertValue(row["Credit"].ToString());
                    row["Debit"] = CommonFunctions.ConvertValue(row["Debit"].ToString());
                    // The column list follows the requested sort order, with FundIntID standing in
                    // the FundCharID position and JournalEntryDetailIntID appended as the final,
                    // most specific column.
                    allJEs.AddItem(row, false, string.Empty, new string[] { "FundIntID", "JournalEntryTypeIntID", "JournalEntryNo", "JournalEntryDetailIntID" });
                }
                this.DataStoreList.Add("ALLJES", allJEs);
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
                throw;
            }
        }

        /// <summary>
        /// Performs the same load as the by-fund variant, except that rows are ordered by type,
        /// then fund, then entry number. The AddItem column list puts JournalEntryTypeIntID first
        /// to match.
        /// </summary>
        private void LoadAllDataSetForJournalEntryByType()
        {
            try
            {
                string jeTypeString = this.GetJEParamInString();
                string fundString = this.GetFundParamInString();
                string strSQLCmd = string.Empty;
                // As in the other journal entry loaders, clearing the list before the call means
                // only this load's "ALLJES" entry remains afterwards.
                this.DataStoreList.Clear();
                DataStoreList allJEs = new DataStoreList();
                strSQLCmd = "USP_TB_Bin_JEReportSelByTypeAndFund";
                SqlParameter i_iTrialBalanceIntID = new SqlParameter("i_iTrialBalanceIntID", this.tbIntID);
                SqlParameter i_sJournalEntryTypeIntIDs = new SqlParameter("i_sJournalEntryTypeIntIDs", jeTypeString);
                SqlParameter i_sFundIntIDs = new SqlParameter("i_sFundIntIDs", fundString);
                SqlParameter i_sOrdeyBy = new SqlParameter("i_sOrdeyBy", "JournalEntryTypeIntID, FundCharID, JournalEntryNo");
                SqlParameter[] parameters = new SqlParameter[] { i_iTrialBalanceIntID, i_sJournalEntryTypeIntIDs, i_sFundIntIDs, i_sOrdeyBy };
                foreach (DataRow row in this.GetDataSetUsingStoredProcedure(new QueryReturn(strSQLCmd, "BALANCE", parameters)).Tables[0].Rows)
                {
                    row["Credit"] = CommonFunctions.ConvertValue(row["Credit"].ToString());
                    row["Debit"] = CommonFunctions.ConvertValue(row["Debit"].ToString());
                    allJEs.AddItem(row, false, string.Empty, new string[] { "JournalEntryTypeIntID", "FundIntID", "JournalEntryNo", "JournalEntryDetailIntID" });
                }
                this.DataStoreList.Add("ALLJES", allJEs);
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
                throw;
            }
        }

        /// <summary>
        /// Performs the same journal entry load with no fund level in either the order text or the
        /// AddItem column list: type, entry number, then detail id. The fund selection still
        /// filters rows through i_sFundIntIDs.
        /// </summary>
        private void LoadAllDataSetForJournalEntryByTypeOnly()
        {
            try
            {
                string jeTypeString = this.GetJEParamInString();
                string fundString = this.GetFundParamInString();
                string strSQLCmd = string.Empty;
                this.DataStoreList.Clear();
                DataStoreList allJEs = new DataStoreList();
                strSQLCmd = "USP_TB_Bin_JEReportSelByTypeAndFund";
                SqlParameter i_iTrialBalanceIntID = new SqlParameter("i_iTrialBalanceIntID", this.tbIntID);
                SqlParameter i_sJournalEntryTypeIntIDs = new SqlParameter("i_sJournalEntryTypeIntIDs", jeTypeString);
                SqlParameter i_sFundIntIDs = new SqlParameter("i_sFundIntIDs", fundString);
                SqlParameter i_sOrdeyBy = new SqlParameter("i_sOrdeyBy", "JournalEntryTypeIntID, JournalEntryNo");
                SqlParameter[] parameters = new SqlParameter[] { i_iTrialBalanceIntID, i_sJournalEntryTypeIntIDs, i_sFundIntIDs, i_sOrdeyBy };
                foreach (DataRow row in this.GetDataSetUsingStoredProcedure(new QueryReturn(strSQLCmd, "BALANCE", parameters)).Tables[0].Rows)
                {
                    row["Credit"] = CommonFunctions.ConvertValue(row["Credit"].ToString());
                    row["Debit"] = CommonFunctions.ConvertValue(row["Debit"].ToString());
                    allJEs.AddItem(row, false, string.Empty, new string[] { "JournalEntryTypeIntID", "JournalEntryNo", "JournalEntryDetailIntID" });
                }
                this.DataStoreList.Add("ALLJES", allJEs);
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
                throw;
            }
        }

        /// <summary>
        /// Loads the top-level unclassified group report. It reads grouping names with account
        /// counts for the selected first-level indexes, then balances per grouping, then net income
        /// across all funds.
        /// </summary>
        private void LoadAllDataSetForUnClassfiedGroup()
        {
            try
            {
                string groupString = this.GetGroupParamInString();
                string balanceTypeString = this.GetBalanceTypeInString();
                string strSQLCmd = string.Empty;
                // Returns only first-level groupings, those whose SecondLevelIndex is null. The
                // inner join drops groupings whose FirstLevelIndex is not in groupString.
                // CountAccount counts mapped accounts across every grouping sharing that
                // FirstLevelIndex, subgroups included. Example: first-level group B with 1 account
                // of its own and a subgroup holding 3 gives CountAccount 4.
                strSQLCmd = string.Concat(new object[] { "select g.GroupingIntID, g.FirstLevelIndex, g.Name, a.CountAccount  from Grouping g inner join (select Firstlevelindex , SUM(CASE WHEN m.AccountIntID IS NULL THEN 0 ELSE 1 END) AS CountAccount from Grouping ag left outer join MapAccountGrouping m on (ag.TrialBalanceIntID = m.TrialBalanceIntID and ag.GroupingIntID = m.GroupingIntID ) where ag.TrialBalanceIntID = ", this.tbIntID, "  and ag.GroupingListIntID = ", this.groupinglistintid, " and FirstLevelIndex in ", groupString, " group by Firstlevelindex) a on (a.FirstLevelIndex= g.FirstLevelIndex) where SecondLevelIndex is null and g.TrialBalanceIntID = ", this.tbIntID, "  and g.GroupingListIntID = ", this.groupinglistintid, " order by sequence " });
                DataTable tableBalance = this.GetDataSet(new QueryReturn(strSQLCmd, "GROUPS")).Tables[0];
                // The group balance procedure takes seven parameters and no fund settings.
                strSQLCmd = "USP_TB_Bin_TBReportSelectByGroup";
                SqlParameter i_iTrialBalanceIntID = new SqlParameter("i_iTrialBalanceIntID", this.tbIntID);
                SqlParameter i_iGroupingListIntID = new SqlParameter("i_iGroupingListIntID", this.groupinglistintid);
                SqlParameter i_iViewIntID = new SqlParameter("i_iViewIntID", this.columnViewID);
                SqlParameter i_cFilterByFirstLevelIndexFlg = new SqlParameter("i_cFilterByFirstLevelIndexFlg", 'T');
                SqlParameter i_sFirstLevelIndexList = new SqlParameter("i_sFirstLevelIndexList", groupString);
                SqlParameter i_cFilterByBalanceTypePeriodFlg = new SqlParameter("i_cFilterByBalanceTypePeriodFlg", 'T');
                SqlParameter i_sBalanceTypePeriodMappingIntIDList = new SqlParameter("i_sBalanceTypePeriodMappingIntIDList", balanceTypeString);
                SqlParameter[] parameters = new SqlParameter[] { i_iTrialBalanceIntID, i_iGroupingListIntID, i_iViewIntID, i_cFilterByFirstLevelIndexFlg, i_sFirstLevelIndexList, i_cFilterByBalanceTypePeriodFlg, i_sBalanceTypePeriodMappingIntIDList };
                tableBalance = this.GetDataSetUsingStoredProcedure(new QueryReturn(strSQLCmd, "BALANCE", parameters)).Tables[0];
                // The key is GroupingIntID alone, so the procedure must return exactly one
                // non-null GroupingIntID per row, with no repeats, or the assignment throws.
                DataColumn[] columnArray = new DataColumn[] { tableBalance.Columns["GroupingIntID"] };
                tableBalance.PrimaryKey = columnArray;
                // Unlike the fund loaders, this net income call ignores the fund selection.
                // i_sFundIntIDs is the fixed text "All", and fund columns are hidden ('T')
                // whatever showTotalColumnOnly holds.
                strSQLCmd = "USP_TB_Bin_TBReportSelectNetIncome";
                i_iTrialBalanceIntID = new SqlParameter("i_iTrialBalanceIntID", this.tbIntID);
                i_iGroupingListIntID = new SqlParameter("i_iGroupingListIntID", this.groupinglistintid);
                i_iViewIntID = new SqlParameter("i_iViewIntID", this.columnViewID);
                i_cFilterByFirstLevelIndexFlg = new SqlParameter("i_cFilterByFirstLevelIndexFlg", 'F');
                i_sFirstLevelIndexList = new SqlParameter("i_sFirstLevelIndexList", "NULL");
                i_cFilterByBalanceTypePeriodFlg = new SqlParameter("i_cFilterByBalanceTypePeriodFlg", 'T');
                i_sBalanceTypePeriodMappingIntIDList = new SqlParameter("i_sBalanceTypePeriodMappingIntIDList", balanceTypeString);
                SqlParameter i_cFundInColumn = new SqlParameter("i_cFundInColumn", 'F');
                SqlParameter i_sFundIntIDs = new SqlParameter("i_sFundIntIDs", "All");
                SqlParameter i_sHideFundColumns = new SqlParameter("i_sHideFundColumns", 'T');
                SqlParameter i_cIncludeFundType = new SqlParameter("i_cIncludeFundType", 'F');
                SqlParameter i_cIncludeFundSubType = new SqlParameter("i_cIncludeFundSubType", 'F');
                parameters = new SqlParameter[] { i_iTrialBalanceIntID, i_iGroupingListIntID, i_iViewIntID, i_cFilterByFirstLevelIndexFlg, i_sFirstLevelIndexList, i_cFilterByBalanceTypePeriodFlg, i_sBalanceTypePeriodMappingIntIDList, i_cFundInColumn, i_sFundIntIDs, i_sHideFundColumns, i_cIncludeFundType, i_cIncludeFundSubType };
                tableBalance = this.GetDataSetUsingStoredProcedure(new QueryReturn(strSQLCmd, "NETINCOME", parameters)).Tables[0];
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
                throw;
            }
        }
    }
}
