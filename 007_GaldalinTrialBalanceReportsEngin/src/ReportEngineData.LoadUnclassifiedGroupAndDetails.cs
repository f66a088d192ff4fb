/*
 * Loads the result tables for unclassified trial-balance reports at three depths: top-level groups
 * with funds spread into columns, groups with their subgroups (with or without fund columns), and
 * groups, subgroups and mapped accounts. Each method first builds filter strings from the
 * Get…InString helpers, then reads the grouping structure with inline SQL that counts mapped
 * accounts. Next it calls a stored procedure for balances and keys that table on the columns that
 * identify one row at its depth, and finally calls the net-income procedure. The class fields
 * tbIntID, groupinglistintid, columnViewID and showTotalColumnOnly are read throughout, and the
 * detail method also replaces JERowsList. A failure in any step is traced and rethrown.
 */
#pragma warning (disable: 1030)
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.SqlClient;
using Galdalin.CommonLibrary.Data;
using System.Data;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TrialBalance.Reports.Interfaces;
using Galdalin.TrialBalance.Reports.Engine.DataModel;
using Galdalin.TrialBalance.Reports.CommonLibrary.Constants;
using Galdalin.TrialBalance.Reports.CommonLibrary.Aspects;
using PostSharp.Aspects;
using System.Dynamic;
using System.Collections;
using Galdalin.TrialBalance.Reports.CommonLibrary.DataModel;

