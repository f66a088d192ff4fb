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
        /// Runs a stored procedure once per DataSetKey and caches the result in DataSets, so a
        /// later call with the same key returns the cached DataSet without touching the database,
        /// even if the parameters differ. Callers must make the key unique for each distinct
        /// parameter set they need.
        /// </summary>
        private DataSet GetDataSetUsingStoredProcedure(QueryReturn queryReturn)
        {
            SqlConnection sqlConnection;
            SqlCommand sqlCommand;
            SqlDataReader sqlDataReader;
            DataSet dataSet;
            DataSet dataSet1;

            using (new FunctionTimer(queryReturn.QueryString))
            {
                // Cache hit: the stored DataSet is returned as is, shared with every other caller
                // that used this key.
                if (this.DataSets.ContainsKey(queryReturn.DataSetKey))
                {
                    dataSet = this.DataSets[queryReturn.DataSetKey];
                }
                else
                {
                    sqlConnection = new SqlConnection(this.TBBinConnectionString);
                    sqlCommand = sqlConnection.CreateCommand();
                    // Timeout is 300 seconds, because trial-balance procedures can run far longer
                    // than the 30-second ADO.NET default.
                    sqlCommand.CommandTimeout = 300;
                    try
                    {
                        sqlConnection.Open();
                        sqlCommand.CommandText = queryReturn.QueryString;
                        sqlCommand.CommandType = CommandType.StoredProcedure;
                        // The SqlParameter objects are attached to this command; an SqlParameter
                        // can belong to only one command collection at a time, so the same array
                        // cannot be reused on another command without being removed first.
                        sqlCommand.Parameters.AddRange(queryReturn.Parameters);
                        sqlDataReader = sqlCommand.ExecuteReader();
                        if (sqlDataReader != null)
                        {
                            DataSet dataSet2 = new DataSet(queryReturn.DataSetKey);
                            // All result sets of the procedure load into one DataSet, and only the
                            // first gets a table named after DataSetKey; further result sets get
                            // generated names.
                            dataSet2.Load(sqlDataReader, LoadOption.OverwriteChanges, new string[] { queryReturn.DataSetKey });
                            sqlDataReader.Close();
                            sqlDataReader = null;
                            // The DataSet is cached only after a full successful load, so a failed
                            // call leaves no entry and the next call retries the query.
                            this.DataSets.Add(queryReturn.DataSetKey, dataSet2);
                            dataSet = dataSet2;
                        }
                        else
                        {
                            dataSet = null;
                        }
                    }
                    catch (Exception exception)
                    {
                        // Logs and rethrows with the original stack; the finally block still
                        // disposes the command and connection.
                        GaldalinTrace.WriteException(exception);
                        throw;
                    }
                    finally
                    {
                        sqlCommand.Dispose();
                        sqlCommand = null;
                        // Closes only if Open succeeded; Dispose below releases the connection
                        // either way.
                        if (sqlConnection.State == ConnectionState.Open)
                        {
                            sqlConnection.Close();
                        }
                        sqlConnection.Dispose();
                        sqlConnection = null;
                    }
                }
                dataSet1 = dataSet;
            }

            return dataSet1;
        }

        /// <summary>
        /// Returns the account rows under one fund row for the fund-level detail layouts, or null
        /// when the layout does not use fund accounts or no rows match. An empty match is reported
        /// as null, not as an empty sequence.
        /// </summary>
        private IEnumerable<DataRow> GetFundAccounts(DataRow parentDataRow)
        {
            List<DataRow> dataRows;
            String key;
            int intSafely;
            IEnumerable<DataRow> dataRows2;
            IEnumerable<DataRow> rows;
            EnumerableRowCollection<DataRow> dataRows1;

            dataRows = null;
            key = string.Empty;
            try
            {
                string upper = this.reportdefinitionName;
                if (upper == "TRIAL BALANCE CLASSIFIED DETAIL FOR FUND")
                {
                    // A missing or non-numeric GroupingIntID becomes 0, so those rows all share
                    // the group-0 key.
                    intSafely = CommonFunctions.GetIntSafely(parentDataRow["GroupingIntID"].ToString(), 0);
                    // The key is the plain concatenation of group id, account type, account class
                    // and fund id, with no separator. For example, group 12, type "Asset", class
                    // "Current" and fund 7 give "12AssetCurrent7". Different pieces can produce
                    // the same key, so m_FundAccountsList must be built with exactly this
                    // concatenation.
                    key = string.Concat(intSafely.ToString(), parentDataRow["accounttypedesc"].ToString(), parentDataRow["accountclassdesc"]?.ToString(), parentDataRow["FundIntID"]?.ToString());
                    if (this.m_FundAccountsList == null || !this.m_FundAccountsList.TryGetValue(key, out dataRows) || dataRows == null || dataRows.Count<DataRow>() <= 0)
                    {
                        dataRows2 = null;
                    }
                    else
                    {
                        dataRows2 = dataRows;
                    }
                    rows = dataRows2;
                }
                else if (upper == "TRIAL BALANCE UNCLASSIFIED DETAIL BY FUND")
                {
                    // The unclassified layout keys by the group/fund key from
                    // GetUniqueGroupFundKey, which must match how m_FundAccountsList was filled
                    // for this layout.
                    key = this.GetUniqueGroupFundKey(parentDataRow);
                    if (this.m_FundAccountsList == null || !this.m_FundAccountsList.TryGetValue(key, out dataRows) || dataRows == null || dataRows.Count<DataRow>() <= 0)
                    {
                        rows = null;
                    }
                    else
                    {
                        rows = dataRows;
                    }

                }
                else if (upper == "TRIAL BALANCE ACCOUNT DETAIL VIEW")
                {
                    // Reads the cache entry directly by key, so "ACCOUNTS" must already be loaded
                    // or the indexer fails before the null check.
                    DataSet dataSets = this.DataSets["ACCOUNTS"];
                    if (dataSets == null)
                    {
                        rows = null;
                    }
                    else
                    {
                        // The identity Select wraps the rows lazily; Count enumerates the table
                        // once here, and the caller enumerates it again.
                        dataRows1 = dataSets.Tables[0].AsEnumerable().Select<DataRow, DataRow>((DataRow d) => d);
                        if (dataRows1 == null || dataRows1.Count<DataRow>() <= 0)
                        {
                            rows = null;
                        }
                        else
                        {
                            rows = dataRows1;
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
        /// Builds the list of selected fund ids from the "funds" report parameter. "0" always comes
        /// first, so the list is never empty even when no fund is selected. Values are added as raw
        /// strings, without trimming or parsing.
        /// </summary>
        private List<string> GetFundParamInList()
        {
            XElement xElement;
            List<string> strs;
            IEnumerable<XElement> descendants;
            List<string> strs1;

            // Takes the first parameter named "funds"; a parameter element with no name attribute
            // would throw here.
            xElement = this.reportParameters.Descendants("parameter").FirstOrDefault<XElement>((XElement pred) => pred.Attribute("name").Value.IsStringEqual("funds"));
            strs = new List<string>();
            strs.Add("0");
            if (xElement != null)
            {
                descendants = xElement.Elements("selection");
                if (descendants != null)
                {
                    foreach (XElement descendant in descendants)
                    {
                        strs.Add(descendant.Attribute("value").Value);
                    }
                }
            }

            strs1 = strs;

            return strs1;
        }

        /// <summary>
        /// Builds an SQL IN-list of the selected fund ids, such as "(3,7,12)". Each value is parsed
        /// as a long, and only the digits are written into the list, so text that is not a number
        /// never reaches the SQL. Blank and unparsable values are skipped.
        /// </summary>
        private string GetFundParamInString()
        {
            XElement xElement;
            String s;
            IEnumerable<XElement> descendants;
            string str;

            xElement = this.reportParameters.Descendants("parameter").FirstOrDefault<XElement>((XElement pred) => pred.Attribute("name").Value.IsStringEqual("funds"));
            s = "(";
            if (xElement != null)
            {
                descendants = xElement.Elements("selection");
                if (descendants != null)
                {
                    foreach (XElement descendant in descendants)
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
                        s = string.Concat(s, fundId.ToString(), ",");
                    }
                }
            }
            // Removes the trailing comma before closing, so three funds give "(3,7,12)".
            s = string.Concat(s.TrimEnd(new char[] { ',' }), ")");
            // With no usable fund the list would be "()", which is invalid SQL. "(-1)" is used
            // instead, giving a valid list that matches no fund id.
            if (s.Equals("()"))
            {
                str = s = "(-1)";
            }
            else
            {
                str = s;
            }

            return str;
        }

        /// <summary>
        /// Returns the journal entries for the row's journal-entry type and fund from the "ALLJES"
        /// store, or null when the store is missing or nothing matches.
        /// </summary>
        private IEnumerable<DataRow> GetFundsJE(DataRow parentDataRow)
        {
            DataStoreList item;
            String str;
            String str1;
            IEnumerable<DataRow> rows;
            IEnumerable<DataRow> dataRows;

            item = this.DataStoreList["ALLJES"];
            if (item != null)
            {
                // The argument order (type, then fund) must match the key order the "ALLJES" store
                // was built with.
                str = parentDataRow["JournalEntryTypeIntID"].ToString();
                str1 = parentDataRow["FundIntID"].ToString();
                rows = item.GetRows(str, str1);
                if (rows != null && rows.Count<DataRow>() > 0)
                {
                    dataRows = rows;
                    return dataRows;
                }
            }
            dataRows = null;

            return dataRows;
        }

        /// <summary>
        /// Returns the accounts under one group row. Classified layouts key by group id, account
        /// type and account class. Unclassified layouts key by the raw GroupingIntID text alone,
        /// which is not normalized through GetIntSafely, so the dictionary keys must use the same
        /// text.
        /// </summary>
        private IEnumerable<DataRow> GetGroupAccounts(DataRow parentDataRow)
        {
            List<DataRow> dataRows;
            String key;
            int intSafely;
            IEnumerable<DataRow> dataRows1;

            dataRows = null;
            key = string.Empty;
            string upper = this.reportdefinitionName;
            if (upper == "TRIAL BALANCE CLASSIFIED DETAIL" || upper == "TRIAL BALANCE CLASSIFIED DETAIL FOR FUND IN COLUMN" || upper == "TRIAL BALANCE CLASSIFIED DETAIL FOR FUND")
            {
                intSafely = CommonFunctions.GetIntSafely(parentDataRow["GroupingIntID"].ToString(), 0);
                // No separator between the parts: group 4, "Liability" and "Current" give
                // "4LiabilityCurrent".
                key = string.Concat(intSafely.ToString(), parentDataRow["accounttypedesc"].ToString(), parentDataRow["accountclassdesc"]?.ToString());
                if (this.m_GroupAccountsList == null || !this.m_GroupAccountsList.TryGetValue(key, out dataRows) || dataRows == null || dataRows.Count<DataRow>() <= 0)
                {
                    dataRows1 = null;
                }
                else
                {
                    dataRows1 = dataRows;
                }
            }
            else if (upper == "TRIAL BALANCE UNCLASSIFIED DETAIL" || upper == "TRIAL BALANCE UNCLASSIFIED DETAIL BY FUND IN COLUMN" || upper == "TRIAL BALANCE UNCLASSIFIED DETAIL BY FUND")
            {
                key = parentDataRow["GroupingIntID"].ToString();
                if (this.m_GroupAccountsList == null || !this.m_GroupAccountsList.TryGetValue(key, out dataRows) || dataRows == null || dataRows.Count<DataRow>() <= 0)
                {
                    dataRows1 = null;
                }
                else
                {
                    dataRows1 = dataRows;
                }
            }
            else
            {
                dataRows1 = null;
            }
            return dataRows1;
        }

        /// <summary>
        /// Returns the fund rows under one group row for the by-fund layouts. Unlike the sibling
        /// lookups, an empty list found in the map is returned as is, not turned into null.
        /// </summary>
        private IEnumerable<DataRow> GetGroupFunds(DataRow parentDataRow)
        {
            List<DataRow> dataRows;
            String str;
            int intSafely;
            IEnumerable<DataRow> rows;

            dataRows = null;
            str = string.Empty;
            try
            {
                string upper = this.reportdefinitionName;
                if (upper == "TRIAL BALANCE CLASSIFIED DETAIL FOR FUND" || upper == "TRIAL BALANCE CLASSIFIED SUMMARY BY SUBGROUP BY FUND" || upper == "TRIAL BALANCE CLASSIFIED SUMMARY BY GROUP BY FUND")
                {
                    intSafely = CommonFunctions.GetIntSafely(parentDataRow["GroupingIntID"].ToString(), 0);
                    // Classified key: the normalized group id, account type and account class
                    // concatenated without a separator, as in "4LiabilityCurrent".
                    str = string.Concat(intSafely.ToString(), parentDataRow["accounttypedesc"].ToString(), parentDataRow["accountclassdesc"]?.ToString());
                    if (this.m_GroupFundsList == null || !this.m_GroupFundsList.TryGetValue(str, out dataRows) || dataRows == null || dataRows.Count<DataRow>() <= 0)
                    {
                        rows = dataRows;
                    }
                    else
                    {
                        rows = dataRows;
                    }
                }
                else if (upper == "TRIAL BALANCE UNCLASSIFIED DETAIL BY FUND" || upper == "TRIAL BALANCE UNCLASSIFIED SUMMARY BY SUBGROUP BY FUND" || upper == "TRIAL BALANCE UNCLASSIFIED SUMMARY BY GROUP BY FUND")
                {
                    intSafely = CommonFunctions.GetIntSafely(parentDataRow["GroupingIntID"].ToString(), 0);
                    // Unclassified key: the normalized group id only, so a blank GroupingIntID
                    // looks up "0".
                    str = intSafely.ToString();
                    if (this.m_GroupFundsList == null || !this.m_GroupFundsList.TryGetValue(str, out dataRows) || dataRows == null || dataRows.Count<DataRow>() <= 0)
                    {
                        rows = dataRows;
                    }
                    else
                    {
                        rows = dataRows;
                    }
                }
                else
                {
                    rows = dataRows;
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
        /// Builds a quoted SQL IN-list of group indexes from the "groups" parameter, such as
        /// "('A','B')". When all="true" (case-insensitive), it loads every top-level group of this
        /// trial balance from the Grouping table. If there is no parameter or nothing is selected,
        /// the result is "()".
        /// </summary>
        private string GetGroupParamInString()
        {
            XElement xElement;
            String s;
            XAttribute item;
            string str;
            IEnumerable<XElement> descendants;
            string str1;

            xElement = this.reportParameters.Descendants("parameter").FirstOrDefault<XElement>((XElement pred) => pred.Attribute("name").Value.IsStringEqual("groups"));
            s = "(";
            if (xElement != null)
            {
                item = xElement.Attribute("all");
                if (item != null && item.Value.Trim().ToUpper() == bool.TrueString.Trim().ToUpper())
                {
                    // tbIntID and groupinglistintid are formatted into the SQL text, not passed as
                    // parameters, so the statement text is different for each trial balance.
                    str = string.Concat("Select FirstLevelIndex from Grouping where SecondLevelIndex is null and TrialBalanceIntID = ", tbIntID.ToString(), " and GroupingListIntID =", groupinglistintid.ToString(), " Order By Sequence");
                    foreach (DataRow row in GetDataFromDatabase(str).Rows)
                    {
                        // Every value is wrapped in single quotes, with embedded quotes doubled,
                        // so "O'Neil" becomes 'O''Neil'.
                        s = string.Concat(s, "'", QuoteLiteral(row["FirstLevelIndex"]?.ToString()), "',");
                    }
                }
                else
                {
                    descendants = xElement.Elements("selection");
                    if (descendants != null)
                    {
                        foreach (XElement xElement1 in descendants)
                        {
                            s = string.Concat(s, "'", QuoteLiteral(xElement1.Attribute("value").Value), "',");
                        }
                    }
                }
            }

            s = string.Concat(s.TrimEnd(new char[] { ',' }), ")");
            str1 = s;

            return str1;
        }

        /// <summary>
        /// Escapes an SQL string literal by doubling single quotes. Null stays null and
        /// concatenates as an empty string.
        /// </summary>
        private static string QuoteLiteral(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Returns the top-level group rows for summary and detail layouts from the cached "GROUPS"
        /// DataSet, or null for any other layout or when nothing matches. The "GROUPS" key must
        /// already be cached, because the indexer is read directly.
        /// </summary>
        private IEnumerable<DataRow> GetGroups()
        {
            string str = this.reportdefinitionName;
            switch (str)
            {
                case "TRIAL BALANCE UNCLASSIFIED SUMMARY BY GROUP":
                case "TRIAL BALANCE UNCLASSIFIED SUMMARY BY GROUP BY FUND IN COLUMN":
                case "TRIAL BALANCE GROUP DETAIL VIEW":
                case "FUND GROUP SUMMARY VIEW":
                    {
                        DataSet item = this.DataSets["GROUPS"];
                        if (item != null)
                        {
                            IEnumerable<DataRow> dataRows = item.Tables[0].AsEnumerable().Select<DataRow, DataRow>((DataRow d) => d);
                            if (dataRows != null && dataRows.Count<DataRow>() > 0)
                            {
                                return dataRows;
                            }
                        }
                        return null;
                    }
                case "TRIAL BALANCE UNCLASSIFIED SUMMARY BY SUBGROUP":
                case "TRIAL BALANCE UNCLASSIFIED SUMMARY BY SUBGROUP BY FUND IN COLUMN":
                case "TRIAL BALANCE SUB GROUP DETAIL VIEW":
                    {
                        DataSet dataSet = this.DataSets["GROUPS"];
                        if (dataSet != null)
                        {
                            IEnumerable<DataRow> dataRows1 = (from d in dataSet.Tables[0].AsEnumerable()
                                                              where (d["SecondLevelIndex"].ToString() == null ? true : d["SecondLevelIndex"].ToString().Equals(""))
                                                              select d);
                            if (dataRows1 != null && dataRows1.Count<DataRow>() > 0)
                            {
                                return dataRows1;
                            }
                        }
                        return null;
                    }
                case "TRIAL BALANCE UNCLASSIFIED DETAIL":
                case "TRIAL BALANCE UNCLASSIFIED DETAIL BY FUND IN COLUMN":
                    {
                        DataSet dataSet1 = this.DataSets["GROUPS"];
                        if (dataSet1 != null)
                        {
                            IEnumerable<DataRow> dataRows2 = (from d in dataSet1.Tables[0].AsEnumerable()
                                                              where d["SecondLevelIndex"].ToString().Equals("")
                                                              select d);
                            if (dataRows2 != null && dataRows2.Count<DataRow>() > 0)
                            {
                                return dataRows2;
                            }
                        }
                        return null;
                    }
                case "TRIAL BALANCE UNCLASSIFIED SUMMARY BY GROUP BY FUND":
                    {
                        DataSet item1 = this.DataSets["GROUPS"];
                        if (item1 != null)
                        {
                            IEnumerable<DataRow> dataRows3 = (from d in item1.Tables[0].AsEnumerable()
                                                              group d by d["FirstlevelIndex"] into distinct
                                                              select distinct.FirstOrDefault<DataRow>());
                            if (dataRows3 != null && dataRows3.Count<DataRow>() > 0)
                            {
                                return dataRows3;
                            }
                        }
                        return null;
                    }
                case "TRIAL BALANCE UNCLASSIFIED SUMMARY BY SUBGROUP BY FUND":
                    {
                        DataSet dataSet2 = this.DataSets["GROUPS"];
                        if (dataSet2 != null)
                        {
                            IEnumerable<DataRow> dataRows4 = (from d in dataSet2.Tables[0].AsEnumerable()
                                                              where (d["SecondLevelIndex"].ToString() == null ? true : d["SecondLevelIndex"].ToString().Equals(""))
                                                              group d by d["FirstlevelIndex"] into distinct
                                                              select distinct.FirstOrDefault<DataRow>());
                            if (dataRows4 != null && dataRows4.Count<DataRow>() > 0)
                            {
                                return dataRows4;
                            }
                        }
                        return null;
                    }
                case "TRIAL BALANCE UNCLASSIFIED DETAIL BY FUND":
                    {
                        DataSet dataSet3 = this.DataSets["GROUPS"];
                        if (dataSet3 != null)
                        {
                            IEnumerable<DataRow> dataRows5 = (from d in dataSet3.Tables[0].AsEnumerable()
                                                              where d["SecondLevelIndex"].ToString().Equals("")
                                                              group d by d["FirstlevelIndex"] into distinct
                                                              select distinct.FirstOrDefault<DataRow>());
                            if (dataRows5 != null && dataRows5.Count<DataRow>() > 0)
                            {
                                return dataRows5;
                            }
                        }
                        return null;
                    }
                default:
                    return null;
            }
        }

        /// <summary>
        /// Returns the group rows for one account type and class in the classified layouts, from
        /// the "TYPES" store, or null otherwise.
        /// </summary>
        private IEnumerable<DataRow> GetGroupsForClass(DataRow parentDataRow)
        {
            DataStoreList item;
            String upper;
            String str;
            IEnumerable<DataRow> rows;
            IEnumerable<DataRow> dataRows;

            string str1 = this.reportdefinitionName;
            switch (str1)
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
                    upper = parentDataRow["accountclassdesc"].ToString();
                    str = parentDataRow["accounttypedesc"].ToString();
                    item = this.DataStoreList["TYPES"];
                    if (item != null)
                    {
                        // The argument order (type, then class) must match the key order of the
                        // "TYPES" store.
                        rows = item.GetRows(str, upper);
                        if (rows != null && rows.Count<DataRow>() > 0)
                        {
                            dataRows = rows;
                            return dataRows;
                        }
                    }
                    break;
            }
            return null;
        }

        /// <summary>
        /// Returns the rows stored under a group/type/class key for the classified subgroup and
        /// detail layouts, or null when the map is unset or there is no match.
        /// </summary>
        private IEnumerable<DataRow> GetGroupSubGroupNone(DataRow parentDataRow)
        {
            List<DataRow> dataRows;
            String str;
            IEnumerable<DataRow> dataRows1;

            dataRows = null;
            str = string.Empty;
            string upper = this.reportdefinitionName;
            if ((upper == "TRIAL BALANCE CLASSIFIED SUMMARY BY SUBGROUP" || upper == "TRIAL BALANCE CLASSIFIED DETAIL" || upper == "TRIAL BALANCE CLASSIFIED DETAIL FOR FUND IN COLUMN" || upper == "TRIAL BALANCE CLASSIFIED SUMMARY BY SUBGROUP BY FUND IN COLUMN" || upper == "TRIAL BALANCE CLASSIFIED SUMMARY BY SUBGROUP BY FUND" || upper == "TRIAL BALANCE CLASSIFIED DETAIL FOR FUND") && this.m_GroupSubGroupNoneList != null)
            {
                // The key joins FirstLevelIndex, account type and account class with no separator,
                // so m_GroupSubGroupNoneList must be filled with exactly this concatenation.
                str = string.Concat(parentDataRow["FirstLevelIndex"]?.ToString(), parentDataRow["accounttypedesc"].ToString(), parentDataRow["accountclassdesc"]?.ToString());
                if (this.m_GroupSubGroupNoneList.TryGetValue(str, out dataRows))
                {
                    if (dataRows != null && dataRows.Count<DataRow>() > 0)
                    {
                        dataRows1 = dataRows;
                        return dataRows1;
                    }
                }
            }
            dataRows1 = null;

            return dataRows1;
        }
    }
}
