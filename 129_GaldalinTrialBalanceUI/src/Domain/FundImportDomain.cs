using Autofac;
using Infragistics.Win.UltraWinGrid;
using Galdalin.CommonLibrary.CommonClasses;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Enums;
using Galdalin.TrialBalance.DAL.Classes;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.UI.Helpers;
using PostSharp.Patterns.Diagnostics;
using System;
using System.Data;
using Galdalin.TrialBalance.BL.FileImport;
using System.Collections.Generic;
using System.Collections;
using Galdalin.TrialBalance.DAL;
using System.Linq;
using System.Windows.Forms;

namespace Galdalin.TrialBalance.UI.Domain
{
    public class FundImportDomain
    {
        /// <summary>
        /// Aligns the table with the grid
        /// Removes Extra columns
        /// Add hidden columns -> Error and Sequence
        /// trims each cell to max allowed length
        /// </summary>
        /// <param name="table"></param>
        [Log(AttributeExclude = true)]
        public static void FormatTableForImport(DataTable table)
        {
            try
            {
                // Update Fund Import Headers - Update the column names in the import table with the data grid column names
                FormatTableColumnForImport(table, 0, "Fund Index");
                FormatTableColumnForImport(table, 1, "Fund Description");
                FormatTableColumnForImport(table, 2, "Fund Type Index");
                FormatTableColumnForImport(table, 3, "Fund Type Description");
                FormatTableColumnForImport(table, 4, "Fund SubType Index");
                FormatTableColumnForImport(table, 5, "Fund SubType Description");

                int displayOrder = 0;
                using (new FunctionTimer())
                {
                    // Remove  extra columns
                    while (table.Columns.Count > 6)
                    {
                        // Extra columns are removed before "errors" and "Sequence" are added, so
                        // those two always land at indexes 6 and 7. The row[7] assignment below
                        // and RemoveErrorColumnFromTable depend on this order.
                        table.Columns.Remove(table.Columns[6]);
                    }

                    // Fields are not case-sensitive
                    table.CaseSensitive = false;

                    // Add error tracking column ('errors') and 'Sequence
                    table.Columns.Add(new DataColumn("errors", typeof(object)));
                    table.Columns.Add(new DataColumn("Sequence", typeof(Int32)));

                    // Truncate data to ensure that we are only importing clean data
                    foreach (DataRow row in table.Rows)
                    {
                        // The cell is cut to its maximum length before it is trimmed, so leading
                        // spaces count toward the limit. For example, "  ABCDEFGHIJ" is cut to "
                        // ABCDEFGH" and then trimmed to "ABCDEFGH". Indexes take at most 10
                        // characters and descriptions at most 250.
                        row[0] = row[0].ToString().Substring(0, Math.Min(10, row[0].ToString().Length)).Trim();
                        row[1] = row[1].ToString().Substring(0, Math.Min(250, row[1].ToString().Length)).Trim();
                        row[2] = row[2].ToString().Substring(0, Math.Min(10, row[2].ToString().Length)).Trim();
                        row[3] = row[3].ToString().Substring(0, Math.Min(250, row[3].ToString().Length)).Trim();
                        row[4] = row[4].ToString().Substring(0, Math.Min(10, row[4].ToString().Length)).Trim();
                        row[5] = row[5].ToString().Substring(0, Math.Min(250, row[5].ToString().Length)).Trim();
                        // Preserve row ordering from import table
                        row[7] = displayOrder++;
                    }
                }
            }
            catch (Exception exception)
            {               
                throw;
            }
        }

        /// <summary>
        /// Formats/Updates column name in the import table with the value in the grid
        /// </summary>
        /// <param name="table">import file data table</param>
        /// <param name="column">index of the column</param>
        /// <param name="header">value in the grid</param>
        private static void FormatTableColumnForImport(DataTable table, int column, string header)
        {
            try
            {
                if (table.Columns.Count < column + 1)
                {
                    // Columns.Add appends a column with a default name at the end. A file with
                    // fewer than six columns is padded this way, so indexes 0 to 5 always exist
                    // before they are renamed.
                    table.Columns.Add();
                }

                table.Columns[column].ColumnName = header;
            }
            catch (Exception exception)
            {             
                throw;
            }
        }

