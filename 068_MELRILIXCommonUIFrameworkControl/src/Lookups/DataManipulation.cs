/*
 * Turns lookup data into DataTables and builds DataView row-filter text from advance filter
 * criteria rows for a data-grid lookup. GetDataTableFromIEnumerable flattens a DataView, a
 * DataRowCollection or an object sequence into a table with a row-index column and an optional
 * leading selection column. The CreateFilterString overloads map each criterion's caption to a
 * column name, call CreateFilterCondition or CreateFilterConditionForBetween, and wrap the joined
 * text as an AND clause. ValidateData checks grid rows and flags bad cells.
 * CheckAdvanceFilterCriterias prunes criteria against a source table, and both rely on
 * CheckValueForDataType, which parses text with the type's own TryParse.
 */
#region Using Directives

using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using System.Text;
using System.Windows;
using Melrilix.Galdalin.ResourceLibrary;
using Infragistics.Windows.Controls;
using Infragistics.Windows.DataPresenter;
using Infragistics.Windows.Editors;

#endregion

namespace MELRILIX.CommonUIFramework.Controls.Lookups
{
    /// <summary>
    /// Stateless helpers that keep no fields. Each member works only on its arguments and on the
    /// grids or lists passed in, so the calls can come in any order.
    /// </summary>
    public static class DataManipulation
    {
        /// <summary>
        /// Creates the data table source from the IEnumerable collection.
        /// </summary>
        /// <param name="iEnum">The i enumerable.</param>
        /// <param name="isMultiSelect"></param>
        /// <param name="listColumns"></param>
        /// <returns></returns>
        public static DataTable GetDataTableFromIEnumerable(IEnumerable iEnum, bool isMultiSelect, List<ListColumn> listColumns)
        {
            // Declared outside the try so the catch can dispose the partly built table.
            DataTable dataTable = null;
            try
            {
                dataTable = new DataTable();

                // These are base names for the two added columns. Each gets underscores appended
                // until it no longer clashes with a source column, so a source that already has
                // RowIndex and RowIndex_ yields RowIndex__.
                string rowindex = "RowIndex";
                string isSelectedColName = "IsSelected";

                // A null source returns an empty table with no columns.
                if (iEnum != null)
                {
                    DataView dataView = null;

                    // A DataView is used as is, so its current sort and row filter decide which
                    // rows are copied and in what order.
                    if (iEnum is DataView)
                    {
                        dataView = iEnum as DataView;
                    }

                    // For a row collection, the view comes from the table of its first row, so
                    // that table's default view is copied. An empty collection makes the indexer
                    // throw, and the catch below handles it.
                    if (iEnum is DataRowCollection)
                    {
                        dataView = ((DataRowCollection)iEnum)[0].Table.DefaultView;
                    }

                    if (dataView != null)
                    {
                        DataColumnCollection dataColumnCollection = dataView.Table.Columns;

                        foreach (DataColumn dataColumn in dataColumnCollection)
                        {
                            //The result(iEnum as DataRowView) data type genrated from the columns of Lookuptable is system.string and is being changed to dataColumn.DataType
                            //The data type of the columns of the table are not equal to dataRow value and an exception - Input string was not in a correct format occurs while setting the value to dataRow
                            //Hence the datatype of DataRowView columns are made system.string instead of the datacolumn datatype only if the data type is boolean otherwise datacolumn datatype itself is assigned
                            if (dataColumn.DataType.Equals(typeof(bool)) || dataColumn.DataType.Equals(typeof(Guid)) || !dataColumn.DataType.FullName.StartsWith("System.", StringComparison.Ordinal)
                                || dataColumn.DataType.FullName.StartsWith("System.Collections.Generic.KeyValuePair", StringComparison.Ordinal))
                            {
                                dataTable.Columns.Add(dataColumn.ColumnName, typeof(string));
                            }
                            else
                            {
                                // Other framework types, such as int, decimal or DateTime, keep
                                // their source type.
                                dataTable.Columns.Add(dataColumn.ColumnName, dataColumn.DataType);
                            }
                        }

                        while (dataTable.Columns.Contains(rowindex))
                        {
                            rowindex += "_";
                        }

                        // Added after the copied columns, so it sits to their right. It holds each
                        // row's zero-based position in the source.
                        dataTable.Columns.Add(rowindex, typeof(int));

                        if (isMultiSelect)
                        {
                            while (dataTable.Columns.Contains(isSelectedColName))
                            {
                                isSelectedColName += "_";
                            }

                            dataTable.Columns.Add(isSelectedColName, typeof(bool));
                            // SetOrdinal(0) moves the selection column first, which is why rows
                            // set their flag through index 0 below. Without the move, dataRow[0]
                            // would hit the first source column.
                            dataTable.Columns[isSelectedColName].SetOrdinal(0);
                        }

                        DataRowView dataRowView = null;

                        // Rows are read in view order, so a sorted or filtered DataView yields
                        // only its visible rows in that order, and RowIndex records that order.
                        for (int index = 0; index < dataView.Count; index++)
                        {
                            dataRowView = dataView[index];

                            DataRow dataRow = dataTable.NewRow();
                            if (isMultiSelect)
                            {
                                dataRow[0] = false;
                            }

                            foreach (DataColumn dataColumn in dataColumnCollection)
                            {
                                // Values are copied by name rather than by position, because the
                                // selection column, when present, shifts every position by one.
                                dataRow[dataColumn.ColumnName] = dataRowView[dataColumn.ColumnName];
                            }

                            dataRow[rowindex] = index;
                            dataTable.Rows.Add(dataRow);
                        }
                    }
                    else
                    {
                        // For object sources, the column set comes from the public properties of
                        // the element type.
                        PropertyInfo[] propertyInfoArray = null;

                        // Generic collections use their first type argument, such as T for
                        // List<T>. A non-generic sequence takes the properties of its first item's
                        // runtime type, read through foreach and break.
                        if (iEnum.GetType().GetGenericArguments().Length != 0)
                        {
                            propertyInfoArray = iEnum.GetType().GetGenericArguments()[0].GetProperties();
                        }
                        else
                        {
                            foreach (object o in iEnum)
                            {
                                propertyInfoArray = o.GetType().GetProperties();
                                break;
                            }
                        }

                        if (propertyInfoArray != null)
                        {
                            foreach (PropertyInfo propertyInfo in propertyInfoArray)
                            {
                                Type type = propertyInfo.PropertyType;
                                //The Nullable types dates should displayed in the grid
                                if (type.FullName.StartsWith("System.Nullable", StringComparison.Ordinal))
                                {
                                    // Nullable<T> is replaced by T, so int? becomes an int column,
                                    // since DataTable columns cannot be declared with a Nullable
                                    // type.
                                    type = type.GetGenericArguments()[0];
                                }
                                // This is the same rule as for DataView columns: bool, Guid, types
                                // outside the System namespace and KeyValuePair types become
                                // string columns.
                                if (type.Equals(typeof(bool)) || type.Equals(typeof(Guid)) || !type.FullName.StartsWith("System.", StringComparison.Ordinal)
                                    || type.FullName.StartsWith("System.Collections.Generic.KeyValuePair", StringComparison.Ordinal))
                                {
                                    type = typeof(string);
                                }
                                dataTable.Columns.Add(propertyInfo.Name, type);
                            }
                        }
                        else
                        {
                            // Reached only when no properties were found, that is, for an empty
                            // non-generic sequence. The caller's list columns then give string
                            // columns so the table still has a shape. A null list here throws into
                            // the catch.
                            foreach (ListColumn listColumn in listColumns)
                            {
                                dataTable.Columns.Add(listColumn.ColumnName, typeof(string));
                            }
                        }

                        while (dataTable.Columns.Contains(rowindex))
                        {
                            rowindex += "_";
                        }

                        dataTable.Columns.Add(rowindex, typeof(int));

                        if (isMultiSelect)
                        {
                            while (dataTable.Columns.Contains(isSelectedColName))
                            {
                                isSelectedColName += "_";
                            }

                            dataTable.Columns.Add(isSelectedColName, typeof(bool));
                            dataTable.Columns[isSelectedColName].SetOrdinal(0);
                        }

                        // Counts items as they are enumerated and becomes the RowIndex value, so
                        // the third item gets 2.
                        int rowCount = 0;

                        foreach (object o in iEnum)
                        {
                            DataRow dataRow = dataTable.NewRow();
                            if (isMultiSelect)
                            {
                                dataRow[0] = false;
                            }

                            foreach (PropertyInfo propertyInfo in propertyInfoArray)
                            {
                                object objVal = propertyInfo.GetValue(o, null);
                                //For Nullable types, values are assigned
                                if (objVal != null)
                                {
                                    // Null property values are skipped, which leaves the cell as
                                    // DBNull instead of assigning null.
                                    dataRow[propertyInfo.Name] = objVal;
                                }
                            }

                            dataRow[rowindex] = rowCount;
                            dataTable.Rows.Add(dataRow);

                            rowCount += 1;
                        }
                    }
                }
            }
            catch
            {
                // Any failure disposes the table, but the method still returns that object rather
                // than null, so callers get no exception.
                if (dataTable != null)
                {
                    dataTable.Dispose();
                }
            }

            return dataTable;
        }


