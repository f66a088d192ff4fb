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
        private void LoadAllDataSetForFundUnClassfiedSubGroup()
        {
            try
            {
                string str4 = this.GetGroupParamInString();
                string str2 = this.GetFundParamInString();
                string str5 = this.GetBalanceTypeInString();
                string strSQLCmd = string.Empty;
                strSQLCmd = string.Concat(new object[] { "select GroupingIntID, Name, x.FirstLevelIndex, x.SecondLevelIndex ,COALESCE(CountAccount, 0) AS CountAccount, CAST((CASE WHEN x.SecondLevelIndex IS NULL THEN NULL ELSE GroupingIntID END) AS VarChar(Max)) as SubGroupingIntID,funddesc, CAST(fundintid AS VarChar(Max)) as fundintid,  fundcharid from ( select  a.GroupingIntID, a.Name, a.FirstLevelIndex, a.SecondLevelIndex, a.Sequence , f.Description as funddesc, f.FundIntID as fundintid, f.FundCharID as fundcharid from Grouping a left outer  join MapAccountGrouping m1 on (a.TrialBalanceIntID = m1.TrialBalanceIntID and a.GroupingIntID = m1.GroupingIntID ) left outer  join Account act on (act.TrialBalanceIntID = m1.TrialBalanceIntID and act.AccountIntID = m1.AccountIntID ) Left outer join Fund f on ( f.TrialBalanceIntID = act.TrialBalanceIntID and f.FundIntID = act.FundIntID and f.FundIntID IN  ", str2, ") where a.TrialBalanceIntID = ", this.tbIntID, " and a.GroupingListIntID = ", this.groupinglistintid, "  and FirstLevelIndex in ", str4, " GROUP BY a.GroupingIntID, a.Name, a.FirstLevelIndex, a.SecondLevelIndex, a.Sequence ,  f.Description , f.FundIntID , fundcharid union select  a.GroupingIntID, a.Name, a.FirstLevelIndex, a.SecondLevelIndex, a.Sequence , NULL as funddesc, NULL as fundintid, NULL as fundcharid from Grouping a where a.FirstLevelIndex in ", str4, " and a.TrialBalanceIntID = ", this.tbIntID, " and a.GroupingListIntID = ", this.groupinglistintid, " GROUP BY a.GroupingIntID, a.Name, a.FirstLevelIndex, a.SecondLevelIndex, a.Sequence  ) x left outer join ( select Firstlevelindex, ag.SecondLevelIndex,  SUM(CASE WHEN m.AccountIntID IS NULL THEN 0 ELSE 1 END) AS CountAccount from Grouping ag left outer join MapAccountGrouping m on (ag.TrialBalanceIntID = m.TrialBalanceIntID and ag.GroupingIntID = m.GroupingIntID ) where FirstLevelIndex in ", str4, " and ag.TrialBalanceIntID = ", this.tbIntID, " and ag.GroupingListIntID = ", this.groupinglistintid, " group by Firstlevelindex, ag.SecondLevelIndex ) g on (x.FirstLevelIndex= g.FirstLevelIndex AND COALESCE(x.SecondLevelIndex, '') = COALESCE(g.SecondLevelIndex, '') )  order by Sequence " });
                DataTable tableBalance = this.GetDataSet(new QueryReturn(strSQLCmd, "GROUPS")).Tables[0];
                this.SetGroupSubGroups(tableBalance);
                this.SetGroupFunds(tableBalance);
                this.SetSubGroupFunds(tableBalance);
                strSQLCmd = "USP_TB_Bin_TBFundReportSelectByGroupAndSubGroup";
                SqlParameter parameter = new SqlParameter("i_iTrialBalanceIntID", this.tbIntID);
                SqlParameter parameter2 = new SqlParameter("i_iGroupingListIntID", this.groupinglistintid);
                SqlParameter parameter3 = new SqlParameter("i_iViewIntID", this.columnViewID);
                SqlParameter parameter4 = new SqlParameter("i_cFilterByFirstLevelIndexFlg", 'T');
                SqlParameter parameter5 = new SqlParameter("i_sFirstLevelIndexList", str4);
                SqlParameter parameter6 = new SqlParameter("i_cFilterByBalanceTypePeriodFlg", 'T');
                SqlParameter parameter7 = new SqlParameter("i_sBalanceTypePeriodMappingIntIDList", str5);
                SqlParameter parameter8 = new SqlParameter("i_cFundInColumn", 'F');
                SqlParameter parameter9 = new SqlParameter("i_sFundIntIDs", str2);
                SqlParameter parameter10 = new SqlParameter("i_sHideFundColumns", this.showTotalColumnOnly ? 'T' : 'F');
                SqlParameter[] parameters = new SqlParameter[] { parameter, parameter2, parameter3, parameter4, parameter5, parameter6, parameter7, parameter8, parameter9, parameter10 };
                tableBalance = this.GetDataSetUsingStoredProcedure(new QueryReturn(strSQLCmd, "BALANCE", parameters)).Tables[0];
                DataColumn[] columnArray = new DataColumn[] { tableBalance.Columns["FirstLevelIndex"], tableBalance.Columns["SecondLevelIndex"], tableBalance.Columns["SubGroupFundCharID"] };
                tableBalance.PrimaryKey = columnArray;
                strSQLCmd = "USP_TB_Bin_TBReportSelectNetIncome";
                parameter = new SqlParameter("i_iTrialBalanceIntID", this.tbIntID);
                parameter2 = new SqlParameter("i_iGroupingListIntID", this.groupinglistintid);
                parameter3 = new SqlParameter("i_iViewIntID", this.columnViewID);
                parameter4 = new SqlParameter("i_cFilterByFirstLevelIndexFlg", 'F');
                parameter5 = new SqlParameter("i_sFirstLevelIndexList", "NULL");
                parameter6 = new SqlParameter("i_cFilterByBalanceTypePeriodFlg", 'T');
                parameter7 = new SqlParameter("i_sBalanceTypePeriodMappingIntIDList", str5);
                parameter8 = new SqlParameter("i_cFundInColumn", 'F');
                parameter9 = new SqlParameter("i_sFundIntIDs", str2);
                parameter10 = new SqlParameter("i_sHideFundColumns", this.showTotalColumnOnly ? 'T' : 'F');
                SqlParameter parameter11 = new SqlParameter("i_cIncludeFundType", 'F');
                SqlParameter parameter12 = new SqlParameter("i_cIncludeFundSubType", 'F');
                parameters = new SqlParameter[] { parameter, parameter2, parameter3, parameter4, parameter5, parameter6, parameter7, parameter8, parameter9, parameter10, parameter11, parameter12 };
                tableBalance = this.GetDataSetUsingStoredProcedure(new QueryReturn(strSQLCmd, "NETINCOME", parameters)).Tables[0];
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
                throw;
            }
        }

        private void LoadAllDataSetForFundUnClassifiedDetails()
        {
            try
            {
                string str4 = this.GetGroupParamInString();
                string str = this.GetFundParamInString();
                string str3 = this.GetBalanceTypeInString();
                string activeFlg = string.Empty;
                DataTable tableBalance = null;
                DataColumn[] columnArray = null;
                activeFlg = string.Concat(new object[] { "select GroupingIntID, Name, x.FirstLevelIndex, COALESCE(x.SecondLevelIndex,'') as SecondLevelIndex ,COALESCE(CountAccount, 0) AS CountAccount, CAST((CASE WHEN x.SecondLevelIndex IS NULL THEN NULL ELSE GroupingIntID END) AS VarChar(Max)) as SubGroupingIntID,funddesc, CAST(fundintid AS VarChar(Max)) as fundintid,  fundcharid from ( select  a.GroupingIntID, a.Name, a.FirstLevelIndex, a.SecondLevelIndex, a.Sequence , f.Description as funddesc, f.FundIntID as fundintid, f.FundCharID as fundcharid from Grouping a left outer  join MapAccountGrouping m1 on (a.TrialBalanceIntID = m1.TrialBalanceIntID and a.GroupingIntID = m1.GroupingIntID ) left outer  join Account act on (act.TrialBalanceIntID = m1.TrialBalanceIntID and act.AccountIntID = m1.AccountIntID ) Left outer join Fund f on ( f.TrialBalanceIntID = act.TrialBalanceIntID and f.FundIntID = act.FundIntID and f.FundIntID IN  ", str, ") where a.TrialBalanceIntID = ", this.tbIntID, " and a.GroupingListIntID = ", this.groupinglistintid, "  and FirstLevelIndex in ", str4, " GROUP BY a.GroupingIntID, a.Name, a.FirstLevelIndex, a.SecondLevelIndex, a.Sequence ,  f.Description , f.FundIntID , fundcharid union select  a.GroupingIntID, a.Name, a.FirstLevelIndex, a.SecondLevelIndex, a.Sequence , NULL as funddesc, NULL as fundintid, NULL as fundcharid from Grouping a where a.FirstLevelIndex in ", str4, " and a.TrialBalanceIntID = ", this.tbIntID, " and a.GroupingListIntID = ", this.groupinglistintid, " GROUP BY a.GroupingIntID, a.Name, a.FirstLevelIndex, a.SecondLevelIndex, a.Sequence  ) x left outer join ( select Firstlevelindex, ag.SecondLevelIndex,  SUM(CASE WHEN m.AccountIntID IS NULL THEN 0 ELSE 1 END) AS CountAccount from Grouping ag left outer join MapAccountGrouping m on (ag.TrialBalanceIntID = m.TrialBalanceIntID and ag.GroupingIntID = m.GroupingIntID ) where ag.FirstLevelIndex in ", str4, " and ag.TrialBalanceIntID = ", this.tbIntID, " and ag.GroupingListIntID = ", this.groupinglistintid, " group by Firstlevelindex, ag.SecondLevelIndex ) g on (x.FirstLevelIndex= g.FirstLevelIndex AND COALESCE(x.SecondLevelIndex, '') = COALESCE(g.SecondLevelIndex, '') )  order by Sequence " });
                tableBalance = this.GetDataSet(new QueryReturn(activeFlg, "GROUPS")).Tables[0];
                this.SetGroupSubGroups(tableBalance);
                this.SetGroupFunds(tableBalance);
                this.SetSubGroupFunds(tableBalance);
                this.SetGroupSubGroupNone(tableBalance);
                activeFlg = string.Concat(new object[] { "select a.GroupingIntID, a.FirstLevelIndex, COALESCE(a.SecondLevelIndex,'') as SecondLevelIndex, b.AccountCharNo,b.AccountIntID, b.Description, d.FundIntID as fundintid, d.FundCharId from Grouping a LEFT OUTER JOIN dbo.MapAccountGrouping c ON (a.GroupingIntID = c.GroupingIntID and a.TrialBalanceIntID = c.TrialBalanceIntID) LEFT OUTER JOIN dbo.Account b ON (b.TrialBalanceIntID = a.TrialBalanceIntID and b.AccountIntID = c.AccountIntID) LEFT OUTER JOIN dbo.Fund d ON (d.TrialBalanceIntID = a.TrialBalanceIntID and d.FundIntID = b.FundIntID) where a.GroupingListIntID = ", this.groupinglistintid, " and a.TrialBalanceIntID = ", this.tbIntID, " order by b.AccountCharNo" });
                tableBalance = this.GetDataSet(new QueryReturn(activeFlg, "ACCOUNTS")).Tables[0];
                this.SetGroupAccounts(tableBalance);
                this.SetSubGroupAccounts(tableBalance);
                this.SetFundAccounts(tableBalance);
                activeFlg = "USP_TB_Bin_TBFundReportSelectByGroupSubGroupAccount";
                SqlParameter parameter = new SqlParameter("i_iTrialBalanceIntID", this.tbIntID);
                SqlParameter parameter2 = new SqlParameter("i_iGroupingListIntID", this.groupinglistintid);
                SqlParameter parameter3 = new SqlParameter("i_iViewIntID", this.columnViewID);
                SqlParameter parameter4 = new SqlParameter("i_cFilterByFirstLevelIndexFlg", 'T');
                SqlParameter parameter5 = new SqlParameter("i_sFirstLevelIndexList", str4);
                SqlParameter parameter6 = new SqlParameter("i_cFilterByBalanceTypePeriodFlg", 'T');
                SqlParameter parameter7 = new SqlParameter("i_sBalanceTypePeriodMappingIntIDList", str3);
                SqlParameter parameter8 = new SqlParameter("i_cFundInColumn", 'F');
                SqlParameter parameter9 = new SqlParameter("i_sFundIntIDs", str);
                SqlParameter parameter10 = new SqlParameter("i_sHideFundColumns", this.showTotalColumnOnly ? 'T' : 'F');
                SqlParameter[] parameters = new SqlParameter[] { parameter, parameter2, parameter3, parameter4, parameter5, parameter6, parameter7, parameter8, parameter9, parameter10 };
                tableBalance = this.GetDataSetUsingStoredProcedure(new QueryReturn(activeFlg, "BALANCE", parameters)).Tables[0];
                columnArray = new DataColumn[] { tableBalance.Columns["FirstLevelIndex"], tableBalance.Columns["SecondLevelIndex"], tableBalance.Columns["AccountCharNo"], tableBalance.Columns["FundCharId"] };
                tableBalance.PrimaryKey = columnArray;
                this.JERowsList = new Dictionary<string, IEnumerable<DataRow>>();
                foreach (IGrouping<string, DataRow> accountGroup in from d in tableBalance.AsEnumerable()
                                                                     where Convert.ToInt32(d["JESequence"]) > 0
                                                                     group d by d.Field<string>("AccountNoSequence") into g
                                                                     select g)
                {
                    this.JERowsList.Add(accountGroup.Key, accountGroup);
                }
                activeFlg = "USP_TB_Bin_TBReportSelectNetIncome";
                parameter = new SqlParameter("i_iTrialBalanceIntID", this.tbIntID);
                parameter2 = new SqlParameter("i_iGroupingListIntID", this.groupinglistintid);
                parameter3 = new SqlParameter("i_iViewIntID", this.columnViewID);
                parameter4 = new SqlParameter("i_cFilterByFirstLevelIndexFlg", 'F');
                parameter5 = new SqlParameter("i_sFirstLevelIndexList", "NULL");
                parameter6 = new SqlParameter("i_cFilterByBalanceTypePeriodFlg", 'T');
                parameter7 = new SqlParameter("i_sBalanceTypePeriodMappingIntIDList", str3);
                parameter8 = new SqlParameter("i_cFundInColumn", 'F');
                parameter9 = new SqlParameter("i_sFundIntIDs", str);
                parameter10 = new SqlParameter("i_sHideFundColumns", this.showTotalColumnOnly ? 'T' : 'F');
                SqlParameter parameter11 = new SqlParameter("i_cIncludeFundType", 'F');
                SqlParameter parameter12 = new SqlParameter("i_cIncludeFundSubType", 'F');
                parameters = new SqlParameter[] { parameter, parameter2, parameter3, parameter4, parameter5, parameter6, parameter7, parameter8, parameter9, parameter10, parameter11, parameter12 };
                tableBalance = this.GetDataSetUsingStoredProcedure(new QueryReturn(activeFlg, "NETINCOME", parameters)).Tables[0];
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
                throw;
            }
        }

        private void LoadAllDataSetForJournalEntryByFund()
        {
            try
            {
                string strWhere = this.GetJEParamInString();
                string str3 = this.GetFundParamInString();
                string activeFlg = string.Empty;
                this.DataStoreList.Clear();
                DataStoreList list = new DataStoreList();
                activeFlg = "USP_TB_Bin_JEReportSelByTypeAndFund";
                SqlParameter parameter = new SqlParameter("i_iTrialBalanceIntID", this.tbIntID);
                SqlParameter parameter2 = new SqlParameter("i_sJournalEntryTypeIntIDs", strWhere);
                SqlParameter parameter3 = new SqlParameter("i_sFundIntIDs", str3);
                SqlParameter parameter4 = new SqlParameter("i_sOrdeyBy", "FundCharID, JournalEntryTypeIntID, JournalEntryNo");
                SqlParameter[] parameters = new SqlParameter[] { parameter, parameter2, parameter3, parameter4 };
                foreach (DataRow row in this.GetDataSetUsingStoredProcedure(new QueryReturn(activeFlg, "BALANCE", parameters)).Tables[0].Rows)
                {
                    row["Credit"] = CommonFunctions.ConvertValue(row["Credit"].ToString());
                    row["Debit"] = CommonFunctions.ConvertValue(row["Debit"].ToString());
                    list.AddItem(row, false, string.Empty, new string[] { "FundIntID", "JournalEntryTypeIntID", "JournalEntryNo", "JournalEntryDetailIntID" });
                }
                this.DataStoreList.Add("ALLJES", list);
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
                throw;
            }
        }

        private void LoadAllDataSetForJournalEntryByType()
        {
            try
            {
                string strWhere = this.GetJEParamInString();
                string str3 = this.GetFundParamInString();
                string activeFlg = string.Empty;
                this.DataStoreList.Clear();
                DataStoreList list = new DataStoreList();
                activeFlg = "USP_TB_Bin_JEReportSelByTypeAndFund";
                SqlParameter parameter = new SqlParameter("i_iTrialBalanceIntID", this.tbIntID);
                SqlParameter parameter2 = new SqlParameter("i_sJournalEntryTypeIntIDs", strWhere);
                SqlParameter parameter3 = new SqlParameter("i_sFundIntIDs", str3);
                SqlParameter parameter4 = new SqlParameter("i_sOrdeyBy", "JournalEntryTypeIntID, FundCharID, JournalEntryNo");
                SqlParameter[] parameters = new SqlParameter[] { parameter, parameter2, parameter3, parameter4 };
                foreach (DataRow row in this.GetDataSetUsingStoredProcedure(new QueryReturn(activeFlg, "BALANCE", parameters)).Tables[0].Rows)
                {
                    row["Credit"] = CommonFunctions.ConvertValue(row["Credit"].ToString());
                    row["Debit"] = CommonFunctions.ConvertValue(row["Debit"].ToString());
                    list.AddItem(row, false, string.Empty, new string[] { "JournalEntryTypeIntID", "FundIntID", "JournalEntryNo", "JournalEntryDetailIntID" });
                }
                this.DataStoreList.Add("ALLJES", list);
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
                throw;
            }
        }

        private void LoadAllDataSetForJournalEntryByTypeOnly()
        {
            try
            {
                string strWhere = this.GetJEParamInString();
                string str3 = this.GetFundParamInString();
                string activeFlg = string.Empty;
                this.DataStoreList.Clear();
                DataStoreList list = new DataStoreList();
                activeFlg = "USP_TB_Bin_JEReportSelByTypeAndFund";
                SqlParameter parameter = new SqlParameter("i_iTrialBalanceIntID", this.tbIntID);
                SqlParameter parameter2 = new SqlParameter("i_sJournalEntryTypeIntIDs", strWhere);
                SqlParameter parameter3 = new SqlParameter("i_sFundIntIDs", str3);
                SqlParameter parameter4 = new SqlParameter("i_sOrdeyBy", "JournalEntryTypeIntID, JournalEntryNo");
                SqlParameter[] parameters = new SqlParameter[] { parameter, parameter2, parameter3, parameter4 };
                foreach (DataRow row in this.GetDataSetUsingStoredProcedure(new QueryReturn(activeFlg, "BALANCE", parameters)).Tables[0].Rows)
                {
                    row["Credit"] = CommonFunctions.ConvertValue(row["Credit"].ToString());
                    row["Debit"] = CommonFunctions.ConvertValue(row["Debit"].ToString());
                    list.AddItem(row, false, string.Empty, new string[] { "JournalEntryTypeIntID", "JournalEntryNo", "JournalEntryDetailIntID" });
                }
                this.DataStoreList.Add("ALLJES", list);
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
                throw;
            }
        }

        private void LoadAllDataSetForUnClassfiedGroup()
        {
            try
            {
                string str3 = this.GetGroupParamInString();
                string str2 = this.GetBalanceTypeInString();
                string strSQLCmd = string.Empty;
                strSQLCmd = string.Concat(new object[] { "select g.GroupingIntID, g.FirstLevelIndex, g.Name, a.CountAccount  from Grouping g inner join (select Firstlevelindex , SUM(CASE WHEN m.AccountIntID IS NULL THEN 0 ELSE 1 END) AS CountAccount from Grouping ag left outer join MapAccountGrouping m on (ag.TrialBalanceIntID = m.TrialBalanceIntID and ag.GroupingIntID = m.GroupingIntID ) where ag.TrialBalanceIntID = ", this.tbIntID, "  and ag.GroupingListIntID = ", this.groupinglistintid, " and FirstLevelIndex in ", str3, " group by Firstlevelindex) a on (a.FirstLevelIndex= g.FirstLevelIndex) where SecondLevelIndex is null and g.TrialBalanceIntID = ", this.tbIntID, "  and g.GroupingListIntID = ", this.groupinglistintid, " order by sequence " });
                DataTable tableBalance = this.GetDataSet(new QueryReturn(strSQLCmd, "GROUPS")).Tables[0];
                strSQLCmd = "USP_TB_Bin_TBReportSelectByGroup";
                SqlParameter parameter = new SqlParameter("i_iTrialBalanceIntID", this.tbIntID);
                SqlParameter parameter2 = new SqlParameter("i_iGroupingListIntID", this.groupinglistintid);
                SqlParameter parameter3 = new SqlParameter("i_iViewIntID", this.columnViewID);
                SqlParameter parameter4 = new SqlParameter("i_cFilterByFirstLevelIndexFlg", 'T');
                SqlParameter parameter5 = new SqlParameter("i_sFirstLevelIndexList", str3);
                SqlParameter parameter6 = new SqlParameter("i_cFilterByBalanceTypePeriodFlg", 'T');
                SqlParameter parameter7 = new SqlParameter("i_sBalanceTypePeriodMappingIntIDList", str2);
                SqlParameter[] parameters = new SqlParameter[] { parameter, parameter2, parameter3, parameter4, parameter5, parameter6, parameter7 };
                tableBalance = this.GetDataSetUsingStoredProcedure(new QueryReturn(strSQLCmd, "BALANCE", parameters)).Tables[0];
                DataColumn[] columnArray = new DataColumn[] { tableBalance.Columns["GroupingIntID"] };
                tableBalance.PrimaryKey = columnArray;
                strSQLCmd = "USP_TB_Bin_TBReportSelectNetIncome";
                parameter = new SqlParameter("i_iTrialBalanceIntID", this.tbIntID);
                parameter2 = new SqlParameter("i_iGroupingListIntID", this.groupinglistintid);
                parameter3 = new SqlParameter("i_iViewIntID", this.columnViewID);
                parameter4 = new SqlParameter("i_cFilterByFirstLevelIndexFlg", 'F');
                parameter5 = new SqlParameter("i_sFirstLevelIndexList", "NULL");
                parameter6 = new SqlParameter("i_cFilterByBalanceTypePeriodFlg", 'T');
                parameter7 = new SqlParameter("i_sBalanceTypePeriodMappingIntIDList", str2);
                SqlParameter parameter8 = new SqlParameter("i_cFundInColumn", 'F');
                SqlParameter parameter9 = new SqlParameter("i_sFundIntIDs", "All");
                SqlParameter parameter10 = new SqlParameter("i_sHideFundColumns", 'T');
                SqlParameter parameter11 = new SqlParameter("i_cIncludeFundType", 'F');
                SqlParameter parameter12 = new SqlParameter("i_cIncludeFundSubType", 'F');
                parameters = new SqlParameter[] { parameter, parameter2, parameter3, parameter4, parameter5, parameter6, parameter7, parameter8, parameter9, parameter10, parameter11, parameter12 };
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