        /// <summary>
        /// Validates Fund import table
        /// </summary>
        /// <param name="table"></param>
        [Log(AttributeExclude = true)]
        public static void ValidateTable(DataTable table)
        {
            try
            {
                long tableRowCount = 0;
                using (new FunctionTimer())
                {
                    HashSet<object> duplicateHashTable = new HashSet<object>();
                    //  Determines the grid Code Text duplicates
                    duplicateHashTable = GetDuplicateHashSetTable(table, "Fund Index");

                    // Iterate through each row of the import table and validate the contents in each row
                    tableRowCount = table.Rows.Count;
                    for (int row = 0; row < tableRowCount; row++)
                    {
                            // Each row is truncated and trimmed again here, so values edited in
                            // the grid after formatting still keep the length limits.
                            ValidateRow(table, row, duplicateHashTable);
                    }
                }
            }
            catch (Exception exception)
            {              
                throw;
            }
        }

        /// <summary>
        /// returns the list of duplicate values in datatable and a given column name
        /// </summary>
        /// <param name="dTable"></param>
        /// <param name="colName"></param>
        /// <returns></returns>
        [Log(AttributeExclude =true)]
        public static ArrayList GetDuplicateList(DataTable dTable, string colName)
        {
            try
            {
                Hashtable hTable = new Hashtable();
                ArrayList duplicateList = new ArrayList();
                using (new FunctionTimer())
                {
                    //Add list of all the unique item value to hashtable, which stores combination of key, value pair. And add duplicate item value in arraylist.
                    foreach (DataRow drow in dTable.Rows)
                    {
                        // The key is always the first column, whatever colName is. The whole row
                        // is added for the second and each later occurrence, while the first
                        // occurrence is not listed.
                        if (hTable.Contains(drow[0]))
                            duplicateList.Add(drow); //Adding duplicate value.
                        else
                            hTable.Add(drow[0], string.Empty); //Note:  Add some value to avoid runtime error.
                    }
                }

                //Return list of duplicate item value.
                return duplicateList;
            }
            catch (Exception exception)
            {             
                throw;
            }
        }