        /// <summary>
        /// Creates the filter string.
        /// </summary>
        /// <param name="additionalFilter">The additional filter.</param>
        /// <param name="columns">The columns.</param>
        /// <returns></returns>
        public static string CreateFilterString(List<AdvanceFilterCriteria> additionalFilter, List<ListColumn> columns)
        {
            //Do not include name (Contains)
            additionalFilter = new List<AdvanceFilterCriteria>(additionalFilter ?? new List<AdvanceFilterCriteria>());
            // Criteria whose field name equals GaldalinCustom269 are dropped before building. The
            // method works on a copy, so the caller's list is left unchanged.
            additionalFilter.RemoveAll(filter => filter.FieldName.Equals(CommonMessages.GaldalinCustom269));

            string fieldName = string.Empty;
            StringBuilder filterBuilder = new StringBuilder();
            // fieldName1 holds the marker "between" while a between pair is open. valueBeginIndex,
            // betweenFieldName and valuebwn remember the first row of that pair.
            string fieldName1 = string.Empty;
            int openCt = 0;
            int valueBeginIndex = -1;
            string betweenFieldName = string.Empty;
            string valuebwn = string.Empty;

            // Also reached when the input was null, because the copy above turns null into an
            // empty list. Callers get an empty string rather than " AND ()".
            if (additionalFilter == null || additionalFilter.Count <= 0)
            {
                return string.Empty;
            }

            for (int index = 0; index < additionalFilter.Count; index++)
            {
                AdvanceFilterCriteria filter = additionalFilter[index];

                // openCt tracks the net count of unmatched parentheses across all rows by trimmed
                // length. For example, "((" on one row and ")" on the next leaves 1.
                openCt += filter.OpenParenthesis.Trim().Length - filter.CloseParenthesis.Trim().Length;

                // Captions are mapped to column names case-insensitively through the list overload
                // of GetFieldNameByCaption.
                fieldName = GetFieldNameByCaption(columns, filter.FieldName);
                if (string.IsNullOrEmpty(fieldName))
                {
                    // A caption with no matching column becomes the always-true 1=1, which keeps
                    // the row's parentheses and the joining operator well formed.
                    filterBuilder.Append(" " + filter.OpenParenthesis + "1=1" + filter.CloseParenthesis);
                }
                else
                {
                    // With a single criterion, between pairing cannot happen. The else branch
                    // below handles that row, and CreateFilterCondition then treats between as
                    // equality, so Age between 5 gives Age = '5'.
                    if (additionalFilter.Count >= 2)
                    {
                        // A "between" needs two criteria rows. The first between row stores the
                        // field, operator marker and lower value. The row right after it supplies
                        // the upper value through CreateFilterConditionForBetween.
                        if (filter.ComparisonOperatorString.ToUpperInvariant().Equals("between".ToUpperInvariant()) || fieldName1.Equals("between"))
                        {
                            // First row of the pair: nothing is written yet. Its own parentheses
                            // count in openCt but are not appended, and the balancing step after
                            // the loop makes up the difference.
                            if (valueBeginIndex == -1)
                            {
                                fieldName1 = "between";
                                valueBeginIndex = index;
                                betweenFieldName = fieldName;
                                valuebwn = filter.FieldValue;
                            }
                            else if (index == valueBeginIndex + 1)
                            {
                                // Second row: its value is the upper bound and its parentheses
                                // wrap the range. For example, Age between 1 followed by 5 gives
                                // Age >= '1' AND Age <= '5' inside that row's parentheses.
                                filterBuilder.Append(" " + filter.OpenParenthesis + CreateFilterConditionForBetween(betweenFieldName, fieldName1, valuebwn, filter.FieldValue, filter.DataType) + filter.CloseParenthesis);
                                // Clearing both markers lets a later between row start a fresh
                                // pair.
                                fieldName1 = string.Empty;
                                valueBeginIndex = -1;
                            }
                        }
                        else
                        {
                            filterBuilder.Append(" " + filter.OpenParenthesis + CreateFilterCondition(fieldName, filter.ComparisonOperatorString, filter.FieldValue, filter.DataType) + filter.CloseParenthesis);
                        }
                    }
                    else if (fieldName1 == string.Empty)
                    {
                        // Only reached when there are fewer than two criteria. fieldName1 is never
                        // set on this path, so the check always passes.
                        filterBuilder.Append(" " + filter.OpenParenthesis + CreateFilterCondition(fieldName, filter.ComparisonOperatorString, filter.FieldValue, filter.DataType) + filter.CloseParenthesis);
                    }
                }

                // While a between is open (valueBeginIndex set), no logical operator is
                // appended after its first row.
                if (index != additionalFilter.Count - 1 && valueBeginIndex == -1)
                {
                    // The operator text comes from LogicalOperator.ToString() and is written after
                    // every row except the last, and after neither row of an open between pair
                    // until it closes.
                    filterBuilder.Append(" " + filter.LogicalOperator.ToString());
                }
            }

            // Unbalanced input is repaired. Surplus opens get closing parentheses at the end, and
            // surplus closes get opening ones at the front, so openCt of -2 prepends "((".
            if (openCt != 0)
            {
                while (openCt > 0)
                {
                    filterBuilder.Append(")");
                    openCt -= 1;
                }

                while (openCt < 0)
                {
                    filterBuilder.Insert(0, "(");
                    openCt += 1;
                }
            }

            // The result is a clause meant to be appended to an existing filter. With two rows and
            // Or as the operator text, it gives " AND ( Name like '%a%' Or Age > '3')".
            filterBuilder.Insert(0, " AND (");
            filterBuilder.Append(")");

            return filterBuilder.ToString();
        }


