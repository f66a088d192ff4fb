/*
 * Loads the database results behind three trial balance report layouts: classified by sub-group,
 * classified by sub-group with funds as columns, and a fund group summary. Each loader works on
 * the trial balance (tbIntID) and grouping list (groupinglistintid) held by the class. Each first
 * reads the grouping rows, then a balance result and a net-income result from stored procedures
 * that share most of their parameters. The two classified loaders empty the shared DataStoreList
 * and refill its "TYPES" entry from the grouping rows. Every loader logs any exception through
 * GaldalinTrace and rethrows it.
 */
#pragma warning disable 1591, 0169, 1573, 1572, 0419

namespace Galdalin.TrialBalance.Reports.Engine.Data
{
    #line default
    #line hidden
    using System;
    using System.Data;
    using System.Data.SqlClient;

    using Microsoft.Win32;
    using Galdalin.CommonLibrary.DataAccess;
    using Galdalin.CommonLibrary.Tracing;
    using Galdalin.TrialBalance.Reports.Constructs;
    using Galdalin.TrialBalance.Reports.Engine.Constructs;
    using Galdalin.TrialBalance.Reports.Interfaces;
    using System.Data.SqlTypes;
    using System.Data.Common;
    
    using System.Xml.Serialization;
	public partial class ReportEngineData : SQLDAL, IDataSource 
	{	
		/// <summary>
		/// Classified sub-group load without fund columns. It makes three round trips in a fixed
		/// order: grouping types, balances, then net income. Balance and net income are filtered by
		/// balance type period but not by first-level index, and every fund is included.
		/// </summary>
		private void LoadAllDataSetForClassifiedSubGroup()
		{
			try
			{
				
				// Emptied before any query runs, so a failure in a later query leaves the list
				// without a "TYPES" entry rather than one left over from an earlier load.
				DataStoreList.Clear();
				
				DataStoreList types = new DataStoreList();
				DataTable dtTypes = null;
				string sQuery = "USP_TB_Bin_TBClassifiedReportSubGroupClassTypes";

				SqlParameter sParam1 = new SqlParameter("i_iTrialBalanceIntID", tbIntID);
				SqlParameter sParam2 = new SqlParameter("i_iGroupingListIntID", groupinglistintid);
				SqlParameter[] sParamArray = new SqlParameter[] { sParam1, sParam2 };
				// Only the first table of the returned DataSet is read; the procedure is scoped by
				// trial balance and grouping list only.
				dtTypes = GetDataSetUsingStoredProcedure(new QueryReturn(sQuery, "TYPES", sParamArray)).Tables[0];
				// Runs on the whole table before the rows are copied, so any change it makes to
				// the rows reaches the list built below.
				SetGroupSubGroupNone(dtTypes);
				foreach (DataRow drTypes in dtTypes.Rows)
				{
					// Every row goes to AddItem with the same arguments. The column array runs
					// from account type (description|abbreviation), to account class, to
					// FirstLevelIndex, to SubGroupingIntID. "CountAccount,0" names the account
					// count column alongside a zero.
					types.AddItem(drTypes, true, "CountAccount,0", new string[] { "accounttypedesc|accounttypeabb", "accountclassdesc|accountclassabb", "FirstLevelIndex", "SubGroupingIntID" });
				}

				// The list is registered only after every row was added, under the key "TYPES".
				DataStoreList.Add("TYPES", types);

				sQuery = "USP_TB_Bin_TBClassifiedReportSelectBySubGroup";
				SqlParameter sParam3 = new SqlParameter("i_iTrialBalanceIntID", tbIntID);
				SqlParameter sParam4 = new SqlParameter("i_iGroupingListIntID", groupinglistintid);
				SqlParameter sParam5 = new SqlParameter("i_iViewIntID", columnViewID);
				// With the first-level filter flag at 'F', the index list is sent as the literal
				// text "NULL", not as a database null.
				SqlParameter sParam6 = new SqlParameter("i_cFilterByFirstLevelIndexFlg", 'F');
				SqlParameter sParam7 = new SqlParameter("i_sFirstLevelIndexList", "NULL");
				SqlParameter sParam8 = new SqlParameter("i_cFilterByBalanceTypePeriodFlg", 'T');
				// Balance types are the only filter switched on ('T'); the list comes from
				// GetBalanceTypeInString.
				SqlParameter sParam9 = new SqlParameter("i_sBalanceTypePeriodMappingIntIDList", GetBalanceTypeInString());
				SqlParameter[] sParamArray2 = new SqlParameter[] { sParam3, sParam4, sParam5, sParam6, sParam7, sParam8, sParam9 };

				DataTable dtBalance = GetDataSetUsingStoredProcedure(new QueryReturn(sQuery, "BALANCE", sParamArray2)).Tables[0];
				DataColumn[] keys = new DataColumn[2];
				keys[0] = dtBalance.Columns["FirstLevelIndex"];
				keys[1] = dtBalance.Columns["SecondLevelIndex"];
				// The composite key needs every row to hold a non-null, unique (FirstLevelIndex,
				// SecondLevelIndex) pair. ADO.NET throws when the key is set on rows that break
				// this, and the catch below logs and rethrows that error.
				dtBalance.PrimaryKey = keys;

				// Repeats the balance query's first seven parameter values, then adds five fund
				// options fixed to: no fund columns, "All" funds, fund columns hidden, and no fund
				// type or sub-type totals.
				sQuery = "USP_TB_Bin_TBReportSelectNetIncome";
				SqlParameter sParam12 = new SqlParameter("i_iTrialBalanceIntID", tbIntID);
				SqlParameter sParam13 = new SqlParameter("i_iGroupingListIntID", groupinglistintid);
				SqlParameter sParam14 = new SqlParameter("i_iViewIntID", columnViewID);
				SqlParameter sParam15 = new SqlParameter("i_cFilterByFirstLevelIndexFlg", 'F');
				SqlParameter sParam16 = new SqlParameter("i_sFirstLevelIndexList", "NULL");
				SqlParameter sParam17 = new SqlParameter("i_cFilterByBalanceTypePeriodFlg", 'T');
				SqlParameter sParam18 = new SqlParameter("i_sBalanceTypePeriodMappingIntIDList", GetBalanceTypeInString());
				SqlParameter sParam19 = new SqlParameter("i_cFundInColumn", 'F');
				SqlParameter sParam20 = new SqlParameter("i_sFundIntIDs", "All");
				SqlParameter sParam22 = new SqlParameter("i_sHideFundColumns", 'T');
				SqlParameter sParam23 = new SqlParameter("i_cIncludeFundType", 'F');
				SqlParameter sParam24 = new SqlParameter("i_cIncludeFundSubType", 'F');
				sParamArray2 = new SqlParameter[] { sParam12, sParam13, sParam14, sParam15, sParam16, sParam17, sParam18, sParam19, sParam20, sParam22, sParam23, sParam24 };
				dtBalance = GetDataSetUsingStoredProcedure(new QueryReturn(sQuery, "NETINCOME", sParamArray2)).Tables[0];
			}
			catch (Exception ex)
			{
				GaldalinTrace.WriteException(ex);
				// A bare throw keeps the original stack trace for the caller after the trace entry
				// is written.
				throw;
				
			}
		}
		/// <summary>
		/// Fund-in-columns variant of the classified load. The fund id list and the fund-column
		/// balance type list are built once and shared by the balance and net-income calls. The
		/// grouping types come from inline SQL instead of a stored procedure.
		/// </summary>
		private void LoadAllDataSetForClassifiedSubGroupFundInColumns()
		{
			try
			{
				
				DataStoreList.Clear();
				string sFundIntIDs = GetFundParamInString();
				string sParamList = GetBalanceTypeInStringForFundsColumns();
				DataStoreList types = new DataStoreList();
				// The inner union lists every grouping with its class, type and count of distinct
				// mapped accounts. It also lists each first-level grouping once per class of its
				// classed sub-groupings. AccountTypeSequence swaps type ids 2 and 3 for ordering,
				// so id 2 sorts as 3 and id 3 as 2. SubGroupingIntID holds the grouping id, as
				// text, only for second-level rows. HasSubGroupNone is 1 for a first-level row
				// when any grouping at that index carries the same class abbreviation, and 0
				// otherwise.
				string sQuery = "select UPPER(accounttypedesc) as accounttypedesc, accounttypeSequence, accounttypeabb,  accountclassdesc, x.accountclassabb, accountclassseq, GroupingIntID, Name, x.FirstLevelIndex, SecondLevelIndex " +
										", CountAccount , CAST((CASE WHEN SecondLevelIndex IS NULL THEN NULL ELSE GroupingIntID END) AS VarChar(Max)) as SubGroupingIntID , (CASE WHEN subNone.accountclassabb IS NULL THEN 0 ELSE 1 END) AS HasSubGroupNone, x.AccountClassIntId " +
										 "from (select c.AccountTypeIntID, CASE c.AccountTypeIntID WHEN 2 THEN 3 WHEN 3 THEN 2 ELSE c.AccountTypeIntID END as AccountTypeSequence, c.Description as accounttypedesc, c.Name as accounttypeabb " +
										", b.Description as accountclassdesc,b.Abbreviation as accountclassabb, b.Sequence as accountclassseq, a.GroupingIntID, a.Name, a.FirstLevelIndex, a.SecondLevelIndex, a.Sequence " +
										", COUNT(DISTINCT m.AccountIntID) AS CountAccount, a.AccountClassIntID as AccountClassIntId " +
										"from Grouping a inner join AccountClass b on ( a.AccountClassIntID = b.AccountClassIntID and b.TrialBalanceIntID = a.TrialBalanceIntID ) " +
										"inner join AccountType c on (b.AccountTypeIntID = c.AccountTypeIntID and c.TrialBalanceIntID = a.TrialBalanceIntID) " +
										"left outer join MapAccountGrouping m on (a.TrialBalanceIntID = m.TrialBalanceIntID and a.GroupingIntID = m.GroupingIntID ) " +
										"WHERE a.GroupingListIntID = " + groupinglistintid + " and a.TrialBalanceIntID = " + tbIntID + " " +
										"GROUP BY c.AccountTypeIntID,c.Description, c.Name, b.Description,b.Abbreviation, b.Sequence, a.GroupingIntID, a.Name, a.FirstLevelIndex, a.SecondLevelIndex, a.Sequence, a.AccountClassIntID " +
										"union " +
										"select DISTINCT cSub.AccountTypeIntID,CASE cSub.AccountTypeIntID WHEN 2 THEN 3 WHEN 3 THEN 2 ELSE cSub.AccountTypeIntID END as AccountTypeSequence,cSub.Description as accounttypedesc,cSub.Name as accounttypeabb, bSub.Description as accountclassdesc, bSub.Abbreviation as accountclassabb,bSub.Sequence as accountclassseq,a.GroupingIntID,a.Name,a.FirstLevelIndex,a.SecondLevelIndex,a.Sequence,COUNT(DISTINCT m.AccountIntID) AS CountAccount, bSub.AccountClassIntID AS AccountClassIntId " +
										" from Grouping a inner join	Grouping sub on (	a.TrialBalanceIntID= sub.TrialBalanceIntID and a.GroupingListIntID= sub.GroupingListIntID and a.FirstLevelIndex =sub.FirstLevelIndex) " +
										" LEFT OUTER join	AccountClass b on (a.AccountClassIntID = b.AccountClassIntID and b.TrialBalanceIntID = a.TrialBalanceIntID ) " +
										" LEFT OUTER join AccountType c on (b.AccountTypeIntID = c.AccountTypeIntID and c.TrialBalanceIntID = a.TrialBalanceIntID) " +
										" LEFT OUTER join	AccountClass bSub on (sub.AccountClassIntID = bSub.AccountClassIntID and bSub.TrialBalanceIntID = sub.TrialBalanceIntID ) " +
										" LEFT OUTER join AccountType cSub on (bSub.AccountTypeIntID = cSub.AccountTypeIntID and cSub.TrialBalanceIntID = sub.TrialBalanceIntID) " +
										" left outer join MapAccountGrouping m on (a.TrialBalanceIntID = m.TrialBalanceIntID and a.GroupingIntID = m.GroupingIntID ) " +
										"WHERE a.GroupingListIntID = " + groupinglistintid + " and a.TrialBalanceIntID = " + tbIntID + " AND a.SecondLevelIndex IS  NULL AND sub.SecondLevelIndex IS NOT NULL " +
										"and sub.AccountClassIntID is not null group by cSub.AccountTypeIntID,cSub.AccountTypeIntID,cSub.Description, cSub.Name, bSub.Description,bSub.Abbreviation, bSub.Sequence, a.GroupingIntID, a.Name, a.FirstLevelIndex, a.SecondLevelIndex, a.Sequence, bsub.AccountClassIntID ) x " +
										" left outer join ( select DISTINCT Firstlevelindex, b.Abbreviation as accountclassabb  from	Grouping ag  INNER join	AccountClass b on (ag.AccountClassIntID = b.AccountClassIntID and b.TrialBalanceIntID = ag.TrialBalanceIntID ) INNER join AccountType c on (b.AccountTypeIntID = c.AccountTypeIntID and c.TrialBalanceIntID = ag.TrialBalanceIntID)  WHERE ag.GroupingListIntID = " + groupinglistintid + " and ag.TrialBalanceIntID = " + tbIntID + " ) subNone on (x.FirstLevelIndex= subNone.FirstLevelIndex AND " +
										" x.accountclassabb = subNone.accountclassabb AND x.SecondLevelIndex IS NULL  )  " +
										" WHERE x.AccountTypeIntID IS NOT NULL order by AccountTypeSequence, accountclassseq, Sequence ";
				// Grouping list and trial balance ids are concatenated into the SQL text; only the
				// stored procedure calls below use SqlParameter.
				DataTable dtTypes = GetDataSet(new QueryReturn(sQuery, "TYPES")).Tables[0];
				SetGroupSubGroupNone(dtTypes);
				foreach (DataRow drTypes in dtTypes.Rows)
				{
					// Same AddItem shape as the non-fund loader, so both layouts fill "TYPES" with
					// rows keyed by the same columns.
					types.AddItem(drTypes, true, "CountAccount,0", new string[] { "accounttypedesc|accounttypeabb", "accountclassdesc|accountclassabb", "FirstLevelIndex", "SubGroupingIntID" });
				}

				DataStoreList.Add("TYPES", types);

				sQuery = "USP_TB_Bin_TBClassifiedFundReportSelectBySubGroup";
				SqlParameter sParam3 = new SqlParameter("i_iTrialBalanceIntID", tbIntID);
				SqlParameter sParam4 = new SqlParameter("i_iGroupingListIntID", groupinglistintid);
				SqlParameter sParam5 = new SqlParameter("i_iViewIntID", columnViewID);
				SqlParameter sParam6 = new SqlParameter("i_cFilterByFirstLevelIndexFlg", 'F');
				SqlParameter sParam7 = new SqlParameter("i_sFirstLevelIndexList", "NULL");
				SqlParameter sParam8 = new SqlParameter("i_cFilterByBalanceTypePeriodFlg", 'T');
				SqlParameter sParam9 = new SqlParameter("i_sBalanceTypePeriodMappingIntIDList", sParamList);
				SqlParameter sParam10 = new SqlParameter("i_cFundInColumn", 'T');
				SqlParameter sParam11 = new SqlParameter("i_sFundIntIDs", sFundIntIDs);
				// showTotalColumnOnly true sends 'T', which hides the per-fund columns; false
				// sends 'F'.
				SqlParameter sParam21 = new SqlParameter("i_sHideFundColumns", showTotalColumnOnly ? 'T' : 'F');
				SqlParameter[] sParamArray2 = new SqlParameter[] { sParam3, sParam4, sParam5, sParam6, sParam7, sParam8, sParam9, sParam10, sParam11, sParam21 };

				DataTable dtBalance = GetDataSetUsingStoredProcedure(new QueryReturn(sQuery, "BALANCE", sParamArray2)).Tables[0];
				DataColumn[] keys = new DataColumn[2];
				keys[0] = dtBalance.Columns["FirstLevelIndex"];
				keys[1] = dtBalance.Columns["SecondLevelIndex"];
				// Same composite key rule as above: a repeated or null index pair makes ADO.NET
				// throw here.
				dtBalance.PrimaryKey = keys;

				// Net income is requested with the same fund list, balance type list and hide
				// setting as the balance query. Fund type and sub-type totals stay off ('F').
				sQuery = "USP_TB_Bin_TBReportSelectNetIncome";
				SqlParameter sParam12 = new SqlParameter("i_iTrialBalanceIntID", tbIntID);
				SqlParameter sParam13 = new SqlParameter("i_iGroupingListIntID", groupinglistintid);
				SqlParameter sParam14 = new SqlParameter("i_iViewIntID", columnViewID);
				SqlParameter sParam15 = new SqlParameter("i_cFilterByFirstLevelIndexFlg", 'F');
				SqlParameter sParam16 = new SqlParameter("i_sFirstLevelIndexList", "NULL");
				SqlParameter sParam17 = new SqlParameter("i_cFilterByBalanceTypePeriodFlg", 'T');
				SqlParameter sParam18 = new SqlParameter("i_sBalanceTypePeriodMappingIntIDList", sParamList);
				SqlParameter sParam19 = new SqlParameter("i_cFundInColumn", 'T');
				SqlParameter sParam20 = new SqlParameter("i_sFundIntIDs", sFundIntIDs);
				SqlParameter sParam22 = new SqlParameter("i_sHideFundColumns", showTotalColumnOnly ? 'T' : 'F');
				SqlParameter sParam23 = new SqlParameter("i_cIncludeFundType", 'F');
				SqlParameter sParam24 = new SqlParameter("i_cIncludeFundSubType", 'F');
				sParamArray2 = new SqlParameter[] { sParam12, sParam13, sParam14, sParam15, sParam16, sParam17, sParam18, sParam19, sParam20, sParam22, sParam23, sParam24 };
				dtBalance = GetDataSetUsingStoredProcedure(new QueryReturn(sQuery, "NETINCOME", sParamArray2)).Tables[0];
			}
			catch (Exception ex)
			{
				GaldalinTrace.WriteException(ex);
				throw;
			}
		}
		/// <summary>
		/// Fund group summary load. Unlike the two classified loaders, it does not clear
		/// DataStoreList. Balances, net income and fund codes are fetched only when the balance
		/// type list holds something between its parentheses.
		/// </summary>
		private void LoadAllDataSetForFundGroupSummary()
		{
			try
			{
				
				string sGroupIntIDs = GetGroupParamInString();
				string sParamList = GetBalanceTypeInStringForFundsColumns();
				string sFundIntIDs = GetFundParamInString();

				string sQuery = string.Empty;

				// Returns first-level groupings only. CountAccount adds up every account mapping
				// under the same FirstLevelIndex across all levels. For example, sub-groups mapped
				// to 3 and 2 accounts under a first-level row with none give 5. Rows are ordered
				// by grouping Sequence.
				sQuery = "select g.GroupingIntID, g.FirstLevelIndex, g.Name, a.CountAccount, g.SecondLevelIndex, g.Sequence " +
"from Grouping g inner join(select Firstlevelindex , SUM(CASE WHEN m.AccountIntID IS NULL THEN 0 ELSE 1 END) AS CountAccount from Grouping ag " +
"left outer join MapAccountGrouping m on (ag.TrialBalanceIntID = m.TrialBalanceIntID and ag.GroupingIntID = m.GroupingIntID ) " +
"where ag.TrialBalanceIntID = " + tbIntID + "  and ag.GroupingListIntID = " + groupinglistintid + " " +
"group by Firstlevelindex) a on (a.FirstLevelIndex= g.FirstLevelIndex) where SecondLevelIndex is null and g.TrialBalanceIntID = " + tbIntID + "  and g.GroupingListIntID = " + groupinglistintid + " order by sequence ";


				DataTable dt = GetDataSet(new QueryReturn(sQuery, "GROUPS")).Tables[0];

				// Leading '(' and trailing ')' characters are stripped before the test. For
				// example, "()" becomes empty and every query below is skipped, while "(4,7)"
				// becomes "4,7" and the queries run.
				if (sParamList.TrimStart(new char[1] { '(' }).TrimEnd(new char[1] { ')' }) != string.Empty)
				{
					sQuery = "USP_TB_Bin_TBExcelSelectGroup";
					SqlParameter sParam1 = new SqlParameter("i_iTrialBalanceIntID", tbIntID);
					SqlParameter sParam2 = new SqlParameter("i_iGroupingListIntID", groupinglistintid);
					SqlParameter sParam3 = new SqlParameter("i_iViewIntID", columnViewID);
					SqlParameter sParam4 = new SqlParameter("i_cFundInColumn", 'T');
					SqlParameter sParam5 = new SqlParameter("i_cFilterByBalanceTypePeriodFlg", 'T');
					SqlParameter sParam6 = new SqlParameter("i_sBalanceTypePeriodMappingIntIDList", sParamList);
					// The version flag is always 'F'. Fund type totals, sub-type totals and the
					// hide setting come from the class's includeFundTypeTotal,
					// includeFundSubTypeTotal and hideAllFunds values.
					SqlParameter sParam7 = new SqlParameter("i_cUse611Version", 'F');
					SqlParameter sParam8 = new SqlParameter("i_sFundIntIDs", sFundIntIDs);
					SqlParameter sParam9 = new SqlParameter("i_sIncludeFundType", includeFundTypeTotal);
					SqlParameter sParam10 = new SqlParameter("i_sIncludeFundSubType", includeFundSubTypeTotal);
					SqlParameter sParam21 = new SqlParameter("i_sHideFundColumns", hideAllFunds);
					SqlParameter[] sParamArray = new SqlParameter[] { sParam1, sParam2, sParam3, sParam4, sParam5, sParam6, sParam7, sParam8, sParam9, sParam10, sParam21 };


					dt = GetDataSetUsingStoredProcedure(new QueryReturn(sQuery, "BALANCE", sParamArray)).Tables[0];

					// Keyed by GroupingIntID alone, so the result must hold one non-null row per
					// grouping or setting the key throws.
					DataColumn[] pk = new DataColumn[1];
					pk[0] = dt.Columns["GroupingIntID"];
					dt.PrimaryKey = pk;

					// Uses the same balance type list and fund settings as the group balance query
					// above, including the fund type and sub-type totals.
					sQuery = "USP_TB_Bin_TBReportSelectNetIncome";
					SqlParameter sParam12 = new SqlParameter("i_iTrialBalanceIntID", tbIntID);
					SqlParameter sParam13 = new SqlParameter("i_iGroupingListIntID", groupinglistintid);
					SqlParameter sParam14 = new SqlParameter("i_iViewIntID", columnViewID);
					SqlParameter sParam15 = new SqlParameter("i_cFilterByFirstLevelIndexFlg", 'F');
					SqlParameter sParam16 = new SqlParameter("i_sFirstLevelIndexList", "NULL");
					SqlParameter sParam17 = new SqlParameter("i_cFilterByBalanceTypePeriodFlg", 'T');
					SqlParameter sParam18 = new SqlParameter("i_sBalanceTypePeriodMappingIntIDList", sParamList);
					SqlParameter sParam19 = new SqlParameter("i_cFundInColumn", 'T');
					SqlParameter sParam20 = new SqlParameter("i_sFundIntIDs", sFundIntIDs);
					SqlParameter sParam22 = new SqlParameter("i_sHideFundColumns", hideAllFunds);
					SqlParameter sParam23 = new SqlParameter("i_cIncludeFundType", includeFundTypeTotal);
					SqlParameter sParam24 = new SqlParameter("i_cIncludeFundSubType", includeFundSubTypeTotal);
					sParamArray = new SqlParameter[] { sParam12, sParam13, sParam14, sParam15, sParam16, sParam17, sParam18, sParam19, sParam20, sParam22, sParam23, sParam24 };
					dt = GetDataSetUsingStoredProcedure(new QueryReturn(sQuery, "NETINCOME", sParamArray)).Tables[0];

					// Lists the distinct fund codes used by accounts of this trial balance.
					// Accounts without a fund give -1 to the IN list instead of NULL.
					sQuery = "SELECT DISTINCT FundCharID FROM Fund WHERE FundIntID IN (SELECT DISTINCT ISNULL(FundIntID,-1) FROM Account WHERE TrialBalanceIntID =" + tbIntID + ") AND TrialBalanceIntID =" + tbIntID;
					dt = GetDataSet(new QueryReturn(sQuery, "FUNDACCOUNTS")).Tables[0];
					// The key on FundCharID is set only when at least one fund came back; DISTINCT
					// in the query keeps the codes unique.
					if (dt.Rows.Count > 0)
					{
						pk = new DataColumn[1];
						pk[0] = dt.Columns[0];
						dt.PrimaryKey = pk;
						
					}

				}
			}
			catch (Exception ex)
			{
				// Logged and rethrown like the other loaders, so a failure in any of the four
				// queries reaches the caller.
				GaldalinTrace.WriteException(ex);
				throw;

			}
		}
	}
}
#pragma warning restore 1591
