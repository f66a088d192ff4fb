/*
 * Loads the data behind two fund-classified trial balance report layouts, one broken down by
 * account and one by group. Each loader first empties the shared DataStoreList. It then runs an ad
 * hoc SQL query built from the instance's grouping list ID, trial balance ID and fund ID list, and
 * stores the resulting hierarchy rows under the key TYPES. The same rows go to the SetGroupFunds
 * family of helpers, and the by-account loader also passes account rows to SetFundAccounts,
 * SetGroupAccounts and SetSubGroupAccounts. Both loaders then call a balance procedure and the net
 * income procedure with the same view, balance type and fund arguments, and they trace and rethrow
 * any exception.
 */
using PostSharp.Aspects;
using PostSharp.Extensibility;
using Galdalin.CommonLibrary.Tracing;
using System;
using System.Data;
using System.Linq;

namespace Galdalin.TrialBalance.Reports.Engine.Data
{
    using System.Data.SqlClient;
    using Galdalin.TrialBalance.Reports.Interfaces;
    using Galdalin.CommonLibrary.Plugin.Data.DataAccess;

    public partial class ReportEngineData : SQLDAL, IDataSource, IDisposable
    {
        /// <summary>
        /// Builds the account-level layout. It fills TYPES and the fund, sub-group and
        /// none-sub-group lookups from the first query, then the account lookups from the second
        /// query. It then keys the balance rows by first-level index, second-level index and
        /// account number, and rebuilds JERowsList from them. Nothing is returned, so callers read
        /// the shared fields afterwards.
        /// </summary>
        [MethodExecutionAspect(FlattenException = true)]
        private void LoadAllDataSetForFundsClassfiedDetails()
        {
            try
            {
                // Built once and used twice: spliced into the SQL right after IN, so it must
                // already be a parenthesised list, and sent as i_sFundIntIDs, so the query and
                // both procedures filter on the same funds.
                string fundString = GetFundParamInString();


                // Emptied before anything is added, so only this load's TYPES entry is left in the
                // shared store.
                DataStoreList.Clear();
                var oTypeDS = new DataStoreList();

                // Subquery x is a UNION of three selects. The first covers groupings with their
                // own class and type, fanned out per fund of their mapped accounts. The fund
                // filter sits in the join, so accounts outside the list give NULL fund columns.
                // The second covers first-level groupings that have classed sub-groupings, taking
                // type and class from the sub-grouping. The third covers mapped groupings with no
                // same-class sub-grouping. UNION matches columns by position, so all three keep
                // the same column order. CountAccount counts mapped accounts per first/second
                // index pair, with COALESCE to '' so NULL pairs match. HasSubGroupNone is 1 for a
                // row without a second-level index when a grouping at that first level has the
                // same class abbreviation.
                string sql = @"select UPPER(accounttypedesc) as accounttypedesc, accounttypesequence AS accounttypesequence, accounttypeabb AS accounttypeabb,  accountclassdesc, x.accountclassabb,accountclassseq, GroupingIntID, Name, x.FirstLevelIndex, x.SecondLevelIndex ,COALESCE(CountAccount, 0) AS CountAccount, CAST((CASE WHEN x.SecondLevelIndex IS NULL THEN NULL ELSE GroupingIntID END) AS VarChar(Max)) as SubGroupingIntID,funddesc, CAST(fundintid AS VARCHAR(10)) as fundintid,  fundcharid , (CASE WHEN subNone.accountclassabb IS NULL THEN 0 ELSE 1 END) AS HasSubGroupNone " +
                "from (select c.AccountTypeIntID, CASE c.AccountTypeIntID WHEN 2 THEN 3 WHEN 3 THEN 2 ELSE c.AccountTypeIntID END as AccountTypeSequence, c.Description as accounttypedesc, c.Name as accounttypeabb,  b.Description as accountclassdesc,b.Abbreviation as accountclassabb,b.Sequence as accountclassseq, a.GroupingIntID, a.Name, a.FirstLevelIndex, a.SecondLevelIndex, a.Sequence , f.Description as funddesc, f.FundIntID as fundintid, f.FundCharID as fundcharid " +
                "from Grouping a inner join AccountClass b on ( a.AccountClassIntID = b.AccountClassIntID and b.TrialBalanceIntID = a.TrialBalanceIntID ) " +
                " inner join AccountType c on (b.AccountTypeIntID = c.AccountTypeIntID and c.TrialBalanceIntID = a.TrialBalanceIntID) " +
                "left outer join MapAccountGrouping m1 on (a.TrialBalanceIntID = m1.TrialBalanceIntID and a.GroupingIntID = m1.GroupingIntID ) " +
                "left outer join Account act on (act.TrialBalanceIntID = m1.TrialBalanceIntID and act.AccountIntID = m1.AccountIntID ) " +
                "Left outer join Fund f on ( f.TrialBalanceIntID = act.TrialBalanceIntID and f.FundIntID = act.FundIntID and f.FundIntID " +
                " IN " + fundString +
                ") WHERE a.GroupingListIntID = " + this.groupinglistintid + " and a.TrialBalanceIntID = " + tbIntID +
                 " GROUP BY c.AccountTypeIntID, c.Description , c.Name ,  b.Description ,b.Abbreviation, b.Sequence , a.GroupingIntID, a.Name, a.FirstLevelIndex, a.SecondLevelIndex, a.Sequence ,  f.Description , f.FundIntID , fundcharid " +
                
                        " union " +
                " select DISTINCT cSub.AccountTypeIntID AS AccountTypeIntID,CASE cSub.AccountTypeIntID WHEN 2 THEN 3 WHEN 3 THEN 2 ELSE cSub.AccountTypeIntID END as AccountTypeSequence,cSub.Description as accounttypedesc,cSub.Name as accounttypeabb, bSub.Description as accountclassdesc, bSub.Abbreviation as accountclassabb,bSub.Sequence as accountclassseq,a.GroupingIntID,a.Name,a.FirstLevelIndex,a.SecondLevelIndex,a.Sequence ," +
                 " NULL as funddesc, NULL as fundintid, NULL as fundcharid  from Grouping a inner join	Grouping sub on (	a.TrialBalanceIntID= sub.TrialBalanceIntID and a.GroupingListIntID= sub.GroupingListIntID and a.FirstLevelIndex =sub.FirstLevelIndex)" +
                 " LEFT OUTER join	AccountClass b on (a.AccountClassIntID = b.AccountClassIntID and b.TrialBalanceIntID = a.TrialBalanceIntID ) " +
                 " LEFT OUTER join AccountType c on (b.AccountTypeIntID = c.AccountTypeIntID and c.TrialBalanceIntID = a.TrialBalanceIntID)" +
                 " LEFT OUTER join	AccountClass bSub on (sub.AccountClassIntID = bSub.AccountClassIntID and bSub.TrialBalanceIntID = sub.TrialBalanceIntID ) " +
                 "  LEFT OUTER join AccountType cSub on (bSub.AccountTypeIntID = cSub.AccountTypeIntID and cSub.TrialBalanceIntID = sub.TrialBalanceIntID)" +
                 "	 left outer join MapAccountGrouping m on (a.TrialBalanceIntID = m.TrialBalanceIntID and a.GroupingIntID = m.GroupingIntID ) WHERE a.GroupingListIntID = " + this.groupinglistintid +
                 " and a.TrialBalanceIntID = " + tbIntID + " AND a.SecondLevelIndex IS  NULL AND sub.SecondLevelIndex IS NOT NULL and  sub.AccountClassIntID is not null  " +

                        " union " +

                " select DISTINCT c.AccountTypeIntID, CASE c.AccountTypeIntID WHEN 2 THEN 3 WHEN 3 THEN 2 ELSE c.AccountTypeIntID END as AccountTypeSequence, c.Description as accounttypedesc, c.Name as accounttypeabb,  b.Description as accountclassdesc,b.Abbreviation as accountclassabb,b.Sequence as accountclassseq, a.GroupingIntID, a.Name, a.FirstLevelIndex, a.SecondLevelIndex, a.Sequence , NULL as funddesc, NULL as fundintid, NULL as fundcharid " +
                " from	Grouping a INNER join	AccountClass b on (a.AccountClassIntID = b.AccountClassIntID and b.TrialBalanceIntID = a.TrialBalanceIntID ) " +
                    " inner join AccountType c on (b.AccountTypeIntID = c.AccountTypeIntID and c.TrialBalanceIntID = a.TrialBalanceIntID) " +
                    " INNER join	MapAccountGrouping m on (a.TrialBalanceIntID = m.TrialBalanceIntID and a.GroupingIntID = m.GroupingIntID ) " +
                    " left join	Grouping sub on (	a.TrialBalanceIntID= sub.TrialBalanceIntID and a.GroupingListIntID= sub.GroupingListIntID and a.FirstLevelIndex = sub.FirstLevelIndex AND sub.SecondLevelIndex IS NOT NULL and a.AccountClassIntID = sub.AccountClassIntID) " +
                    " 	WHERE a.GroupingListIntID = " + this.groupinglistintid + " and a.TrialBalanceIntID = " + tbIntID + 
                    "   and sub.GroupingIntID IS NULL ) x " +
                "left outer join (select Firstlevelindex, ag.SecondLevelIndex,  SUM(CASE WHEN m.AccountIntID IS NULL THEN 0 ELSE 1 END) AS CountAccount  " +
                "from Grouping ag  left outer join MapAccountGrouping m on (ag.TrialBalanceIntID = m.TrialBalanceIntID and ag.GroupingIntID = m.GroupingIntID ) " +
                "WHERE ag.GroupingListIntID = " + this.groupinglistintid + " and ag.TrialBalanceIntID = " + tbIntID +
                "group by Firstlevelindex, ag.SecondLevelIndex) g on  (x.FirstLevelIndex= g.FirstLevelIndex AND COALESCE(x.SecondLevelIndex, '') = COALESCE(g.SecondLevelIndex, '') )  " +
                "  left outer join ( select DISTINCT Firstlevelindex, b.Abbreviation as accountclassabb " +
                "from	Grouping ag  INNER join	AccountClass b on (ag.AccountClassIntID = b.AccountClassIntID and b.TrialBalanceIntID = ag.TrialBalanceIntID ) " +
                        "inner join AccountType c on (b.AccountTypeIntID = c.AccountTypeIntID and c.TrialBalanceIntID = ag.TrialBalanceIntID) "+
                "WHERE ag.GroupingListIntID = " + this.groupinglistintid + " and ag.TrialBalanceIntID = " + tbIntID + " ) subNone on  (x.FirstLevelIndex= subNone.FirstLevelIndex "+
                "AND  x.accountclassabb = subNone.accountclassabb AND x.SecondLevelIndex IS NULL  )  where x.AccountTypeIntID IS NOT NULL order by AccountTypeSequence,accountclassseq,Sequence ";

                // Only the first table is read. Rows arrive sorted by AccountTypeSequence, where
                // the CASE swaps IDs 2 and 3, so types 1, 2, 3, 4 come back as 1, 3, 2, 4. Within
                // a type they sort by class sequence, then grouping sequence, and the loop adds
                // them in that order.
                DataTable oTypesDt = this.GetDataSet(new QueryReturn(sql, "TYPES")).Tables[0];
                foreach (DataRow oTypesDr in oTypesDt.Rows)
                {
                    // Uses the same hierarchy columns as the group loader: type
                    // description|abbreviation, class description|abbreviation, first-level index,
                    // then sub-grouping ID, which is NULL on first-level rows. It differs only in
                    // passing true and "CountAccount,0" where the group loader passes false and an
                    // empty string.
                    oTypeDS.AddItem(oTypesDr, true, "CountAccount,0", "accounttypedesc|accounttypeabb", "accountclassdesc|accountclassabb", "FirstLevelIndex", "SubGroupingIntID");
                }
                // Registered only after every row has been added.
                DataStoreList.Add("TYPES", oTypeDS);
                // All three helpers get the full TYPES table, including the NULL-fund rows.
                // HasSubGroupNone is produced only by this loader's query, which is why only this
                // loader calls SetGroupSubGroupNone.
                this.SetGroupFunds(oTypesDt);
                this.SetSubGroupFunds(oTypesDt);
                this.SetGroupSubGroupNone(oTypesDt);

                // Returns one row per grouping and mapped account. Left joins keep groupings that
                // have no accounts; for those, AccountCharNo and the missing first and second
                // level indexes read '(blank)'. The inner joins drop groupings without a class or
                // type. Fund is joined without the fund-list filter, so fundintid holds every
                // mapped account's fund. Rows are ordered by grouping sequence, then account
                // number.
                sql = "select UPPER(c.Description) as accounttypedesc, c.Name as accounttypeabb,  b.Description as accountclassdesc, b.Abbreviation as accountclassabb, a.GroupingIntID, a.Name, COALESCE(a.FirstLevelIndex,'(blank)') as FirstLevelIndex, COALESCE(a.SecondLevelIndex,'(blank)') as SecondLevelIndex, COALESCE(e.AccountCharNo,'(blank)') as AccountCharNo,e.AccountIntID as AccountIntID, e.Description, f.FundIntID as fundintid " +
                       "from Grouping a INNER JOIN AccountClass b ON (\tb.AccountClassIntID = a.AccountClassIntID AND\tb.TrialBalanceIntID = a.TrialBalanceIntID) " +
                       "inner JOIN AccountType c ON (\tb.AccountTypeIntID = c.AccountTypeIntID AND\tb.TrialBalanceIntID = c.TrialBalanceIntID) LEFT OUTER JOIN dbo.MapAccountGrouping d ON (\td.TrialBalanceIntID = a.TrialBalanceIntID AND\td.GroupingIntID = a.GroupingIntID) LEFT OUTER JOIN dbo.account e ON (\te.TrialBalanceIntID = a.TrialBalanceIntID AND\te.AccountIntID = d.AccountIntID) left outer join Fund f on (f.TrialBalanceIntID =a.TrialBalanceIntID and f.FundIntID = e.FundIntID) WHERE a.GroupingListIntID = " + this.groupinglistintid + " and a.TrialBalanceIntID = " + tbIntID + " order by a.Sequence,AccountCharNo";

                // The same account table feeds the fund, group and sub-group account lookups, in
                // the order the query returned the rows.
                DataTable Acts = this.GetDataSet(new QueryReturn(sql, "ACCOUNTS")).Tables[0];
                this.SetFundAccounts(Acts);
                this.SetGroupAccounts(Acts);
                this.SetSubGroupAccounts(Acts);
                //get balance

                string procName = "USP_TB_Bin_TBClassifiedFundReportSelectByAccount";
                // Parameters are passed by name, so their order in the array does not matter to
                // SQL Server, but the names must match the procedure's declared parameters.
                SqlParameter sqlParam1 = new SqlParameter("i_iTrialBalanceIntID", (object)this.tbIntID);
                SqlParameter sqlParam2 = new SqlParameter("i_iGroupingListIntID", (object)this.groupinglistintid);
                SqlParameter sqlParam3 = new SqlParameter("i_iViewIntID", (object)this.columnViewID);
                // The first-level filter is off ('F'), and the list beside it is sent as the text
                // "NULL". The balance-type filter is on ('T'), with its list taken from
                // GetBalanceTypeInString.
                SqlParameter sqlParam4 = new SqlParameter("i_cFilterByFirstLevelIndexFlg", (object)'F');
                SqlParameter sqlParam5 = new SqlParameter("i_sFirstLevelIndexList", (object)"NULL");
                SqlParameter sqlParam6 = new SqlParameter("i_cFilterByBalanceTypePeriodFlg", (object)'T');
                SqlParameter sqlParam7 = new SqlParameter("i_sBalanceTypePeriodMappingIntIDList", (object)this.GetBalanceTypeInString());
                SqlParameter sqlParam8 = new SqlParameter("i_cFundInColumn", (object)'F');
                SqlParameter sqlParam9 = new SqlParameter("i_sFundIntIDs", (object)fundString);
                // Sends 'T' only when showTotalColumnOnly is true; otherwise it sends 'F'.
                SqlParameter sqlParam10 = new SqlParameter("i_sHideFundColumns", (object)(this.showTotalColumnOnly ? 'T' : 'F'));
                // The array is sized explicitly, so the size must equal the number of initialisers
                // or the code will not compile.
                SqlParameter[] sqlParams = new SqlParameter[10]
                {
            sqlParam1,
            sqlParam2,
            sqlParam3,
            sqlParam4,
            sqlParam5,
            sqlParam6,
            sqlParam7,
            sqlParam8,
            sqlParam9,
            sqlParam10
                };
                QueryReturn queryReturn = new QueryReturn(procName, "BALANCE", sqlParams);
                // Only the first table of the procedure's result is used.
                DataTable balDt = this.GetDataSetUsingStoredProcedure(queryReturn).Tables[0];

                // Setting PrimaryKey makes the three columns unique and non-null together, so a
                // duplicate triple or a NULL in any of them makes the assignment throw. It also
                // lets Rows.Find look a row up by first-level index, second-level index and
                // account number.
                DataColumn[] keys = new DataColumn[3];
                keys[0] = balDt.Columns["FirstLevelIndex"];
                keys[1] = balDt.Columns["SecondLevelIndex"];
                keys[2] = balDt.Columns["AccountCharNo"];
                balDt.PrimaryKey = keys;


                // Replaces JERowsList with a new dictionary keyed by AccountNoSequence. Each key
                // holds that account's rows whose JESequence is above zero. For example, rows with
                // JESequence 0, 1 and 2 for key A leave A holding the last two rows. A DBNull
                // JESequence makes Convert.ToInt32 throw, and a null AccountNoSequence key makes
                // ToDictionary throw.
                this.JERowsList = (
                                        from d in balDt.AsEnumerable()
                                        where Convert.ToInt32(d["JESequence"]) > 0
                                        group d by d.Field<string>("AccountNoSequence") into g
                                        select g).ToDictionary(g => g.Key, g => g.Select(d => d));


                //get Net income
                string prcname = "USP_TB_Bin_TBReportSelectNetIncome";
                // New SqlParameter objects are created because ADO.NET rejects a parameter that is
                // still held by another command's parameter collection. The first ten values
                // repeat the balance call's values.
                sqlParam1 = new SqlParameter("i_iTrialBalanceIntID", (object)this.tbIntID);
                sqlParam2 = new SqlParameter("i_iGroupingListIntID", (object)this.groupinglistintid);
                sqlParam3 = new SqlParameter("i_iViewIntID", (object)this.columnViewID);
                sqlParam4 = new SqlParameter("i_cFilterByFirstLevelIndexFlg", (object)'F');
                sqlParam5 = new SqlParameter("i_sFirstLevelIndexList", (object)"NULL");
                sqlParam6 = new SqlParameter("i_cFilterByBalanceTypePeriodFlg", (object)'T');
                sqlParam7 = new SqlParameter("i_sBalanceTypePeriodMappingIntIDList", (object)this.GetBalanceTypeInString());
                sqlParam8 = new SqlParameter("i_cFundInColumn", (object)'F');
                sqlParam9 = new SqlParameter("i_sFundIntIDs", (object)fundString);
                sqlParam10 = new SqlParameter("i_sHideFundColumns", (object)(this.showTotalColumnOnly ? 'T' : 'F'));
                // The two extra inputs, which the balance procedure does not take, are both sent
                // as 'F'.
                SqlParameter sqlParam11 = new SqlParameter("i_cIncludeFundType", (object)'F');
                SqlParameter sqlParam12 = new SqlParameter("i_cIncludeFundSubType", (object)'F');

                SqlParameter[] param = new SqlParameter[12]
                {
            sqlParam1,
            sqlParam2,
            sqlParam3,
            sqlParam4,
            sqlParam5,
            sqlParam6,
            sqlParam7,
            sqlParam8,
            sqlParam9,
            sqlParam10,
            sqlParam11,
            sqlParam12
                };

                // Uses the same procedure and the same twelve arguments as the group loader, so
                // both layouts ask for net income identically.
                queryReturn = new QueryReturn(prcname, "NETINCOME", param);
                var netincDt = this.GetDataSetUsingStoredProcedure(queryReturn).Tables[0];

            }
            catch (Exception ex)
            {
                // Logged here before rethrowing; the bare throw keeps the original stack trace for
                // the caller.
                GaldalinTrace.WriteException(ex);
                throw;

            }
        }