        /// <summary>
        /// Creates the filter string.
        /// </summary>
        /// <param name="additionalFilter">The additional filter.</param>
        /// <param name="columns">The columns.</param>
        /// <returns></returns>
        public static string CreateFilterString(List<AdvanceFilterCriteria> additionalFilter, NameValueCollection columns)
        {
            //Do not include name (Contains)
            additionalFilter = new List<AdvanceFilterCriteria>(additionalFilter ?? new List<AdvanceFilterCriteria>());
            // Criteria whose field name equals GaldalinCustom269 are dropped here, on a copy, as in the
            // list-based overload.
            additionalFilter.RemoveAll(filter => filter.FieldName.Equals(CommonMessages.GaldalinCustom269));
            string filterString = string.Empty;

            string fieldName = string.Empty;
            StringBuilder filterBuilder = new StringBuilder();

            int openCt = 0;
            if (additionalFilter == null || additionalFilter.Count <= 0)
            {
                return string.Empty;
            }

            // Same assembly as the list overload, except captions are looked up as keys in the
            // collection and there is no between pairing. Every row, including a between row, goes
            // through CreateFilterCondition on its own.
            for (int index = 0; index < additionalFilter.Count; index++)
            {
                AdvanceFilterCriteria filter = additionalFilter[index];
                openCt += filter.OpenParenthesis.Trim().Length - filter.CloseParenthesis.Trim().Length;

                // Get returns null for a missing caption, which falls into the 1=1 branch below.
                fieldName = GetFieldNameByCaption(columns, filter.FieldName);
                if (string.IsNullOrEmpty(fieldName))
                {
                    filterBuilder.Append(" " + filter.OpenParenthesis + "1=1" + filter.CloseParenthesis);
                }
                else
                {
                    filterBuilder.Append(" " + filter.OpenParenthesis + CreateFilterCondition(fieldName, filter.ComparisonOperatorString, filter.FieldValue, filter.DataType) + filter.CloseParenthesis);
                }

                // Every row except the last adds its logical operator.
                if (index != additionalFilter.Count - 1)
                {
                    filterBuilder.Append(" " + filter.LogicalOperator.ToString());
                }
            }

            // Parentheses are balanced and the clause is wrapped exactly as in the list overload.
            if (openCt != 0)
            {
                while (openCt > 0)
                {
                    filterBuilder.Append(")");
                    openCt -= 1;
                }

                while (openCt < 0)
                {
                    filterBuilder.Insert(0, "(");
                    openCt += 1;
                }
            }

            filterBuilder.Insert(0, " AND (");
            filterBuilder.Append(")");

            filterString = filterBuilder.ToString();

            return filterString;
        }

