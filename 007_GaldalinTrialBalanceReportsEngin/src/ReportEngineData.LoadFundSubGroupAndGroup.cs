/*
 * Loads the data behind three fund-based trial balance layouts: classified by sub-group, sub-group
 * summary, and unclassified by group. Each load starts with an inline SQL query over the groupings
 * of this instance's trial balance and grouping list, and hands the result to the Set helpers of
 * this partial class. It then calls stored procedures for balances and net income, which the
 * summary load does only when balance types are selected. Fund and group lists come from the
 * Get...InString helpers as parenthesized text that is spliced into SQL and also passed as
 * procedure arguments. Every load traces any exception and rethrows it.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using PostSharp.Aspects;
using Galdalin.CommonLibrary.Constants;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TrialBalance.Reports.CommonLibrary;
using Galdalin.TrialBalance.Reports.Interfaces;

namespace Galdalin.TrialBalance.Reports.Engine.Data
{
    public partial class ReportEngineData : SQLDAL, IDataSource, IDisposable
    {
      
      /// <summary>
		///		Loads the data set for funds classified sub group.
		/// </summary>
        private void LoadAllDataSetForFundsClassifiedSubGroup()
        {
            // The whole load runs inside one try block, so a failure anywhere reaches the trace
            // call before it propagates: while building the query, running it, or in the Set
            // helpers.
            try
            {
                #region aqp

                // The fund list is spliced after IN in both fund joins of the query and is also
                // passed unchanged as i_sFundIntIDs to both procedures, so it must already be a
                // parenthesized SQL list.
                string fundString = this.GetFundParamInString();
                // Clearing first means the collection starts empty, so entries left by an earlier
                // load are gone before TYPES is added below.
                this.DataStoreList.Clear();

                // Filled with one item per row of the TYPES result and registered only after every
                // row has been added.
                DataStoreList dsl = new DataStoreList();
                // Derived table x unions four row sets. The first is every grouping with its
                // account class and type, once per fund of its mapped accounts within the fund
                // list, or once with null fund columns when none match. The second is every
                // sub-group row with null fund columns. The third is every first-level row,
                // repeated with the class and type of each sub-group that shares its
                // FirstLevelIndex. The fourth is groupings with mapped accounts that have no
                // sub-group sharing their first level and class. UNION drops exact duplicates,
                // such as a sub-group with no matching fund, which both the first and second sets
                // produce.
                string query = "select UPPER(accounttypedesc) as accounttypedesc, accounttypesequence AS accounttypesequence, " +
                        " accounttypeabb AS accounttypeabb,  accountclassdesc, x.accountclassabb,accountclassseq, GroupingIntID, Name, " +
                        " x.FirstLevelIndex, x.SecondLevelIndex ,COALESCE(CountAccount, 0) AS CountAccount, " +
                        " CAST((CASE WHEN x.SecondLevelIndex IS NULL THEN NULL ELSE GroupingIntID END) AS VarChar(Max)) as SubGroupingIntID," +
                        " funddesc, CAST(fundintid AS VARCHAR(10)) as fundintid, " +
                        " fundcharid , (CASE WHEN subNone.accountclassabb IS NULL THEN 0 ELSE 1 END) AS HasSubGroupNone," +
                        " x.AccountClassIntId " +
                    " from (select c.AccountTypeIntID, " +
                    " CASE c.AccountTypeIntID WHEN 2 THEN 3 WHEN 3 THEN 2 ELSE c.AccountTypeIntID END as AccountTypeSequence, " +
                    " c.Description as accounttypedesc,   " +
                    " c.Name as accounttypeabb,  b.Description as accountclassdesc, " +
                    " b.Abbreviation as accountclassabb,b.Sequence as accountclassseq, a.GroupingIntID, a.Name, a.FirstLevelIndex," +
                    " a.SecondLevelIndex, a.Sequence , f.Description as funddesc, f.FundIntID as fundintid, " +
                    " f.FundCharID as fundcharid,a.AccountClassIntID AS AccountClassIntId  " +
                    " from Grouping a " +
                    " inner join AccountClass b on ( a.AccountClassIntID = b.AccountClassIntID and " +
                    " b.TrialBalanceIntID = a.TrialBalanceIntID )  " +
                    " inner join AccountType c on (b.AccountTypeIntID = c.AccountTypeIntID and " +
                    " c.TrialBalanceIntID = a.TrialBalanceIntID) " +
                   " left outer join MapAccountGrouping m1 on (a.TrialBalanceIntID = m1.TrialBalanceIntID and  a.GroupingIntID = m1.GroupingIntID ) " +
                    " left outer join Account act on (act.TrialBalanceIntID = m1.TrialBalanceIntID and act.AccountIntID = m1.AccountIntID ) " +
                     " Left outer join Fund f on ( f.TrialBalanceIntID = act.TrialBalanceIntID and f.FundIntID = act.FundIntID and f.FundIntID  IN  " + fundString + ")" +
                    " WHERE a.GroupingListIntID = " + this.groupinglistintid + " and a.TrialBalanceIntID = " + this.tbIntID + " GROUP BY c.AccountTypeIntID, " +
                    " c.Description , " +
                    " c.Name ,  b.Description ,b.Abbreviation, b.Sequence ," +
                    " a.GroupingIntID, a.Name, a.FirstLevelIndex, a.SecondLevelIndex, a.Sequence , " +
                    " f.Description , f.FundIntID , fundcharid, a.AccountClassIntID" +

                    " union " +

                        " select c.AccountTypeIntID, " +
                    " CASE c.AccountTypeIntID WHEN 2 THEN 3 WHEN 3 THEN 2 ELSE c.AccountTypeIntID END as AccountTypeSequence, " +
                    " c.Description as accounttypedesc,   " +
                    " c.Name as accounttypeabb,  b.Description as accountclassdesc, " +
                    " b.Abbreviation as accountclassabb,b.Sequence as accountclassseq, a.GroupingIntID, a.Name, a.FirstLevelIndex," +
                    " a.SecondLevelIndex, a.Sequence , NULL as funddesc, NULL as fundintid, NULL as fundcharid,b.AccountClassIntID AS AccountClassIntId   " +
                    " from Grouping a " +
                    " inner join AccountClass b on ( a.AccountClassIntID = b.AccountClassIntID and " +
                    " b.TrialBalanceIntID = a.TrialBalanceIntID )  " +
                    " inner join AccountType c on (b.AccountTypeIntID = c.AccountTypeIntID and " +
                    " c.TrialBalanceIntID = a.TrialBalanceIntID) " +
                   " left outer join MapAccountGrouping m1 on (a.TrialBalanceIntID = m1.TrialBalanceIntID and  a.GroupingIntID = m1.GroupingIntID ) " +
                    " left outer join Account act on (act.TrialBalanceIntID = m1.TrialBalanceIntID and act.AccountIntID = m1.AccountIntID ) " +
                     " Left outer join Fund f on ( f.TrialBalanceIntID = act.TrialBalanceIntID and f.FundIntID = act.FundIntID and f.FundIntID  IN  " + fundString + ") " +
                    " WHERE a.GroupingListIntID = " + this.groupinglistintid + " and a.TrialBalanceIntID = " + this.tbIntID +
                    "AND a.SecondLevelIndex IS NOT NULL " +


                    "UNION " +

                     "select DISTINCT cSub.AccountTypeIntID AS AccountTypeIntID, CASE cSub.AccountTypeIntID WHEN 2 THEN 3 WHEN 3 THEN 2 ELSE cSub.AccountTypeIntID END as AccountTypeSequence,cSub.Description as accounttypedesc,cSub.Name as accounttypeabb, " +
                    " bSub.Description as accountclassdesc, bSub.Abbreviation as accountclassabb,bSub.Sequence as accountclassseq,a.GroupingIntID,a.Name,a.FirstLevelIndex,a.SecondLevelIndex,a.Sequence , " +
                    " NULL as funddesc, NULL as fundintid, NULL as fundcharid,bSub.AccountClassIntID as AccountClassIntID " +
                    "from Grouping a inner join	Grouping sub on ( " +
                    "	a.TrialBalanceIntID= sub.TrialBalanceIntID and a.GroupingListIntID= sub.GroupingListIntID and a.FirstLevelIndex =sub.FirstLevelIndex) " +
                    "LEFT OUTER join	AccountClass b on (a.AccountClassIntID = b.AccountClassIntID and b.TrialBalanceIntID = a.TrialBalanceIntID ) " +
                    "LEFT OUTER join AccountType c on (b.AccountTypeIntID = c.AccountTypeIntID and c.TrialBalanceIntID = a.TrialBalanceIntID) " +
                    "LEFT OUTER join	AccountClass bSub on (sub.AccountClassIntID = bSub.AccountClassIntID and bSub.TrialBalanceIntID = sub.TrialBalanceIntID )  " +
                    "  LEFT OUTER join AccountType cSub on (bSub.AccountTypeIntID = cSub.AccountTypeIntID and cSub.TrialBalanceIntID = sub.TrialBalanceIntID) " +
                    "	 left outer join MapAccountGrouping m on (a.TrialBalanceIntID = m.TrialBalanceIntID and a.GroupingIntID = m.GroupingIntID ) " +
                     "WHERE a.GroupingListIntID = " + this.groupinglistintid + " and a.TrialBalanceIntID = " + this.tbIntID + 
                    " AND a.SecondLevelIndex IS  NULL " +
                    "AND sub.SecondLevelIndex IS NOT NULL and  sub.AccountClassIntID is not null " +
                    
                    " union " +
                   
                    "select DISTINCT c.AccountTypeIntID, " +
                    " CASE c.AccountTypeIntID WHEN 2 THEN 3 WHEN 3 THEN 2 ELSE c.AccountTypeIntID END as AccountTypeSequence, " +
                    " c.Description as accounttypedesc,   " +
                    " c.Name as accounttypeabb,  b.Description as accountclassdesc, " +
                    " b.Abbreviation as accountclassabb,b.Sequence as accountclassseq, a.GroupingIntID, a.Name, a.FirstLevelIndex," +
                    " a.SecondLevelIndex, a.Sequence , NULL as funddesc, NULL as fundintid, NULL as fundcharid,a.AccountClassIntID As AccountClassIntID   " +
                    " from		Grouping a INNER join	AccountClass b on (a.AccountClassIntID = b.AccountClassIntID and b.TrialBalanceIntID = a.TrialBalanceIntID )" +
                    " inner join AccountType c on (b.AccountTypeIntID = c.AccountTypeIntID and c.TrialBalanceIntID = a.TrialBalanceIntID) " +
                    "INNER join MapAccountGrouping m on (a.TrialBalanceIntID = m.TrialBalanceIntID and  a.GroupingIntID = m.GroupingIntID ) " +
                    " left join		Grouping sub on ( " +
                     "	a.TrialBalanceIntID= sub.TrialBalanceIntID and a.GroupingListIntID= sub.GroupingListIntID and a.FirstLevelIndex = sub.FirstLevelIndex AND sub.SecondLevelIndex IS NOT NULL and a.AccountClassIntID = sub.AccountClassIntID)  " + 
                     "	 WHERE a.GroupingListIntID = " + this.groupinglistintid + " and a.TrialBalanceIntID = " + this.tbIntID + 
                    "   and sub.GroupingIntID IS NULL " +

                    ") x " +
                    " left outer join (" +
                    "select Firstlevelindex, ag.SecondLevelIndex,  " +
                    " SUM(CASE WHEN m.AccountIntID IS NULL THEN 0 ELSE 1 END) AS CountAccount  from Grouping ag  left outer join MapAccountGrouping m on " +
                    " (ag.TrialBalanceIntID = m.TrialBalanceIntID and ag.GroupingIntID = m.GroupingIntID ) " +
                    " WHERE ag.GroupingListIntID = " + this.groupinglistintid + " and ag.TrialBalanceIntID = " + this.tbIntID + 
                    "group by Firstlevelindex, ag.SecondLevelIndex" +
                    ") g on (x.FirstLevelIndex= g.FirstLevelIndex AND COALESCE(x.SecondLevelIndex, '') = COALESCE(g.SecondLevelIndex, '') )  " +


                    "  left outer join ( " +
                    " select DISTINCT Firstlevelindex, b.Abbreviation as accountclassabb  from		Grouping ag  INNER join	AccountClass b on " +
                    " (ag.AccountClassIntID = b.AccountClassIntID and b.TrialBalanceIntID = ag.TrialBalanceIntID ) " +
                    " inner join AccountType c on (b.AccountTypeIntID = c.AccountTypeIntID and c.TrialBalanceIntID = ag.TrialBalanceIntID)" +
                    " WHERE ag.GroupingListIntID = " + this.groupinglistintid + " and ag.TrialBalanceIntID = " + this.tbIntID + " )" +
                    "subNone on (x.FirstLevelIndex= subNone.FirstLevelIndex AND  x.accountclassabb = subNone.accountclassabb AND x.SecondLevelIndex IS NULL  ) " +

                            "  where x.AccountTypeIntID IS NOT NULL order by AccountTypeSequence,accountclassseq,Sequence ";


                // Outside x the query derives three more values. AccountTypeSequence swaps type
                // IDs 2 and 3 for sorting, so type 3 sorts ahead of type 2, while the other IDs
                // keep their own value. CountAccount counts account mappings per FirstLevelIndex
                // and SecondLevelIndex pair, matching a null second level to null through COALESCE
                // to an empty string, and is 0 when no pair matches. HasSubGroupNone is 1 only on
                // first-level rows whose class abbreviation is assigned to some grouping of the
                // same first level. Rows without an account type are dropped.
                DataTable dt = GetDataSet(new QueryReturn(query, "TYPES")).Tables[0];
                // SubGroupingIntID in this table holds the GroupingIntID as text only on rows with
                // a second-level index and is null on first-level rows; the same table goes to
                // both fund helpers before any row reaches dsl.
                this.SetGroupFunds(dt);
                // fundintid arrives as text of at most ten characters and is null on rows from the
                // last three sets of the union, and on first-set rows whose grouping has no
                // matching fund.
                this.SetSubGroupFunds(dt);

      

                // Rows arrive in the query's ORDER BY order, so the list receives them sorted by
                // account type sequence, class sequence and grouping sequence.
                foreach (DataRow dr in dt.Rows)
                {
                    // Each string names columns of the TYPES query; pipe-joined names pair a
                    // description with its abbreviation, and the comma form names CountAccount
                    // together with 0.
                    dsl.AddItem(dr, true, "CountAccount,0", "accounttypedesc|accounttypeabb", "accountclassdesc|accountclassabb", "FirstLevelIndex", "SubGroupingIntID");
                }
                // Registered under the same TYPES name that the query result was requested with.
                this.DataStoreList.Add("TYPES", dsl);

                // Runs after TYPES is registered and receives the same table, which carries the
                // HasSubGroupNone column computed in the query.
                SetGroupSubGroupNone(dt);


                // The result must hold at most one row per combination of the three key columns
                // set below, or setting the key fails.
                string spName = "USP_TB_Bin_TBClassifiedFundReportSelectBySubGroup";

                SqlParameter i_iTrialBalanceIntID = new SqlParameter("i_iTrialBalanceIntID", this.tbIntID);
                SqlParameter i_iGroupingListIntID = new SqlParameter("i_iGroupingListIntID", this.groupinglistintid);
                SqlParameter i_iViewIntID = new SqlParameter("i_iViewIntID", this.columnViewID);

                // First-level filtering is off here, so groups are not narrowed by index; the
                // accompanying list is the four-letter string NULL, not a database null.
                SqlParameter i_cFilterByFirstLevelIndexFlg = new SqlParameter("i_cFilterByFirstLevelIndexFlg", 'F');
                SqlParameter i_sFirstLevelIndexList = new SqlParameter("i_sFirstLevelIndexList", "NULL");

                // Balance-type filtering is on, with the list built by GetBalanceTypeInString; the
                // summary load uses the funds-column variant instead.
                SqlParameter i_cFilterByBalanceTypePeriodFlg = new SqlParameter("i_cFilterByBalanceTypePeriodFlg", 'T');
                SqlParameter i_sBalanceTypePeriodMappingIntIDList = new SqlParameter("i_sBalanceTypePeriodMappingIntIDList", this.GetBalanceTypeInString());

                // 'F' is passed here, whereas the summary load passes 'T' for the same argument.
                SqlParameter i_cFundInColumn = new SqlParameter("i_cFundInColumn", 'F');
                SqlParameter i_sFundIntIDs = new SqlParameter("i_sFundIntIDs", fundString);

                // 'T' when only the total column is to be shown, otherwise 'F'; the net income
                // call below uses the same expression.
                SqlParameter i_sHideFundColumns = new SqlParameter("i_sHideFundColumns", this.showTotalColumnOnly ? 'T' : 'F');

                // The net income call below repeats these ten arguments and appends two more.
                SqlParameter[] param = 
                {
                    i_iTrialBalanceIntID, 
                    i_iGroupingListIntID, 
                    i_iViewIntID,
                    
                    i_cFilterByFirstLevelIndexFlg,
                    i_sFirstLevelIndexList,

                    i_cFilterByBalanceTypePeriodFlg,
                    i_sBalanceTypePeriodMappingIntIDList,

                    i_cFundInColumn,
                    i_sFundIntIDs,
                    i_sHideFundColumns
                };

                // Only the first table of the returned set is kept, and it replaces the TYPES
                // table in dt, which has already been handed to the helpers and to dsl.
                dt = GetDataSetUsingStoredProcedure( new QueryReturn(spName, "BALANCE", param)).Tables[0];
                // Setting this key enables DataRowCollection.Find with three values in this order
                // and requires each combination to be unique across rows; ADO.NET throws if it is
                // not.
                dt.PrimaryKey = new[] { dt.Columns["FirstLevelIndex"], dt.Columns["SecondLevelIndex"], dt.Columns["GroupFundCharId"] };

                // A SqlParameter can belong to only one command's parameter collection at a time,
                // so every argument is created afresh rather than reusing the objects above, even
                // where the values match.
                spName = "USP_TB_Bin_TBReportSelectNetIncome";
                i_iTrialBalanceIntID = new SqlParameter("i_iTrialBalanceIntID", this.tbIntID);
                i_iGroupingListIntID = new SqlParameter("i_iGroupingListIntID", this.groupinglistintid);
                i_iViewIntID = new SqlParameter("i_iViewIntID", this.columnViewID);

                i_cFilterByFirstLevelIndexFlg = new SqlParameter("i_cFilterByFirstLevelIndexFlg", 'F');
                i_sFirstLevelIndexList = new SqlParameter("i_sFirstLevelIndexList", "NULL");

                i_cFilterByBalanceTypePeriodFlg = new SqlParameter("i_cFilterByBalanceTypePeriodFlg", 'T');
                i_sBalanceTypePeriodMappingIntIDList = new SqlParameter("i_sBalanceTypePeriodMappingIntIDList", this.GetBalanceTypeInString());

                i_cFundInColumn = new SqlParameter("i_cFundInColumn", 'F');
                i_sFundIntIDs = new SqlParameter("i_sFundIntIDs", fundString);

                i_sHideFundColumns = new SqlParameter("i_sHideFundColumns", this.showTotalColumnOnly ? 'T' : 'F');

                // Both fund total flags are fixed at 'F' here, whereas the summary load passes its
                // includeFundTypeTotal and includeFundSubTypeTotal fields.
                SqlParameter i_cIncludeFundType = new SqlParameter("i_cIncludeFundType", 'F');
                SqlParameter i_cIncludeFundSubType = new SqlParameter("i_cIncludeFundSubType", 'F');

                SqlParameter[] param1 = 
                {
                    i_iTrialBalanceIntID, 
                    i_iGroupingListIntID, 
                    i_iViewIntID,
                    
                    i_cFilterByFirstLevelIndexFlg,
                    i_sFirstLevelIndexList,

                    i_cFilterByBalanceTypePeriodFlg,
                    i_sBalanceTypePeriodMappingIntIDList,

                    i_cFundInColumn,
                    i_sFundIntIDs,
                    i_sHideFundColumns,

                    i_cIncludeFundType,
                    i_cIncludeFundSubType
                };

                // Again only the first table is taken, and unlike the balance table, no primary
                // key is set on it.
                dt = GetDataSetUsingStoredProcedure( new QueryReturn(spName, "NETINCOME", param1)).Tables[0];

                #endregion


            }
            catch (Exception ex)
            {
                // Logs the exception, then rethrows it with a bare throw so that the caller sees
                // the original stack trace.
                GaldalinTrace.WriteException(ex);
                throw;

            }
        }
      
      /// <summary>
		///		Loads the data set for fund sub group summary.
		/// </summary>
        private void LoadAllDataSetForFundSubGroupSummary()
        {
            // As in the classified load, everything runs under one try block that traces and
            // rethrows.
            try
            {
                #region aqp
                // groupString is kept as is for the SQL filter, while hlrGroupsStrings starts as a
                // copy used to test whether the list has any content.
                string groupString = this.GetGroupParamInString();
                string hlrGroupsStrings = groupString;
                string balancetypeString = this.GetBalanceTypeInStringForFundsColumns();
                string fundString = this.GetFundParamInString();
                string query = string.Empty;

                // Turning parentheses into spaces and trimming leaves only the list items; for
                // example, ('A','B') becomes 'A','B', while () becomes empty.
                hlrGroupsStrings = hlrGroupsStrings.Replace('(', ' ').Replace(')', ' ').Trim();

                // Only a non-empty list adds the FirstLevelIndex filter; with an empty list the
                // variable stays empty, and every grouping of the grouping list is selected.
                if (!string.IsNullOrEmpty(hlrGroupsStrings))
                {
                    hlrGroupsStrings = " and FirstLevelIndex in " + groupString;
                }

                // Returns one row per grouping with the number of distinct accounts mapped to it,
                // and the left join gives 0 for groupings with no mapping.
                // FirstandSecondLevelIndex joins the two indexes with a pipe, so A and 01 give
                // A|01; under SQL Server's default null concatenation it is null on first-level
                // rows. Sequence is in GROUP BY so that it can drive ORDER BY.
                query = " select g.GroupingIntID, FirstLevelIndex, Name, SecondLevelIndex, (FirstLevelIndex + '|' + SecondLevelIndex) as FirstandSecondLevelIndex, COUNT(DISTINCT m.AccountIntID) AS CountAccount " +
                    " from Grouping g left outer join MapAccountGrouping m on (g.TrialBalanceIntID = m.TrialBalanceIntID and g.GroupingIntID = m.GroupingIntID ) " +
                    " where g.TrialBalanceIntID = " + this.tbIntID +
                    " and g.GroupingListIntID = " + this.groupinglistintid +
                    hlrGroupsStrings +
                    " group by g.GroupingIntID, FirstLevelIndex, Name,  SecondLevelIndex , g.Sequence  order by g.Sequence ";

                DataTable dt = GetDataSet(new QueryReturn(query, "GROUPS")).Tables[0];

                // The groupings table goes to SetGroupSubGroups before any balance table is
                // fetched; dt is reused for those results afterwards.
                this.SetGroupSubGroups(dt);

                // Balances, net income and fund lookups are fetched only when the balance-type
                // list still has content after its leading and trailing parentheses are removed;
                // with () nothing after the GROUPS query runs.
                if (balancetypeString.TrimStart('(').TrimEnd(')') != string.Empty)
                {
                    // Funds go in columns for this procedure, and unlike the other balance calls
                    // it takes no first-level filter arguments.
                    string spName = "USP_TB_Bin_TBExcelSelectSubGroup";

                    SqlParameter i_iTrialBalanceIntID = new SqlParameter("i_iTrialBalanceIntID", this.tbIntID);
                    SqlParameter i_iGroupingListIntID = new SqlParameter("i_iGroupingListIntID", this.groupinglistintid);
                    SqlParameter i_iViewIntID = new SqlParameter("i_iViewIntID", this.columnViewID);

                    SqlParameter i_cFundInColumn = new SqlParameter("i_cFundInColumn", 'T');

                    SqlParameter i_cFilterByBalanceTypePeriodFlg = new SqlParameter("i_cFilterByBalanceTypePeriodFlg", 'T');
                    SqlParameter i_sBalanceTypePeriodMappingIntIDList = new SqlParameter("i_sBalanceTypePeriodMappingIntIDList", balancetypeString);

                    // The argument name comes from the string, not the variable: it is sent as
                    // i_cUse611Version with 'F'.
                    SqlParameter i_iUse611Version = new SqlParameter("i_cUse611Version", 'F');
                    SqlParameter i_sFundIntIDs = new SqlParameter("i_sFundIntIDs", fundString);

                    // These two flags, and the hide flag below, are passed as the fields hold them
                    // rather than mapped to 'T' or 'F' here.
                    SqlParameter i_sIncludeFundType = new SqlParameter("i_sIncludeFundType", this.includeFundTypeTotal);
                    SqlParameter i_sIncludeFundSubType = new SqlParameter("i_sIncludeFundSubType", this.includeFundSubTypeTotal);

                    SqlParameter i_sHideFundColumns = new SqlParameter("i_sHideFundColumns", this.hideAllFunds);
                    SqlParameter[] param =
                    {
                        i_iTrialBalanceIntID, 
                        i_iGroupingListIntID, 
                        i_iViewIntID,

                        i_cFundInColumn,

                        i_cFilterByBalanceTypePeriodFlg,
                        i_sBalanceTypePeriodMappingIntIDList,

                        i_iUse611Version,

                        i_sFundIntIDs,
                        i_sIncludeFundType,
                        i_sIncludeFundSubType,

                        i_sHideFundColumns
                    };

                    dt = GetDataSetUsingStoredProcedure( new QueryReturn(spName, "BALANCE", param)).Tables[0];
                    // Keyed by the combined index text, so each FirstandSecondLevelIndex value may
                    // appear at most once in the balance result.
                    dt.PrimaryKey = new[] { dt.Columns["FirstandSecondLevelIndex"] };

                    // Net income uses the same balance-type and fund lists as the balance call and
                    // also puts funds in columns, with first-level filtering off.
                    spName = "USP_TB_Bin_TBReportSelectNetIncome";
                    i_iTrialBalanceIntID = new SqlParameter("i_iTrialBalanceIntID", this.tbIntID);
                    i_iGroupingListIntID = new SqlParameter("i_iGroupingListIntID", this.groupinglistintid);
                    i_iViewIntID = new SqlParameter("i_iViewIntID", this.columnViewID);

                    SqlParameter i_cFilterByFirstLevelIndexFlg = new SqlParameter("i_cFilterByFirstLevelIndexFlg", 'F');
                    SqlParameter i_sFirstLevelIndexList = new SqlParameter("i_sFirstLevelIndexList", "NULL");


                    i_cFilterByBalanceTypePeriodFlg = new SqlParameter("i_cFilterByBalanceTypePeriodFlg", 'T');
                    i_sBalanceTypePeriodMappingIntIDList = new SqlParameter("i_sBalanceTypePeriodMappingIntIDList", balancetypeString);

                    i_cFundInColumn = new SqlParameter("i_cFundInColumn", 'T');
                    i_sFundIntIDs = new SqlParameter("i_sFundIntIDs", fundString);

                    i_sHideFundColumns = new SqlParameter("i_sHideFundColumns", this.hideAllFunds);

                    // Net income receives the same fund type, sub-type and hide values as the
                    // balance call above.
                    SqlParameter i_cIncludeFundType = new SqlParameter("i_cIncludeFundType", this.includeFundTypeTotal);
                    SqlParameter i_cIncludeFundSubType = new SqlParameter("i_cIncludeFundSubType", this.includeFundSubTypeTotal);

                    SqlParameter[] param1 =
                    {
                        i_iTrialBalanceIntID, 
                        i_iGroupingListIntID, 
                        i_iViewIntID,
                    
                        i_cFilterByFirstLevelIndexFlg,
                        i_sFirstLevelIndexList,

                        i_cFilterByBalanceTypePeriodFlg,
                        i_sBalanceTypePeriodMappingIntIDList,

                        i_cFundInColumn,
                        i_sFundIntIDs,
                        i_sHideFundColumns,

                        i_cIncludeFundType,
                        i_cIncludeFundSubType
                    };

                    dt = GetDataSetUsingStoredProcedure( new QueryReturn(spName, "NETINCOME", param1)).Tables[0];

                    // Lists the character IDs of funds that have at least one account in this
                    // trial balance. ISNULL turns accounts without a fund into -1, which matches a
                    // fund only if one has that ID, and DISTINCT keeps each ID once.
                    query = "SELECT DISTINCT FundCharID FROM Fund WHERE FundIntID IN (SELECT DISTINCT ISNULL(FundIntID,-1) FROM Account WHERE TrialBalanceIntID =" + this.tbIntID + ") AND TrialBalanceIntID =" + this.tbIntID;

                    dt = GetDataSet(new QueryReturn(query, "FUNDACCOUNTS")).Tables[0];
                    // An empty result gets no key; otherwise the first column, FundCharID, becomes
                    // the key, and the query's DISTINCT keeps that column free of duplicates.
                    if (dt.Rows.Count > 0)
                    {
                        dt.PrimaryKey = new[] { dt.Columns[0] };
                    }
                }
                #endregion
            }
            catch (Exception ex)
            {
                // Same trace-and-rethrow handling as the other loads.
                GaldalinTrace.WriteException(ex);
                throw;

            }
        }
        /// <summary>
		///		Loads the data set for fund un classfied group.
		/// </summary>
        private void LoadAllDataSetForFundUnClassfiedGroup()
        {
            try
            {
                #region aqp
                // groupString is spliced after IN three times in the query and is also the
                // first-level list for the balance procedure, so it must be a parenthesized list
                // with at least one item for the IN clauses to parse.
                string groupString = this.GetGroupParamInString();

                string fundString = this.GetFundParamInString();
                string balanceTypeStrng = this.GetBalanceTypeInString();
                string query = string.Empty;

                // Derived table x unions two sets, both limited to first-level groupings in the
                // selected groups. One has each grouping once with null fund columns; the other
                // has each grouping once per fund found on accounts mapped to any grouping sharing
                // its FirstLevelIndex, itself included, within the fund list. UNION collapses the
                // duplicate null-fund row. CountAccount counts mappings across all levels of a
                // first-level index, so 2 on the group plus 3 on its sub-groups gives 5.
                // SubGroupingIntID is always null here, because only first-level rows are
                // selected.
                query = " select GroupingIntID, Name, x.FirstLevelIndex, SecondLevelIndex ,COALESCE(CountAccount, 0) AS CountAccount, " +
                    " CAST((CASE WHEN SecondLevelIndex IS NULL THEN NULL ELSE GroupingIntID END) AS VarChar(Max)) as SubGroupingIntID," +
                        " funddesc, CAST(fundintid AS VarChar(Max)) as fundintid, fundcharid " +
                    " from (select  a.GroupingIntID, a.Name, a.FirstLevelIndex, a.SecondLevelIndex, a.Sequence" +
                    " , NULL as funddesc, NULL as fundintid, NULL as fundcharid from Grouping a where" +
                    " a.FirstLevelIndex in " + groupString + " and a.TrialBalanceIntID = " + this.tbIntID +
                    "  and a.GroupingListIntID = " + this.groupinglistintid +
                    "  and SecondLevelIndex is null GROUP BY a.GroupingIntID, a.Name, a.FirstLevelIndex, a.SecondLevelIndex, a.Sequence" +
                    " union " +
                    " select  a.GroupingIntID, a.Name, a.FirstLevelIndex, a.SecondLevelIndex, a.Sequence" +
                    " ,f.Description as funddesc, f.FundIntID as fundintid" +
                    "\t\t, f.FundCharID as fundcharid from Grouping a inner join Grouping sub on (" +
                    " a.TrialBalanceIntID= sub.TrialBalanceIntID and a.GroupingListIntID= sub.GroupingListIntID and a.FirstLevelIndex =sub.FirstLevelIndex" +
                    ") left outer join MapAccountGrouping m1 on (sub.TrialBalanceIntID = m1.TrialBalanceIntID and sub.GroupingIntID = m1.GroupingIntID ) " +
                    "left outer join Account act on (act.TrialBalanceIntID = m1.TrialBalanceIntID and act.AccountIntID = m1.AccountIntID ) " +
                    "left outer join Fund f on ( f.TrialBalanceIntID = act.TrialBalanceIntID and f.FundIntID = act.FundIntID and f.FundIntID IN  " + fundString + ") " +
                    "where a.TrialBalanceIntID = " + this.tbIntID +
                    "  and a.GroupingListIntID = " + this.groupinglistintid +
                    " AND a.SecondLevelIndex IS  NULL" +
                    " and a.FirstLevelIndex in " + groupString +
                    " GROUP BY a.GroupingIntID, a.Name, a.FirstLevelIndex, a.SecondLevelIndex, a.Sequence ," +
                    " f.Description , f.FundIntID , fundcharid " +
                    " " +
                    " ) x left outer join (" +
                    " select Firstlevelindex, SUM(CASE WHEN m.AccountIntID IS NULL THEN 0 ELSE 1 END) AS CountAccount from Grouping ag" +
                    " left outer join MapAccountGrouping m on" +
                    " (ag.TrialBalanceIntID = m.TrialBalanceIntID and ag.GroupingIntID = m.GroupingIntID ) where ag.TrialBalanceIntID = " + this.tbIntID +
                    "  and ag.GroupingListIntID = " + this.groupinglistintid +
                    " and FirstLevelIndex in " + groupString +
                    " group by Firstlevelindex) g" +
                    " on (x.FirstLevelIndex= g.FirstLevelIndex)" +
                    " order by Sequence";

                DataTable dt = GetDataSet(new QueryReturn(query, "GROUPS")).Tables[0];

                // The GROUPS table, sorted by grouping sequence, goes to SetGroupFunds, the same
                // helper the classified load calls with its TYPES table.
                this.SetGroupFunds(dt);

                string spName = "USP_TB_Bin_TBFundReportSelectByGroup";

                SqlParameter i_iTrialBalanceIntID = new SqlParameter("i_iTrialBalanceIntID", this.tbIntID);
                SqlParameter i_iGroupingListIntID = new SqlParameter("i_iGroupingListIntID", this.groupinglistintid);
                SqlParameter i_iViewIntID = new SqlParameter("i_iViewIntID", this.columnViewID);

                // This balance call does filter by first-level index, using the same groupString
                // as the query above.
                SqlParameter i_cFilterByFirstLevelIndexFlg = new SqlParameter("i_cFilterByFirstLevelIndexFlg", 'T');
                SqlParameter i_sFirstLevelIndexList = new SqlParameter("i_sFirstLevelIndexList", groupString);

                SqlParameter i_cFilterByBalanceTypePeriodFlg = new SqlParameter("i_cFilterByBalanceTypePeriodFlg", 'T');
                SqlParameter i_sBalanceTypePeriodMappingIntIDList = new SqlParameter("i_sBalanceTypePeriodMappingIntIDList", balanceTypeStrng);

                SqlParameter i_cFundInColumn = new SqlParameter("i_cFundInColumn", 'F');
                SqlParameter i_sFundIntIDs = new SqlParameter("i_sFundIntIDs", fundString);

                SqlParameter i_sHideFundColumns = new SqlParameter("i_sHideFundColumns", this.showTotalColumnOnly ? 'T' : 'F');

                SqlParameter[] param = 
                {
                    i_iTrialBalanceIntID, 
                    i_iGroupingListIntID, 
                    i_iViewIntID,
                    
                    i_cFilterByFirstLevelIndexFlg,
                    i_sFirstLevelIndexList,

                    i_cFilterByBalanceTypePeriodFlg,
                    i_sBalanceTypePeriodMappingIntIDList,

                    i_cFundInColumn,
                    i_sFundIntIDs,
                    i_sHideFundColumns
                };

                dt = GetDataSetUsingStoredProcedure( new QueryReturn(spName, "BALANCE", param)).Tables[0];
                // Keyed by grouping and fund character ID, so the result may hold only one row per
                // grouping and fund pair, and Find takes the grouping ID first.
                dt.PrimaryKey = new[] { dt.Columns["GroupingIntID"], dt.Columns["GroupFundCharID"] };

                spName = "USP_TB_Bin_TBReportSelectNetIncome";
                i_iTrialBalanceIntID = new SqlParameter("i_iTrialBalanceIntID", this.tbIntID);
                i_iGroupingListIntID = new SqlParameter("i_iGroupingListIntID", this.groupinglistintid);
                i_iViewIntID = new SqlParameter("i_iViewIntID", this.columnViewID);

                // Net income is not filtered by group: the flag is 'F' and the list is the literal
                // string NULL, unlike the balance call above.
                i_cFilterByFirstLevelIndexFlg = new SqlParameter("i_cFilterByFirstLevelIndexFlg", 'F');
                i_sFirstLevelIndexList = new SqlParameter("i_sFirstLevelIndexList", "NULL");

                i_cFilterByBalanceTypePeriodFlg = new SqlParameter("i_cFilterByBalanceTypePeriodFlg", 'T');
                i_sBalanceTypePeriodMappingIntIDList = new SqlParameter("i_sBalanceTypePeriodMappingIntIDList", balanceTypeStrng);

                i_cFundInColumn = new SqlParameter("i_cFundInColumn", 'F');
                i_sFundIntIDs = new SqlParameter("i_sFundIntIDs", fundString);

                i_sHideFundColumns = new SqlParameter("i_sHideFundColumns", this.showTotalColumnOnly ? 'T' : 'F');

                // Fund type and sub-type totals are off, as in the classified load.
                SqlParameter i_cIncludeFundType = new SqlParameter("i_cIncludeFundType", 'F');
                SqlParameter i_cIncludeFundSubType = new SqlParameter("i_cIncludeFundSubType", 'F');

                SqlParameter[] param1 = 
                {
                    i_iTrialBalanceIntID, 
                    i_iGroupingListIntID, 
                    i_iViewIntID,
                    
                    i_cFilterByFirstLevelIndexFlg,
                    i_sFirstLevelIndexList,

                    i_cFilterByBalanceTypePeriodFlg,
                    i_sBalanceTypePeriodMappingIntIDList,

                    i_cFundInColumn,
                    i_sFundIntIDs,
                    i_sHideFundColumns,

                    i_cIncludeFundType,
                    i_cIncludeFundSubType
                };

                // Only the first table is taken and, as in the other loads, no key is set on the
                // net income result.
                dt = GetDataSetUsingStoredProcedure( new QueryReturn(spName, "NETINCOME", param1)).Tables[0];

                #endregion
            }
            catch (Exception ex)
            {
                // Traced and rethrown in the same way as the other two loads.
                GaldalinTrace.WriteException(ex);
                throw;

            }

        }
    }
}
