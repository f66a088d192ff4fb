/*
 * Looks up and fetches the data a trial-balance report needs for each line it renders.
 * ExecuteFunction routes named row tests. GetBalanceRow picks the balance row for the current line
 * from the dataset stored under BALANCE, and GetClassesForType and GetAccountJE return related
 * rows from in-memory stores. The report name in reportdefinitionName decides which key columns
 * GetBalanceRow and GetClassesForType use. GetBalanceRow also keeps a one-entry memo across calls
 * in LastBalanceAccessedKey and LastAccessedBalanceRow. Queries run either through GetDataSet,
 * which caches each result in DataSets by key, or through GetDataFromDatabase, which never caches;
 * GetBalanceRow can only find rows once a dataset has been stored under BALANCE.
 */
using Galdalin.TrialBalance.Reports.CommonLibrary;
using Galdalin.TrialBalance.Reports.Interfaces;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Runtime.InteropServices;
using Galdalin.CommonLibrary.Tracing;
using Microsoft.Win32;

namespace Galdalin.TrialBalance.Reports.Engine.Data
{
    public partial class ReportEngineData : SQLDAL, IDataSource  
    {
        #region [Public Methods]

       
        /// <summary>
        /// Routes a function name from a report definition to the matching row test. The name is
        /// trimmed and upper-cased first, so " isZeroBalance " selects IsZeroBalance. A name that
        /// matches none of the four cases falls out of the switch and yields null rather than an
        /// error. A null name, or any exception thrown by a test, is traced and then rethrown to
        /// the caller.
        /// </summary>
        public object ExecuteFunction(string functionName, System.Data.DataRow currentRow)
        {
            try
            {
                switch (functionName.Trim().ToUpper())
                {
                    case "ISZEROBALANCE":
                        return IsZeroBalance(currentRow);

                    case "ISEMPTYGROUP":
                        return IsEmptyGroup(currentRow);

                    case "ISFUNDZEROBALANCE":
                        return IsFundZeroBalance(currentRow);

                    case "ISFUNDNONEEMPTY":
                        return IsFundNoneEmpty(currentRow);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
            return null;
        }

        /// <summary>
        /// Tells whether the grouping list chosen for this trial balance exists. The four
        /// journal-entry report names answer true without touching the database. For every other
        /// report, one row is requested from GroupingList, filtered by tbIntID and
        /// groupinglistintid.
        /// </summary>
        public bool IsGroupingListExist()
        {
            //In Case of columns like JE. TB, Adjustment, Unadjusted Adjustment COlumn is not dependant on Grouping List.
            var reportName = reportdefinitionName.Trim().ToUpper();
            // Names are compared after Trim and ToUpper, so a definition stored with other casing
            // or padding still takes this shortcut.
            if (reportName == "JOURNAL ENTRY REPORT BY TYPE" ||
                reportName == "JOURNAL ENTRY REPORT BY TYPE ONLY" ||
                reportName == "NON FUND JOURNAL ENTRY REPORT BY TYPE ONLY" ||
                reportName == "JOURNAL ENTRY REPORT BY FUND"
                )
            {
                return true;
            }

            // string.Format places the two ids into the SQL text in their ToString form.
            string query = string.Format("SELECT TOP 1 * FROM GroupingList WHERE GroupingList.TrialBalanceIntID = {0} AND GroupingList.GroupingListIntID = {1}", tbIntID, groupinglistintid);
            // GetDataSet caches its result under GROUPINGLIST, so only the first call on this
            // object reaches the database. Later calls reuse that first result even if tbIntID or
            // groupinglistintid have changed since.
            return GetDataSet(new QueryReturn(query, "GROUPINGLIST")).Tables[0].Rows.Count > 0 ;
        }

        #endregion [Public Methods]

        #region [Private Methods]

        /// <summary>
        /// Returns the journal-entry rows prepared for the account on the current line, looked up
        /// in JERowsList by the AccountCharNo text. An account with no entry gives null rather than
        /// an empty sequence, so callers must test for null. A row without an AccountCharNo column
        /// throws, and that exception is traced and rethrown.
        /// </summary>
        private IEnumerable<System.Data.DataRow> GetAccountJE(DataRow currentRow)
        {
            try
            {
                IEnumerable<System.Data.DataRow> rows = null;
                JERowsList.TryGetValue(currentRow["AccountCharNo"].ToString(), out rows);
                return rows;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Returns the connection string that GetConnectionString resolves for the name LocalAdmin.
        /// </summary>
        private string GetAdminConnectionString()
        {
            return GetConnectionString("LocalAdmin");
        }     

        /// <summary>
        /// Finds the row in the cached BALANCE dataset that holds the balances for the current
        /// report line. Each report name reads its own columns from currentRow and passes them to
        /// Rows.Find. Those values must therefore match the primary key set on that table, in
        /// count, order and type. A one-entry memo lets consecutive lines with the same key skip
        /// Find. The memo is only written when a row is found, so a miss leaves the previous entry
        /// in place.
        /// </summary>
        private System.Data.DataRow GetBalanceRow(System.Data.DataRow currentRow)
        {
            try
                {
                    // Stays null when the BALANCE dataset is null or Find has no match. Null is
                    // also what the caller gets for a report name with no case below.
                    System.Data.DataRow row = null;
                    var reportName = reportdefinitionName;
         
                    // Unlike IsGroupingListExist, the name is matched exactly as stored, with no
                    // trimming and no change of case. Any other spelling falls to the default
                    // branch and returns null.
                    switch(reportName)
                    {
                        case "TRIAL BALANCE CLASSIFIED SUMMARY BY GROUP":
                        case "TRIAL BALANCE CLASSIFIED SUMMARY BY GROUP BY FUND IN COLUMN":
                            {
                                // The int from GetIntSafely, not the raw GroupingIntID text, is
                                // what Find receives for the first key value.
                                int index = CommonFunctions.GetIntSafely(currentRow["GroupingIntID"].ToString(), 0);
                                var accounttypedesc = currentRow["accounttypedesc"].ToString();
                                var accountclassdesc = currentRow["accountclassdesc"].ToString();
                                // The memo key joins the three parts with no separator. For
                                // example, grouping 3, type Assets and class Current give
                                // 3AssetsCurrent.
                                var key = index.ToString() + accounttypedesc + accountclassdesc;

                                // Consecutive lines with the same group, type and class reuse the
                                // row found for the first of them.
                                if (LastBalanceAccessedKey == key)
                                    return LastAccessedBalanceRow;

                                DataSet ds = DataSets["BALANCE"];
                                if (ds != null)
                                {
                                    // Key values are passed in the order grouping id, type
                                    // description, class description.
                                    row = ds.Tables[0].Rows.Find(new object[] {index, accounttypedesc, accountclassdesc});                               
                                }

                                if (row != null)
                                {
                                    LastAccessedBalanceRow = row;
                                    LastBalanceAccessedKey = key;
                                }

                                return row;
                            }

                        case "TRIAL BALANCE CLASSIFIED SUMMARY BY SUBGROUP":
                        case "TRIAL BALANCE CLASSIFIED SUMMARY BY SUBGROUP BY FUND IN COLUMN":
                            {
                                // The subgroup is read as an object so that a DBNull can be
                                // detected and replaced by an empty string before it becomes part
                                // of the key.
                                var charid = currentRow["FirstLevelIndex"].ToString();
                                var SubGroupingIntID = currentRow["SecondLevelIndex"];
                                var accountclassintid = currentRow["AccountClassIntId"].ToString();

                                bool haveNullGrouping = false;

                                // A line whose subgroup is DBNull or empty is marked
                                // haveNullGrouping. After Find, such a line is checked against its
                                // account class.
                                if (SubGroupingIntID == (object)DBNull.Value)
                                    SubGroupingIntID = string.Empty;
                                if (string.IsNullOrEmpty(SubGroupingIntID.ToString()))
                                    haveNullGrouping = true;

                                // For example, FirstLevelIndex 12 with no subgroup gives the key
                                // 12 and the Find values {"12", ""}.
                                var key = charid  + SubGroupingIntID;
                                // Ungrouped lines never take the memo, so every such line passes
                                // through the account-class check below, even when its key equals
                                // the previous one.
                                if (LastBalanceAccessedKey == key && !haveNullGrouping)
                                    return LastAccessedBalanceRow;

                                DataSet ds = DataSets["BALANCE"];
                                if (ds != null)
                                {                                  
                                    row = ds.Tables[0].Rows.Find(new object[] {charid, SubGroupingIntID});                               
                                }

                                if (row != null)
                                {
                                    // For an ungrouped line, the found row counts only when its
                                    // SubGroupingAccountClassIntId agrees with the line's
                                    // AccountClassIntId. A DBNull on the row is compared as empty
                                    // text.
                                    if (haveNullGrouping)
                                    {
                                        var subgroupingaccountclassintid = row["SubGroupingAccountClassIntId"];
                                        if (subgroupingaccountclassintid == (object)DBNull.Value)
                                            subgroupingaccountclassintid = string.Empty;
                                        if (!subgroupingaccountclassintid.ToString().IsStringEqual(accountclassintid.ToString())) //reset data when not match
                                        {
                                            // On a mismatch the method returns null, and the memo
                                            // is overwritten with a null row under an empty key.
                                            // The next line therefore cannot reuse the row found
                                            // before this one.
                                            row = null;
                                            key = string.Empty;
                                        }
                                    }

                                    LastAccessedBalanceRow = row;
                                    LastBalanceAccessedKey = key;
                                }
                                            
                                return row;
                            }

                        case "TRIAL BALANCE CLASSIFIED DETAIL":
                            {
                                // Find uses group, subgroup and account number, all as text. The
                                // memo, however, compares the account number alone, so consecutive
                                // lines with the same account number get the same row even if
                                // their group or subgroup differs.
                                var AccountCharNo = currentRow["AccountCharNo"].ToString();
                                var FirstLevelIndex = currentRow["FirstLevelIndex"].ToString();
                                var SecondLevelIndex = currentRow["SecondLevelIndex"].ToString();

                                if (LastBalanceAccessedKey == AccountCharNo)
                                    return LastAccessedBalanceRow;

                                DataSet ds = DataSets["BALANCE"];
                                if (ds != null)
                                {
                                    row = ds.Tables[0].Rows.Find(new object[] {FirstLevelIndex, SecondLevelIndex, AccountCharNo});                               
                                }

                                if (row != null)
                                {
                                    LastAccessedBalanceRow = row;
                                    LastBalanceAccessedKey = AccountCharNo;
                                }

                                return row;
                            }
                        
                        case "TRIAL BALANCE CLASSIFIED DETAIL FOR FUND IN COLUMN":
                             {
                                // Same lookup and the same account-number-only memo as the
                                // classified detail case.
                                var AccountCharNo = currentRow["AccountCharNo"].ToString();
                                var FirstLevelIndex = currentRow["FirstLevelIndex"].ToString();
                                var SecondLevelIndex = currentRow["SecondLevelIndex"].ToString();

                                if (LastBalanceAccessedKey == AccountCharNo)
                                    return LastAccessedBalanceRow;

                                DataSet ds = DataSets["BALANCE"];
                                if (ds != null)
                                {
                                    row = ds.Tables[0].Rows.Find(new object[] {FirstLevelIndex, SecondLevelIndex, AccountCharNo});                               
                                }

                                if (row != null)
                                {
                                    LastAccessedBalanceRow = row;
                                    LastBalanceAccessedKey = AccountCharNo;
                                }

                                return row;
                            }

                        case "TRIAL BALANCE CLASSIFIED DETAIL FOR FUND":
                            {
                                // Same lookup and the same account-number-only memo as the
                                // classified detail case.
                                var AccountCharNo = currentRow["AccountCharNo"].ToString();
                                var FirstLevelIndex = currentRow["FirstLevelIndex"].ToString();
                                var SecondLevelIndex = currentRow["SecondLevelIndex"].ToString();

                                if (LastBalanceAccessedKey == AccountCharNo)
                                    return LastAccessedBalanceRow;

                                DataSet ds = DataSets["BALANCE"];
                                if (ds != null)
                                {
                                    row = ds.Tables[0].Rows.Find(new object[] {FirstLevelIndex, SecondLevelIndex, AccountCharNo});                               
                                }

                                if (row != null)
                                {
                                    LastAccessedBalanceRow = row;
                                    LastBalanceAccessedKey = AccountCharNo;
                                }

                                return row;
                            }

                        case "TRIAL BALANCE CLASSIFIED SUMMARY BY SUBGROUP BY FUND":
                            {
                                var charid = currentRow["FirstLevelIndex"].ToString();
                                var fundcharid = currentRow["fundcharid"].ToString();
                                var SubGroupingIntID = currentRow["SecondLevelIndex"];
                                var accountclassintid = currentRow["AccountClassIntId"].ToString();

                                bool haveNullGrouping = false;

                                if (SubGroupingIntID == (object)DBNull.Value)
                                    SubGroupingIntID = string.Empty;

                                // A line counts as ungrouped here only when both the subgroup and
                                // the fund id are empty. As in the non-fund subgroup case, the
                                // memo is bypassed for it.
                                if (string.IsNullOrEmpty(SubGroupingIntID.ToString()) && string.IsNullOrEmpty(fundcharid))
                                    haveNullGrouping = true;                    
                              
                                // The key uses the raw fund id, before an empty one is replaced
                                // for Find. For example, group 12, subgroup 4 and no fund give the
                                // key 124 and the Find values {"12", 4, "(blank)"}.
                                var key = charid + SubGroupingIntID + fundcharid;
                                if (LastBalanceAccessedKey == key && !haveNullGrouping)
                                    return LastAccessedBalanceRow;

                                DataSet ds = DataSets["BALANCE"];
                                if (ds != null)
                                {
                                    // An empty fund id is looked up as the literal (blank). The
                                    // fund key column of BALANCE must hold that text for lines
                                    // without a fund, or those lines find nothing.
                                    if (string.IsNullOrEmpty(fundcharid))
                                        fundcharid = "(blank)";
                                    row = ds.Tables[0].Rows.Find(new object[] {charid, SubGroupingIntID, fundcharid});                               
                                }

                                if (row != null)
                                {
                                    // Same account-class check as the non-fund subgroup case, with
                                    // the same memo reset on a mismatch.
                                    if (haveNullGrouping)
                                    {
                                        var subgroupingaccountclassintid = row["SubGroupingAccountClassIntId"];
                                        if (subgroupingaccountclassintid == (object)DBNull.Value)
                                            subgroupingaccountclassintid = string.Empty;
                                        if (!subgroupingaccountclassintid.ToString().IsStringEqual(accountclassintid.ToString())) //reset data when not match
                                        {
                                            row = null;
                                            key = string.Empty;
                                        }
                                    }

                                    LastAccessedBalanceRow = row;
                                    LastBalanceAccessedKey = key;
                                }
                                    
                                return row;
                            }

                        case "TRIAL BALANCE CLASSIFIED SUMMARY BY GROUP BY FUND":
                            {
                                // The memo key joins grouping id, type, class and raw fund id.
                                // Find receives the int grouping id, and (blank) in place of an
                                // empty fund id.
                                int index = CommonFunctions.GetIntSafely(currentRow["GroupingIntID"].ToString(), 0);
                                var accounttypedesc = currentRow["accounttypedesc"].ToString();
                                var accountclassdesc = currentRow["accountclassdesc"].ToString();
                                var fundcharid = currentRow["fundcharid"].ToString();
                                var key = index.ToString() + accounttypedesc + accountclassdesc + fundcharid;

                                if (LastBalanceAccessedKey == key)
                                    return LastAccessedBalanceRow;

                                DataSet ds = DataSets["BALANCE"];
                                if (ds != null)
                                {
                                    if (string.IsNullOrEmpty(fundcharid))
                                        fundcharid = "(blank)";
                                    row = ds.Tables[0].Rows.Find(new object[] {index, accounttypedesc, accountclassdesc, fundcharid});                               
                                }

                                if (row != null)
                                {
                                    LastAccessedBalanceRow = row;
                                    LastBalanceAccessedKey = key;
                                }

                                return row;
                            }
                        case "TRIAL BALANCE GROUP DETAIL VIEW":
                        case "TRIAL BALANCE UNCLASSIFIED SUMMARY BY GROUP":                        
                        case "TRIAL BALANCE UNCLASSIFIED SUMMARY BY GROUP BY FUND IN COLUMN":
                            {
                                // These reports are keyed by grouping id alone: as text in the
                                // memo, and as an int in Find.
                                int index = CommonFunctions.GetIntSafely(currentRow["GroupingIntID"].ToString(), 0);
                          
                                if (LastBalanceAccessedKey == index.ToString())
                                    return LastAccessedBalanceRow;

                                DataSet ds = DataSets["BALANCE"];
                                if (ds != null)
                                {
                                    row = ds.Tables[0].Rows.Find(new object[] {index});                               
                                }

                                if (row != null)
                                {
                                    LastAccessedBalanceRow = row;
                                    LastBalanceAccessedKey = index.ToString();
                                }

                                return row;
                            }
                        case "TRIAL BALANCE UNCLASSIFIED SUMMARY BY SUBGROUP":                                                    
                        case "TRIAL BALANCE UNCLASSIFIED SUMMARY BY SUBGROUP BY FUND IN COLUMN":
                        case "TRIAL BALANCE SUB GROUP DETAIL VIEW":
                            {
                                // Same group-plus-subgroup key as the classified subgroup case,
                                // but with no ungrouped handling. A line with no subgroup can take
                                // the memo, and no account-class check is made.
                                var charid = currentRow["FirstLevelIndex"].ToString();
                                var SubGroupingIntID = currentRow["SecondLevelIndex"];
                                if (SubGroupingIntID == (object)DBNull.Value)
                                    SubGroupingIntID = string.Empty;
                                var key = charid + SubGroupingIntID;

                                if (LastBalanceAccessedKey == key)
                                    return LastAccessedBalanceRow;

                                DataSet ds = DataSets["BALANCE"];
                                if (ds != null)
                                {                                  
                                    row = ds.Tables[0].Rows.Find(new object[] {charid, SubGroupingIntID});                               
                                }

                                if (row != null)
                                {
                                    LastAccessedBalanceRow = row;
                                    LastBalanceAccessedKey = key;
                                }
                                            
                                return row;
                            }                        
                        case "TRIAL BALANCE UNCLASSIFIED DETAIL":
                            {
                                // As in the classified detail cases, Find uses three text values
                                // while the memo compares the account number only.
                                var FirstLevelIndex = currentRow["FirstLevelIndex"].ToString();
                                var SecondLevelIndex = currentRow["SecondLevelIndex"].ToString();                              
                                var AccountCharNo = currentRow["AccountCharNo"].ToString();

                                if (LastBalanceAccessedKey == AccountCharNo)
                                    return LastAccessedBalanceRow;

                                DataSet ds = DataSets["BALANCE"];
                                if (ds != null)
                                {
                                    row = ds.Tables[0].Rows.Find(new object[] {FirstLevelIndex, SecondLevelIndex, AccountCharNo});                               
                                }

                                if (row != null)
                                {
                                    LastAccessedBalanceRow = row;
                                    LastBalanceAccessedKey = AccountCharNo;
                                }
                                            
                                return row;
                            }   
                        case "TRIAL BALANCE UNCLASSIFIED DETAIL BY FUND IN COLUMN":
                            {
                                // Same lookup and account-number-only memo as the unclassified
                                // detail case.
                                var FirstLevelIndex = currentRow["FirstLevelIndex"].ToString();
                                var SecondLevelIndex = currentRow["SecondLevelIndex"].ToString();                              
                                var AccountCharNo = currentRow["AccountCharNo"].ToString();

                                if (LastBalanceAccessedKey == AccountCharNo)
                                    return LastAccessedBalanceRow;

                                DataSet ds = DataSets["BALANCE"];
                                if (ds != null)
                                {
                                    row = ds.Tables[0].Rows.Find(new object[] {FirstLevelIndex, SecondLevelIndex, AccountCharNo});                               
                                }

                                if (row != null)
                                {
                                    LastAccessedBalanceRow = row;
                                    LastBalanceAccessedKey = AccountCharNo;
                                }
                                            
                                return row;
                            }                      
                        case "TRIAL BALANCE UNCLASSIFIED SUMMARY BY GROUP BY FUND":
                            {
                                // Keyed by grouping id and raw fund id; for example, grouping 7
                                // with fund F1 gives 7F1. An empty fund id is looked up as
                                // (blank).
                                int index = CommonFunctions.GetIntSafely(currentRow["GroupingIntID"].ToString(), 0);
                                var fundcharid = currentRow["fundcharid"].ToString();
                                var key = index.ToString() + fundcharid;

                                if (LastBalanceAccessedKey == key)
                                    return LastAccessedBalanceRow;

                                DataSet ds = DataSets["BALANCE"];
                                if (ds != null)
                                {
                                    if (string.IsNullOrEmpty(fundcharid))
                                        fundcharid = "(blank)";
                                    row = ds.Tables[0].Rows.Find(new object[] {index, fundcharid});                               
                                }

                                if (row != null)
                                {
                                    LastAccessedBalanceRow = row;
                                    LastBalanceAccessedKey = key;
                                }

                                return row;
                            }
                        case "TRIAL BALANCE UNCLASSIFIED SUMMARY BY SUBGROUP BY FUND":                            
                            {
                                // Like the classified subgroup-by-fund case but without the
                                // ungrouped check, so every key can be served from the memo.
                                var charid = currentRow["FirstLevelIndex"].ToString();
                                var fundcharid = currentRow["fundcharid"].ToString();
                                var SubGroupingIntID = currentRow["SecondLevelIndex"];
                                if (SubGroupingIntID == (object)DBNull.Value)
                                    SubGroupingIntID = string.Empty;
                                var key = charid + SubGroupingIntID + fundcharid;

                                if (LastBalanceAccessedKey == key)
                                    return LastAccessedBalanceRow;

                                DataSet ds = DataSets["BALANCE"];
                                if (ds != null)
                                {
                                    if (string.IsNullOrEmpty(fundcharid))
                                        fundcharid = "(blank)";
                                    row = ds.Tables[0].Rows.Find(new object[] {charid, SubGroupingIntID, fundcharid});                               
                                }

                                if (row != null)
                                {
                                    LastAccessedBalanceRow = row;
                                    LastBalanceAccessedKey = key;
                                }
                                            
                                return row;
                            }                       
                        case "TRIAL BALANCE UNCLASSIFIED DETAIL BY FUND":   
                            {
                                var FirstLevelIndex = currentRow["FirstLevelIndex"].ToString();
                                var SecondLevelIndex = currentRow["SecondLevelIndex"].ToString();                              
                                var AccountCharNo = currentRow["AccountCharNo"].ToString();
                                var fundcharid = currentRow["fundcharid"].ToString();

                                // The memo key combines the account number and the fund id, so
                                // the same account under two funds on consecutive lines gets
                                // each fund's own row.
                                var key = AccountCharNo + "|" + fundcharid;
                                if (LastBalanceAccessedKey == key)
                                    return LastAccessedBalanceRow;

                                DataSet ds = DataSets["BALANCE"];
                                if (ds != null)
                                {
                                    if (string.IsNullOrEmpty(fundcharid))
                                        fundcharid = "(blank)";
                                    // Find takes group, subgroup, account and fund, with (blank)
                                    // in place of an empty fund id.
                                    row = ds.Tables[0].Rows.Find(new object[] {FirstLevelIndex, SecondLevelIndex, AccountCharNo, fundcharid});                               
                                }

                                if (row != null)
                                {
                                    LastAccessedBalanceRow = row;
                                    LastBalanceAccessedKey = key;
                                }
                                            
                                return row;
                            }   
                        case "TRIAL BALANCE ACCOUNT DETAIL VIEW":  
                            {                                
                                // The memo key appends the constant None to the account number, so
                                // 1010 gives 1010None. Find uses the account number alone.
                                var AccountCharNo = currentRow["AccountCharNo"].ToString() ;
                                var SecondLevelIndex = "None";
                                var key = AccountCharNo + SecondLevelIndex;

                                if (LastBalanceAccessedKey == key)
                                    return LastAccessedBalanceRow;

                                DataSet ds = DataSets["BALANCE"];
                                if (ds != null)
                                {
                                    if (string.IsNullOrEmpty(SecondLevelIndex))
                                        SecondLevelIndex = "(blank)";
                                    row = ds.Tables[0].Rows.Find(new object[] {AccountCharNo});                               
                                }

                                if (row != null)
                                {
                                    LastAccessedBalanceRow = row;
                                    LastBalanceAccessedKey = key;
                                }

                                return row;
                            }
                        case "FUND SUB GROUP SUMMARY VIEW": 
                            {
                                // Here FirstLevelIndex supplies the subgroup and SecondLevelIndex
                                // the fund id.
                                var SubGroupingIntID = currentRow["FirstLevelIndex"].ToString() ;
                                var fundcharid = currentRow["SecondLevelIndex"];
                                // BALANCE is searched by a single string joining the two values
                                // with a pipe; subgroup 4 and fund F1 give 4|F1. This string is
                                // built before the DBNull replacement, but DBNull.ToString() is an
                                // empty string, so a missing fund still gives 4|.
                                var constFunc = SubGroupingIntID + "|" + fundcharid ;
                                var key = string.Empty;                                
                                if (fundcharid == (object) DBNull.Value)
                                    fundcharid = string.Empty;
                                // The memo key joins the same two parts without the pipe, so 4 and
                                // F1 give 4F1.
                                key = SubGroupingIntID + fundcharid + key  ;
                                if (LastBalanceAccessedKey == key)
                                    return LastAccessedBalanceRow;

                                // Only this case and the fund group summary check ContainsKey
                                // before reading BALANCE. Here, a missing dataset simply leaves
                                // the result null.
                                if (DataSets.ContainsKey("BALANCE"))
                                {
                                    DataSet ds = DataSets["BALANCE"];
                                    if (ds != null)
                                    {
                                        row = ds.Tables[0].Rows.Find(new object[] {constFunc});                               
                                    }
                                    if (row != null)
                                    {
                                        LastAccessedBalanceRow = row;
                                        LastBalanceAccessedKey = key;
                                    }
                                }
                                return row;
                            }
                        case "FUND GROUP SUMMARY VIEW": 
                            {
                                // The grouping id stays text for both the memo and Find, whereas
                                // the other group cases pass Find an int.
                                var index = currentRow["GroupingIntID"].ToString()  ;
                               
                                if (LastBalanceAccessedKey == index )
                                    return LastAccessedBalanceRow;

                                if (DataSets.ContainsKey("BALANCE"))
                                {
                                    DataSet ds = DataSets["BALANCE"];
                                    if (ds != null)
                                    {
                                        row = ds.Tables[0].Rows.Find(new object[] {index});                               
                                    }

                                    if (row != null)
                                    {
                                        LastAccessedBalanceRow = row;
                                        LastBalanceAccessedKey = index;
                                    }
                                }
                                return row;
                            }
                        default:
                            break;
                    }

                } 
                catch(Exception ex)
                {
                    // An exception in any lookup is traced and swallowed, and the method returns
                    // null as if no row matched. Examples are Find on a table with no primary key,
                    // or Find given the wrong number of key values. The other methods in this
                    // class rethrow instead.
                    GaldalinTrace.WriteException(ex);
                }

                return null;            
        
        }

        /// <summary>
        /// Builds a parenthesised list of the Binding values of numeric user columns, for use in a
        /// SQL IN clause. Bindings 1 and 4 give (1,4). Duplicates are kept, and the order follows
        /// ReportColumns.
        /// </summary>
        private string GetBalanceTypeInString()
        {
            var balancetypes = "(";
            foreach (var column in ReportColumns)
            {

                //Do not include Variance Column which also binded to ActivityBalance
                if (column.IsNumericColumn && column.IsUserColumn && !column.IsVarianceColumn)
                    balancetypes += column.Binding + ",";
            }
            // TrimEnd drops the trailing comma left by the loop. With no qualifying column the
            // text would be (), which is replaced by (-1) so the list is never empty, since an
            // empty IN list is not valid SQL.
            balancetypes = balancetypes.TrimEnd(',') + ")";
            if (balancetypes == "()")
                balancetypes = "(-1)";

            return balancetypes;
        }

        /// <summary>
        /// Produces the same kind of list as GetBalanceTypeInString, but from BalanceTypeIntID,
        /// with duplicates dropped and first-seen order kept. Ids 2, 2, 5 give (2,5). With no
        /// qualifying column the result is (-1).
        /// </summary>
        private string GetBalanceTypeInStringForFundsColumns()
        {
            var bindings = new List<int>();
            foreach (var column in ReportColumns)
            {
                // Applies the same column filter as GetBalanceTypeInString; the Contains check on
                // bindings is what removes repeated ids.
                if (column.IsNumericColumn && column.IsUserColumn && !column.IsVarianceColumn && !bindings.Contains(column.BalanceTypeIntID))
                    bindings.Add(column.BalanceTypeIntID);
            }

            var balancetypes = "(";
            if (bindings.Count > 0)
            {
                foreach (var binding in bindings)
                {
                    balancetypes += binding.ToString() + ",";
                }

                balancetypes = balancetypes.TrimEnd(',') + ")";
            }
            else
            {
                balancetypes += "-1)";
            }

            return balancetypes;
        }

        /// <summary>
        /// For the classified report names, returns the rows of the TYPES data store that match the
        /// parent row's accounttypedesc. The name must match exactly, with no trimming or change of
        /// case. For any other name, a null store, or no matching rows, the method returns null and
        /// never an empty sequence.
        /// </summary>
        private IEnumerable<DataRow> GetClassesForType(DataRow parentDataRow)
        {
            var reportName = reportdefinitionName;
            switch (reportName)
            {
                case "TRIAL BALANCE CLASSIFIED SUMMARY BY GROUP":
                case "TRIAL BALANCE CLASSIFIED SUMMARY BY SUBGROUP":
                case "TRIAL BALANCE CLASSIFIED DETAIL":
                case "TRIAL BALANCE CLASSIFIED DETAIL FOR FUND IN COLUMN":
                case "TRIAL BALANCE CLASSIFIED DETAIL FOR FUND":
                case "TRIAL BALANCE CLASSIFIED SUMMARY BY SUBGROUP BY FUND":
                case "TRIAL BALANCE CLASSIFIED SUMMARY BY GROUP BY FUND":                    
                case "TRIAL BALANCE CLASSIFIED SUMMARY BY GROUP BY FUND IN COLUMN":
                case "TRIAL BALANCE CLASSIFIED SUMMARY BY SUBGROUP BY FUND IN COLUMN":
                    {
                        DataStoreList types = this.DataStoreList["TYPES"];
                        if (types != null)
                        {
                            var accounttypedesc = parentDataRow["accounttypedesc"].ToString();
                            var row = types.GetRows(new string [] {accounttypedesc});
                            // A result that is present but has no rows is treated like a missing
                            // one, and the method falls through to return null.
                            if (row != null && row.Count() > 0)
                                return row;
                        }
                        break;
                    }
            }                                                  
            return null;
        }

        /// <summary>
        /// run query no cached
        /// </summary>
        /// <param name="query"></param>
        /// <returns></returns>
        private DataTable GetDataFromDatabase(string query)
        {
            // Each call opens its own connection on TBBinConnectionString, runs the query with a
            // 300-second timeout and returns the first table of the result. Nothing is stored in
            // DataSets, so repeated calls with the same query reach the database every time.
            SqlConnection con = new SqlConnection(TBBinConnectionString);
            SqlCommand cmd = con.CreateCommand();
            cmd.CommandTimeout = 300; //5 min instead of 30sec
            try
            {
                con.Open();
                cmd.CommandText = query;
                var reader = cmd.ExecuteReader();
                if (reader != null)
                {
                    var ds = new System.Data.DataSet();
                    ds.Load(reader, LoadOption.OverwriteChanges, new string[] { string.Empty }); //string.Empty to prevent table mapping
                    reader.Close();
                    reader = null;

                    // Only the first table is returned; any further result sets produced by the
                    // query are loaded and then dropped.
                    return ds.Tables[0];
                }

                return null;
            }
            catch (Exception ex)
            {
                // Failures are traced and rethrown, so the caller sees the original exception.
                GaldalinTrace.WriteException(ex);
                throw;
            }
            finally
            {
                // The finally block runs on success and on failure. It disposes the command, and
                // it closes and disposes the connection, so the connection is released whether the
                // query succeeds or throws.
                cmd.Dispose();
                cmd = null;
                if (con.State == ConnectionState.Open)
                    con.Close();
                con.Dispose();
                con = null;
            }
        }

        /// <summary>
        /// run query and save in dataset
        /// </summary>
        /// <param name="queryReturn"></param>
        /// <returns></returns>
        private DataSet GetDataSet(QueryReturn queryReturn)
        {
            //is dataset exists return it
            if (DataSets.ContainsKey(queryReturn.DataSetKey))            
                return DataSets[queryReturn.DataSetKey];                

            // On a cache miss, a new connection runs queryReturn.QueryString with a 300-second
            // timeout. The cache check above compares only DataSetKey. A second call with the same
            // key but a different query therefore gets the first result back.
            SqlConnection con = new SqlConnection(TBBinConnectionString);
            SqlCommand cmd = con.CreateCommand();
            cmd.CommandTimeout = 300; //5 min instead of 30sec
            try
            {
                con.Open();
                cmd.CommandText = queryReturn.QueryString;
                var reader = cmd.ExecuteReader();
                if (reader != null)
                {
                    // Both the DataSet and its first table are named after DataSetKey.
                    var ds = new System.Data.DataSet(queryReturn.DataSetKey);
                    ds.Load(reader, LoadOption.OverwriteChanges, queryReturn.DataSetKey);
                    reader.Close();
                    reader = null;

                    //Append new DataSet
                    DataSets.Add(queryReturn.DataSetKey, ds);
                    // Storing the result under DataSetKey before returning is what lets the next
                    // call with that key skip the database. A failed query stores nothing, so the
                    // next call with that key tries again.
                    return ds;
                }

                return null;
            }
            catch (Exception ex)
            {
                // As in GetDataFromDatabase, the exception is traced and rethrown, and the finally
                // block still releases the command and connection.
                GaldalinTrace.WriteException(ex);
                throw;
            }
            finally
            {
                cmd.Dispose();
                cmd = null;
                if (con.State == ConnectionState.Open)
                    con.Close();
                con.Dispose();
                con = null;
            }
        }

        #endregion [Private Methods]
    }
}