        /// <summary>
        /// Builds one row-filter comparison from an operator label like those listed by
        /// GetComparisonOperators, matched after ToLower, so "Equal (=)" hits "equal (=)". A label
        /// it does not know returns an empty string. Every value is written as a quoted literal.
        /// </summary>
        public static string CreateFilterCondition(string fieldName, string comparisonOperator, string fieldValue, Type dataType)
        {
            string str = string.Empty;

            // The first switch rewrites the blank and between labels into equal or not-equal forms
            // before the value is touched. "Is blank" and "is not blank" also clear the value, so
            // Name is blank gives Name = ''.
            switch (comparisonOperator.ToLower())
            {
                case "is blank":
                    comparisonOperator = "equal (=)";
                    fieldValue = string.Empty;
                    break;
                // A lone between, with no second row to pair with, falls back to equality on its
                // own value.
                case "between":
                    comparisonOperator = "equal (=)";
                    break;
                case "is not blank":
                    comparisonOperator = "not equal (<>)";
                    fieldValue = string.Empty;
                    break;
            }

            // For dates, an empty value becomes DateTime.MinValue. Greater than v becomes greater
            // than v plus one second, and less than or equal to v becomes at most v plus one
            // second.
            if (dataType.Equals(typeof(DateTime)))
            {
                if (string.IsNullOrEmpty(fieldValue))
                {
                    fieldValue = DateTime.MinValue.ToString();
                }

                if (comparisonOperator.ToUpperInvariant().Equals("greater than (>)".ToUpperInvariant()) || comparisonOperator.ToUpperInvariant().Equals("less than or equal to (<=)".ToUpperInvariant()))
                {
                    // Convert.ToDateTime and ToString use the current culture, and the conversion
                    // throws for text that is not a date.
                    fieldValue = Convert.ToDateTime(fieldValue).AddSeconds(1).ToString();
                }
            }
            // Single quotes are doubled so the value stays one literal, so it's becomes it''s.
            fieldValue = fieldValue.Replace("'", "''");

            switch (comparisonOperator.ToLower())
            {
                case "equal (=)":
                case "is (exactly)":
                    // Date equality is a one-second range, from v inclusive to v plus one second
                    // exclusive, so stored times within that second match.
                    if (dataType.Equals(typeof(DateTime)))
                    {
                        str = fieldName + " >= '" + fieldValue + "' AND " + fieldName + " < '" + Convert.ToDateTime(fieldValue).AddSeconds(1).ToString() + "'";
                        break;
                    }

                    str = fieldName + " = '" + fieldValue + "'";
                    break;
                case "not equal (<>)":
                    if (dataType.Equals(typeof(DateTime)))
                    {
                        // The complement of that range: before v, or after v plus one second.
                        str = fieldName + " < '" + fieldValue + "' OR " + fieldName + " > '" + Convert.ToDateTime(fieldValue).AddSeconds(1).ToString() + "'";
                        break;
                    }

                    str = fieldName + " <> '" + fieldValue + "'";
                    break;
                case "greater than (>)":
                    str = fieldName + " > '" + fieldValue + "'";
                    break;
                case "greater than or equal to (>=)":
                    str = fieldName + " >= '" + fieldValue + "'";
                    break;
                case "less than (<)":
                    str = fieldName + " < '" + fieldValue + "'";
                    break;
                case "less than or equal to (<=)":
                    str = fieldName + " <= '" + fieldValue + "'";
                    break;
                // Pattern operators add % around the escaped value. "Starts with" appends it,
                // "ends with" prepends it, and "contains" or "like" wrap both sides, so contains
                // ab gives Name like '%ab%'.
                case "starts with":
                    str = fieldName + " like '" + fieldValue + "%'";
                    break;
                case "doesn't start with":
                    str = fieldName + " not like '" + fieldValue + "%'";
                    break;
                case "ends with":
                    str = fieldName + " like '%" + fieldValue + "'";
                    break;
                case "doesn't end with":
                    str = fieldName + " not like '%" + fieldValue + "'";
                    break;
                case "contains":
                case "like":
                    str = fieldName + " like '%" + fieldValue + "%'";
                    break;
                case "doesn't contain":
                    str = fieldName + " not like '%" + fieldValue + "%'";
                    break;
            }

            return str;
        }


        /// <summary>
        /// Builds an inclusive range for a between pair, so Age, 1 and 5 give Age &gt;= '1' AND Age
        /// &lt;= '5'. Both values have quotes doubled. Any operator other than between, in any
        /// letter case, returns an empty string.
        /// </summary>
        public static string CreateFilterConditionForBetween(string fieldName, string comparisonOperator, string fieldValue1, string fieldValue2, Type dataType)
        {
            string str = string.Empty;
            fieldValue1 = fieldValue1.Replace("'", "''");
            fieldValue2 = fieldValue2.Replace("'", "''");

            if (comparisonOperator.ToUpperInvariant().Equals("between".ToUpperInvariant()))
            {
                str = fieldName + " >= '" + fieldValue1 + "' AND " + fieldName + " <= '" + fieldValue2 + "'";
            }

            return str;
        }

        /// <summary>
        /// Gets the name of the field by caption.
        /// </summary>
        /// <param name="fields">The fields.</param>
        /// <param name="caption">The caption.</param>
        /// <returns></returns>
        public static string GetFieldNameByCaption(List<ListColumn> fields, string caption)
        {
            string fieldName = string.Empty;
            // Captions match case-insensitively, and the first matching column wins. No match
            // returns an empty string, which CreateFilterString turns into 1=1.
            ListColumn listField = fields.Find((ListColumn col) => col.Caption.ToUpperInvariant().Equals(caption.ToUpperInvariant()));
            if (listField != null)
            {
                fieldName = listField.ColumnName;
            }

            return fieldName;
        }

        /// <summary>
        /// </summary>
        /// <param name="fields"></param>
        /// <param name="caption"></param>
        /// <returns></returns>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public static string GetFieldNameByCaption(NameValueCollection fields, string caption)
        {
            string fieldName = string.Empty;
            try
            {
                // Get returns the value stored under the caption key, or null when the key is
                // absent. Any exception, such as from a null collection, leaves the empty string.
                fieldName = fields.Get(caption);
            }
            catch
            {
            }

            return fieldName;
        }