        /// <summary>
        /// Returns the duplicates in a given data table
        /// </summary>
        /// <param name="dTable"></param>
        /// <param name="colName"></param>
        /// <returns></returns>
        [Log(AttributeExclude = true)]
        public static Hashtable GetDuplicateHashTable(DataTable dTable, string colName)
        {
            try
            {
                Hashtable hTable = new Hashtable();
                Hashtable duplicateHashTable = new Hashtable();
                using (new FunctionTimer())
                {
                    //Adding column values to an hash tables. Looking for duplicates in here
                    foreach (DataRow dataRow in dTable.Rows)
                    {
                        if (hTable.Contains(dataRow[colName]))
                        {
                            // Each duplicated value is stored once, however many times it repeats.
                            if (!duplicateHashTable.Contains(dataRow[colName]))
                                duplicateHashTable.Add(dataRow[colName], string.Empty);
                        }
                        else
                        {
                            hTable.Add(dataRow[colName], string.Empty);
                        }
                    }
                }
                return duplicateHashTable;
            }
            catch (Exception exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Returns the duplicates in a given data table for given column name
        /// </summary>
        /// <param name="dTable"></param>
        /// <param name="colName"></param>
        /// <returns></returns>
        [Log(AttributeExclude = true)]
        public static HashSet<object> GetDuplicateHashSetTable(DataTable dTable, string colName)
        {
            try
            {
                HashSet<object> hTable = new HashSet<object>();
                HashSet<object> duplicateHashTable = new HashSet<object>();
                using (new FunctionTimer())
                {
                    //Adding column values to an hash tables. Looking for duplicates in here
                    foreach (DataRow dataRow in dTable.Rows)
                    {
                        // Values are added as strings. ValidateRow looks them up with the string
                        // fund index, so the lookup is an exact, case-sensitive match. Each
                        // repeated value is stored once, and every row holding it, including the
                        // first, is later flagged.
                        if (hTable.Contains(dataRow[colName]))
                        {
                            if (!duplicateHashTable.Contains(dataRow[colName]))
                                duplicateHashTable.Add(dataRow[colName].ToString());
                        }
                        else
                        {
                            hTable.Add(dataRow[colName].ToString());
                        }
                    }
                }
                return duplicateHashTable;
            }
            catch (Exception exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Validates one row of Fund import table
        /// </summary>
        /// <param name="table"></param>
        /// <param name="rowIndex"></param>
        /// <param name="duplicateHashTable"></param>
        [Log(AttributeExclude = true)]
        public static void ValidateRow(DataTable table, int rowIndex, HashSet<object> duplicateHashTable)
        {
            try
            {
                // Get the values in the import table row
                DataRow row = table.Rows[rowIndex];

                // Trim columns to max allowable length - fixes the number entry
                row[0] = row[0].ToString().Substring(0, Math.Min(10, row[0].ToString().Length)).Trim();
                row[1] = row[1].ToString().Substring(0, Math.Min(250, row[1].ToString().Length)).Trim();
                row[2] = row[2].ToString().Substring(0, Math.Min(10, row[2].ToString().Length)).Trim();
                row[3] = row[3].ToString().Substring(0, Math.Min(250, row[3].ToString().Length)).Trim();
                row[4] = row[4].ToString().Substring(0, Math.Min(10, row[4].ToString().Length)).Trim();
                row[5] = row[5].ToString().Substring(0, Math.Min(250, row[5].ToString().Length)).Trim();

                // Get the import cell fields. These are not translated to enums - we need to now type is fund type or subType and do special validation
                string fundIndex = row[0].ToString();
                string fundDescription = row[1].ToString();
                string fundTypeIndex = row[2].ToString();
                string fundTypeDescription = row[3].ToString();
                string fundSubTypeIndex = row[4].ToString();
                string fundSubTypeDescription = row[5].ToString();

                int dupCount = 0;

                // Check for duplicates
                if (duplicateHashTable.Contains(fundIndex)) 
                    dupCount++;

                // Now start validation

                // Fund Index - validate against length
                if (fundIndex.Length == 0)
                    InsertValidationError(row, 0, FundImportValidationError.TESeriesImportMissingRequiredField);
                else
                {
                    // Only one error is kept per column, and the first one inserted wins. An
                    // invalid character therefore hides a duplicate error on the same cell, and
                    // ValidateDuplicates skips such values as well.
                    if (InvalidCharacters.IsContainInvalidCharacters(fundIndex, InvalidCharacters.AllInvalidCharacters[InvalidCharacters.TBField.TrialBalanceFundIndex]) == true)
                        InsertValidationError(row, 0, FundImportValidationError.TESeriesImportInvalidCharacter);
                    else if (dupCount >= 1)
                        InsertValidationError(row, 0, FundImportValidationError.TESeriesImportDuplicateEntryInFile);
                }

                // Fund Description - Validate against length only
                if (fundDescription.Length == 0)
                    InsertValidationError(row, 1, FundImportValidationError.TESeriesImportMissingRequiredField);
                else
                {
                    if (InvalidCharacters.IsContainInvalidCharacters(fundDescription, InvalidCharacters.AllInvalidCharacters[InvalidCharacters.TBField.TrialBalanceFundDescription]) == true)
                        InsertValidationError(row, 1, FundImportValidationError.TESeriesImportInvalidCharacter);
                }

                // Fund Type Index - validate against existing fund type index
                if (fundTypeIndex.Length == 0)
                {
                    // A fund with all four type and subtype fields empty is valid and counts as a
                    // "none" type. As soon as any of them has a value, the type index is required.
                    if (fundTypeDescription.Length != 0 || fundSubTypeIndex.Length != 0 || fundSubTypeDescription.Length != 0)
                        InsertValidationError(row, 2, FundImportValidationError.TESeriesImportMissingFundType);
                }
                else
                {
                    if (InvalidCharacters.IsContainInvalidCharacters(fundTypeIndex, InvalidCharacters.AllInvalidCharacters[InvalidCharacters.TBField.TrialBalanceFundTypeIndex]) == true)
                        InsertValidationError(row, 2, FundImportValidationError.TESeriesImportInvalidFundType);
                }

                // Fund Type Description
                if (fundTypeDescription.Length == 0)
                {
                    // This applies the same rule to the type description: the type index and
                    // description must appear together whenever a type or subtype is given.
                    if (fundTypeIndex.Length != 0 || fundSubTypeIndex.Length != 0 || fundSubTypeDescription.Length != 0)
                        InsertValidationError(row, 3, FundImportValidationError.TESeriesImportMissingFundType);
                }
                else
                {
                    if (InvalidCharacters.IsContainInvalidCharacters(fundTypeDescription, InvalidCharacters.AllInvalidCharacters[InvalidCharacters.TBField.TrialBalanceFundTypeDescriptionAlt]) == true)
                        InsertValidationError(row, 3, FundImportValidationError.TESeriesImportInvalidFundType);
                }

                // Fund SubType Index
                if (fundSubTypeIndex.Length == 0)
                {
                    // could only error out if the subtype description has value
                    if(fundSubTypeDescription.Length != 0 )
                        InsertValidationError(row, 4, FundImportValidationError.TESeriesImportMissingFundSubType);

                }
                else
                {
                    if (InvalidCharacters.IsContainInvalidCharacters(fundSubTypeIndex, InvalidCharacters.AllInvalidCharacters[InvalidCharacters.TBField.TrialBalanceFundSubTypeIndex]) == true)
                        InsertValidationError(row, 4, FundImportValidationError.TESeriesImportInvalidFundSubType);
                }

                // Fund SubType Description
                if (fundSubTypeDescription.Length == 0)
                {
                    // The subtype index and description are required together. A subtype given
                    // without a type is reported on the type columns, not here.
                    if (fundSubTypeIndex.Length != 0 )
                        InsertValidationError(row, 5, FundImportValidationError.TESeriesImportMissingFundSubType);

                }
                else
                {
                    if (InvalidCharacters.IsContainInvalidCharacters(fundSubTypeDescription, InvalidCharacters.AllInvalidCharacters[InvalidCharacters.TBField.TrialBalanceFundSubTypeDescription]) == true)
                        InsertValidationError(row, 5, FundImportValidationError.TESeriesImportInvalidFundSubType);
                }
            }
            catch (Exception exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Validates for multiple occurance of same Fund index in table having separate type and subtype
        /// </summary>
        /// <param name="table"></param>
        [Log(AttributeExclude = true)]
        public static void ValidateDuplicates(DataTable table)
        {
            try
            {
                using (new FunctionTimer())
                {
                    // Duplicate flags are recalculated over the whole table because editing one
                    // row can create or resolve a duplicate in other rows. The old duplicate
                    // errors on column 0 are cleared first. Other errors stay, and a row whose
                    // dictionary becomes empty keeps an empty dictionary rather than DBNull.
                    EnumerableRowCollection<DataRow> errorRow = table.AsEnumerable().Where(row => row["errors"].GetType() != typeof(System.DBNull));

                    foreach (DataRow row in errorRow)
                    {
                        var errorDictionary = (Dictionary<int, FundImportValidationError>)row["errors"];
                        FundImportValidationError duplicateFundIndexRowError;
                        if (errorDictionary.TryGetValue(0, out duplicateFundIndexRowError) && duplicateFundIndexRowError == FundImportValidationError.TESeriesImportDuplicateEntryInFile)
                        {
                            errorDictionary.Remove(0);
                        }
                    }

                    // handle duplicates
                    var query = table.AsEnumerable().GroupBy(row => row.Field<string>("Fund Index")).Where(grp => grp.Count() > 1).Select(grp => grp.Key);
                 
                    foreach (string duplicate in query)
                    {
                        // Empty or invalid indexes already carry their own column 0 error, so they
                        // are not also marked as duplicates.
                        if (duplicate.Length == 0 || InvalidCharacters.IsContainInvalidCharacters(duplicate, InvalidCharacters.AllInvalidCharacters[InvalidCharacters.TBField.TrialBalanceFundIndex]) == true)
                            continue;
                       
                        // Because this comparison ignores case, rows that differ from the group
                        // key only in case are flagged along with the group.
                        var duplicateFundIndexRows = table.AsEnumerable().Where(duplicateFundIndexRow => string.Compare((string)duplicateFundIndexRow ["Fund Index"], duplicate, true) == 0);

                        foreach (var duplicateFundIndexRow in duplicateFundIndexRows)
                        {
                            InsertValidationError(duplicateFundIndexRow, 0, FundImportValidationError.TESeriesImportDuplicateEntryInFile);
                        }
                    }
                }
            }
            catch (Exception exception)
            {
               throw;
            }
        }

        /// <summary>
        /// Add error to error dictionary if it doesn't already exist
        /// </summary>
        /// <param name="row"></param>
        /// <param name="column"></param>
        /// <param name="error"></param>
        [Log(AttributeExclude = true)]
        private static void InsertValidationError(DataRow row, int column, FundImportValidationError error)
        {
            try
            {
                // Initialize collection if empty
                if (row["errors"].GetType() == typeof(System.DBNull))
                    row["errors"] = new Dictionary<int, FundImportValidationError>();

                // insert row if it doesn't exist
                var errorDictionary = (Dictionary<int, FundImportValidationError>)row["errors"];
                // The first error recorded for a column is kept, and later errors for the same
                // column are dropped. This makes the order of checks in ValidateRow decide which
                // message is shown.
                if (!errorDictionary.ContainsKey(column))
                    errorDictionary.Add(column, error);
            }
            catch (Exception exception)
            {             
                throw;
            }
        }

        /// <summary>
        /// This method can be used to remove the errors column from the final import table
        /// </summary>
        /// <param name="importDataTable"></param>
        [Log(AttributeExclude = true)]
        private static void RemoveErrorColumnFromTable(DataTable importDataTable)
        {
            try
            {
                // Index 6 is the "errors" column only while FormatTableForImport's layout holds:
                // six data columns, then "errors", then "Sequence". The "Sequence" column stays in
                // the table passed to the bulk import.
                importDataTable.Columns.Remove(importDataTable.Columns[6]);
            }
            catch (Exception exception)
            {             
                throw;
            }
        }

        /// <summary>
        /// Imports Funds
        /// </summary>
        [Log(AttributeExclude = true)]
        public static void ImportFundGrid(Int64 tbID, DataTable table, bool overWrite)
        {
            try
            {
                DataHelper dataHelper = new DataHelper();
                // The trial balance is set on the helper before any other helper call, since the
                // later calls work within that trial balance.
                dataHelper.SetTrialBalance(tbID);

                // Existing funds are deleted before the import when overwrite is set, so the bulk
                // import does not collide with them.
                dataHelper.DeleteFundIfOverwite(tbID, overWrite);

                // The errors column holds dictionaries that cannot be bulk saved, so it is removed
                // before the import. After this call the table is no longer in the validation
                // layout.
                RemoveErrorColumnFromTable(table);

                // If any row has no type index, a "none" fund type is inserted first, so those
                // funds have a type to reference.
                if (GetFundNoneTypeCount(table) > 0)
                {
                    dataHelper.CheckAndInsertNoneFundType(tbID);
                }

                dataHelper.ImportFundsByBulkUpdate(tbID, table);
            }
            catch (Exception exception)
            {               
                throw;
            }
        }

        [Log(AttributeExclude = true)]
        public static int GetFundCount(DataTable table)
        {
            try
            {
                // Every row is counted, including rows that still carry validation errors.
                int count = table.Rows.Count;

                return count;

            }
            catch (Exception exception)
            {               
                throw;
            }
        }

        [Log(AttributeExclude = true)]
        public static int GetFundTypeCount(DataTable table)
        {
            try
            {
                int noneTypeCount = 0; int fundTypeCount = 0;

                noneTypeCount = GetFundNoneTypeCount(table);

                // Distinct compares the cell values, so the empty "none" type counts as one extra
                // value. For example, type indexes "A", "B", "A" and "" give 3 distinct values,
                // and the method returns 2.
                fundTypeCount =
                     table.AsEnumerable().Select(r => r["Fund Type Index"]).Distinct().ToList().Count;

                // One is subtracted only when a "none" row exists. This removes the single
                // distinct empty value.
                if (noneTypeCount > 0 && fundTypeCount > 0 )
                {
                    fundTypeCount--;
                }

                return fundTypeCount;

            }
            catch (Exception exception)
            {               
                throw;
            }
        }

        [Log(AttributeExclude = true)]
        public static int GetFundSubtypeCount(DataTable table)
        {
            try
            {
                int noneSubTypeCount = 0; int fundSubTypeCount = 0;

                // create a new table with distinct fund type index and fund subtype index
                DataTable duplicatedTable = table.DefaultView.ToTable(true, new string[] { "Fund Type Index", "Fund SubType Index" });

                // This counts pairs that have an empty or null subtype, one for each distinct type
                // that has such a row.
                noneSubTypeCount = GetFundNoneSubTypeCount(duplicatedTable);

                // get count of distinct not null fund subtype index - this will remove all none rows
                fundSubTypeCount = (duplicatedTable).Select("[Fund SubType Index] is not null").Length;

                if (noneSubTypeCount > 0 && fundSubTypeCount > 0)
                {
                    // This also runs when every pair is a "none" pair, and the result is then 0.
                    fundSubTypeCount = fundSubTypeCount - noneSubTypeCount;
                }

                return fundSubTypeCount;

            }
            catch (Exception exception)
            {              
                throw;
            }
        }

        [Log(AttributeExclude = true)]
        public static int GetFundNoneTypeCount(DataTable table)
        {
            try
            {
                // Both null and empty strings count as "none", so this gives the same count before
                // and after formatting.
                int noneTypeCount = table.AsEnumerable().Where(row => string.IsNullOrEmpty(row.Field<string>("Fund Type Index"))).Count();

                return noneTypeCount;

            }
            catch (Exception exception)
            {             
                throw;
            }
        }

        [Log(AttributeExclude = true)]
        public static int GetFundNoneTextTypeCount(DataTable table)
        {
            try
            {
                // This matches only the literal text "None", with case, which is different from
                // the empty-index rule used in GetFundNoneTypeCount.
                return table.AsEnumerable().Where(row => row.Field<string>("Fund Type Index").Equals("None")).Count();

            }
            catch (Exception exception)
            {              
                throw;
            }
        }

        [Log(AttributeExclude = true)]
        public static int GetFundNoneSubTypeCount(DataTable table)
        {
            try
            {
                return table.AsEnumerable().Where(row => string.IsNullOrEmpty(row.Field<string>("Fund SubType Index"))).Count();
            }
            catch (Exception exception)
            {               
                throw;
            }
        }
    }
}
