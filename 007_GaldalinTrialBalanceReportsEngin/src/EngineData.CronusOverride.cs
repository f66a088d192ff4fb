/*
 * Supplies the child rows and cell values for nested sections of trial balance reports, given the
 * current parent DataRow. Most methods read rows already loaded into the shared DataStoreList
 * stores ("TYPES", "ALLJES"), the DataSets ("GROUPS", "NETINCOME") or the subgroup dictionaries.
 * The journal entry query methods instead build SQL and run it through GetDataSet under a store
 * key. Which rows the group and subgroup lookups return depends on the reportdefinitionName field,
 * so it must be set before they run. GetNonDataSetValue turns a binding expression into a cell
 * value, and GetTBBinDatabaseConnectionString sets TBBinConnectionString from the admin database.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Xml.Linq;
using Galdalin.CommonLibrary.Data.SqlClient;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TrialBalance.Reports.CommonLibrary;
using Galdalin.TrialBalance.Reports.Interfaces;
using System.Collections;

namespace Galdalin.TrialBalance.Reports.Engine.Data
{
    public partial class ReportEngineData : SQLDAL, IDataSource
    {
        /// <summary>
        /// Returns the rows nested under a group row, choosing the source by report definition
        /// name: the "TYPES" store for classified reports, m_GroupSubGroupList for unclassified
        /// ones, and the "GROUPS" data set for the two view reports. Any other name, or a lookup
        /// that finds nothing, gives null rather than an empty sequence, so callers must check for
        /// null.
        /// </summary>
        private IEnumerable<DataRow> GetGroupSubGroups(DataRow parentDataRow)
        {
            try
            {
                List<DataRow> subGroupDataRows = null;
                string key = string.Empty;
                switch (reportdefinitionName)
                {
                    case "TRIAL BALANCE CLASSIFIED SUMMARY BY SUBGROUP":
                    case "TRIAL BALANCE CLASSIFIED DETAIL":
                    case "TRIAL BALANCE CLASSIFIED DETAIL FOR FUND IN COLUMN":
                    case "TRIAL BALANCE CLASSIFIED DETAIL FOR FUND":
                    case "TRIAL BALANCE CLASSIFIED SUMMARY BY SUBGROUP BY FUND":
                    case "TRIAL BALANCE CLASSIFIED SUMMARY BY GROUP BY FUND IN COLUMN":
                    case "TRIAL BALANCE CLASSIFIED SUMMARY BY SUBGROUP BY FUND IN COLUMN":
                        {
                            // Classified reports key the "TYPES" store by account type, account
                            // class and first level index, passed to GetRows in that order.
                            string firstLevelIndex = parentDataRow["FirstLevelIndex"].ToString();
                            string type = parentDataRow["accounttypedesc"].ToString();
                            string accClass = parentDataRow["accountclassdesc"].ToString();

                            DataStoreList dataStore = DataStoreList["TYPES"];

                            if (dataStore != null)
                            {
                                IEnumerable<DataRow> rowCollection = dataStore.GetRows(type, accClass, firstLevelIndex);

                                // Count() enumerates the result once just to test it; an empty
                                // result falls through to the break and ends as null.
                                if (rowCollection != null && rowCollection.Count() > 0)
                                {
                                    return rowCollection;
                                }
                            }
                        }
                        break;
                    case "TRIAL BALANCE UNCLASSIFIED SUMMARY BY SUBGROUP":
                    case "TRIAL BALANCE UNCLASSIFIED SUMMARY BY SUBGROUP BY FUND IN COLUMN":
                    case "TRIAL BALANCE UNCLASSIFIED SUMMARY BY SUBGROUP BY FUND":
                    case "TRIAL BALANCE UNCLASSIFIED DETAIL":
                    case "TRIAL BALANCE UNCLASSIFIED DETAIL BY FUND":
                    case "TRIAL BALANCE UNCLASSIFIED DETAIL BY FUND IN COLUMN":
                        {
                            // Unclassified reports have no type or class split, so the first level
                            // index alone is the dictionary key.
                            key = parentDataRow["FirstLevelIndex"].ToString();

                            // The dictionary must be filled before this runs; a missing key, a
                            // null list or an empty list all lead to null.
                            if (m_GroupSubGroupList != null && m_GroupSubGroupList.TryGetValue(key, out subGroupDataRows) &&
                                    subGroupDataRows != null && subGroupDataRows.Count() > 0)
                            {
                                return subGroupDataRows;
                            }
                        }
                        break;
                    case "TRIAL BALANCE SUB GROUP DETAIL VIEW":
                    case "FUND SUB GROUP SUMMARY VIEW":
                        {
                            // Tables[0] is read without a check, so the "GROUPS" data set must
                            // hold at least one table.
                            DataSet dataSet = DataSets["GROUPS"];

                            if (dataSet != null)
                            {
                                bool isGroupingAvailable = false;

                                // One row whose GroupingIntId is empty is treated as a special
                                // case: that whole table, its single row, is returned instead of
                                // the SecondLevelIndex filter.
                                if (dataSet.Tables[0].Rows.Count == 1 && dataSet.Tables[0].Rows[0]["GroupingIntId"].ToString() == string.Empty)
                                {
                                    isGroupingAvailable = true;
                                }

                                // The filter is deferred, so it only runs when the else branch
                                // enumerates it; it keeps rows whose SecondLevelIndex is not
                                // empty.
                                var tmp1 = dataSet.Tables[0].AsEnumerable().Where(d => d["SecondLevelIndex"].ToString() != string.Empty);

                                if (isGroupingAvailable)
                                {
                                    var tmp2 = dataSet.Tables[0].AsEnumerable().Select(d => d);

                                    if (tmp2 != null && tmp2.Count() > 0)
                                    {
                                        return tmp2;
                                    }
                                }
                                else
                                {
                                    // If every row has an empty SecondLevelIndex, the Count() test
                                    // fails and the method returns null.
                                    var subGroup = tmp1.Select(d => d);

                                    if (subGroup != null && subGroup.Count() > 0)
                                    {
                                        return subGroup;
                                    }
                                }
                            }
                        }
                        break;
                }
                return null;
            }
            catch (Exception)
            {
                throw;
            }

        }

        /// <summary>
        /// Returns the "ALLJES" rows for one journal entry under a fund-first layout, keyed by
        /// fund, entry type and entry number. GetJETypeDetails passes the same three values with
        /// type first, so the argument order here must stay as it is.
        /// </summary>
        private IEnumerable<DataRow> GetJEFundDetails(DataRow parentDataRow)
        {
            try
            {
                DataStoreList dataStore = DataStoreList["ALLJES"];

                if (dataStore != null)
                {
                    string typeIntID = parentDataRow["JournalEntryTypeIntID"].ToString();
                    string jeNo = parentDataRow["JournalEntryNo"].ToString();
                    string fundIntID = parentDataRow["FundIntID"].ToString();

                    IEnumerable<DataRow> rowCollection = dataStore.GetRows(fundIntID, typeIntID, jeNo);

                    if (rowCollection != null && rowCollection.Count() > 0)
                    {
                        return rowCollection;
                    }
                }

                return null;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Calls GetRows with an empty key array to get the top level of the "ALLJES" store,
        /// meaning the fund rows in this fund-first path.
        /// </summary>
        private IEnumerable<DataRow> GetJEFunds()
        {
            try
            {
                DataStoreList dataStore = DataStoreList["ALLJES"];

                if (dataStore != null)
                {
                    IEnumerable<DataRow> rowCollection = dataStore.GetRows(new string[] { });

                    if (rowCollection != null && rowCollection.Count() > 0)
                    {
                        return rowCollection;
                    }
                }

                return null;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Takes the second level of the fund-first path: the rows under the parent's FundIntID.
        /// </summary>
        private IEnumerable<DataRow> GetJEFundTypes(DataRow parentDataRow)
        {
            try
            {
                DataStoreList dataStore = DataStoreList["ALLJES"];

                if (dataStore != null)
                {
                    string fundIntID = parentDataRow["FundIntID"].ToString();

                    IEnumerable<DataRow> rowCollection = dataStore.GetRows(fundIntID);

                    if (rowCollection != null && rowCollection.Count() > 0)
                    {
                        return rowCollection;
                    }
                }

                return null;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Builds a parenthesised, comma-separated list of quoted journal entry type ids from the
        /// "JETypes" report parameter, ready to follow an IN keyword. For example, selections
        /// "5,Adjusting" and "7,Reclass" give "('5','7')". A missing parameter, or one with no
        /// selections, gives "()".
        /// </summary>
        private string GetJEParamInString()
        {
            try
            {
                XElement JETypesParameterElement = (from pred in reportParameters.Descendants("parameter")
                                                    where pred.Attribute("name").Value.IsStringEqual("JETypes")
                                                    select pred).FirstOrDefault();

                // The list starts with "(" and each item adds "'id',"; the trailing comma is
                // trimmed before the closing ")" is added.
                string retVal = "(";

                if (JETypesParameterElement != null)
                {
                    XAttribute attribute = JETypesParameterElement.Attribute("all");

                    // The "all" attribute is trimmed and compared to "TRUE" ignoring case, so
                    // "true" and " True " both select every type.
                    if (attribute != null && attribute.Value.Trim().ToUpper() == bool.TrueString.Trim().ToUpper())
                    {
                        // With all set, the ids come from this trial balance's journal entry
                        // headers, one item per header row, so a type used by several entries
                        // appears several times.
                        string query = string.Concat("Select JournalEntryTypeIntID from JournalEntryHeader where  TrialBalanceIntID = ",
                                                tbIntID.ToString());

                        foreach (DataRow row in GetDataFromDatabase(query).Rows)
                        {
                            retVal = string.Concat(retVal, "'", row["JournalEntryTypeIntID"]?.ToString(), "',");
                        }
                    }
                    else
                    {
                        var selectionElements = JETypesParameterElement.Elements("selection");

                        if (selectionElements != null)
                        {
                            foreach (XElement element in selectionElements)
                            {
                                // Only the text before the first comma of each selection value is
                                // used as the id, and any single quote in it is doubled so the
                                // value stays inside its SQL string literal.
                                retVal = string.Concat(retVal, "'", element.Attribute("value").Value.Split(',')[0].Replace("'", "''"), "',");
                            }
                        }
                    }
                }

                retVal = string.Concat(retVal.TrimEnd(','), ")");
                return retVal;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Returns the "ALLJES" rows for one journal entry under a type-first layout, keyed by
        /// type, fund and entry number, in the reverse order from GetJEFundDetails.
        /// </summary>
        private IEnumerable<DataRow> GetJETypeDetails(DataRow parentDataRow)
        {
            try
            {
                DataStoreList dataStore = DataStoreList["ALLJES"];

                if (dataStore != null)
                {
                    string typeIntID = parentDataRow["JournalEntryTypeIntID"].ToString();
                    string jeNo = parentDataRow["JournalEntryNo"].ToString();
                    string fundIntID = parentDataRow["FundIntID"].ToString();

                    IEnumerable<DataRow> rowCollection = dataStore.GetRows(typeIntID, fundIntID, jeNo);

                    if (rowCollection != null && rowCollection.Count() > 0)
                    {
                        return rowCollection;
                    }
                }

                return null;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Same as GetJETypeDetails but without the fund level: rows are keyed by type and entry
        /// number only.
        /// </summary>
        private IEnumerable<DataRow> GetJETypeDetailsByTypeOnly(DataRow parentDataRow)
        {
            try
            {
                DataStoreList dataStore = DataStoreList["ALLJES"];

                if (dataStore != null)
                {
                    string typeIntID = parentDataRow["JournalEntryTypeIntID"].ToString();
                    string jeNo = parentDataRow["JournalEntryNo"].ToString();

                    IEnumerable<DataRow> rowCollection = dataStore.GetRows(typeIntID, jeNo);

                    if (rowCollection != null && rowCollection.Count() > 0)
                    {
                        return rowCollection;
                    }
                }

                return null;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Second level of the type-first path: the fund rows under the parent's entry type.
        /// </summary>
        private IEnumerable<DataRow> GetJETypeFunds(DataRow parentDataRow)
        {
            try
            {
                DataStoreList dataStore = DataStoreList["ALLJES"];

                if (dataStore != null)
                {
                    string typeIntID = parentDataRow["JournalEntryTypeIntID"].ToString();

                    IEnumerable<DataRow> rowCollection = dataStore.GetRows(typeIntID);

                    if (rowCollection != null && rowCollection.Count() > 0)
                    {
                        return rowCollection;
                    }
                }

                return null;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Runs a query for the detail lines (account number, description, debit, credit) of one
        /// journal entry, joined to Account within the same trial balance. The store key carries
        /// the entry guid, so each entry's result is kept under its own key.
        /// </summary>
        private IEnumerable<DataRow> GetJETypeJEDetailsQuery(DataRow parentDataRow)
        {
            try
            {
                string guid = parentDataRow["JournalEntryGuid"].ToString();
                string storeKey = string.Concat("JETYPE.JEDETAIL_JournalEntryGuid_", guid);

                // Quotes in the guid are doubled so the value cannot close the SQL string literal
                // early.
                string query = string.Concat(@"SELECT J.[JournalEntryDetailIntID], J.[JournalEntryGuid], A.AccountCharNo, A.Description, J.[Debit], J.[Credit] FROM [JournalEntryDetail] J inner join [Account] A on A.TrialBalanceIntID = J.TrialBalanceIntID where J.AccountIntID = A.AccountIntId and J.[JournalEntryGuid] = '", guid.Replace("'", "''"), @"'");

                // Tables[0] is read directly, so the query must come back as a data set with at
                // least one table.
                return this.GetDataSet(new QueryReturn(query, storeKey)).Tables[0].AsEnumerable();
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Runs a query for the journal entry headers of one type in the current trial balance,
        /// ordered by entry number. Each row gets a display Name such as "Adjusting JE #12", built
        /// from the type name and the entry number.
        /// </summary>
        private IEnumerable<DataRow> GetJETypeJEQuery(DataRow parentDataRow)
        {
            try
            {
                string typeIntID = parentDataRow["JournalEntryTypeIntID"].ToString();
                // The store key uses the raw type id text, while the query uses the value parsed
                // by GetIntSafely.
                string storeKey = string.Concat("JETYPE.JE_JournalEntryTypeIntID_", typeIntID);

                string query = string.Concat(@"select JH.[JournalEntryGuid], JH.[JournalEntryNo], JH.[WorkpaperReference], JT.[JournalEntryTypeName] + ' JE #' +  CAST(JH.[JournalEntryNo] as VARCHAR(10)) as Name,  JH.[Description] from JournalEntryHeader JH inner join luJournalEntryType JT on JH.JournalEntryTypeIntId = JT.JournalEntryTypeIntId where JH.TrialBalanceIntID = ", tbIntID.ToString(), " and JH.[JournalEntryTypeIntID] = ", typeIntID.GetIntSafely().ToString()
                                        , @"order by JH.[JournalEntryNo]");

                return this.GetDataSet(new QueryReturn(query, storeKey)).Tables[0].AsEnumerable();
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Calls GetRows with no keys to get the top level of the "ALLJES" store, which is the
        /// entry type rows in the type-first path.
        /// </summary>
        private IEnumerable<DataRow> GetJETypesByType()
        {
            try
            {
                DataStoreList dataStore = DataStoreList["ALLJES"];

                if (dataStore != null)
                {
                    IEnumerable<DataRow> rowCollection = dataStore.GetRows();

                    if (rowCollection != null && rowCollection.Count() > 0)
                    {
                        return rowCollection;
                    }
                }

                return null;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Second level when rows are grouped by type only: the rows under the parent's
        /// JournalEntryTypeIntID.
        /// </summary>
        private IEnumerable<DataRow> GetJETypesByTypeOnly(DataRow parentDataRow)
        {
            try
            {
                DataStoreList dataStore = DataStoreList["ALLJES"];

                if (dataStore != null)
                {
                    string typeIntID = parentDataRow["JournalEntryTypeIntID"].ToString();

                    IEnumerable<DataRow> rowCollection = dataStore.GetRows(typeIntID);

                    if (rowCollection != null && rowCollection.Count() > 0)
                    {
                        return rowCollection;
                    }
                }

                return null;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Loads every journal entry type from the lookup table under the fixed store key
        /// "JETYPES", whatever the current row.
        /// </summary>
        private IEnumerable<DataRow> GetJETypesQuery()
        {
            try
            {
                string query = @"select [JournalEntryTypeIntID], [JournalEntryTypeName], [LastUpdatedDtTm] from [luJournalEntryType]";
                string storeKey = "JETYPES";

                return this.GetDataSet(new QueryReturn(query, storeKey)).Tables[0].AsEnumerable();
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Resolves a binding expression to a value for the current row. Three forms are handled: a
        /// "NETINCOME" prefix reads the first row of the "NETINCOME" data set, a four-part colon
        /// form picks a value from a filtered row set, and a dotted form reads the current row or
        /// its balance row. The result is usually a string, but it can also be the DataRow itself.
        /// </summary>
        private object GetNonDataSetValue(string bindingExpression, DataRow currentRow)
        {
            try
            {
                string columnname = string.Empty;
                string bindingReplaceValue = string.Empty;
                string foundValue = string.Empty;
                // The formatted zero that numeric columns show when no balance row exists.
                string zeroFormatValue = CommonFunctions.ConvertValue("0.00");

                try
                {
                    // The prefix test ignores case. For "NetIncome.Debit" the last dot segment,
                    // "Debit", is both the data set column and the report column binding.
                    if (bindingExpression.ToUpper().StartsWith("NETINCOME"))
                    {
                        string[] splitted = bindingExpression.Split('.');

                        if (splitted.Length > 1)
                        {
                            columnname = splitted[splitted.Length - 1];

                            DataSet dataset = DataSets["NETINCOME"];
                            if (dataset != null)
                            {
                                var repColumn = ReportColumns.Find(pred => pred.Binding == columnname);
                                DataTable netIncomeData = dataset.Tables[0];
                                // A report column whose BalanceTypeIntID is 102 always shows empty
                                // here, even when the data set has a value for it.
                                if (repColumn.BalanceTypeIntID == 102)
                                {
                                    foundValue = string.Empty;
                                }
                                else if (netIncomeData != null && netIncomeData.Columns[columnname] != null && netIncomeData.Rows.Count > 0)
                                {
                                    // Only the first row of the "NETINCOME" table is read.
                                    foundValue = netIncomeData.Rows[0][columnname].ToString();
                                }
                                else if (netIncomeData != null && netIncomeData.Columns[columnname] == null && netIncomeData.Rows.Count > 0 &&
                                            !columnname.Contains("@") && !columnname.Contains("#"))
                                {
                                    //To handle the columns not having named constant as the binding expressions like Debit, Credit, etc ...
                                    foundValue = "0";
                                }
                            }
                        }
                        // If the expression has no dot or the "NETINCOME" data set is missing, the
                        // empty string is returned.
                        return foundValue;
                    }

                    // The colon form is "source:filterColumn:filterValue:resultColumn". For
                    // "Funds:FundIntID:7:Name", the rows resolved from "Funds" are searched for
                    // the first one whose FundIntID equals "7", and its Name is returned.
                    if (bindingExpression.Contains(":"))
                    {
                        string[] arrValues = bindingExpression.Split(':');

                        // An expression with any other number of colon parts returns the empty
                        // string.
                        if (arrValues.Length == 4)
                        {
                            IEnumerable<DataRow> filteredRows = this.ResolveBindingExpressionAndGetData(arrValues[0], currentRow) as IEnumerable<DataRow>;
                            if (filteredRows != null)
                            {
                                // object.Equals compares the cell with a string, so the match only
                                // succeeds when the cell holds that exact string; a numeric cell
                                // never matches.
                                var selectedRow = filteredRows.FirstOrDefault(r => object.Equals(r[arrValues[1]], arrValues[2]));
                                if (selectedRow != null)
                                {
                                    foundValue = selectedRow[arrValues[3]].ToString();
                                }
                            }
                        }

                        return foundValue;
                    }
                    else
                    {
                        // The working part of the expression is resolved and then substituted
                        // back, so text outside it in bindingExpression is kept.
                        string workingBindingExpression = GetWorkingBindingExpression(bindingExpression);
                        string[] splittedArray = workingBindingExpression.Split('.');

                        if (splittedArray.Length > 1 && currentRow != null)
                        {
                            columnname = splittedArray[splittedArray.Length - 1];

                            // The current row's own column wins. Otherwise the balance row from
                            // GetBalanceRow is tried, and then the defaults below apply.
                            if (currentRow.Table.Columns[columnname] != null)
                            {
                                foundValue = currentRow[columnname].ToString();
                            }
                            else
                            {
                                var balanceRow = this.GetBalanceRow(currentRow);

                                if (balanceRow != null && balanceRow.Table.Columns[columnname] != null)
                                {
                                    foundValue = balanceRow[columnname].ToString();
                                }
                                else if (balanceRow == null)
                                {
                                    // With no balance row, numeric columns get the formatted zero
                                    // and other columns stay empty.
                                    var repColumn = ReportColumns.Find(pred => pred.Binding == columnname);

                                    if (repColumn.IsNumericColumn)
                                    {
                                        foundValue = zeroFormatValue;
                                    }
                                }
                                else if (balanceRow != null && balanceRow.Table.Columns[columnname] == null)
                                {
                                    // If the balance row lacks the column, a 102 balance type
                                    // column shows empty. Other columns get "0" unless the name
                                    // contains "@" or "#", in which case they stay empty.
                                    var repColumn = ReportColumns.Find(pred => pred.Binding == columnname);

                                    if (repColumn.BalanceTypeIntID == 102)
                                    {
                                        foundValue = string.Empty;
                                    }
                                    else if (!columnname.Contains("@") && !columnname.Contains("#"))
                                    {
                                        //To handle the columns not having named constant as the binding expressions like Debit, Credit, etc ...
                                        foundValue = "0";
                                    }
                                }
                            }


                            // Example: if the working expression is "Row.Debit" and the value
                            // found is "12.50", each "Row.Debit" in bindingExpression becomes
                            // "12.50".
                            bindingReplaceValue = bindingExpression.Replace(workingBindingExpression, foundValue);
                            return bindingReplaceValue;
                        }

                        // With no dot in the working expression, or no current row, the row itself
                        // is returned as the value rather than a string.
                        return currentRow;
                    }
                }
                catch (Exception)
                {
                    return columnname;
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Returns the account rows under a subgroup row from m_SubGroupAccountsList, for the
        /// detail report definitions only. Every other report name, or a lookup that finds nothing,
        /// gives null.
        /// </summary>
        private IEnumerable<DataRow> GetSubGroupAccounts(DataRow parentDataRow)
        {
            try
            {
                List<DataRow> accountDataRows = null;
                string key = string.Empty;

                switch (reportdefinitionName)
                {
                    case "TRIAL BALANCE CLASSIFIED DETAIL":
                    case "TRIAL BALANCE CLASSIFIED DETAIL FOR FUND IN COLUMN":
                    case "TRIAL BALANCE CLASSIFIED DETAIL FOR FUND":
                        {
                            // GroupingIntID is parsed with GetIntSafely and turned back into text,
                            // so the key uses the integer form of the id.
                            int groupingId = parentDataRow["GroupingIntID"].ToString().GetIntSafely();
                            string gId = groupingId.ToString();
                            string type = parentDataRow["accounttypedesc"].ToString();
                            string accClass = parentDataRow["accountclassdesc"].ToString();
                            // The parts are joined with no separator. For example, grouping 12,
                            // type "Asset" and class "Current" give the key "12AssetCurrent", so
                            // the dictionary must be filled with keys built the same way.
                            key = string.Concat(gId, type, accClass);

                            if (m_SubGroupAccountsList != null && m_SubGroupAccountsList.TryGetValue(key, out accountDataRows) &&
                                    accountDataRows != null && accountDataRows.Count() > 0)
                            {
                                return accountDataRows;
                            }
                        }
                        break;
                    case "TRIAL BALANCE UNCLASSIFIED DETAIL":
                    case "TRIAL BALANCE UNCLASSIFIED DETAIL BY FUND IN COLUMN":
                    case "TRIAL BALANCE UNCLASSIFIED DETAIL BY FUND":
                        {
                            int groupingId = parentDataRow["GroupingIntID"].ToString().GetIntSafely();
                            // Unclassified detail reports key the dictionary by the grouping id
                            // alone.
                            key = groupingId.ToString();

                            if (m_SubGroupAccountsList != null && m_SubGroupAccountsList.TryGetValue(key, out accountDataRows) &&
                                    accountDataRows != null && accountDataRows.Count() > 0)
                            {
                                return accountDataRows;
                            }
                        }
                        break;
                }

                return null;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Returns the fund rows under a subgroup row from m_SubGroupFundsList, using the same keys
        /// as GetSubGroupAccounts. Only the by-fund report definitions listed here return rows; the
        /// "IN COLUMN" variants fall through to null.
        /// </summary>
        private IEnumerable<DataRow> GetSubGroupFunds(DataRow parentDataRow)
        {
            try
            {
                List<DataRow> FundDataRows = null;
                string key = string.Empty;
                switch (reportdefinitionName)
                {
                    case "TRIAL BALANCE CLASSIFIED DETAIL FOR FUND":
                    case "TRIAL BALANCE CLASSIFIED SUMMARY BY SUBGROUP BY FUND":
                        {
                            int groupingId = parentDataRow["GroupingIntID"].ToString().GetIntSafely();
                            string gId = groupingId.ToString();
                            string type = parentDataRow["accounttypedesc"].ToString();
                            string accClass = parentDataRow["accountclassdesc"].ToString();
                            key = string.Concat(gId, type, accClass);

                            if (m_SubGroupFundsList != null && m_SubGroupFundsList.TryGetValue(key, out FundDataRows) &&
                                    FundDataRows != null && FundDataRows.Count() > 0)
                            {
                                return FundDataRows;
                            }
                        }
                        break;
                    case "TRIAL BALANCE UNCLASSIFIED DETAIL BY FUND":
                    case "TRIAL BALANCE UNCLASSIFIED SUMMARY BY SUBGROUP BY FUND":
                        {
                            int groupingId = parentDataRow["GroupingIntID"].ToString().GetIntSafely();
                            key = groupingId.ToString();

                            if (m_SubGroupFundsList != null && m_SubGroupFundsList.TryGetValue(key, out FundDataRows) &&
                                    FundDataRows != null && FundDataRows.Count() > 0)
                            {
                                return FundDataRows;
                            }
                        }
                        break;
                }

                return null;

            }
            catch (Exception)
            {
                throw;
            }

        }

        /// <summary>
        /// Looks up the connection string registered under the name "TB_LocalAdmin".
        /// </summary>
        private string GetTBAdminConnectionString()
        {
            try
            {
                return GetConnectionString("TB_LocalAdmin");
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Gets the value for TB Bin Connection String
        /// </summary>
        ///<example>
        ///<code>
        ///GetTBBinDatabaseConnectionString();
        ///</code>
        ///</example>
        private void GetTBBinDatabaseConnectionString()
        {
            try
            {

                // Opens the admin database, finds the database name of the bin that owns the
                // current trial balance, and stores the connection string registered under that
                // name in TBBinConnectionString.
                using (SqlConnection cnn = new SqlConnection(this.GetTBAdminConnectionString()))
                {
                    using (SqlCommand myCommand = cnn.CreateCommand())
                    {
                        try
                        {
                            cnn.Open();
                            // The trial balance id goes in as the @tbintid parameter rather than
                            // being joined into the SQL text.
                            myCommand.AddWithValue("@tbintid", tbIntID);
                            myCommand.CommandText = "Select DatabaseName from Bin where BinIntID in ( select BinIntID from TrialBalance where TrialBalanceIntID = @tbintid)";
                            SqlDataReader reader = myCommand.ExecuteReader();
                            if (reader != null)
                            {
                                // The Read() result is not checked. If no row matches, reading
                                // reader[0] throws, and the exception is traced and rethrown
                                // below.
                                reader.Read();
                                // The database name returned by the query is used as the name to
                                // look up the connection string.
                                this.TBBinConnectionString = GetConnectionString(reader[0].ToString());
                                reader.Close();
                            }
                        }
                        catch (Exception ex)
                        {
                            // The exception is traced before it is rethrown, so the failure is
                            // logged even if the caller handles it.
                            GaldalinTrace.WriteException(ex);
                            throw;
                        }
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