        /// <summary>
        /// Validates the data.
        /// </summary>
        /// <param name="validateGrid">The validate grid.</param>
        /// <param name="isParenthesisApplicable"></param>
        /// <returns></returns>
        public static string ValidateData(XamDataGrid validateGrid, bool isParenthesisApplicable)
        {
            // cOpen is the running net of open minus close parentheses. isValid turns false once
            // cOpen dips below zero, meaning a close came before its open.
            int cOpen = 0;
            bool isValid = true;
            // These three flags make each kind of message appear at most once, however many rows
            // fail.
            bool isValidFld = true;
            bool isValidCmp = true;
            bool isValidVal = true;
            string validateMessage = string.Empty;

            if (validateGrid != null)
            {
                for (int rIndex = 0; rIndex < validateGrid.Records.Count; rIndex++)
                {
                    // Cells are read by field name, so the grid's layout must have FieldName,
                    // ComparisonOperatorString, FieldValue and DataType fields, plus the
                    // parenthesis fields when isParenthesisApplicable is true.
                    DataRecord record = validateGrid.Records[rIndex] as DataRecord;

                    // Collapsed rows and GaldalinCustom269 rows are skipped and add nothing to the
                    // parenthesis count.
                    if (record.Visibility == Visibility.Collapsed || record.Cells["FieldName"].Value.ToString().Equals(CommonMessages.GaldalinCustom269))
                    {
                        continue;
                    }

                    // In the grid named QuickSelectionCriteriaGrid, a row with neither field nor
                    // operator is skipped without any error.
                    if (validateGrid.Name.Equals("QuickSelectionCriteriaGrid"))
                    {
                        if (record.Cells["FieldName"].Value.ToString() == string.Empty && record.Cells["ComparisonOperatorString"].Value.ToString() == string.Empty)
                        {
                            continue;
                        }
                    }

                    //if null then assign empty
                    if (isParenthesisApplicable)
                    {
                        // Nulls are replaced in the grid cells themselves, so the ToString calls
                        // below see strings.
                        if (record.Cells["OpenParenthesis"].Value == null)
                        {
                            record.Cells["OpenParenthesis"].Value = string.Empty;
                        }

                        if (record.Cells["CloseParenthesis"].Value == null)
                        {
                            record.Cells["CloseParenthesis"].Value = string.Empty;
                        }
                    }

                    if (record.Cells["FieldValue"].Value == null)
                    {
                        record.Cells["FieldValue"].Value = string.Empty;
                    }

                    if (record.Cells["DataType"].Value == null)
                    {
                        // A missing type defaults to string, for which CheckValueForDataType finds
                        // no TryParse and accepts any text.
                        record.Cells["DataType"].Value = typeof(string);
                    }

                    if (string.IsNullOrEmpty(record.Cells["FieldName"].Value.ToString()))
                    {
                        // Each check flags the offending cell through SetHasErrorField and adds
                        // its message once. Checking continues, so one row can flag several cells.
                        SetHasErrorField(validateGrid, record, "FieldName");

                        if (isValidFld)
                        {
                            // The resource's {0} placeholder becomes a newline, so the collected
                            // messages end up on separate lines.
                            validateMessage = validateMessage + CommonMessages.GaldalinCustom232.Replace("{0}", "\n");
                            isValidFld = false;
                        }
                    }

                    if (string.IsNullOrEmpty(record.Cells["ComparisonOperatorString"].Value.ToString()))
                    {
                        SetHasErrorField(validateGrid, record, "ComparisonOperatorString");

                        if (isValidCmp)
                        {
                            validateMessage = validateMessage + CommonMessages.GaldalinCustom233.Replace("{0}", "\n");
                            isValidCmp = false;
                        }
                    }

                    if (string.IsNullOrEmpty(record.Cells["FieldValue"].Value.ToString()))
                    {
                        // An empty value is an error unless the operator is "is blank" or "is not
                        // blank", compared case-insensitively.
                        if (!record.Cells["ComparisonOperatorString"].Value.ToString().ToUpperInvariant().Equals("IS BLANK".ToUpperInvariant()) && !record.Cells["ComparisonOperatorString"].Value.ToString().ToUpperInvariant().Equals("IS NOT BLANK".ToUpperInvariant()))
                        {
                            SetHasErrorField(validateGrid, record, "FieldValue");

                            if (isValidVal)
                            {
                                validateMessage = validateMessage + CommonMessages.GaldalinCustom234.Replace("{0}", "\n");
                                isValidVal = false;
                            }
                        }
                    }
                    else if (!CheckValueForDataType(record.Cells["FieldValue"].Value.ToString(), record.Cells["DataType"].Value as Type, true))
                    {
                        // A non-empty value must parse as the row's data type, so abc against int
                        // fails here.
                        SetHasErrorField(validateGrid, record, "FieldValue");

                        if (isValidVal)
                        {
                            validateMessage = validateMessage + CommonMessages.GaldalinCustom235.Replace("{0}", "\n");
                            isValidVal = false;
                        }
                    }

                    if (isParenthesisApplicable)
                    {
                        //check for parenthesis
                        cOpen += record.Cells["OpenParenthesis"].Value.ToString().Length - record.Cells["CloseParenthesis"].Value.ToString().Length;
                        // Checked row by row, so order matters: ")" then "(" sums to zero but
                        // still fails.
                        if (cOpen < 0)
                        {
                            isValid = false;
                        }
                    }
                }
            }

            // One parenthesis message covers both an early close and an unclosed open. An empty
            // return means every checked row passed.
            if (!isValid || cOpen != 0)
            {
                validateMessage = validateMessage + CommonMessages.GaldalinCustom236.Replace("{0}", "\n");
            }

            return validateMessage;
        }