        /// <summary>
        /// Builds the group-level layout. It fills TYPES and the group fund lookup from one query,
        /// then loads balances from the by-group procedure, keyed by grouping, type, class and fund
        /// code, and runs the net income procedure. It reads no account rows and does not touch
        /// JERowsList.
        /// </summary>
        [MethodExecutionAspect(FlattenException =true)]
        private void LoadAllDataSetForFundsClassifiedGroup()
        {
            try
            {
                // Spliced after IN in the query and also sent as i_sFundIntIDs, so it must be a
                // parenthesised list.
                string fundString = GetFundParamInString();

                // Emptied first so only this load's TYPES entry is left.
                DataStoreList.Clear();
                DataStoreList dataStore = new DataStoreList();

                // Subquery x is a UNION of three selects. The first gives each first-level
                // grouping once per class and type found among the groupings at its first-level
                // index, itself included, with NULL fund columns. The second gives second-level
                // groupings with their own class and type, and its fund columns are NULL even
                // though Fund is joined. The third repeats the first per listed fund of the
                // accounts mapped to those groupings. UNION removes identical rows and matches
                // columns by position, so all three list accountclassseq before accountclassdesc.
                // CountAccount counts mapped accounts per first-level index only.
                string sql = @"select UPPER(accounttypedesc) as accounttypedesc, accounttypesequence AS accounttypesequence, accounttypeabb AS accounttypeabb,  accountclassdesc, accountclassabb, accountclassseq, GroupingIntID, Name, x.FirstLevelIndex, SecondLevelIndex ,COALESCE(CountAccount, 0) AS CountAccount,CAST((CASE WHEN SecondLevelIndex IS NULL THEN NULL ELSE GroupingIntID END) AS VarChar(Max)) as SubGroupingIntID,funddesc, CAST(fundintid AS VarChar(Max)) as fundintid,  fundcharid from (" +
                " select c.AccountTypeIntID, CASE c.AccountTypeIntID WHEN 2 THEN 3 WHEN 3 THEN 2 ELSE c.AccountTypeIntID END as AccountTypeSequence, c.Description as accounttypedesc, c.Name as accounttypeabb,b.Sequence as accountclassseq,  b.Description as accountclassdesc,b.Abbreviation as accountclassabb , a.GroupingIntID, a.Name, a.FirstLevelIndex, a.SecondLevelIndex, a.Sequence ,NULL as funddesc, NULL as fundintid, NULL as fundcharid " +
                       "from Grouping a inner join Grouping sub on ( a.TrialBalanceIntID= sub.TrialBalanceIntID and a.GroupingListIntID= sub.GroupingListIntID and a.FirstLevelIndex =sub.FirstLevelIndex) inner join AccountClass b on (sub.AccountClassIntID = b.AccountClassIntID and b.TrialBalanceIntID = sub.TrialBalanceIntID ) inner join AccountType c on (b.AccountTypeIntID = c.AccountTypeIntID and c.TrialBalanceIntID = sub.TrialBalanceIntID) left outer join MapAccountGrouping m1 on (sub.TrialBalanceIntID = m1.TrialBalanceIntID and sub.GroupingIntID = m1.GroupingIntID ) left outer join Account act on (act.TrialBalanceIntID = m1.TrialBalanceIntID and act.AccountIntID = m1.AccountIntID ) " +
                       "WHERE a.GroupingListIntID = " + this.groupinglistintid + " and a.TrialBalanceIntID = " + tbIntID +
                       " AND a.SecondLevelIndex IS  NULL  GROUP BY c.AccountTypeIntID, c.Description , c.Name ,  b.Description ,b.Abbreviation, b.Sequence , a.GroupingIntID, a.Name, a.FirstLevelIndex, a.SecondLevelIndex, a.Sequence " +
                       " union  " +
                       " select c.AccountTypeIntID, CASE c.AccountTypeIntID WHEN 2 THEN 3 WHEN 3 THEN 2 ELSE c.AccountTypeIntID END as AccountTypeSequence, c.Description as accounttypedesc, c.Name as accounttypeabb ,b.Sequence as accountclassseq,  b.Description as accountclassdesc,b.Abbreviation as accountclassabb, a.GroupingIntID, a.Name, a.FirstLevelIndex, a.SecondLevelIndex, a.Sequence , NULL as funddesc, NULL as fundintid, NULL as fundcharid" +
                       "   from Grouping a inner join AccountClass b on ( a.AccountClassIntID = b.AccountClassIntID and b.TrialBalanceIntID = a.TrialBalanceIntID ) inner join AccountType c on (b.AccountTypeIntID = c.AccountTypeIntID and c.TrialBalanceIntID = a.TrialBalanceIntID) left outer join MapAccountGrouping m1 on (a.TrialBalanceIntID = m1.TrialBalanceIntID and a.GroupingIntID = m1.GroupingIntID ) left outer join Account act on (act.TrialBalanceIntID = m1.TrialBalanceIntID and act.AccountIntID = m1.AccountIntID ) Left outer join Fund f on ( f.TrialBalanceIntID = act.TrialBalanceIntID and f.FundIntID = act.FundIntID and f.FundIntID " +
                       " IN " + fundString +
                       ")" +
                       " WHERE a.GroupingListIntID = " + this.groupinglistintid + " and a.TrialBalanceIntID = " + tbIntID +
                       "AND a.SecondLevelIndex IS NOT NULL " +
                       "UNION " +
                " select c.AccountTypeIntID, CASE c.AccountTypeIntID WHEN 2 THEN 3 WHEN 3 THEN 2 ELSE c.AccountTypeIntID END as AccountTypeSequence, c.Description as accounttypedesc, c.Name as accounttypeabb,b.Sequence as accountclassseq,  b.Description as accountclassdesc,b.Abbreviation as accountclassabb , a.GroupingIntID, a.Name, a.FirstLevelIndex, a.SecondLevelIndex, a.Sequence ,f.Description as funddesc, f.FundIntID as fundintid" +
                " , f.FundCharID as fundcharid " +
                " from Grouping a inner join Grouping sub on ( a.TrialBalanceIntID= sub.TrialBalanceIntID and a.GroupingListIntID= sub.GroupingListIntID and a.FirstLevelIndex =sub.FirstLevelIndex) inner join AccountClass b on (sub.AccountClassIntID = b.AccountClassIntID and b.TrialBalanceIntID = sub.TrialBalanceIntID ) inner join AccountType c on (b.AccountTypeIntID = c.AccountTypeIntID and c.TrialBalanceIntID = sub.TrialBalanceIntID) left outer join MapAccountGrouping m1 on (sub.TrialBalanceIntID = m1.TrialBalanceIntID and sub.GroupingIntID = m1.GroupingIntID ) left outer join Account act on (act.TrialBalanceIntID = m1.TrialBalanceIntID and act.AccountIntID = m1.AccountIntID ) left outer join Fund f on ( f.TrialBalanceIntID = act.TrialBalanceIntID and f.FundIntID = act.FundIntID and f.FundIntID IN " +
                fundString +
                ") WHERE a.GroupingListIntID = " + this.groupinglistintid + " and a.TrialBalanceIntID = " + tbIntID +
                " AND a.SecondLevelIndex IS  NULL  GROUP BY c.AccountTypeIntID, c.Description , c.Name ,  b.Description ,b.Abbreviation, b.Sequence , a.GroupingIntID, a.Name, a.FirstLevelIndex, a.SecondLevelIndex, a.Sequence ,  f.Description , f.FundIntID , fundcharid " +
                " ) x " +
                " left outer join (select Firstlevelindex, SUM(CASE WHEN m.AccountIntID IS NULL THEN 0 ELSE 1 END) AS CountAccount " +
                " from Grouping ag " +
                " left outer join MapAccountGrouping m on (ag.TrialBalanceIntID = m.TrialBalanceIntID and " +
                " ag.GroupingIntID = m.GroupingIntID ) " +
                " WHERE ag.GroupingListIntID = " + this.groupinglistintid + " and ag.TrialBalanceIntID = " + tbIntID +
                " group by Firstlevelindex) g " +
                " on (x.FirstLevelIndex= g.FirstLevelIndex) order by AccountTypeSequence,accountclassseq,Sequence";

                // Rows arrive ordered by the swapped type sequence (IDs 2 and 3 exchanged), then
                // by class sequence and grouping sequence.
                DataTable types = this.GetDataSet(new QueryReturn(sql, "TYPES")).Tables[0];
                foreach (DataRow typesRow in types.Rows)
                {
                    // Uses the same hierarchy columns as the account loader, but passes false and
                    // an empty string where that loader passes true and "CountAccount,0".
                    dataStore.AddItem(typesRow, false, string.Empty, "accounttypedesc|accounttypeabb", "accountclassdesc|accountclassabb", "FirstLevelIndex", "SubGroupingIntID");
                }
                DataStoreList.Add("TYPES", dataStore);
                // Only the fund lookup is built here, because this query has no HasSubGroupNone
                // column and this loader reads no account rows.
                this.SetGroupFunds(types);

                //get balance
                string procName = "USP_TB_Bin_TBClassifiedFundReportSelectByGroup";
                SqlParameter sqlParam1 = new SqlParameter("i_iTrialBalanceIntID", (object)this.tbIntID);
                SqlParameter sqlParam2 = new SqlParameter("i_iGroupingListIntID", (object)this.groupinglistintid);
                SqlParameter sqlParam3 = new SqlParameter("i_iViewIntID", (object)this.columnViewID);
                // The flags and lists match the by-account balance call; only the procedure name
                // differs.
                SqlParameter sqlParam4 = new SqlParameter("i_cFilterByFirstLevelIndexFlg", (object)'F');
                SqlParameter sqlParam5 = new SqlParameter("i_sFirstLevelIndexList", (object)"NULL");
                SqlParameter sqlParam6 = new SqlParameter("i_cFilterByBalanceTypePeriodFlg", (object)'T');
                SqlParameter sqlParam7 = new SqlParameter("i_sBalanceTypePeriodMappingIntIDList", (object)this.GetBalanceTypeInString());
                SqlParameter sqlParam8 = new SqlParameter("i_cFundInColumn", (object)'F');
                SqlParameter sqlParam9 = new SqlParameter("i_sFundIntIDs", (object)fundString);
                SqlParameter sqlParam10 = new SqlParameter("i_sHideFundColumns", (object)(this.showTotalColumnOnly ? 'T' : 'F'));
                SqlParameter[] sqlParams = new SqlParameter[10]
                {
            sqlParam1,
            sqlParam2,
            sqlParam3,
            sqlParam4,
            sqlParam5,
            sqlParam6,
            sqlParam7,
            sqlParam8,
            sqlParam9,
            sqlParam10
                };
                // The result is named BALANCE, as in the by-account loader.
                QueryReturn queryReturn = new QueryReturn(procName, "BALANCE", sqlParams);
                DataTable balDt = this.GetDataSetUsingStoredProcedure(queryReturn).Tables[0];
                // The key column names must match the procedure's output exactly, because
                // Columns[name] returns null for a missing name. Once the key is set, a duplicate
                // or NULL in the grouping, type, class and fund code combination makes the
                // assignment throw.
                DataColumn[] keys = new DataColumn[4];
                keys[0] = balDt.Columns["GroupingIntID"];
                keys[1] = balDt.Columns["AccoutTypeDescription"];
                keys[2] = balDt.Columns["AccoutClassName"];
                keys[3] = balDt.Columns["GroupFundCharId"];
                balDt.PrimaryKey = keys;


                //get Net income
                string prcname = "USP_TB_Bin_TBReportSelectNetIncome";
                // New parameter objects again, with the same twelve values as the by-account net
                // income call.
                sqlParam1 = new SqlParameter("i_iTrialBalanceIntID", (object)this.tbIntID);
                sqlParam2 = new SqlParameter("i_iGroupingListIntID", (object)this.groupinglistintid);
                sqlParam3 = new SqlParameter("i_iViewIntID", (object)this.columnViewID);
                sqlParam4 = new SqlParameter("i_cFilterByFirstLevelIndexFlg", (object)'F');
                sqlParam5 = new SqlParameter("i_sFirstLevelIndexList", (object)"NULL");
                sqlParam6 = new SqlParameter("i_cFilterByBalanceTypePeriodFlg", (object)'T');
                sqlParam7 = new SqlParameter("i_sBalanceTypePeriodMappingIntIDList", (object)this.GetBalanceTypeInString());
                sqlParam8 = new SqlParameter("i_cFundInColumn", (object)'F');
                sqlParam9 = new SqlParameter("i_sFundIntIDs", (object)fundString);
                sqlParam10 = new SqlParameter("i_sHideFundColumns", (object)(this.showTotalColumnOnly ? 'T' : 'F'));
                // Both extra inputs are sent as 'F', as in the by-account loader.
                SqlParameter sqlParam11 = new SqlParameter("i_cIncludeFundType", (object)'F');
                SqlParameter sqlParam12 = new SqlParameter("i_cIncludeFundSubType", (object)'F');

                SqlParameter[] param = new SqlParameter[12]
                {
            sqlParam1,
            sqlParam2,
            sqlParam3,
            sqlParam4,
            sqlParam5,
            sqlParam6,
            sqlParam7,
            sqlParam8,
            sqlParam9,
            sqlParam10,
            sqlParam11,
            sqlParam12
                };
                // Only the first table of the NETINCOME result is read.
                queryReturn = new QueryReturn(prcname, "NETINCOME", param);
                DataTable netincDt = this.GetDataSetUsingStoredProcedure(queryReturn).Tables[0];
            }
            catch (Exception ex)
            {
                // Traced, then rethrown with its original stack trace, as in the by-account
                // loader.
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }
    }






}