namespace Galdalin.TrialBalance.Reports.Engine.Data
{
    public partial class ReportEngineData : SQLDAL, IDataSource, IDisposable
    {
        #region Query methods
        /// <summary>
        /// Loads top-level groups only, with one balance row per GroupingIntID and fund amounts
        /// laid out as columns.
        /// </summary>
        private void LoadAllDataSetForUnClassfiedGroupFundInColumns()
        {
            try
            {
                // groupList is pasted straight after "in" in the SQL below, so it must already be
                // a parenthesized SQL list; balanceTypeList and fundList go to the procedures as
                // plain string parameters.
                string groupList = GetGroupParamInString();
                string balanceTypeList = GetBalanceTypeInStringForFundsColumns();
                string fundList = GetFundParamInString();

                string sqlString = string.Empty;
                // Returns only first-level groupings (SecondLevelIndex is null), each with
                // CountAccount summed over every grouping that shares its FirstLevelIndex. The
                // left join makes a grouping with no mappings add 0, and the CASE adds 1 per
                // mapping row. For example, first level A with a top grouping of 2 mappings and a
                // subgroup of 3 gives CountAccount 5 on A's row. Unlike the other group queries,
                // this counts mapping rows rather than distinct accounts.
                sqlString = "select g.GroupingIntID, g.FirstLevelIndex, g.Name, a.CountAccount " +
                                     " from Grouping g inner join (select Firstlevelindex , SUM(CASE WHEN m.AccountIntID IS NULL THEN 0 ELSE 1 END) AS CountAccount from Grouping ag left outer join MapAccountGrouping m on (ag.TrialBalanceIntID = m.TrialBalanceIntID and ag.GroupingIntID = m.GroupingIntID ) " +
                                     "where ag.TrialBalanceIntID = " + tbIntID.ToString() + "  and ag.GroupingListIntID = " + groupinglistintid.ToString() + " and FirstLevelIndex in " + groupList +
                                     " group by Firstlevelindex) a on (a.FirstLevelIndex= g.FirstLevelIndex) where SecondLevelIndex is null and g.TrialBalanceIntID = " +
                                     tbIntID.ToString() + "  and g.GroupingListIntID = " + groupinglistintid.ToString() + " order by sequence ";

                DataSet GroupDS = GetDataSet(new QueryReturn(sqlString, "GROUPS"));
                DataTable groups = GroupDS.Tables[0];

                // The same first-level list and balance-type list filter the balances, and the 'T'
                // flags switch those filters on in the procedure.
                sqlString = "USP_TB_Bin_TBFundReportSelectByGroup";
                SqlParameter tbparam = new SqlParameter("i_iTrialBalanceIntID", tbIntID);
                SqlParameter groupparams = new SqlParameter("i_iGroupingListIntID", groupinglistintid);
                SqlParameter viewparams = new SqlParameter("i_iViewIntID", columnViewID);
                SqlParameter firstLevelFlg = new SqlParameter("i_cFilterByFirstLevelIndexFlg", 'T');
                SqlParameter firstlevellist = new SqlParameter("i_sFirstLevelIndexList", groupList);
                SqlParameter balancetypeFlg = new SqlParameter("i_cFilterByBalanceTypePeriodFlg", 'T');
                SqlParameter balancetypelist = new SqlParameter("i_sBalanceTypePeriodMappingIntIDList", balanceTypeList);
                SqlParameter fundInColumnFlg = new SqlParameter("i_cFundInColumn", 'T');
                SqlParameter fundinList = new SqlParameter("i_sFundIntIDs", fundList);
                // When showTotalColumnOnly is set, 'T' is sent so the procedure is asked to hide
                // the per-fund columns; otherwise 'F'.
                SqlParameter removeNetIncomeColumn = new SqlParameter("i_sHideFundColumns", showTotalColumnOnly ? 'T' : 'F');
                SqlParameter[] param = new SqlParameter[] { tbparam, groupparams, viewparams, firstLevelFlg, firstlevellist, balancetypeFlg, balancetypelist, fundInColumnFlg, fundinList, removeNetIncomeColumn };



                DataSet BalanceDS = GetDataSetUsingStoredProcedure(new QueryReturn(sqlString, "BALANCE", param));
                DataTable balance = BalanceDS.Tables[0];

                // Keying on GroupingIntID makes balance rows findable by grouping. Setting a
                // PrimaryKey fails if the procedure returns a duplicate or null GroupingIntID.
                DataColumn[] keyColumns = new DataColumn[1];
                keyColumns[0] = balance.Columns["GroupingIntID"];
                balance.PrimaryKey = keyColumns;

                //Get Net Income 
                sqlString = "USP_TB_Bin_TBReportSelectNetIncome";
                tbparam = new SqlParameter("i_iTrialBalanceIntID", tbIntID);
                groupparams = new SqlParameter("i_iGroupingListIntID", groupinglistintid);
                viewparams = new SqlParameter("i_iViewIntID", columnViewID);
                // Net income is requested for the whole grouping list: the first-level filter is
                // off and the list is the literal string "NULL", while the balance-type filter and
                // fund settings match the balance call.
                firstLevelFlg = new SqlParameter("i_cFilterByFirstLevelIndexFlg", 'F');
                firstlevellist = new SqlParameter("i_sFirstLevelIndexList", "NULL");
                balancetypeFlg = new SqlParameter("i_cFilterByBalanceTypePeriodFlg", 'T');
                balancetypelist = new SqlParameter("i_sBalanceTypePeriodMappingIntIDList", balanceTypeList);
                fundInColumnFlg = new SqlParameter("i_cFundInColumn", 'T');
                fundinList = new SqlParameter("i_sFundIntIDs", fundList);
                removeNetIncomeColumn = new SqlParameter("i_sHideFundColumns", showTotalColumnOnly ? 'T' : 'F');
                // The two fund-type flags exist only on the net-income procedure, which is why
                // this parameter array has two more entries than the balance one.
                SqlParameter filterbyfundtypeFlg = new SqlParameter("i_cIncludeFundType", 'F');
                SqlParameter filterbyfundsubtypeFlg = new SqlParameter("i_cIncludeFundSubType", 'F');
                SqlParameter[] netincomeparam = new SqlParameter[] { tbparam, groupparams, viewparams, firstLevelFlg, firstlevellist, balancetypeFlg, balancetypelist, fundInColumnFlg, fundinList, removeNetIncomeColumn, filterbyfundtypeFlg, filterbyfundsubtypeFlg };

                DataSet dsNetIncomes = GetDataSetUsingStoredProcedure(new QueryReturn(sqlString, "NETINCOME", netincomeparam));
                DataTable netincome = dsNetIncomes.Tables[0];
            }
            catch (Exception ex)
            {
                // `throw;` rethrows the same exception with its stack trace intact, so callers
                // still see the failure after it is traced.
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Loads groups and subgroups without fund columns, with balances keyed by the pair of
        /// first- and second-level indexes.
        /// </summary>
        private void LoadAllDataSetForUnClassfiedSubGroup()
        {
            try
            {
                string groupList = GetGroupParamInString();
                // The non-fund variant of the balance-type list is used here, unlike the
                // fund-column methods.
                string balanceTypeList = GetBalanceTypeInString();

                string sqlString = string.Empty;
                // One row per grouping with its distinct mapped-account count; unmapped groupings
                // get 0 through the left join. FirstAndSecondLevel joins the two indexes with '|',
                // so A and 01 give "A|01". A top-level row with no SecondLevelIndex yields NULL
                // there under SQL Server's default null concatenation.
                sqlString = "select g.GroupingIntID, FirstLevelIndex, Name, SecondLevelIndex, (FirstLevelIndex + '|' + SecondLevelIndex) as FirstAndSecondLevel, COUNT(DISTINCT m.AccountIntID) AS CountAccount " +
                                     "from Grouping g left outer join MapAccountGrouping m on (g.TrialBalanceIntID = m.TrialBalanceIntID and g.GroupingIntID = m.GroupingIntID ) " +
                                     "where g.TrialBalanceIntID = " + tbIntID.ToString() + " and g.GroupingListIntID = " + groupinglistintid.ToString() + "  and FirstLevelIndex in " +
                                     groupList + " group by g.GroupingIntID, FirstLevelIndex, Name,  SecondLevelIndex , g.Sequence order by g.Sequence ";

                DataSet GroupDS = GetDataSet(new QueryReturn(sqlString, "GROUPS"));
                DataTable groups = GroupDS.Tables[0];

                // The grouping structure is handed to SetGroupSubGroups before any balances are
                // read, so that step depends only on the groups table.
                SetGroupSubGroups(groups);

                sqlString = "USP_TB_Bin_TBReportSelectByGroupAndSubGroup";
                SqlParameter tbparam = new SqlParameter("i_iTrialBalanceIntID", tbIntID);
                SqlParameter groupparams = new SqlParameter("i_iGroupingListIntID", groupinglistintid);
                SqlParameter viewparams = new SqlParameter("i_iViewIntID", columnViewID);
                SqlParameter firstLevelFlg = new SqlParameter("i_cFilterByFirstLevelIndexFlg", 'T');
                SqlParameter firstlevellist = new SqlParameter("i_sFirstLevelIndexList", groupList);
                SqlParameter balancetypeFlg = new SqlParameter("i_cFilterByBalanceTypePeriodFlg", 'T');
                SqlParameter balancetypelist = new SqlParameter("i_sBalanceTypePeriodMappingIntIDList", balanceTypeList);
                SqlParameter[] param = new SqlParameter[] { tbparam, groupparams, viewparams, firstLevelFlg, firstlevellist, balancetypeFlg, balancetypelist };

                DataSet BalanceDS = GetDataSetUsingStoredProcedure(new QueryReturn(sqlString, "BALANCE", param));
                DataTable balance = BalanceDS.Tables[0];

                // A subgroup is identified by its two indexes together, for example (A, 01), so
                // neither column alone may serve as the key. Every balance row needs both values
                // non-null and the pair must be unique, or assigning the key fails.
                DataColumn[] keyColumns = new DataColumn[2];
                keyColumns[0] = balance.Columns["FirstLevelIndex"];
                keyColumns[1] = balance.Columns["SecondLevelIndex"];
                balance.PrimaryKey = keyColumns;

                //Get Net Income 
                sqlString = "USP_TB_Bin_TBReportSelectNetIncome";
                tbparam = new SqlParameter("i_iTrialBalanceIntID", tbIntID);
                groupparams = new SqlParameter("i_iGroupingListIntID", groupinglistintid);
                viewparams = new SqlParameter("i_iViewIntID", columnViewID);
                firstLevelFlg = new SqlParameter("i_cFilterByFirstLevelIndexFlg", 'F');
                firstlevellist = new SqlParameter("i_sFirstLevelIndexList", "NULL");
                balancetypeFlg = new SqlParameter("i_cFilterByBalanceTypePeriodFlg", 'T');
                balancetypelist = new SqlParameter("i_sBalanceTypePeriodMappingIntIDList", balanceTypeList);
                // Without fund columns, net income is asked for across all funds ("All") with fund
                // columns hidden, regardless of showTotalColumnOnly.
                SqlParameter fundInColumnFlg = new SqlParameter("i_cFundInColumn", 'F');
                SqlParameter fundinList = new SqlParameter("i_sFundIntIDs", "All");

                SqlParameter removeNetIncomeColumn = new SqlParameter("i_sHideFundColumns", 'T');
                SqlParameter filterbyfundtypeFlg = new SqlParameter("i_cIncludeFundType", 'F');
                SqlParameter filterbyfundsubtypeFlg = new SqlParameter("i_cIncludeFundSubType", 'F');
                SqlParameter[] netincomeparam = new SqlParameter[] { tbparam, groupparams, viewparams, firstLevelFlg, firstlevellist, balancetypeFlg, balancetypelist, fundInColumnFlg, fundinList, removeNetIncomeColumn, filterbyfundtypeFlg, filterbyfundsubtypeFlg };

                DataSet dsNetIncomes = GetDataSetUsingStoredProcedure(new QueryReturn(sqlString, "NETINCOME", netincomeparam));
                DataTable netincome = dsNetIncomes.Tables[0];
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Same flow as the subgroup loader, but balances come from the fund procedure with fund
        /// columns and the fund list, keyed the same way.
        /// </summary>
        private void LoadAllDataSetForUnClassfiedSubGroupFundInColumns()
        {
            try
            {
                string groupList = GetGroupParamInString();
                // Fund-column reports take the balance-type list from the funds-specific helper
                // and add the selected fund list.
                string balanceTypeList = GetBalanceTypeInStringForFundsColumns();
                string fundList = GetFundParamInString();

                string sqlString = string.Empty;
                sqlString = "select g.GroupingIntID, FirstLevelIndex, Name, SecondLevelIndex, (FirstLevelIndex + '|' + SecondLevelIndex) as FirstAndSecondLevel, COUNT(DISTINCT m.AccountIntID) AS CountAccount " +
                                     "from Grouping g left outer join MapAccountGrouping m on (g.TrialBalanceIntID = m.TrialBalanceIntID and g.GroupingIntID = m.GroupingIntID ) " +
                                     "where g.TrialBalanceIntID = " + tbIntID.ToString() + " and g.GroupingListIntID = " + groupinglistintid.ToString() + "  and FirstLevelIndex in " + groupList +
                                     " group by g.GroupingIntID, FirstLevelIndex, Name,  SecondLevelIndex , g.Sequence order by g.Sequence ";

                DataSet GroupDS = GetDataSet(new QueryReturn(sqlString, "GROUPS"));
                DataTable groups = GroupDS.Tables[0];

                SetGroupSubGroups(groups);


                // This procedure takes the fund flag, fund list and hide-columns flag on top of
                // the seven filter parameters used by the non-fund subgroup call.
                sqlString = "USP_TB_Bin_TBFundReportSelectByGroupAndSubGroup";
                SqlParameter tbparam = new SqlParameter("i_iTrialBalanceIntID", tbIntID);
                SqlParameter groupparams = new SqlParameter("i_iGroupingListIntID", groupinglistintid);
                SqlParameter viewparams = new SqlParameter("i_iViewIntID", columnViewID);
                SqlParameter firstLevelFlg = new SqlParameter("i_cFilterByFirstLevelIndexFlg", 'T');
                SqlParameter firstlevellist = new SqlParameter("i_sFirstLevelIndexList", groupList);
                SqlParameter balancetypeFlg = new SqlParameter("i_cFilterByBalanceTypePeriodFlg", 'T');
                SqlParameter balancetypelist = new SqlParameter("i_sBalanceTypePeriodMappingIntIDList", balanceTypeList);
                SqlParameter fundInColumnFlg = new SqlParameter("i_cFundInColumn", 'T');
                SqlParameter fundinList = new SqlParameter("i_sFundIntIDs", fundList);
                SqlParameter removeNetIncomeColumn = new SqlParameter("i_sHideFundColumns", showTotalColumnOnly ? 'T' : 'F');
                SqlParameter[] param = new SqlParameter[] { tbparam, groupparams, viewparams, firstLevelFlg, firstlevellist, balancetypeFlg, balancetypelist, fundInColumnFlg, fundinList, removeNetIncomeColumn };


                DataSet BalanceDS = GetDataSetUsingStoredProcedure(new QueryReturn(sqlString, "BALANCE", param));
                DataTable balance = BalanceDS.Tables[0];

                // Fund amounts are spread across columns, so one row per (FirstLevelIndex,
                // SecondLevelIndex) still holds; a duplicate pair makes the key assignment fail.
                DataColumn[] keyColumns = new DataColumn[2];
                keyColumns[0] = balance.Columns["FirstLevelIndex"];
                keyColumns[1] = balance.Columns["SecondLevelIndex"];
                balance.PrimaryKey = keyColumns;
                //Get Net Income 
                sqlString = "USP_TB_Bin_TBReportSelectNetIncome";
                tbparam = new SqlParameter("i_iTrialBalanceIntID", tbIntID);
                groupparams = new SqlParameter("i_iGroupingListIntID", groupinglistintid);
                viewparams = new SqlParameter("i_iViewIntID", columnViewID);
                // As in the other loaders, net income is not filtered by first level; the fund
                // list and hide-columns choice repeat those sent for the balances.
                firstLevelFlg = new SqlParameter("i_cFilterByFirstLevelIndexFlg", 'F');
                firstlevellist = new SqlParameter("i_sFirstLevelIndexList", "NULL");
                balancetypeFlg = new SqlParameter("i_cFilterByBalanceTypePeriodFlg", 'T');
                balancetypelist = new SqlParameter("i_sBalanceTypePeriodMappingIntIDList", balanceTypeList);
                fundInColumnFlg = new SqlParameter("i_cFundInColumn", 'T');
                fundinList = new SqlParameter("i_sFundIntIDs", fundList);
                removeNetIncomeColumn = new SqlParameter("i_sHideFundColumns", showTotalColumnOnly ? 'T' : 'F');
                SqlParameter filterbyfundtypeFlg = new SqlParameter("i_cIncludeFundType", 'F');
                SqlParameter filterbyfundsubtypeFlg = new SqlParameter("i_cIncludeFundSubType", 'F');
                SqlParameter[] netincomeparam = new SqlParameter[] { tbparam, groupparams, viewparams, firstLevelFlg, firstlevellist, balancetypeFlg, balancetypelist, fundInColumnFlg, fundinList, removeNetIncomeColumn, filterbyfundtypeFlg, filterbyfundsubtypeFlg };

                DataSet dsNetIncomes = GetDataSetUsingStoredProcedure(new QueryReturn(sqlString, "NETINCOME", netincomeparam));
                DataTable netincome = dsNetIncomes.Tables[0];
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Loads the deepest level: groups, subgroups, the accounts mapped to them, balances per
        /// account, and the journal-entry rows grouped per account.
        /// </summary>
        private void LoadAllDataSetForUnClassifiedDetails()
        {
            try
            {
                string groupList = GetGroupParamInString();
                string balanceTypeList = GetBalanceTypeInString();

                string sqlString = string.Empty;
                DataSet GroupDS = null;

                // COALESCE turns a missing SecondLevelIndex into '', the same value the accounts
                // query below uses, so top-level groupings carry matching values in both tables.
                sqlString = "select g.GroupingIntID, FirstLevelIndex, Name, COALESCE(SecondLevelIndex,'') as SecondLevelIndex , " +
                            "COUNT(DISTINCT m.AccountIntID) AS CountAccount " +
                            "from Grouping g left outer join MapAccountGrouping m on (g.TrialBalanceIntID = m.TrialBalanceIntID and g.GroupingIntID = m.GroupingIntID ) " +
                            "where g.TrialBalanceIntID = " + tbIntID.ToString() + " and g.GroupingListIntID = " + groupinglistintid.ToString() +
                            "  and FirstLevelIndex in " + groupList + " group by g.GroupingIntID, FirstLevelIndex, Name,  " +
                            "SecondLevelIndex , g.Sequence order by g.Sequence ";
                GroupDS = GetDataSet(new QueryReturn(sqlString, "GROUPS"));
                DataTable groups = GroupDS.Tables[0];

                SetGroupSubGroups(groups);

                // Lists every account mapped to a grouping in the selected first levels, one row
                // per mapping, ordered by account number. The joins also require the grouping,
                // account and mapping to belong to the same trial balance.
                sqlString = "select a.GroupingIntID, a.FirstLevelIndex, COALESCE(a.SecondLevelIndex,'') as SecondLevelIndex, b.AccountCharNo,b.AccountIntID, " +
                            "b.Description from dbo.Grouping a, dbo.Account b, dbo.MapAccountGrouping c where a.GroupingIntID = c.GroupingIntID " +
                            "and b.AccountIntID = c.AccountIntID and a.GroupingListIntID = " + groupinglistintid.ToString() +
                            " and a.TrialBalanceIntID = " + tbIntID.ToString() + " and a.FirstLevelIndex in " + groupList +
                            " and b.TrialBalanceIntID = a.TrialBalanceIntID and c.TrialBalanceIntID = a.TrialBalanceIntID " +
                            "order by b.AccountCharNo";

                //Reusing variable GroupDS, to hold the accounts
                GroupDS = GetDataSet(new QueryReturn(sqlString, "ACCOUNTS"));
                DataTable accounts = GroupDS.Tables[0];


                // The accounts table is passed to the group helper and then to the subgroup
                // helper; both calls come after SetGroupSubGroups has received the groups.
                SetGroupAccounts(accounts);
                SetSubGroupAccounts(accounts);


                sqlString = "USP_TB_Bin_TBReportSelectByGroupSubGroupAccount";
                SqlParameter tbparam = new SqlParameter("i_iTrialBalanceIntID", tbIntID);
                SqlParameter groupparams = new SqlParameter("i_iGroupingListIntID", groupinglistintid);
                SqlParameter viewparams = new SqlParameter("i_iViewIntID", columnViewID);
                SqlParameter firstLevelFlg = new SqlParameter("i_cFilterByFirstLevelIndexFlg", 'T');
                SqlParameter firstlevellist = new SqlParameter("i_sFirstLevelIndexList", groupList);
                SqlParameter balancetypeFlg = new SqlParameter("i_cFilterByBalanceTypePeriodFlg", 'T');
                SqlParameter balancetypelist = new SqlParameter("i_sBalanceTypePeriodMappingIntIDList", balanceTypeList);
                // 'F' is passed for i_cUse611Version, which leaves that option off in the
                // procedure.
                SqlParameter use611Columns = new SqlParameter("i_cUse611Version", 'F');
                SqlParameter[] param = new SqlParameter[] { tbparam, groupparams, viewparams, firstLevelFlg, firstlevellist, balancetypeFlg, balancetypelist, use611Columns };

                DataSet BalanceDS = GetDataSetUsingStoredProcedure(new QueryReturn(sqlString, "BALANCE", param));
                DataTable balance = BalanceDS.Tables[0];

                // An account row is identified by group, subgroup and account number together, for
                // example (A, '', 1000) for an account directly under group A. Any duplicate
                // triple or null part causes the key assignment to fail.
                DataColumn[] keyColumns = new DataColumn[3];
                keyColumns[0] = balance.Columns["FirstLevelIndex"];
                keyColumns[1] = balance.Columns["SecondLevelIndex"];
                keyColumns[2] = balance.Columns["AccountCharNo"];
                balance.PrimaryKey = keyColumns;

                // A new dictionary replaces any earlier one, so it holds only the journal-entry
                // rows of this load.
                JERowsList = new Dictionary<string, IEnumerable<DataRow>>();
                // Keeps balance rows whose JESequence is above 0 and groups them by
                // AccountNoSequence. Rows with JESequence 0 or less are left out, and a DBNull
                // JESequence throws in Convert.ToInt32. For example, rows with JESequence 1 and 2
                // that share one AccountNoSequence become one entry holding both rows.
                foreach (var g in balance.AsEnumerable().Where(d => Convert.ToInt32(d["JESequence"]) > 0).GroupBy(d => d.Field<string>("AccountNoSequence")).Select(g => g))
                {
                    // GroupBy yields each key once, so Add never meets a duplicate here; a null
                    // AccountNoSequence would become a null key, which Add rejects.
                    JERowsList.Add(g.Key, g as IEnumerable<DataRow>);
                }

                //Get Net Income 
                sqlString = "USP_TB_Bin_TBReportSelectNetIncome";
                tbparam = new SqlParameter("i_iTrialBalanceIntID", tbIntID);
                groupparams = new SqlParameter("i_iGroupingListIntID", groupinglistintid);
                viewparams = new SqlParameter("i_iViewIntID", columnViewID);
                firstLevelFlg = new SqlParameter("i_cFilterByFirstLevelIndexFlg", 'F');
                firstlevellist = new SqlParameter("i_sFirstLevelIndexList", "NULL");
                balancetypeFlg = new SqlParameter("i_cFilterByBalanceTypePeriodFlg", 'T');
                balancetypelist = new SqlParameter("i_sBalanceTypePeriodMappingIntIDList", balanceTypeList);
                // The net-income call mirrors the non-fund subgroup loader: no first-level filter,
                // all funds, fund columns hidden.
                SqlParameter fundInColumnFlg = new SqlParameter("i_cFundInColumn", 'F');
                SqlParameter fundinList = new SqlParameter("i_sFundIntIDs", "All");

                SqlParameter removeNetIncomeColumn = new SqlParameter("i_sHideFundColumns", 'T');
                SqlParameter filterbyfundtypeFlg = new SqlParameter("i_cIncludeFundType", 'F');
                SqlParameter filterbyfundsubtypeFlg = new SqlParameter("i_cIncludeFundSubType", 'F');
                SqlParameter[] netincomeparam = new SqlParameter[] { tbparam, groupparams, viewparams, firstLevelFlg, firstlevellist, balancetypeFlg, balancetypelist, fundInColumnFlg, fundinList, removeNetIncomeColumn, filterbyfundtypeFlg, filterbyfundsubtypeFlg };

                DataSet dsNetIncomes = GetDataSetUsingStoredProcedure(new QueryReturn(sqlString, "NETINCOME", netincomeparam));
                DataTable netincome = dsNetIncomes.Tables[0];
            }
            catch (Exception ex)
            {
                // The exception is traced and then rethrown unchanged, so no partly loaded state
                // is reported as success.
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }
        #endregion


    }

}