        /// <summary>
        /// </summary>
        /// <param name="validateGrid"></param>
        /// <param name="keywordUIList"></param>
        /// <param name="isParenthesisApplicable"></param>
        /// <returns></returns>
        internal static string ValidateData(GALDALINDataGrid validateGrid, Dictionary<string, string> keywordUIList, bool isParenthesisApplicable)
        {
            // Same checks as the XamDataGrid overload, with two extra ways a DateTime value
            // passes: it is a key of keywordUIList, or it splits on commas into exactly two parts.
            int cOpen = 0;
            bool isValid = true;
            bool isValidFld = true;
            bool isValidCmp = true;
            bool isValidVal = true;
            string validateMessage = string.Empty;

            if (validateGrid != null)
            {
                for (int rIndex = 0; rIndex < validateGrid.Records.Count; rIndex++)
                {
                    DataRecord record = validateGrid.Records[rIndex] as DataRecord;
                    // FieldValue is read before the null check below, so a null value is taken as
                    // empty here.
                    string fieldv = (record.Cells["FieldValue"].Value ?? string.Empty).ToString();
                    // The value is split to detect a two-part date value, so "a,b" gives two parts
                    // and skips type checking.
                    string[] datev = fieldv.Split(new char[] { ',' });

                    if (record.Visibility == Visibility.Collapsed || record.Cells["FieldName"].Value.ToString().Equals(CommonMessages.GaldalinCustom269))
                    {
                        continue;
                    }

                    if (validateGrid.Name.Equals("QuickSelectionCriteriaGrid"))
                    {
                        if (record.Cells["FieldName"].Value.ToString() == string.Empty && record.Cells["ComparisonOperatorString"].Value.ToString() == string.Empty)
                        {
                            continue;
                        }
                    }

                    //if null then assign empty
                    if (isParenthesisApplicable)
                    {
                        if (record.Cells["OpenParenthesis"].Value == null)
                        {
                            record.Cells["OpenParenthesis"].Value = string.Empty;
                        }

                        if (record.Cells["CloseParenthesis"].Value == null)
                        {
                            record.Cells["CloseParenthesis"].Value = string.Empty;
                        }
                    }

                    if (record.Cells["FieldValue"].Value == null)
                    {
                        record.Cells["FieldValue"].Value = string.Empty;
                    }

                    if (record.Cells["DataType"].Value == null)
                    {
                        record.Cells["DataType"].Value = typeof(string);
                    }

                    if (string.IsNullOrEmpty(record.Cells["FieldName"].Value.ToString()))
                    {
                        SetHasErrorField(validateGrid, record, "FieldName");

                        if (isValidFld)
                        {
                            validateMessage = validateMessage + CommonMessages.GaldalinCustom232.Replace("{0}", "\n");
                            isValidFld = false;
                        }
                    }

                    if (string.IsNullOrEmpty(record.Cells["ComparisonOperatorString"].Value.ToString()))
                    {
                        SetHasErrorField(validateGrid, record, "ComparisonOperatorString");

                        if (isValidCmp)
                        {
                            validateMessage = validateMessage + CommonMessages.GaldalinCustom233.Replace("{0}", "\n");
                            isValidCmp = false;
                        }
                    }

                    if (string.IsNullOrEmpty(record.Cells["FieldValue"].Value.ToString()))
                    {
                        if (!record.Cells["ComparisonOperatorString"].Value.ToString().ToUpperInvariant().Equals("IS BLANK".ToUpperInvariant()) && !record.Cells["ComparisonOperatorString"].Value.ToString().ToUpperInvariant().Equals("IS NOT BLANK".ToUpperInvariant()))
                        {
                            SetHasErrorField(validateGrid, record, "FieldValue");

                            if (isValidVal)
                            {
                                validateMessage = validateMessage + CommonMessages.GaldalinCustom234.Replace("{0}", "\n");
                                isValidVal = false;
                            }
                        }
                    }
                    else
                    {
                        // ContainsKey runs only for DateTime rows with a value, so keywordUIList
                        // must be non-null whenever such rows exist.
                        if (!(record.Cells["DataType"].Value is Type && ((Type)record.Cells["DataType"].Value).Equals(typeof(DateTime)) && keywordUIList.ContainsKey(record.Cells["FieldValue"].Value.ToString())))
                        {
                            // Values with one part or three or more parts still go to
                            // CheckValueForDataType, so a single date must parse.
                            if (!(record.Cells["DataType"].Value is Type && ((Type)record.Cells["DataType"].Value).Equals(typeof(DateTime)) && datev.Length == 2))
                            {
                                if (!CheckValueForDataType(record.Cells["FieldValue"].Value.ToString(), record.Cells["DataType"].Value as Type, true))
                                {
                                    SetHasErrorField(validateGrid, record, "FieldValue");

                                    if (isValidVal)
                                    {
                                        validateMessage = validateMessage + CommonMessages.GaldalinCustom235.Replace("{0}", "\n");
                                        isValidVal = false;
                                    }
                                }
                            }
                        }
                    }

                    if (isParenthesisApplicable)
                    {
                        //check for parenthesis
                        cOpen += record.Cells["OpenParenthesis"].Value.ToString().Length - record.Cells["CloseParenthesis"].Value.ToString().Length;
                        if (cOpen < 0)
                        {
                            isValid = false;
                        }
                    }
                }
            }

            if (!isValid || cOpen != 0)
            {
                validateMessage = validateMessage + CommonMessages.GaldalinCustom236.Replace("{0}", "\n");
            }

            return validateMessage;
        }


