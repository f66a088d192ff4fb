/*
 * Loads the tables behind a classified trial-balance report in three layouts: detail rows with
 * funds in columns, groups with a single total, and groups with funds in columns. Each loader
 * clears the shared DataStoreList, builds a fresh DataStoreList of TYPES rows (account type,
 * class, first-level index, subgrouping) and stores it under "TYPES". It then fetches BALANCE and
 * NETINCOME tables from stored procedures keyed by tbIntID, groupinglistintid and columnViewID.
 * The fund-in-columns loaders compute their fund and balance-type strings once and pass the same
 * values to every query and procedure. The detail loader also fills JERowsList and reads a
 * FUNDACCOUNTS table.
 */
namespace Galdalin.TrialBalance.Reports.Engine.Data
{
    using Galdalin.CommonLibrary.Tracing;
    using Galdalin.TrialBalance.Reports.CommonLibrary;
    using Galdalin.TrialBalance.Reports.Engagement;
    using Galdalin.TrialBalance.Reports.Engine;
    using Galdalin.TrialBalance.Reports.Interfaces;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.SqlClient;
    using System.Linq;

    public partial class ReportEngineData : SQLDAL, IDataSource, IDisposable
    {
        #region Private Methods

        /// <summary>
        /// Load All Dataset Required for All Account Class Types By All Funds in Columns.
        /// </summary>
        private void LoadAllDataSetForClassfiedDetailsFundInColumns()
        {
            // Any failure is logged through GaldalinTrace and rethrown with "throw;", which keeps
            // the original stack trace, so callers still see the failure.
            try
            {
                // Clearing first means each call starts from an empty store, so the "TYPES" entry
                // added below replaces the one from any earlier load.
                this.DataStoreList.Clear();

                // fundparam is spliced directly after "in" in the ACCOUNTS query, so it must
                // already be a parenthesised SQL list for that statement to parse. The same string
                // is also sent as i_sFundIntIDs to both procedures, so all results use one fund
                // selection.
                string fundparam = this.GetFundParamInString();
                string balanceTypeINStringForFundInColumn = this.GetBalanceTypeInStringForFundsColumns();

                //DataSet for TYPES
                DataStoreList tb = new DataStoreList();
                // The first half of the union yields one row per grouping with its own class and
                // type. CountAccount is COUNT(DISTINCT m.AccountIntID), so a grouping mapped to
                // accounts 5, 5 and 7 counts 2, and one with no mappings counts 0. The second half
                // repeats each top-level grouping (no SecondLevelIndex) once for every class and
                // type used by a sub-grouping sharing its FirstLevelIndex. That row keeps the
                // parent's GroupingIntID and the parent's count. UNION drops rows that are exactly
                // the same.
                string sqlstr = "select UPPER(accounttypedesc) as accounttypedesc, " +
                    "accounttypesequence, " +
                    "accounttypeabb,  " +
                    "accountclassdesc, " +
                    "x.accountclassabb, " +
                    "accountclassseq, " +
                    "GroupingIntID, Name, " +
                    "x.FirstLevelIndex, " +
                    "SecondLevelIndex , " +
                    "CountAccount, " +
                    "CAST((CASE WHEN SecondLevelIndex IS NULL " +
                "THEN NULL ELSE GroupingIntID END) AS VarChar(Max)) as SubGroupingIntID , " +
                "(CASE WHEN subNone.accountclassabb IS NULL THEN 0 ELSE 1 " +
                "END) AS HasSubGroupNone " +
                "from (select c.AccountTypeIntID, CASE c.AccountTypeIntID WHEN 2 THEN 3 WHEN 3 THEN 2 ELSE c.AccountTypeIntID END as AccountTypeSequence, c.Description  " +
                "as accounttypedesc, " +
                "c.Name as accounttypeabb,  " +
                "b.Description as accountclassdesc," +
                "b.Abbreviation as accountclassabb, " +
                "b.Sequence as accountclassseq, " +
                "a.GroupingIntID," +
                "a.Name, " +
                "a.FirstLevelIndex, " +
                "a.SecondLevelIndex, " +
                "a.Sequence , " +
                "COUNT(DISTINCT m.AccountIntID) AS CountAccount from " +
                "Grouping a inner join " +
                "AccountClass b on ( a.AccountClassIntID = b.AccountClassIntID " +
                "and b.TrialBalanceIntID = a.TrialBalanceIntID ) " +
                "inner join AccountType c on (b.AccountTypeIntID = c.AccountTypeIntID and c.TrialBalanceIntID = a.TrialBalanceIntID) " +
                "left outer join MapAccountGrouping m on (a.TrialBalanceIntID = m.TrialBalanceIntID and a.GroupingIntID = m.GroupingIntID ) " +
                "WHERE " +
                "a.GroupingListIntID = " + this.groupinglistintid.ToString() + " " +
                "and a.TrialBalanceIntID = " + this.tbIntID.ToString() + " " +
                "GROUP BY " +
                "c.AccountTypeIntID,c.Description, c.Name, b.Description,b.Abbreviation, " +
                "b.Sequence, a.GroupingIntID, a.Name, a.FirstLevelIndex, a.SecondLevelIndex, a.Sequence " +
                "union " +
                " select DISTINCT cSub.AccountTypeIntID,CASE cSub.AccountTypeIntID WHEN 2 THEN 3 WHEN 3 THEN 2 ELSE cSub.AccountTypeIntID END as AccountTypeSequence" +
                ",cSub.Description as accounttypedesc" +
                ",cSub.Name as accounttypeabb, bSub.Description as accountclassdesc, bSub.Abbreviation as accountclassabb" +
                ",bSub.Sequence as accountclassseq,a.GroupingIntID,a.Name,a.FirstLevelIndex,a.SecondLevelIndex,a.Sequence" +
                ",COUNT(DISTINCT m.AccountIntID) AS CountAccount " +
                "from Grouping a " +
                "inner join	Grouping sub on" +
                "(	a.TrialBalanceIntID= sub.TrialBalanceIntID" +
                " and a.GroupingListIntID= sub.GroupingListIntID" +
                " and a.FirstLevelIndex =sub.FirstLevelIndex) " +
                " LEFT OUTER join	AccountClass b on (a.AccountClassIntID = b.AccountClassIntID and b.TrialBalanceIntID = a.TrialBalanceIntID )" +
                " LEFT OUTER join AccountType c on (b.AccountTypeIntID = c.AccountTypeIntID and c.TrialBalanceIntID = a.TrialBalanceIntID)" +
                " LEFT OUTER join	AccountClass bSub on (sub.AccountClassIntID = bSub.AccountClassIntID and bSub.TrialBalanceIntID = sub.TrialBalanceIntID ) " +
                " LEFT OUTER join AccountType cSub on (bSub.AccountTypeIntID = cSub.AccountTypeIntID and cSub.TrialBalanceIntID = sub.TrialBalanceIntID)" +
                " left outer join MapAccountGrouping m on (a.TrialBalanceIntID = m.TrialBalanceIntID and a.GroupingIntID = m.GroupingIntID ) WHERE a.GroupingListIntID = " + this.groupinglistintid.ToString() + " " +
                "and a.TrialBalanceIntID = " + this.tbIntID.ToString() + " AND a.SecondLevelIndex IS " +
                " NULL AND sub.SecondLevelIndex IS NOT NULL and " +
                " sub.AccountClassIntID is not null group by " +
                "cSub.AccountTypeIntID,cSub.AccountTypeIntID,cSub.Description, cSub.Name, bSub.Description,bSub.Abbreviation, bSub.Sequence, a.GroupingIntID, a.Name," +
                " a.FirstLevelIndex, a.SecondLevelIndex, a.Sequence " +
                ") x " +
                " left outer join " +
                "( select DISTINCT Firstlevelindex,  b.Abbreviation as accountclassabb " +
                " from	Grouping ag " +
                " INNER join	AccountClass b on (ag.AccountClassIntID = b.AccountClassIntID and b.TrialBalanceIntID = ag.TrialBalanceIntID ) " +
                "INNER join AccountType c on (b.AccountTypeIntID = c.AccountTypeIntID and c.TrialBalanceIntID = ag.TrialBalanceIntID)" +
                " WHERE ag.GroupingListIntID = " + this.groupinglistintid.ToString() + " and ag.TrialBalanceIntID = " + this.tbIntID.ToString() +
                " ) subNone on (x.FirstLevelIndex= subNone.FirstLevelIndex AND " +
                " x.accountclassabb = subNone.accountclassabb AND x.SecondLevelIndex IS NULL  )   " +
                " WHERE x.AccountTypeIntID IS NOT NULL order by AccountTypeSequence, accountclassseq, Sequence   ";
                // HasSubGroupNone is 1 only when the row's SecondLevelIndex is null and the outer
                // join finds a classified grouping with the same FirstLevelIndex and class
                // abbreviation. The DISTINCT in that subquery keeps the join from duplicating
                // rows. SubGroupingIntID is NULL for top-level rows, and otherwise the
                // GroupingIntID as text (42 becomes "42"). Rows whose type lookup failed are
                // dropped. The order swaps type IDs 2 and 3 (2 sorts as 3, 3 as 2), then sorts by
                // class sequence, then by grouping sequence.
                DataTable dtLedgers = this.GetDataSet(new QueryReturn(sqlstr, "TYPES")).Tables[0];
                // This runs on the table before its rows are copied into tb, so whatever it
                // changes is what AddItem receives; calling it after the loop would leave tb built
                // from the unchanged rows.
                this.SetGroupSubGroupNone(dtLedgers);

                foreach (DataRow row in dtLedgers.Rows)
                {
                    // Rows are added in query order with the four-level key list: type
                    // description/abbreviation, class description/abbreviation, FirstLevelIndex,
                    // SubGroupingIntID. Only this loader passes true and "CountAccount,0"; the
                    // other two pass false and string.Empty.
                    tb.AddItem(row, true, "CountAccount,0", new string[] { "accounttypedesc|accounttypeabb", "accountclassdesc|accountclassabb", "FirstLevelIndex", "SubGroupingIntID" });
                }

                // "TYPES" is the only entry this method adds to DataStoreList; the later tables
                // are obtained through the named QueryReturn calls.
                this.DataStoreList.Add("TYPES", tb);

                //DataSet for ACCOUNTS
                sqlstr = "select UPPER(c.Description) as accounttypedesc, " +
                    "c.Name as accounttypeabb,  " +
                    "b.Description as accountclassdesc, " +
                    "b.Abbreviation as accountclassabb, " +
                    "a.GroupingIntID, " +
                    "a.Name, " +
                    "COALESCE(a.FirstLevelIndex,'(blank)') as FirstLevelIndex, " +
                    "COALESCE(a.SecondLevelIndex,'(blank)') as SecondLevelIndex, " +
                    "COALESCE(e.AccountCharNo,'(blank)') as AccountCharNo,e.AccountIntID as AccountIntID, e.Description from " +
                    "Grouping a INNER JOIN AccountClass b ON (b.AccountClassIntID = a.AccountClassIntID AND b.TrialBalanceIntID = a.TrialBalanceIntID) " +
                    "INNER JOIN AccountType c ON (b.AccountTypeIntID = c.AccountTypeIntID AND b.TrialBalanceIntID = c.TrialBalanceIntID) " +
                    "LEFT OUTER JOIN dbo.MapAccountGrouping d ON (d.TrialBalanceIntID = a.TrialBalanceIntID AND d.GroupingIntID = a.GroupingIntID) " +
                    "LEFT OUTER JOIN dbo.account e ON (e.TrialBalanceIntID = a.TrialBalanceIntID AND e.AccountIntID = d.AccountIntID) " +
                    "WHERE (e.FundIntId in " + fundparam + " OR e.FundIntId IS NULL )" +
                    " and a.GroupingListIntID = " + this.groupinglistintid.ToString() + " and a.TrialBalanceIntID = " + this.tbIntID.ToString() +
                    " order by a.Sequence,AccountCharNo";

                // The ACCOUNTS query left-joins mappings and accounts, so a grouping with no
                // mapped account still returns one row with AccountCharNo "(blank)" and a null
                // AccountIntID. The "FundIntId IS NULL" branch keeps those rows past the fund
                // filter. Null first- and second-level indexes also become "(blank)". Rows are
                // ordered by grouping sequence and then account number.
                dtLedgers = this.GetDataSet(new QueryReturn(sqlstr, "ACCOUNTS")).Tables[0];

                // Both helpers receive the same ACCOUNTS table, group-level first and then
                // sub-group-level.
                this.SetGroupAccounts(dtLedgers);
                this.SetSubGroupAccounts(dtLedgers);

                // The detail balance procedure gets ten parameters: no first-level filter,
                // filtering by the fund-column balance types, funds in columns, and the shared
                // fund list.
                string procname = "USP_TB_Bin_TBClassifiedFundReportSelectByAccount";
                SqlParameter trialBlanceIntID = new SqlParameter("i_iTrialBalanceIntID", this.tbIntID);
                SqlParameter groupingListIntID = new SqlParameter("i_iGroupingListIntID", this.groupinglistintid);
                SqlParameter viewIntID = new SqlParameter("i_iViewIntID", this.columnViewID);
                SqlParameter filterByFirstLevelIndex = new SqlParameter("i_cFilterByFirstLevelIndexFlg", 'F');
                // This sends the four-character text "NULL", not a database null, together with
                // the 'F' filter flag above.
                SqlParameter firstLevelIndexList = new SqlParameter("i_sFirstLevelIndexList", "NULL");
                SqlParameter filterByBalanceTypePeriodFlg = new SqlParameter("i_cFilterByBalanceTypePeriodFlg", 'T');
                SqlParameter balanceTypePeriodMappingIntIDList = new SqlParameter("i_sBalanceTypePeriodMappingIntIDList", balanceTypeINStringForFundInColumn);
                SqlParameter fundInColumn = new SqlParameter("i_cFundInColumn", 'T');
                SqlParameter fundIntIDs = new SqlParameter("i_sFundIntIDs", fundparam);
                // 'T' is sent when only the total column is to be shown; otherwise 'F'.
                SqlParameter hideFundColumns = new SqlParameter("i_sHideFundColumns", this.showTotalColumnOnly ? 'T' : 'F');
                SqlParameter[] allparam = new SqlParameter[] { trialBlanceIntID, groupingListIntID, viewIntID, filterByFirstLevelIndex, firstLevelIndexList, filterByBalanceTypePeriodFlg, balanceTypePeriodMappingIntIDList, fundInColumn, fundIntIDs, hideFundColumns };
                dtLedgers = this.GetDataSetUsingStoredProcedure(new QueryReturn(procname, "BALANCE", allparam)).Tables[0];
                // The composite key (FirstLevelIndex, SecondLevelIndex, AccountCharNo) lets rows
                // be found with Rows.Find. ADO.NET throws when the key is set if the returned rows
                // repeat a key or hold nulls in those columns, so the procedure's output must be
                // unique on these three columns.
                DataColumn[] keyColumns = new DataColumn[3];
                keyColumns[0] = dtLedgers.Columns["FirstLevelIndex"];
                keyColumns[1] = dtLedgers.Columns["SecondLevelIndex"];
                keyColumns[2] = dtLedgers.Columns["AccountCharNo"];
                dtLedgers.PrimaryKey = keyColumns;
                // A new dictionary is assigned on every call, so journal-entry rows from an
                // earlier load never carry over.
                this.JERowsList = new Dictionary<string, IEnumerable<DataRow>>();
                // Only rows with JESequence above 0 are kept, grouped by AccountNoSequence. For
                // example, rows for "A1" with JESequence 1, 2 and 0 yield the key "A1" with two
                // rows. Convert.ToInt32 throws on a DBNull JESequence, so every row needs a value
                // there.
                foreach (var g in dtLedgers.AsEnumerable().Where(d => Convert.ToInt32(d["JESequence"]) > 0).GroupBy(d => d.Field<string>("AccountNoSequence"), (r => r)))
                {
                    // GroupBy yields each key once, so Add never meets a duplicate key here. The
                    // stored groups are the grouping objects themselves, and they are enumerated
                    // when read.
                    this.JERowsList.Add(g.Key, g);
                }

                //Net Income Stored Procedure
                procname = "USP_TB_Bin_TBReportSelectNetIncome";
                // The net-income call reuses the ten balance parameters with the same values and
                // adds the include-fund-type and include-fund-sub-type flags, both 'F'. New
                // SqlParameter objects are created rather than reusing the earlier ones.
                trialBlanceIntID = new SqlParameter("i_iTrialBalanceIntID", this.tbIntID);
                groupingListIntID = new SqlParameter("i_iGroupingListIntID", this.groupinglistintid);
                viewIntID = new SqlParameter("i_iViewIntID", this.columnViewID);
                filterByFirstLevelIndex = new SqlParameter("i_cFilterByFirstLevelIndexFlg", 'F');
                firstLevelIndexList = new SqlParameter("i_sFirstLevelIndexList", "NULL");
                filterByBalanceTypePeriodFlg = new SqlParameter("i_cFilterByBalanceTypePeriodFlg", 'T');
                balanceTypePeriodMappingIntIDList = new SqlParameter("i_sBalanceTypePeriodMappingIntIDList", balanceTypeINStringForFundInColumn);
                fundInColumn = new SqlParameter("i_cFundInColumn", 'T');
                fundIntIDs = new SqlParameter("i_sFundIntIDs", fundparam);
                hideFundColumns = new SqlParameter("i_sHideFundColumns", this.showTotalColumnOnly ? 'T' : 'F');
                SqlParameter filterByIncludeFundTypeFlg = new SqlParameter("i_cIncludeFundType", 'F');
                SqlParameter filterByIncludeFundSubTypeFlg = new SqlParameter("i_cIncludeFundSubType", 'F');
                allparam = new SqlParameter[] { trialBlanceIntID, groupingListIntID, viewIntID, filterByFirstLevelIndex, firstLevelIndexList, filterByBalanceTypePeriodFlg, balanceTypePeriodMappingIntIDList, fundInColumn, fundIntIDs, hideFundColumns, filterByIncludeFundTypeFlg, filterByIncludeFundSubTypeFlg };
                // The net-income table is fetched under the name "NETINCOME" before dtLedgers is
                // reused for the fund query.
                dtLedgers = this.GetDataSetUsingStoredProcedure(new QueryReturn(procname, "NETINCOME", allparam)).Tables[0];
                //End: Net Income Stored Procedure

                //DataSet for Fund Accounts Columns
                sqlstr = " SELECT DISTINCT FundCharID " +
                   " FROM Fund " +
                   " WHERE FundIntID IN (SELECT DISTINCT ISNULL(FundIntID,-1) FROM Account WHERE TrialBalanceIntID =" + this.tbIntID.ToString() + ")" +
                   " AND TrialBalanceIntID =" + this.tbIntID.ToString();

                // This returns the distinct FundCharID of every fund referenced by an account in
                // this trial balance. ISNULL maps accounts with no fund to -1, which matches a
                // Fund row only if one has that ID.
                dtLedgers = this.GetDataSet(new QueryReturn(sqlstr, "FUNDACCOUNTS")).Tables[0];
                // The key is set only when rows came back. It uses the first column, FundCharID,
                // which the DISTINCT keeps unique.
                if (dtLedgers.Rows.Count > 0)
                {
                    DataColumn[] keyColumns3 = new DataColumn[1];
                    keyColumns3[0] = dtLedgers.Columns[0];
                    dtLedgers.PrimaryKey = keyColumns3;
                }
            }
            catch (Exception ex)
            {
                // The exception is written to the trace before the rethrow, so it is logged even
                // if the caller handles it.
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        ///  Load All Dataset required for Class Type => Fund
        /// </summary>
        private void LoadAllDataSetForClassifiedGroup()
        {
            // This loader needs no fund list. Its types come from a stored procedure instead of
            // inline SQL, and net income is requested as a single total with all funds.
            try
            {
                //Clear the Top DataStore
                this.DataStoreList.Clear();

                // DataSet for classifieds: Classes > TYPES
                DataStoreList tb = new DataStoreList();
                string procname = "USP_TB_Bin_TBClassifiedReportGroupClassTypes";
                SqlParameter trialBlanceIntID = new SqlParameter("i_iTrialBalanceIntID", this.tbIntID);
                SqlParameter groupingListIntID = new SqlParameter("i_iGroupingListIntID", this.groupinglistintid);
                SqlParameter[] allparam = new SqlParameter[] { trialBlanceIntID, groupingListIntID };
                DataTable dt = null;
                // dt starts as null but is assigned immediately. A procedure returning no result
                // set would make Tables[0] throw.
                dt = this.GetDataSetUsingStoredProcedure(new QueryReturn(procname, "TYPES", allparam)).Tables[0];

                foreach (DataRow dr2 in dt.Rows)
                {
                    // The same four-level key list as the other loaders is used, but with false
                    // and no count setting.
                    tb.AddItem(dr2, false, string.Empty, new string[] { "accounttypedesc|accounttypeabb", "accountclassdesc|accountclassabb", "FirstLevelIndex", "SubGroupingIntID" });
                }

                this.DataStoreList.Add("TYPES", tb);

                // DataSet for classifieds > BALANCE
                procname = "USP_TB_Bin_TBClassifiedReportSelectByGroup";
                trialBlanceIntID = new SqlParameter("i_iTrialBalanceIntID", this.tbIntID);
                groupingListIntID = new SqlParameter("i_iGroupingListIntID", this.groupinglistintid);
                SqlParameter viewIntID = new SqlParameter("i_iViewIntID", this.columnViewID);
                SqlParameter filterByFirstLevelIndexFlg = new SqlParameter("i_cFilterByFirstLevelIndexFlg", 'F');
                SqlParameter firstLevelIndexList = new SqlParameter("i_sFirstLevelIndexList", "NULL");
                SqlParameter filterByBalanceTypePeriodFlg = new SqlParameter("i_cFilterByBalanceTypePeriodFlg", 'T');
                // This uses GetBalanceTypeInString rather than the fund-columns variant. It is
                // called again for the net-income call, so both calls see the same value only if
                // nothing changes between them.
                SqlParameter balanceTypePeriodMappingIntIDList = new SqlParameter("i_sBalanceTypePeriodMappingIntIDList", this.GetBalanceTypeInString());
                allparam = new SqlParameter[] { trialBlanceIntID, groupingListIntID, viewIntID, filterByFirstLevelIndexFlg, firstLevelIndexList, filterByBalanceTypePeriodFlg, balanceTypePeriodMappingIntIDList };
                dt = this.GetDataSetUsingStoredProcedure(new QueryReturn(procname, "BALANCE", allparam)).Tables[0];
                DataColumn[] keyColumns = new DataColumn[3];

                // The key here is grouping, type description and class name, spelt
                // "AccoutTypeDescription" and "AccoutClassName" as the procedure returns them. A
                // grouping can then hold one balance row per type/class pair, as in the TYPES
                // rows.
                keyColumns[0] = dt.Columns["GroupingIntID"];
                keyColumns[1] = dt.Columns["AccoutTypeDescription"];
                keyColumns[2] = dt.Columns["AccoutClassName"];
                dt.PrimaryKey = keyColumns;

                //Net Income Stored Procedure
                procname = "USP_TB_Bin_TBReportSelectNetIncome";
                trialBlanceIntID = new SqlParameter("i_iTrialBalanceIntID", this.tbIntID);
                groupingListIntID = new SqlParameter("i_iGroupingListIntID", this.groupinglistintid);
                viewIntID = new SqlParameter("i_iViewIntID", this.columnViewID);
                filterByFirstLevelIndexFlg = new SqlParameter("i_cFilterByFirstLevelIndexFlg", 'F');
                firstLevelIndexList = new SqlParameter("i_sFirstLevelIndexList", "NULL");
                filterByBalanceTypePeriodFlg = new SqlParameter("i_cFilterByBalanceTypePeriodFlg", 'T');
                balanceTypePeriodMappingIntIDList = new SqlParameter("i_sBalanceTypePeriodMappingIntIDList", this.GetBalanceTypeInString());
                // With funds not in columns, the fund list fixed to "All" and fund columns hidden,
                // net income comes back as one total instead of one value per fund.
                SqlParameter fundInColumn = new SqlParameter("i_cFundInColumn", 'F');
                SqlParameter fundIntIDs = new SqlParameter("i_sFundIntIDs", "All");
                SqlParameter hideFundColumns = new SqlParameter("i_sHideFundColumns", 'T');
                SqlParameter filterByIncludeFundTypeFlg = new SqlParameter("i_cIncludeFundType", 'F');
                SqlParameter filterByIncludeFundSubTypeFlg = new SqlParameter("i_cIncludeFundSubType", 'F');
                allparam = new SqlParameter[] { trialBlanceIntID, groupingListIntID, viewIntID, filterByFirstLevelIndexFlg, firstLevelIndexList, filterByBalanceTypePeriodFlg, balanceTypePeriodMappingIntIDList, fundInColumn, fundIntIDs, hideFundColumns, filterByIncludeFundTypeFlg, filterByIncludeFundSubTypeFlg };
                dt = this.GetDataSetUsingStoredProcedure(new QueryReturn(procname, "NETINCOME", allparam)).Tables[0];
                //End: Net Income Stored Procedure
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Load All Dataset Required for All Account Class Types By All Funds. [Funds in Columns]
        /// </summary>
        private void LoadAllDataSetForClassifiedGroupFundInColumns()
        {
            // This loader keeps the fund-in-columns procedures and parameters of the detail loader
            // but works at group level. It does not read accounts, journal entries or fund codes,
            // and does not call SetGroupSubGroupNone.
            try
            {
                this.DataStoreList.Clear();

                string fundparam = this.GetFundParamInString();
                string balanceTypeINStringForFundInColumn = this.GetBalanceTypeInStringForFundsColumns();

                // DataSet for classifieds: Classes > TYPES
                DataStoreList tb = new DataStoreList();
                // Both halves keep only groupings whose SecondLevelIndex is null, so
                // SubGroupingIntID comes out NULL for every row. CountAccount comes from subquery
                // g and counts mapping rows across all groupings sharing a FirstLevelIndex. For
                // example, groupings with 2, 1 and 0 mappings under "100" give 3 for each. The
                // inner join to g drops groupings with a null FirstLevelIndex. The second half
                // lists a top-level grouping once for each class and type of its sub-groupings,
                // and drops sub-groupings without a class or type.
                string sqlstr = "select UPPER(accounttypedesc) as accounttypedesc, " +
                    "accounttypeSequence, " +
                    "accounttypeabb,  " +
                    "accountclassdesc, " +
                    "accountclassabb, " +
                    "accountclassseq, " +
                    "GroupingIntID, " +
                    "Name as GroupingName, " +
                    "FirstLevelIndex, " +
                    "SecondLevelIndex , " +
                    "CountAccount , " +
                    "CAST((CASE WHEN SecondLevelIndex IS NULL THEN NULL ELSE GroupingIntID END) AS VarChar(Max)) as SubGroupingIntID " +
                    "from (select c.AccountTypeIntID, CASE c.AccountTypeIntID WHEN 2 THEN 3 WHEN 3 THEN 2 ELSE c.AccountTypeIntID END as AccountTypeSequence, c.Description " +
                    "as accounttypedesc, " +
                    "c.Name as accounttypeabb,  " +
                    "b.Description as accountclassdesc," +
                    "b.Abbreviation as accountclassabb, " +
                    "b.Sequence as accountclassseq, " +
                    "a.GroupingIntID," +
                    "a.Name, " +
                    "a.FirstLevelIndex, " +
                    "a.SecondLevelIndex, " +
                    "a.Sequence , " +
                    "CountAccount from " +
                    "Grouping a inner join " +
                    "AccountClass b on ( a.AccountClassIntID = b.AccountClassIntID " +
                    "and b.TrialBalanceIntID = a.TrialBalanceIntID ) " +
                    "inner join AccountType c on (b.AccountTypeIntID = c.AccountTypeIntID and c.TrialBalanceIntID = a.TrialBalanceIntID) " +
                    " inner join (select Firstlevelindex , SUM(CASE WHEN m.AccountIntID IS NULL THEN 0 ELSE 1 END) AS CountAccount from Grouping ag" +
                    " left outer join MapAccountGrouping m on (ag.TrialBalanceIntID = m.TrialBalanceIntID and ag.GroupingIntID = m.GroupingIntID ) " +
                    " where ag.TrialBalanceIntID = " + this.tbIntID.ToString() + " and ag.GroupingListIntID = " + this.groupinglistintid.ToString() + "  group by Firstlevelindex) g on (a.FirstLevelIndex= g.FirstLevelIndex)" +
                     "WHERE " +
                    "a.GroupingListIntID = " + this.groupinglistintid.ToString() + "  " +
                    "and a.TrialBalanceIntID = " + this.tbIntID.ToString() + " and SecondLevelIndex is null " +
                    " union " +
                    " select c.AccountTypeIntID, CASE c.AccountTypeIntID WHEN 2 THEN 3 WHEN 3 THEN 2 ELSE c.AccountTypeIntID END as AccountTypeSequence, c.Description as accounttypedesc" +
                    ",c.Name as accounttypeabb, b.Description as accountclassdesc, b.Abbreviation as accountclassabb" +
                    ",b.Sequence as accountclassseq,a.GroupingIntID,a.Name,a.FirstLevelIndex,a.SecondLevelIndex,a.Sequence" +
                    ",g.CountAccount " +
                    "from Grouping a " +
                    "inner join	Grouping sub on" +
                    "(	a.TrialBalanceIntID= sub.TrialBalanceIntID" +
                    " and a.GroupingListIntID= sub.GroupingListIntID" +
                    " and a.FirstLevelIndex =sub.FirstLevelIndex) " +
                    " inner join	AccountClass b on (sub.AccountClassIntID = b.AccountClassIntID and b.TrialBalanceIntID = sub.TrialBalanceIntID )" +
                    " inner join AccountType c on (b.AccountTypeIntID = c.AccountTypeIntID and c.TrialBalanceIntID = sub.TrialBalanceIntID)" +
                    " inner join (select Firstlevelindex , SUM(CASE WHEN m.AccountIntID IS NULL THEN 0 ELSE 1 END) AS CountAccount from Grouping ag " +
                    " left outer join MapAccountGrouping m on (ag.TrialBalanceIntID = m.TrialBalanceIntID and ag.GroupingIntID = m.GroupingIntID ) " +
                    " where ag.TrialBalanceIntID = " + this.tbIntID.ToString() + " and ag.GroupingListIntID = " + this.groupinglistintid.ToString() + "  group by Firstlevelindex) g on (a.FirstLevelIndex= g.FirstLevelIndex)" +
                    "WHERE " +
                    "a.GroupingListIntID = " + this.groupinglistintid.ToString() + " " +
                    "and a.TrialBalanceIntID = " + this.tbIntID.ToString() + " AND a.SecondLevelIndex IS " +
                    " NULL AND sub.SecondLevelIndex IS NOT NULL) x order by AccountTypeSequence, accountclassseq, Sequence  ";
                // The rows use the same type-2/type-3 swapped order as the detail loader. The
                // grouping name column is aliased GroupingName here, where the detail loader
                // returns it as Name.
                DataTable dtLedgers = this.GetDataSet(new QueryReturn(sqlstr, "TYPES")).Tables[0];

                foreach (DataRow row in dtLedgers.Rows)
                {
                    // The rows go into tb unchanged, with no count setting, since nothing adjusts
                    // the table before this loop.
                    tb.AddItem(row, false, string.Empty, new string[] { "accounttypedesc|accounttypeabb", "accountclassdesc|accountclassabb", "FirstLevelIndex", "SubGroupingIntID" });
                }

                this.DataStoreList.Add("TYPES", tb);

                // DataSet for classifieds > BALANCE
                string procname = "USP_TB_Bin_TBClassifiedFundReportSelectByGroup";
                SqlParameter trialBlanceIntID = new SqlParameter("i_iTrialBalanceIntID", this.tbIntID);
                SqlParameter groupingListIntID = new SqlParameter("i_iGroupingListIntID", this.groupinglistintid);
                SqlParameter viewIntID = new SqlParameter("i_iViewIntID", this.columnViewID);
                SqlParameter filterByFirstLevelIndexFlg = new SqlParameter("i_cFilterByFirstLevelIndexFlg", 'F');
                SqlParameter firstLevelIndexList = new SqlParameter("i_sFirstLevelIndexList", "NULL");
                SqlParameter filterByBalanceTypePeriodFlg = new SqlParameter("i_cFilterByBalanceTypePeriodFlg", 'T');
                // The fund-column balance-type string and fundparam are computed once above and
                // reused by both procedure calls here.
                SqlParameter balanceTypePeriodMappingIntIDList = new SqlParameter("i_sBalanceTypePeriodMappingIntIDList", balanceTypeINStringForFundInColumn);
                SqlParameter fundInColumn = new SqlParameter("i_cFundInColumn", 'T');
                SqlParameter fundIntIDs = new SqlParameter("i_sFundIntIDs", fundparam);
                SqlParameter hideFundColumns = new SqlParameter("i_sHideFundColumns", this.showTotalColumnOnly ? 'T' : 'F');
                SqlParameter[] allparam = new SqlParameter[] { trialBlanceIntID, groupingListIntID, viewIntID, filterByFirstLevelIndexFlg, firstLevelIndexList, filterByBalanceTypePeriodFlg, balanceTypePeriodMappingIntIDList, fundInColumn, fundIntIDs, hideFundColumns };
                dtLedgers = this.GetDataSetUsingStoredProcedure(new QueryReturn(procname, "BALANCE", allparam)).Tables[0];

                // The key matches the group-total loader's key, so both group layouts can look up
                // balance rows by grouping, type and class in the same way.
                DataColumn[] keyColumns = new DataColumn[3];

                keyColumns[0] = dtLedgers.Columns["GroupingIntID"];
                keyColumns[1] = dtLedgers.Columns["AccoutTypeDescription"];
                keyColumns[2] = dtLedgers.Columns["AccoutClassName"];
                dtLedgers.PrimaryKey = keyColumns;

                //Net Income Stored Procedure
                procname = "USP_TB_Bin_TBReportSelectNetIncome";
                trialBlanceIntID = new SqlParameter("i_iTrialBalanceIntID", this.tbIntID);
                groupingListIntID = new SqlParameter("i_iGroupingListIntID", this.groupinglistintid);
                viewIntID = new SqlParameter("i_iViewIntID", this.columnViewID);
                filterByFirstLevelIndexFlg = new SqlParameter("i_cFilterByFirstLevelIndexFlg", 'F');
                firstLevelIndexList = new SqlParameter("i_sFirstLevelIndexList", "NULL");
                filterByBalanceTypePeriodFlg = new SqlParameter("i_cFilterByBalanceTypePeriodFlg", 'T');
                balanceTypePeriodMappingIntIDList = new SqlParameter("i_sBalanceTypePeriodMappingIntIDList", balanceTypeINStringForFundInColumn);
                // Net income here uses funds in columns with the same fund list and hide flag as
                // the balance call, so its columns match those balances.
                fundInColumn = new SqlParameter("i_cFundInColumn", 'T');
                fundIntIDs = new SqlParameter("i_sFundIntIDs", fundparam);
                hideFundColumns = new SqlParameter("i_sHideFundColumns", this.showTotalColumnOnly ? 'T' : 'F');
                SqlParameter filterByIncludeFundTypeFlg = new SqlParameter("i_cIncludeFundType", 'F');
                SqlParameter filterByIncludeFundSubTypeFlg = new SqlParameter("i_cIncludeFundSubType", 'F');
                allparam = new SqlParameter[] { trialBlanceIntID, groupingListIntID, viewIntID, filterByFirstLevelIndexFlg, firstLevelIndexList, filterByBalanceTypePeriodFlg, balanceTypePeriodMappingIntIDList, fundInColumn, fundIntIDs, hideFundColumns, filterByIncludeFundTypeFlg, filterByIncludeFundSubTypeFlg };
                dtLedgers = this.GetDataSetUsingStoredProcedure(new QueryReturn(procname, "NETINCOME", allparam)).Tables[0];
                //End: Net Income Stored Procedure
            }
            catch (Exception ex)
            {
                // The exception is logged before it is rethrown to the caller.
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        #endregion Private Methods
    }
}
