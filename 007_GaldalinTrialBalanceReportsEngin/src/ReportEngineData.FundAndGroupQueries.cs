/*
 * Supplies the row sets that trial balance report sections are built from. One method runs a
 * stored procedure and caches its result in DataSets under the query's data set key. Most of the
 * other selectors take a parent DataRow and return its child rows, branching on
 * reportdefinitionName. They read from cached data sets, from DataStoreList stores, or from the m_
 * dictionaries keyed on concatenated column values. Three helpers turn the "funds" and "groups"
 * report parameters into a list or a parenthesised SQL IN list. The stores and dictionaries must
 * be filled before the selectors run; an unmatched report name or an absent store yields null.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Xml.Linq;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TrialBalance.Reports.CommonLibrary;
using Galdalin.TrialBalance.Reports.Interfaces;

namespace Galdalin.TrialBalance.Reports.Engine.Data
{
    public partial class ReportEngineData : SQLDAL, IDataSource, IDisposable
    {
        /// <summary>
        /// Returns the DataSet for queryReturn.DataSetKey and runs the stored procedure only on the
        /// first request for that key. Later calls with the same key get the cached instance even
        /// if their parameters differ, so two queries that share a key but not their parameters
        /// both receive the first result.
        /// </summary>
        private DataSet GetDataSetUsingStoredProcedure(QueryReturn queryReturn)
        {
            SqlConnection sqlConnection;
            SqlCommand sqlCommand;
            SqlDataReader sqlDataReader;
            DataSet dataSet;

            // The timer also wraps the cache check, so cache hits are timed along with database
            // calls.
            using (new FunctionTimer(queryReturn.QueryString))
            {
                if (this.DataSets.ContainsKey(queryReturn.DataSetKey))
                {
                    dataSet = this.DataSets[queryReturn.DataSetKey];
                }
                else
                {
                    // Each call opens a new connection, and the finally block closes and disposes
                    // it whether the load succeeds or throws.
                    sqlConnection = new SqlConnection(this.TBBinConnectionString);
                    sqlCommand = sqlConnection.CreateCommand();
                    // The timeout is in seconds, so a procedure may run up to five minutes before
                    // SqlCommand raises a timeout exception.
                    sqlCommand.CommandTimeout = 300;
                    try
                    {
                        sqlConnection.Open();
                        sqlCommand.CommandText = queryReturn.QueryString;
                        sqlCommand.CommandType = CommandType.StoredProcedure;
                        sqlCommand.Parameters.AddRange(queryReturn.Parameters);
                        sqlDataReader = sqlCommand.ExecuteReader();
                        if (sqlDataReader != null)
                        {
                            DataSet loadedDataSet = new DataSet(queryReturn.DataSetKey);
                            // The first result set becomes a table named after DataSetKey, inside
                            // a DataSet of the same name. OverwriteChanges sets both current and
                            // original values, so the loaded rows start out unchanged.
                            loadedDataSet.Load(sqlDataReader, LoadOption.OverwriteChanges, new string[] { queryReturn.DataSetKey });
                            sqlDataReader.Close();
                            sqlDataReader = null;
                            // The result is cached only after a successful load. An exception
                            // leaves DataSets untouched, so the next call with this key runs the
                            // procedure again.
                            this.DataSets.Add(queryReturn.DataSetKey, loadedDataSet);
                            dataSet = loadedDataSet;
                        }
                        else
                        {
                            // A null result is not cached, so a later call retries the procedure.
                            dataSet = null;
                        }
                    }
                    catch (Exception exception)
                    {
                        // The exception is traced and rethrown unchanged, so callers still see the
                        // original error; the finally block still releases the command and the
                        // connection.
                        GaldalinTrace.WriteException(exception);
                        throw;
                    }
                    finally
                    {
                        sqlCommand.Dispose();
                        sqlCommand = null;
                        if (sqlConnection.State == ConnectionState.Open)
                        {
                            sqlConnection.Close();
                        }
                        sqlConnection.Dispose();
                        sqlConnection = null;
                    }
                }
            }

            return dataSet;
        }

        /// <summary>
        /// Picks the account rows under a fund-level parent row; the source depends on the report
        /// definition name. An unknown report, a missing dictionary or key, or an empty stored list
        /// all give null, so the dictionary paths never return an empty sequence.
        /// </summary>
        private IEnumerable<DataRow> GetFundAccounts(DataRow parentDataRow)
        {
            List<DataRow> accountRows;
            String key;
            int groupingIntId;
            IEnumerable<DataRow> foundRows;
            IEnumerable<DataRow> rows;
            EnumerableRowCollection<DataRow> allAccountRows;

            accountRows = null;
            key = string.Empty;
            try
            {
                string reportName = this.reportdefinitionName;
                if (reportName == "TRIAL BALANCE CLASSIFIED DETAIL FOR FUND")
                {
                    groupingIntId = CommonFunctions.GetIntSafely(parentDataRow["GroupingIntID"].ToString(), 0);
                    // The key joins the normalised grouping id, account type, account class and
                    // fund id with no separator. For example, 5, "Asset", "Current" and 12 give
                    // "5AssetCurrent12". Entries in m_FundAccountsList must be built the same way
                    // for the lookup to match.
                    key = string.Concat(groupingIntId.ToString(), parentDataRow["accounttypedesc"].ToString(), parentDataRow["accountclassdesc"]?.ToString(), parentDataRow["FundIntID"]?.ToString());
                    // A null dictionary, a missing key, a null list and an empty list all collapse
                    // to null.
                    if (this.m_FundAccountsList == null || !this.m_FundAccountsList.TryGetValue(key, out accountRows) || accountRows == null || accountRows.Count<DataRow>() <= 0)
                    {
                        foundRows = null;
                    }
                    else
                    {
                        foundRows = accountRows;
                    }
                    rows = foundRows;
                }
                else if (reportName == "TRIAL BALANCE UNCLASSIFIED DETAIL BY FUND")
                {
                    // For this report the key comes from GetUniqueGroupFundKey rather than from
                    // inline concatenation, so it must match how m_FundAccountsList was filled for
                    // this report.
                    key = this.GetUniqueGroupFundKey(parentDataRow);
                    if (this.m_FundAccountsList == null || !this.m_FundAccountsList.TryGetValue(key, out accountRows) || accountRows == null || accountRows.Count<DataRow>() <= 0)
                    {
                        rows = null;
                    }
                    else
                    {
                        rows = accountRows;
                    }

                }
                else if (reportName == "TRIAL BALANCE ACCOUNT DETAIL VIEW")
                {
                    // The account detail view ignores the parent row and returns every row of the
                    // first table in the cached ACCOUNTS data set.
                    DataSet accountsDataSet = this.DataSets["ACCOUNTS"];
                    if (accountsDataSet == null)
                    {
                        rows = null;
                    }
                    else
                    {
                        // The identity Select only exposes the table as a sequence. It is lazy, so
                        // the Count call below and each later enumeration walk the live table.
                        allAccountRows = accountsDataSet.Tables[0].AsEnumerable().Select<DataRow, DataRow>((DataRow d) => d);
                        if (allAccountRows == null || allAccountRows.Count<DataRow>() <= 0)
                        {
                            rows = null;
                        }
                        else
                        {
                            rows = allAccountRows;
                        }
                    }
                }
                else
                {
                    rows = null;
                }
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
                throw;
            }
            return rows;
        }

        /// <summary>
        /// Returns the raw value attribute of each selection under the "funds" parameter, after a
        /// leading "0" that is always present. Values are neither parsed nor filtered, so empty
        /// strings pass through. With no funds parameter the result is just ["0"].
        /// </summary>
        private List<string> GetFundParamInList()
        {
            XElement fundsParameter;
            List<string> fundIds;
            IEnumerable<XElement> selections;

            // Attribute returns null when a parameter element has no name attribute, and reading
            // .Value on that null throws NullReferenceException here.
            fundsParameter = this.reportParameters.Descendants("parameter").FirstOrDefault<XElement>((XElement pred) => pred.Attribute("name").Value.IsStringEqual("funds"));
            fundIds = new List<string>();
            fundIds.Add("0");
            if (fundsParameter != null)
            {
                selections = fundsParameter.Elements("selection");
                if (selections != null)
                {
                    foreach (XElement descendant in selections)
                    {
                        fundIds.Add(descendant.Attribute("value").Value);
                    }
                }
            }

            return fundIds;
        }

        /// <summary>
        /// Builds a parenthesised, comma-separated list of numeric fund ids for a SQL IN clause.
        /// Each value is written back from its parsed long, so only digits and a leading minus
        /// reach the text. For example, selections "12", "", "abc" and "7" give "(12,7)".
        /// </summary>
        private string GetFundParamInString()
        {
            XElement fundsParameter;
            String inList;
            IEnumerable<XElement> selections;
            string result;

            fundsParameter = this.reportParameters.Descendants("parameter").FirstOrDefault<XElement>((XElement pred) => pred.Attribute("name").Value.IsStringEqual("funds"));
            inList = "(";
            if (fundsParameter != null)
            {
                selections = fundsParameter.Elements("selection");
                if (selections != null)
                {
                    foreach (XElement descendant in selections)
                    {
                        if (string.IsNullOrEmpty(descendant.Attribute("value").Value))
                        {
                            continue;
                        }
                        long fundId;
                        if (!long.TryParse(descendant.Attribute("value").Value, out fundId))
                        {
                            continue;
                        }
                        inList = string.Concat(inList, fundId.ToString(), ",");
                    }
                }
            }
            // TrimEnd drops the comma after the last id. With no ids the text would be "()", which
            // T-SQL rejects in an IN clause, so "(-1)" is returned instead.
            inList = string.Concat(inList.TrimEnd(new char[] { ',' }), ")");
            if (inList.Equals("()"))
            {
                result = inList = "(-1)";
            }
            else
            {
                result = inList;
            }

            return result;
        }

        /// <summary>
        /// Looks up rows in the ALLJES store by the parent row's JournalEntryTypeIntID and
        /// FundIntID text, in that order. Returns null when the store is absent or the lookup gives
        /// null or no rows.
        /// </summary>
        private IEnumerable<DataRow> GetFundsJE(DataRow parentDataRow)
        {
            DataStoreList allJEs;
            String journalEntryTypeIntId;
            String fundIntId;
            IEnumerable<DataRow> rows;

            allJEs = this.DataStoreList["ALLJES"];
            if (allJEs != null)
            {
                journalEntryTypeIntId = parentDataRow["JournalEntryTypeIntID"].ToString();
                fundIntId = parentDataRow["FundIntID"].ToString();
                rows = allJEs.GetRows(journalEntryTypeIntId, fundIntId);
                if (rows != null && rows.Count<DataRow>() > 0)
                {
                    return rows;
                }
            }

            return null;
        }

        /// <summary>
        /// Selects the account rows under a group parent row from m_GroupAccountsList. Classified
        /// reports build the key from the normalised GroupingIntID, account type and class.
        /// Unclassified reports use the raw GroupingIntID text. The dictionary must hold keys in
        /// the form that matches the running report.
        /// </summary>
        private IEnumerable<DataRow> GetGroupAccounts(DataRow parentDataRow)
        {
            List<DataRow> accountRows;
            String key;
            int groupingIntId;
            IEnumerable<DataRow> result;

            accountRows = null;
            key = string.Empty;
            string reportName = this.reportdefinitionName;
            if (reportName == "TRIAL BALANCE CLASSIFIED DETAIL" || reportName == "TRIAL BALANCE CLASSIFIED DETAIL FOR FUND IN COLUMN" || reportName == "TRIAL BALANCE CLASSIFIED DETAIL FOR FUND")
            {
                groupingIntId = CommonFunctions.GetIntSafely(parentDataRow["GroupingIntID"].ToString(), 0);
                // This key has the same shape as in GetFundAccounts but without the fund id. For
                // example, 5, "Asset" and "Current" give "5AssetCurrent".
                key = string.Concat(groupingIntId.ToString(), parentDataRow["accounttypedesc"].ToString(), parentDataRow["accountclassdesc"]?.ToString());
                if (this.m_GroupAccountsList == null || !this.m_GroupAccountsList.TryGetValue(key, out accountRows) || accountRows == null || accountRows.Count<DataRow>() <= 0)
                {
                    result = null;
                }
                else
                {
                    result = accountRows;
                }
            }
            else if (reportName == "TRIAL BALANCE UNCLASSIFIED DETAIL" || reportName == "TRIAL BALANCE UNCLASSIFIED DETAIL BY FUND IN COLUMN" || reportName == "TRIAL BALANCE UNCLASSIFIED DETAIL BY FUND")
            {
                // Unlike the classified branch, this skips GetIntSafely, so the key is exactly the
                // column's text; a DBNull value gives "".
                key = parentDataRow["GroupingIntID"].ToString();
                if (this.m_GroupAccountsList == null || !this.m_GroupAccountsList.TryGetValue(key, out accountRows) || accountRows == null || accountRows.Count<DataRow>() <= 0)
                {
                    result = null;
                }
                else
                {
                    result = accountRows;
                }
            }
            else
            {
                result = null;
            }
            return result;
        }

        /// <summary>
        /// Returns the fund rows under a group parent row from m_GroupFundsList. Unlike the other
        /// selectors, both branches return fundRows as found, so an empty stored list comes back
        /// empty rather than null. A missing dictionary, a missing key (TryGetValue sets the out
        /// value to null) or an unmatched report name gives null.
        /// </summary>
        private IEnumerable<DataRow> GetGroupFunds(DataRow parentDataRow)
        {
            List<DataRow> fundRows;
            String key;
            int groupingIntId;
            IEnumerable<DataRow> rows;

            fundRows = null;
            key = string.Empty;
            try
            {
                string reportName = this.reportdefinitionName;
                if (reportName == "TRIAL BALANCE CLASSIFIED DETAIL FOR FUND" || reportName == "TRIAL BALANCE CLASSIFIED SUMMARY BY SUBGROUP BY FUND" || reportName == "TRIAL BALANCE CLASSIFIED SUMMARY BY GROUP BY FUND")
                {
                    groupingIntId = CommonFunctions.GetIntSafely(parentDataRow["GroupingIntID"].ToString(), 0);
                    // Same grouping, type and class key as the classified branch of
                    // GetGroupAccounts, without the fund id that GetFundAccounts appends.
                    key = string.Concat(groupingIntId.ToString(), parentDataRow["accounttypedesc"].ToString(), parentDataRow["accountclassdesc"]?.ToString());
                    if (this.m_GroupFundsList == null || !this.m_GroupFundsList.TryGetValue(key, out fundRows) || fundRows == null || fundRows.Count<DataRow>() <= 0)
                    {
                        rows = fundRows;
                    }
                    else
                    {
                        rows = fundRows;
                    }
                }
                else if (reportName == "TRIAL BALANCE UNCLASSIFIED DETAIL BY FUND" || reportName == "TRIAL BALANCE UNCLASSIFIED SUMMARY BY SUBGROUP BY FUND" || reportName == "TRIAL BALANCE UNCLASSIFIED SUMMARY BY GROUP BY FUND")
                {
                    groupingIntId = CommonFunctions.GetIntSafely(parentDataRow["GroupingIntID"].ToString(), 0);
                    // Here the grouping id passes through GetIntSafely before it becomes the key,
                    // whereas GetGroupAccounts uses the raw text; each dictionary must be keyed to
                    // match its own lookup.
                    key = groupingIntId.ToString();
                    if (this.m_GroupFundsList == null || !this.m_GroupFundsList.TryGetValue(key, out fundRows) || fundRows == null || fundRows.Count<DataRow>() <= 0)
                    {
                        rows = fundRows;
                    }
                    else
                    {
                        rows = fundRows;
                    }
                }
                else
                {
                    rows = fundRows;
                }
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
                throw;
            }
            return rows;
        }

        /// <summary>
        /// Builds a quoted SQL IN list of group first-level indexes. When the "groups" parameter
        /// has all set to true, the list holds every top-level Grouping row for the current trial
        /// balance and grouping list, in Sequence order. Otherwise it holds the selection values.
        /// For example, selections "A" and "B'C" give "('A','B''C')".
        /// </summary>
        private string GetGroupParamInString()
        {
            XElement groupsParameter;
            String inList;
            XAttribute allAttribute;
            string query;
            IEnumerable<XElement> selections;

            groupsParameter = this.reportParameters.Descendants("parameter").FirstOrDefault<XElement>((XElement pred) => pred.Attribute("name").Value.IsStringEqual("groups"));
            inList = "(";
            if (groupsParameter != null)
            {
                allAttribute = groupsParameter.Attribute("all");
                // bool.TrueString is "True", so after trimming and upper-casing this matches
                // "true" in any letter case, with surrounding spaces allowed.
                if (allAttribute != null && allAttribute.Value.Trim().ToUpper() == bool.TrueString.Trim().ToUpper())
                {
                    // Top-level groups are the rows whose SecondLevelIndex is null. tbIntID and
                    // groupinglistintid are inserted as their ToString text.
                    query = string.Concat("Select FirstLevelIndex from Grouping where SecondLevelIndex is null and TrialBalanceIntID = ", tbIntID.ToString(), " and GroupingListIntID =", groupinglistintid.ToString(), " Order By Sequence");
                    foreach (DataRow row in GetDataFromDatabase(query).Rows)
                    {
                        inList = string.Concat(inList, "'", QuoteLiteral(row["FirstLevelIndex"]?.ToString()), "',");
                    }
                }
                else
                {
                    selections = groupsParameter.Elements("selection");
                    if (selections != null)
                    {
                        foreach (XElement selection in selections)
                        {
                            inList = string.Concat(inList, "'", QuoteLiteral(selection.Attribute("value").Value), "',");
                        }
                    }
                }
            }

            // With no groups parameter or no values the result stays "()"; there is no "(-1)"
            // substitute as in GetFundParamInString.
            inList = string.Concat(inList.TrimEnd(new char[] { ',' }), ")");

            return inList;
        }

        /// <summary>
        /// Doubles each single quote so the value stays inside a T-SQL string literal; for example,
        /// a'b becomes a''b. Null stays null, which string.Concat treats as empty, giving ''.
        /// </summary>
        private static string QuoteLiteral(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Returns top-level group rows from the cached GROUPS data set, filtered by report name.
        /// The first case list takes every row. The subgroup and detail cases keep rows with an
        /// empty SecondLevelIndex. The by-fund cases keep one row per FirstlevelIndex. An empty
        /// result or an unlisted report gives null.
        /// </summary>
        private IEnumerable<DataRow> GetGroups()
        {
            string reportName = this.reportdefinitionName;
            switch (reportName)
            {
                case "TRIAL BALANCE UNCLASSIFIED SUMMARY BY GROUP":
                case "TRIAL BALANCE UNCLASSIFIED SUMMARY BY GROUP BY FUND IN COLUMN":
                case "TRIAL BALANCE GROUP DETAIL VIEW":
                case "FUND GROUP SUMMARY VIEW":
                    {
                        DataSet groupsDataSet = this.DataSets["GROUPS"];
                        if (groupsDataSet != null)
                        {
                            IEnumerable<DataRow> groupRows = groupsDataSet.Tables[0].AsEnumerable().Select<DataRow, DataRow>((DataRow d) => d);
                            if (groupRows != null && groupRows.Count<DataRow>() > 0)
                            {
                                return groupRows;
                            }
                        }
                        return null;
                    }
                case "TRIAL BALANCE UNCLASSIFIED SUMMARY BY SUBGROUP":
                case "TRIAL BALANCE UNCLASSIFIED SUMMARY BY SUBGROUP BY FUND IN COLUMN":
                case "TRIAL BALANCE SUB GROUP DETAIL VIEW":
                    {
                        DataSet groupsDataSet = this.DataSets["GROUPS"];
                        if (groupsDataSet != null)
                        {
                            // DBNull.ToString returns an empty string, so rows whose
                            // SecondLevelIndex is DBNull or "" both pass this filter.
                            IEnumerable<DataRow> groupRows = (from d in groupsDataSet.Tables[0].AsEnumerable()
                                                              where (d["SecondLevelIndex"].ToString() == null ? true : d["SecondLevelIndex"].ToString().Equals(""))
                                                              select d);
                            if (groupRows != null && groupRows.Count<DataRow>() > 0)
                            {
                                return groupRows;
                            }
                        }
                        return null;
                    }
                case "TRIAL BALANCE UNCLASSIFIED DETAIL":
                case "TRIAL BALANCE UNCLASSIFIED DETAIL BY FUND IN COLUMN":
                    {
                        DataSet groupsDataSet = this.DataSets["GROUPS"];
                        if (groupsDataSet != null)
                        {
                            // Same empty-SecondLevelIndex test without the null branch; DBNull
                            // values still pass, because their text is "".
                            IEnumerable<DataRow> groupRows = (from d in groupsDataSet.Tables[0].AsEnumerable()
                                                              where d["SecondLevelIndex"].ToString().Equals("")
                                                              select d);
                            if (groupRows != null && groupRows.Count<DataRow>() > 0)
                            {
                                return groupRows;
                            }
                        }
                        return null;
                    }
                case "TRIAL BALANCE UNCLASSIFIED SUMMARY BY GROUP BY FUND":
                    {
                        DataSet groupsDataSet = this.DataSets["GROUPS"];
                        if (groupsDataSet != null)
                        {
                            // Grouping on FirstlevelIndex and taking the first row of each group
                            // keeps one row per first-level index, in order of first appearance.
                            // For example, rows 10/a, 10/b and 20/null give 10/a and 20/null.
                            IEnumerable<DataRow> groupRows = (from d in groupsDataSet.Tables[0].AsEnumerable()
                                                              group d by d["FirstlevelIndex"] into distinct
                                                              select distinct.FirstOrDefault<DataRow>());
                            if (groupRows != null && groupRows.Count<DataRow>() > 0)
                            {
                                return groupRows;
                            }
                        }
                        return null;
                    }
                case "TRIAL BALANCE UNCLASSIFIED SUMMARY BY SUBGROUP BY FUND":
                    {
                        DataSet groupsDataSet = this.DataSets["GROUPS"];
                        if (groupsDataSet != null)
                        {
                            // Filters to top-level rows first, then removes duplicate first-level
                            // indexes, so each index appears once.
                            IEnumerable<DataRow> groupRows = (from d in groupsDataSet.Tables[0].AsEnumerable()
                                                              where (d["SecondLevelIndex"].ToString() == null ? true : d["SecondLevelIndex"].ToString().Equals(""))
                                                              group d by d["FirstlevelIndex"] into distinct
                                                              select distinct.FirstOrDefault<DataRow>());
                            if (groupRows != null && groupRows.Count<DataRow>() > 0)
                            {
                                return groupRows;
                            }
                        }
                        return null;
                    }
                case "TRIAL BALANCE UNCLASSIFIED DETAIL BY FUND":
                    {
                        DataSet groupsDataSet = this.DataSets["GROUPS"];
                        if (groupsDataSet != null)
                        {
                            IEnumerable<DataRow> groupRows = (from d in groupsDataSet.Tables[0].AsEnumerable()
                                                              where d["SecondLevelIndex"].ToString().Equals("")
                                                              group d by d["FirstlevelIndex"] into distinct
                                                              select distinct.FirstOrDefault<DataRow>());
                            if (groupRows != null && groupRows.Count<DataRow>() > 0)
                            {
                                return groupRows;
                            }
                        }
                        return null;
                    }
                default:
                    return null;
            }
        }

        /// <summary>
        /// For the listed classified reports only, looks up rows in the TYPES store by the parent's
        /// account type and then its class. Other report names, an absent store and an empty lookup
        /// all give null.
        /// </summary>
        private IEnumerable<DataRow> GetGroupsForClass(DataRow parentDataRow)
        {
            DataStoreList types;
            String accountClass;
            String accountType;
            IEnumerable<DataRow> rows;

            string reportName = this.reportdefinitionName;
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
                    accountClass = parentDataRow["accountclassdesc"].ToString();
                    accountType = parentDataRow["accounttypedesc"].ToString();
                    types = this.DataStoreList["TYPES"];
                    if (types != null)
                    {
                        rows = types.GetRows(accountType, accountClass);
                        if (rows != null && rows.Count<DataRow>() > 0)
                        {
                            return rows;
                        }
                    }
                    break;
            }
            return null;
        }

        /// <summary>
        /// Returns rows from m_GroupSubGroupNoneList for the six listed classified report names,
        /// and only when that dictionary exists. A missing key, a null list or an empty list gives
        /// null.
        /// </summary>
        private IEnumerable<DataRow> GetGroupSubGroupNone(DataRow parentDataRow)
        {
            List<DataRow> subGroupRows;
            String key;

            subGroupRows = null;
            key = string.Empty;
            string reportName = this.reportdefinitionName;
            if ((reportName == "TRIAL BALANCE CLASSIFIED SUMMARY BY SUBGROUP" || reportName == "TRIAL BALANCE CLASSIFIED DETAIL" || reportName == "TRIAL BALANCE CLASSIFIED DETAIL FOR FUND IN COLUMN" || reportName == "TRIAL BALANCE CLASSIFIED SUMMARY BY SUBGROUP BY FUND IN COLUMN" || reportName == "TRIAL BALANCE CLASSIFIED SUMMARY BY SUBGROUP BY FUND" || reportName == "TRIAL BALANCE CLASSIFIED DETAIL FOR FUND") && this.m_GroupSubGroupNoneList != null)
            {
                // This key uses FirstLevelIndex instead of GroupingIntID. For example, "40",
                // "Expense" and "Operating" give "40ExpenseOperating".
                key = string.Concat(parentDataRow["FirstLevelIndex"]?.ToString(), parentDataRow["accounttypedesc"].ToString(), parentDataRow["accountclassdesc"]?.ToString());
                if (this.m_GroupSubGroupNoneList.TryGetValue(key, out subGroupRows))
                {
                    if (subGroupRows != null && subGroupRows.Count<DataRow>() > 0)
                    {
                        return subGroupRows;
                    }
                }
            }

            return null;
        }
    }
}