        /// <summary>
        /// Checks the advance filter criterias with the source to remove criterias whoes column is not available in Source table.
        /// </summary>
        /// <param name="dataSource">The data source.</param>
        /// <param name="displayColumns">The display columns.</param>
        /// <param name="additionalColumns">The additional columns.</param>
        /// <param name="advanceFilterCriteria">The advance filter criteria.</param>
        public static void CheckAdvanceFilterCriterias(DataTable dataSource, List<ListColumn> displayColumns, List<ListColumn> additionalColumns, List<AdvanceFilterCriteria> advanceFilterCriteria)
        {
            // Parentheses taken from rows whose column is missing wait here to be moved onto the
            // nearest valid row before them.
            string openParenthesisUnusedContent = string.Empty;
            string closeParenthesisUnusedContent = string.Empty;
            // Index of the last valid row met. Because the walk goes backwards, this ends as the
            // lowest-index valid row.
            int lastValidCriteriaIndex = -1;
            if (advanceFilterCriteria.Count > 0)
            {
                // Only columns present in the source qualify. The match below is on exact,
                // case-sensitive caption.
                List<ListColumn> validColumnNames = GetValidColumnList(displayColumns, additionalColumns, dataSource);
                // Walking backwards lets Remove drop the current row without shifting the rows
                // still to visit.
                for (int index = advanceFilterCriteria.Count - 1; index >= 0; index--)
                {
                    AdvanceFilterCriteria criteria = advanceFilterCriteria[index];
                    ListColumn validColumnName = validColumnNames.Find((ListColumn col) => col.Caption == criteria.FieldName);
                    if (validColumnName != null && dataSource.Columns.Contains(validColumnName.ColumnName))
                    {
                        // The criterion's DataType is overwritten with the source column's type
                        // before its value is checked.
                        criteria.DataType = dataSource.Columns[validColumnName.ColumnName].DataType;

                        // isComplete is false here, so DateTime values always pass, while other
                        // types must parse.
                        if (!CheckValueForDataType(criteria.FieldValue, criteria.DataType, false))
                        {
                            // A value that fails to parse removes the row, and its parentheses are
                            // removed with it.
                            advanceFilterCriteria.Remove(criteria);
                            // Removing a row below the remembered valid row moves that row down
                            // one place, so the index follows it.
                            lastValidCriteriaIndex -= 1;
                        }
                        else
                        {
                            // Pending parentheses from later invalid rows are appended here. An
                            // invalid row holding ")" after this row gives this row an extra ")".
                            criteria.OpenParenthesis += openParenthesisUnusedContent;
                            criteria.CloseParenthesis += closeParenthesisUnusedContent;

                            openParenthesisUnusedContent = string.Empty;
                            closeParenthesisUnusedContent = string.Empty;
                            lastValidCriteriaIndex = index;
                        }
                    }
                    else
                    {
                        //preserve parenthesis of invalid records
                        openParenthesisUnusedContent += criteria.OpenParenthesis;
                        closeParenthesisUnusedContent += criteria.CloseParenthesis;

                        // The row with the missing column stays in the list, with its parentheses
                        // cleared.
                        criteria.OpenParenthesis = string.Empty;
                        criteria.CloseParenthesis = string.Empty;
                    }
                }

                //in case last record is invalid then the open & close parenthesis are preserved already and if any parenthesis of invalid record are preserved then store
                if (lastValidCriteriaIndex > -1)
                {
                    // Pending parentheses from invalid rows before the first valid row end up on
                    // that first valid row. If there is no valid row, they are dropped.
                    if (!string.IsNullOrEmpty(openParenthesisUnusedContent) || !string.IsNullOrEmpty(closeParenthesisUnusedContent))
                    {
                        advanceFilterCriteria[lastValidCriteriaIndex].OpenParenthesis += openParenthesisUnusedContent;
                        advanceFilterCriteria[lastValidCriteriaIndex].CloseParenthesis += closeParenthesisUnusedContent;
                    }
                }
            }
        }

        /// <summary>
        /// Marks one cell as in error. It makes the record active and then looks up the cell's
        /// presenter. When no presenter exists, the call does nothing.
        /// </summary>
        private static void SetHasErrorField(XamDataGrid validateGrid, Record record, string columnName)
        {
            validateGrid.ActiveRecord = record;
            CellValuePresenter cvp = CellValuePresenter.FromRecordAndField((DataRecord)record, record.FieldLayout.Fields[columnName]);
            if (cvp != null)
            {
                // A cell with an editor has SnapsToDevicePixels set on it as a XamTextEditor.
                // ValidationHelper is called only in the combo box case.
                if (cvp.Editor != null)
                {
                    (cvp.Editor as XamTextEditor).SnapsToDevicePixels = true;
                }
                else
                {
                    if (cvp.Template != null)
                    {
                        // Cells without an editor are expected to host a GALDALINComboBox named "cmb"
                        // in their template. That combo box carries the error flag.
                        GALDALINComboBox comboBoxCtrl = (GALDALINComboBox)cvp.Template.FindName("cmb", cvp);
                        if (comboBoxCtrl != null) ValidationHelper.SetHasError(comboBoxCtrl, true);
                    }
                }
            }
        }


        /// <summary>
        /// Gets the comparison operators.
        /// </summary>
        /// <param name="dataType">Type of the data.</param>
        /// <returns></returns>
        public static ArrayList GetComparisonOperators(Type dataType)
        {
            // Seven operators are offered for every type, and string, object and char also get
            // nine text operators. A null type gets only the seven. The labels lowercase to the
            // cases CreateFilterCondition handles.
            ArrayList comparisonOperators = new ArrayList();

            comparisonOperators.Add("Equal (=)");
            comparisonOperators.Add("Not equal (<>)");
            comparisonOperators.Add("Greater than (>)");
            comparisonOperators.Add("Greater than or equal to (>=)");
            comparisonOperators.Add("Less than (<)");
            comparisonOperators.Add("Less than or equal to (<=)");
            comparisonOperators.Add("Between");
            if (dataType != null)
            {
                if (dataType.Equals(typeof(string)) || dataType.Equals(typeof(object)) || dataType.Equals(typeof(char)))
                {
                    comparisonOperators.Add("Is blank");
                    comparisonOperators.Add("Is not blank");
                    comparisonOperators.Add("Is (exactly)");
                    comparisonOperators.Add("Contains");
                    comparisonOperators.Add("Doesn't contain");
                    comparisonOperators.Add("Like");
                    comparisonOperators.Add("Ends with");
                    comparisonOperators.Add("Doesn't start with");
                    comparisonOperators.Add("Doesn't end with");
                }
            }

            return comparisonOperators;
        }

        /// <summary>
        /// Gets the comparison operators for advance filter.
        /// </summary>
        /// <param name="dataType">Type of the data.</param>
        /// <returns></returns>
        public static ArrayList GetComparisonOperatorsForAdvanceFilter(Type dataType)
        {
            // Builds the same list as GetComparisonOperators, entry for entry.
            ArrayList comparisonOperators = new ArrayList();

            comparisonOperators.Add("Equal (=)");
            comparisonOperators.Add("Not equal (<>)");
            comparisonOperators.Add("Greater than (>)");
            comparisonOperators.Add("Greater than or equal to (>=)");
            comparisonOperators.Add("Less than (<)");
            comparisonOperators.Add("Less than or equal to (<=)");
            comparisonOperators.Add("Between");

            if (dataType != null)
            {
                if (dataType.Equals(typeof(string)) || dataType.Equals(typeof(object)) || dataType.Equals(typeof(char)))
                {
                    comparisonOperators.Add("Is blank");
                    comparisonOperators.Add("Is not blank");
                    comparisonOperators.Add("Is (exactly)");
                    comparisonOperators.Add("Contains");
                    comparisonOperators.Add("Doesn't contain");
                    comparisonOperators.Add("Like");
                    comparisonOperators.Add("Ends with");
                    comparisonOperators.Add("Doesn't start with");
                    comparisonOperators.Add("Doesn't end with");
                }
            }

            return comparisonOperators;
        }

        /// <summary>
        /// Check value for data type valid or not.
        /// </summary>
        /// <param name="textValue">The value.</param>
        /// <param name="dataType">Type of the data.</param>
        /// <param name="isComplete">if set to <c>true</c> [is complete].</param>
        /// <returns></returns>
        public static bool CheckValueForDataType(string textValue, Type dataType, bool isComplete)
        {
            // With no type the value cannot be checked, so it counts as invalid.
            if (dataType == null)
            {
                return false;
            }

            bool isValid = true;

            // For dates, partial checks (isComplete false) and empty text always pass. Otherwise
            // DateTime.TryParse decides.
            if (dataType.Equals(typeof(DateTime)))
            {
                if (!isComplete)
                {
                    return isValid;
                }

                if (string.IsNullOrEmpty(textValue))
                {
                    return isValid;
                }
            }

            // Looks up the static TryParse(string, out T) overload. The by-ref parameter type is
            // named by appending &, as in System.Int32&.
            MethodInfo tryParse = dataType.GetMethod("TryParse", new Type[] { typeof(string), Type.GetType(dataType.FullName + "&") });
            if (tryParse == null)
            {
                // Types without such a method, string included, accept any text.
                return isValid;
            }

            return CheckValue(tryParse, textValue);
        }

        /// <summary>
        /// Returns a new list of display columns followed by additional columns, keeping only those
        /// whose ColumnName exists in dataSource. A null source keeps them all, and neither input
        /// list is modified.
        /// </summary>
        public static List<ListColumn> GetValidColumnList(List<ListColumn> columns, List<ListColumn> additionalColumns, DataTable dataSource)
        {
            List<ListColumn> combinedColumns = new List<ListColumn>(columns);
            combinedColumns.AddRange(additionalColumns);

            if (dataSource != null)
            {
                // Removal walks backwards so RemoveAt does not shift entries not yet checked.
                for (int index = combinedColumns.Count - 1; index >= 0; index--)
                {
                    if (!dataSource.Columns.Contains(combinedColumns[index].ColumnName))
                    {
                        combinedColumns.RemoveAt(index);
                    }
                }
            }

            return combinedColumns;
        }

        /// <summary>
        /// Parse the value from MethodInfo and gets the success or failure value
        /// </summary>
        /// <param name="tryParse"></param>
        /// <param name="textValue"></param>
        /// <returns></returns>
        private static bool CheckValue(MethodInfo tryParse, string textValue)
        {
            // parameters[1] receives the out value, and only the bool result is used.
            object[] parameters = new object[2];
            parameters[0] = textValue;
            //Tuning Note: Since "TryParse" for decimal data type doesnt accept a single "-" or "+" sign
            if (textValue.Equals("-") || textValue.Equals("+"))
            {
                // A lone sign becomes -1 or +1 so a number still being typed passes. For example,
                // "-" is checked as "-1".
                parameters[0] += "1";
            }

            // Invoke returns the TryParse result boxed, which is unboxed to bool.
            return (bool)tryParse.Invoke(null, parameters);
        }

        /// <summary>
        /// Lists the distinct values of one column as strings, sorted ascending and limited by
        /// rowFilter. A null table or unknown column returns an empty list.
        /// </summary>
        public static ArrayList GetFieldValueList(DataTable dataTable, string columnName, string rowFilter)
        {
            ArrayList fieldValueList = new ArrayList();
            if (dataTable != null && dataTable.Columns.Contains(columnName))
            {
                // Sorting and filtering a copy leaves the caller's table and its DefaultView
                // unchanged.
                DataTable tempDataTable = dataTable.Copy();
                tempDataTable.DefaultView.Sort = columnName + " ASC";
                tempDataTable.DefaultView.RowFilter = rowFilter;

                //Tuning Note: RowFilter property of the DefaultView class automatically makes a copy of the filtered results
                DataView dataView = tempDataTable.DefaultView;
                // ToTable with distinct set to true keeps one row per value, in the view's sorted
                // order.
                DataTable colValues = dataView.ToTable(true, columnName);

                Type cTyp = colValues.Columns[columnName].DataType;
                foreach (DataRow dr in colValues.Rows)
                {
                    if (cTyp.Equals(typeof(DateTime)))
                    {
                        // DateTime.MinValue, which CreateFilterCondition uses for an empty date,
                        // is listed as an empty string.
                        if (dr[columnName].Equals(DateTime.MinValue))
                        {
                            fieldValueList.Add(string.Empty);

                            continue;
                        }
                    }

                    fieldValueList.Add(dr[columnName].ToString());
                }
            }

            return fieldValueList;
        }
    }

    /// <summary>
    /// Event data for a closed dialog: the button that closed it and the selected values. Both are
    /// stored as given and exposed read-only.
    /// </summary>
    public class DialogClosedEventArgs : EventArgs
    {
        /// <summary>
        /// Protected so the derived class can assign them.
        /// </summary>
        protected MultiSelectDialog.Buttons m_ButtonClicked;
        protected ArrayList m_SelectedValues;

        public DialogClosedEventArgs(MultiSelectDialog.Buttons buttonClicked, ArrayList selectedValues)
        {
            m_ButtonClicked = buttonClicked;
            m_SelectedValues = selectedValues;
        }

        public MultiSelectDialog.Buttons ButtonClicked
        {
            get
            {
                return m_ButtonClicked;
            }
        }

        public ArrayList SelectedValues
        {
            get
            {
                return m_SelectedValues;
            }
        }
    }

    /// <summary>
    /// The MultiSelectDlgClosedEventArgs holds public properties that are used when the modal dialog closes.
    /// </summary>
    public class MultiSelectDlgClosedEventArgs : DialogClosedEventArgs
    {
        /// <summary>
        /// Passes both values to the base constructor and adds no data of its own.
        /// </summary>
        public MultiSelectDlgClosedEventArgs(MultiSelectDialog.Buttons buttonClicked, ArrayList selectedValues)
            : base(buttonClicked, selectedValues)
        {
            m_ButtonClicked = buttonClicked;
            m_SelectedValues = selectedValues;
        }
    }
}
