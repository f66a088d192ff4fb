/*
 * Keeps each table as a recordset XML file under the XmlPath folder and serves it through the data
 * access layer interface by reading the whole file into a DataTable, filtering rows in memory and
 * writing the full table back on save. A table can also be split into numbered section files, with
 * subclasses supplying the section count and the per-section filter expressions. Reads go through
 * GetData or GetSectionedData, and if a section file is missing they fall back to the unsectioned
 * file filtered by that section's expression. SaveChanges and CopyBulk merge changed rows into the
 * stored data and rewrite whole files, while the transaction methods only toggle a flag.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using Galdalin.CommonLibrary.Infrastructure.Sync.Pattern;
using Galdalin.CommonLibrary.Data;

namespace Galdalin.CommonLibrary.Infrastructure.Sync.DataAccessLayer {
    public abstract class RecordsetXmlDataAccessLayer : IDataAccessLayer {
        /// <summary>
        /// Folder holding the recordset files; every path is combined from it at call time, so
        /// changing it redirects later reads and writes.
        /// </summary>
        public string XmlPath;

        /// <summary>
        /// Only set and cleared by the transaction methods; SaveChanges writes files directly
        /// without reading it.
        /// </summary>
        private bool _transactionStarted;

        protected abstract string GetRecordsetXmlFileName(string tableName);
        protected abstract List<string> GetPrimaryKeyColumnNames(string tableName);

        public bool TransactionStarted {
            get { return _transactionStarted; }
        }

        protected RecordsetXmlDataAccessLayer(string xmlPath) {
            XmlPath = xmlPath;
        }

        public void Dispose() {
            // nothing to do
        }

        public string ComputerName {
            get { return "XML"; }
        }

        public string DatabaseName {
            get { return XmlPath; }
        }

        public void Connect() {
            // nothing to do
        }

        public void BeginTransaction() {
            _transactionStarted = true;
        }

        public void CommitTransaction() {
            _transactionStarted = false;
        }

        public void RollbackTransaction() {
            _transactionStarted = false;
        }

        /// <summary>
        /// Joins column/value pairs and expressions with AND, e.g. {Id: 5} plus "Name = 'x'" gives
        /// "Id = 5 AND (Name = 'x') AND ", and removing the last four characters leaves "Id = 5 AND
        /// (Name = 'x') ". Values are inserted as raw text, so string values must already be
        /// quoted. A null or empty subset gives "", which DataTable.Select treats as no filter.
        /// </summary>
        private string BuildSubsetFilter(ISubsetPattern subset) {
            var result = new StringBuilder();

            // Expressions containing "SELECT " in any letter case are left out of the filter.
            var filterGroups = subset?.Expressions.Where(e => !e.ToUpper().Contains("SELECT ")).ToList() ?? new List<string>();
            if (subset != null && (subset.ColumnValues.Any() || filterGroups.Any())) {
                foreach (var pair in subset.ColumnValues) {
                    result.AppendFormat("{0} = {1} AND ", pair.Key, pair.Value);
                }
                foreach (var filterGroup in filterGroups) {
                    result.AppendFormat("({0}) AND ", filterGroup);
                }
                result.Remove(result.Length - 4, 4);
            }

            return result.ToString();
        }

        /// <summary>
        /// Builds a DataTable sort string, e.g. ["A", "B"] gives "A, B, " and then "A, B" after the
        /// trailing separator is removed; null or empty gives "", meaning no sort.
        /// </summary>
        private string BuildOrderBy(List<string> orderByColumns) {
            var result = new StringBuilder();

            if (orderByColumns != null && orderByColumns.Any()) {
                foreach (var column in orderByColumns) {
                    result.AppendFormat("{0}, ", column);
                }
                result.Remove(result.Length - 2, 2);
            }

            return result.ToString();
        }

        /// <summary>
        /// Copies rows into a schema clone in sorted order; a null table passes through as null.
        /// </summary>
        private DataTable OrderData(DataTable unorderedData, List<string> orderByColumns) {
            DataTable result = null;

            if (unorderedData != null) {
                result = unorderedData.Clone();

                foreach (var row in unorderedData.Select(@"", BuildOrderBy(orderByColumns))) {
                    result.ImportRow(row);
                }

                result.AcceptChanges();
            }

            return result;
        }

        /// <summary>
        /// Inserts the section number before the extension, e.g. "Orders.srs" with section 2
        /// becomes "Orders_2.srs"; a name without ".srs" is returned unchanged.
        /// </summary>
        private string GetRecordsetXmlFileName(string tableName, int section) {
            return GetRecordsetXmlFileName(tableName).Replace(".srs", string.Format("_{0}.srs", section));
        }

        private void SetPrimaryKey(string tableName, DataTable table) {
            // Key columns are looked up by name in the loaded table, so the subclass's names must
            // match the file's column names.
            table.PrimaryKey = GetPrimaryKeyColumnNames(tableName).Select(pkcn => table.Columns[pkcn]).ToArray();
        }

        /// <summary>
        /// Filters a section file like GetData but does not sort; GetData orders the result
        /// afterwards.
        /// </summary>
        private DataTable GetSectionedData(string tableName, ISubsetPattern subset, DataTable filter, int section) {
            DataTable result;
            var filePath = Path.Combine(XmlPath, GetRecordsetXmlFileName(tableName, section));
            if (File.Exists(filePath)) {
                var unfilteredTable = new DataTable(tableName);

                unfilteredTable.ReadRecordsetXml(filePath, false);

                SetPrimaryKey(tableName, unfilteredTable);

                var filteredTable = unfilteredTable.Clone();
                var rows = unfilteredTable.Select(BuildSubsetFilter(subset));
                // Keeps only rows whose values in the filter's key columns match a row of the
                // filter table; a filter without a primary key is ignored because Rows.Contains
                // needs one.
                if (filter != null && filter.PrimaryKey.Any()) {
                    rows = rows.Where(r => filter.Rows.Contains(filter.PrimaryKey.Select(c => r[c.ColumnName]).ToArray())).ToArray();
                }

                // PostExpression runs last, on rows already narrowed by the Select expression and
                // the key filter.
                if (subset?.PostExpression != null) {
                    rows = rows.Where(r => subset.PostExpression(r)).ToArray();
                }

                foreach (var row in rows) {
                    filteredTable.ImportRow(row);
                }

                filteredTable.AcceptChanges();

                result = filteredTable;
            } else {
                // If the section file is absent, the unsectioned file is read instead and narrowed
                // by the section's filter expression, so a table not yet split can still be read
                // one section at a time. The subset's column values become part of that expression
                // string.
                var subsetPattern = new SubsetPattern();
                var subsetFilter = BuildSubsetFilter(subset);
                if (!string.IsNullOrWhiteSpace(subsetFilter)) subsetPattern.AddExpression(subsetFilter);
                // An empty subset filter is not added as an expression here; the caller's
                // PostExpression is kept.
                subsetPattern.AddExpression(GetSectionFilter(tableName, section));
                subsetPattern.PostExpression = subset?.PostExpression;
                result = GetData(tableName, subsetPattern, filter, null);
            }

            return result;
        }

        /// <summary>
        /// Returns null when the table's file (or both section and unsectioned files) is missing.
        /// With a section, sorting happens after filtering; otherwise Select filters and sorts in
        /// one call.
        /// </summary>
        public DataTable GetData(string tableName, ISubsetPattern subset = null, DataTable filter = null, List<string> orderByColumns = null, int? section = null) {
            DataTable result;

            if (section != null) {
                var table = GetSectionedData(tableName, subset, filter, section.Value);
                result = OrderData(table, orderByColumns);
            } else {
                var filePath = Path.Combine(XmlPath, GetRecordsetXmlFileName(tableName));
                if (File.Exists(filePath)) {
                    var unfilteredTable = new DataTable(tableName);
                    unfilteredTable.ReadRecordsetXml(filePath, false);

                    SetPrimaryKey(tableName, unfilteredTable);

                    var filteredTable = unfilteredTable.Clone();
                    var rows = unfilteredTable.Select(BuildSubsetFilter(subset), BuildOrderBy(orderByColumns));
                    if (filter != null && filter.PrimaryKey.Any()) {
                        rows = rows.Where(r => filter.Rows.Contains(filter.PrimaryKey.Select(c => r[c.ColumnName]).ToArray())).ToArray();
                    }

                    if (subset?.PostExpression != null) {
                        rows = rows.Where(r => subset.PostExpression(r)).ToArray();
                    }

                    foreach (var row in rows) {
                        filteredTable.ImportRow(row);
                    }

                    // Makes every returned row Unchanged, so later edits by the caller show up as
                    // Added, Modified or Deleted for SaveChanges.
                    filteredTable.AcceptChanges();

                    result = filteredTable;
                } else {
                    result = null;
                }
            }

            return result;
        }

        /// <summary>
        /// Drops every column that is neither named in comparisonColumns (case-insensitive) nor
        /// part of the primary key, e.g. columns Id (key), Name and Price with ["price"] leave Id
        /// and Price, so rows stay matchable by key.
        /// </summary>
        public DataTable GetComparisonData(string tableName, List<string> comparisonColumns, ISubsetPattern subset, List<string> orderByColumns, int? section) {
            DataTable result;

            var data = GetData(tableName, subset, null, orderByColumns, section);
            if (data != null) {
                var nonComparisonColumnsFound = new List<DataColumn>();
                // Columns are collected first and removed afterwards, because removing from the
                // collection while enumerating it would throw.
                foreach (DataColumn column in data.Columns) {
                    if (comparisonColumns.All(c => String.Compare(c, column.ColumnName, StringComparison.CurrentCultureIgnoreCase) != 0) && !data.PrimaryKey.Contains(column)) {
                        nonComparisonColumnsFound.Add(column);
                    }
                }

                foreach (var nonComparisonColumn in nonComparisonColumnsFound) {
                    data.Columns.Remove(nonComparisonColumn);
                }

                data.AcceptChanges();

                result = data;
            } else {
                result = null;
            }

            return result;
        }

        /// <summary>
        /// The default of 1 makes SaveChanges use the single-file path; subclasses that section a
        /// table must also override GetSectionFilter.
        /// </summary>
        public virtual int GetSectionCount(string tableName, ISubsetPattern subset) {
            return 1;
        }

        protected virtual string GetSectionFilter(string tableName, int section) {
            throw new InvalidOperationException("Attempted to get a section filter for table" + tableName + ", which isn't sectionable.");
        }

        public DataTable GetSchema(string tableName) {
            string filename = Path.Combine(XmlPath, GetRecordsetXmlFileName(tableName));
            if (!File.Exists(filename)) return null;

            // Only the schema is read, and the primary key is set as for data reads.
            var table = new DataTable(tableName);

            table.ReadRecordsetXmlSchema(filename);

            SetPrimaryKey(tableName, table);

            return table;
        }

        public void SaveChanges(string tableName, DataTable table) {
            // Nothing is written unless at least one row is Added, Modified or Deleted.
            if (table.Rows.OfType<DataRow>().Any(dr => dr.RowState == DataRowState.Deleted || dr.RowState == DataRowState.Modified || dr.RowState == DataRowState.Added)) {
                int sectionCount = GetSectionCount(tableName, null);
                if (sectionCount == 1) {
                    // Loads the whole stored table, with its primary key set, so changed rows can
                    // be matched by key.
                    DataTable storedTable = GetData(tableName, new SubsetPattern(),null,new List<string>());
                    if (storedTable != null)
                    {
                        if (
                            table.Rows.OfType<DataRow>()
                                .Any(dr => dr.RowState == DataRowState.Deleted || dr.RowState == DataRowState.Modified)) {
                            // Merge matches rows by primary key: modified rows overwrite stored
                            // values, and deleted rows mark stored rows deleted, which
                            // AcceptChanges then removes.
                            DataTable changedRows = table.GetChanges() ?? new DataTable(tableName);
                            storedTable.Merge(changedRows);
                        }
                        else
                        {
                            // With only Added rows, each is appended by value; a key already
                            // stored makes Rows.Add throw because the primary key is set.
                            for (int cnt = 0; cnt < table.Rows.Count; cnt++)
                            {
                                if (table.Rows[cnt].RowState == DataRowState.Added) storedTable.Rows.Add(table.Rows[cnt].ItemArray);
                            }
                        }

                        storedTable.AcceptChanges();
                    }
                    else
                    {
                        // With no stored file, the caller's table itself is accepted and written,
                        // so its deleted rows are dropped and its row states are reset.
                        table.AcceptChanges();
                        storedTable = table;
                    }

                    string filePath = Path.Combine(XmlPath, GetRecordsetXmlFileName(tableName));
                    storedTable.WriteRecordsetXml(filePath);
                } else {
                    DataTable changedData = table.GetChanges() ?? new DataTable(tableName);
                    for (int section = 0; section < sectionCount; section++) {
                        // Select skips deleted rows, so this holds only added and modified rows of
                        // this section, while deleted rows are taken in full for every section.
                        // Any deletion therefore rewrites every section's file.
                        var updateData = changedData.Select(GetSectionFilter(tableName, section));
                        var deletedRowsInSectionChanges = changedData.GetChanges(DataRowState.Deleted);
                        if (updateData.Length == 0 && (deletedRowsInSectionChanges == null || !deletedRowsInSectionChanges.Rows.OfType<DataRow>().Any(dr => dr.RowState == DataRowState.Deleted))) {
                            continue;
                        }

                        var changes = table.Clone();
                        foreach (var row in updateData) {
                            changes.ImportRow(row);
                        }

                        // Starts from the section's stored rows, or an empty schema copy when
                        // neither a section file nor an unsectioned file exists.
                        var recordset = GetSectionedData(tableName, null, null, section) ?? table.Clone();
                        if (deletedRowsInSectionChanges != null) {
                            if (deletedRowsInSectionChanges.Rows.OfType<DataRow>().Any(dr => dr.RowState == DataRowState.Deleted)) {
                                recordset.Merge(deletedRowsInSectionChanges);
                            }
                        }
                        if (changes.Rows.OfType<DataRow>().Any(dr => dr.RowState == DataRowState.Modified)) {
                            recordset.Merge(changes);
                        } else {
                            foreach (DataRow row in changes.Rows) {
                                recordset.ImportRow(row);
                            }
                        }
                        recordset.AcceptChanges();

                        var filePath = Path.Combine(XmlPath, GetRecordsetXmlFileName(tableName, section));
                        recordset.WriteRecordsetXml(filePath);
                    }
                }
            }
        }

        /// <summary>
        /// Any non-null section, or more rows than the table's threshold, splits the stored table
        /// into section files before the rows are saved.
        /// </summary>
        public void CopyBulk(string tableName, DataTable table, int? section = null) {
            if (section != null || table.Rows.Count > GetSectionAtRowCount(tableName)) {
                SectionTable(tableName, table);
            }

            var addedRowsTable = table.Clone();
            // Every row is re-added by value, so all of them are Added whatever state they had,
            // and SaveChanges appends them.
            for (int cnt = 0; cnt < table.Rows.Count; cnt++)
            {
                addedRowsTable.Rows.Add(table.Rows[cnt].ItemArray);
            }

            SaveChanges(tableName, addedRowsTable);
        }

        /// <summary>
        /// At Int32.MaxValue no row count can exceed the threshold, so only a non-null section
        /// argument causes sectioning.
        /// </summary>
        protected virtual int GetSectionAtRowCount(string tableName) {
            // make it the maximum value possible.
            return Int32.MaxValue;
        }

        protected virtual int GetSectionCountWhenSectioned(string tableName) {
            // the underlying repository is not actually sectioned yet.
            return 1;
        }

        private void SectionTable(string tableName, DataTable changesTable) {
            // Reads the unsectioned file; when it exists, each section's rows are written to their
            // own file and the unsectioned file is then deleted.
            DataTable table = GetData(tableName,null,null,null);
            if (table != null)
            {
                for (int section = 0; section < GetSectionCountWhenSectioned(tableName); section++)
                {
                    var data = table.Select(GetSectionFilter(tableName, section));
                    // Sections with no matching rows get no file.
                    if (data.Length != 0)
                    {
                        var changes = table.Clone();
                        foreach (var row in data)
                        {
                            changes.ImportRow(row);
                        }

                        var filePath = Path.Combine(XmlPath, GetRecordsetXmlFileName(tableName, section));
                        changes.WriteRecordsetXml(filePath);
                    }
                }
                File.Delete(Path.Combine(XmlPath, GetRecordsetXmlFileName(tableName)));
            }
            else {
                if (changesTable != null) {
                    // With no stored data, an empty section 0 file with the incoming schema is
                    // created if absent, so later reads find a section file.
                    var filePath = Path.Combine(XmlPath, GetRecordsetXmlFileName(tableName, 0));
                    if (!File.Exists(filePath)) changesTable.Clone().WriteRecordsetXml(filePath);
                }
            }
        }

        /// <summary>
        /// Rewrites the unsectioned file in the schema from the other layer; it does nothing when
        /// that file does not exist.
        /// </summary>
        public void UpdateSchema(IDataAccessLayer schemaProviderDataAccessLayer, string tableName) {
            var filename = Path.Combine(XmlPath, GetRecordsetXmlFileName(tableName));
            if (File.Exists(filename)) {
                var table = GetData(tableName, null, null, null);
                var newTableSchema = schemaProviderDataAccessLayer.GetSchema(tableName);
                // Columns that are not nullable in the new schema and absent from the old one
                // (case-insensitive) need a default in every row.
                var newTableSchemaNotNullableColumns = newTableSchema.Columns.OfType<DataColumn>().Where(c => !c.AllowDBNull && table.Columns.OfType<DataColumn>().All(oc => String.Compare(oc.ColumnName, c.ColumnName, StringComparison.CurrentCultureIgnoreCase) != 0)).ToList();
                foreach (DataRow row in table.Rows) {
                    DataRow newTableRow = newTableSchema.NewRow();
                    foreach (DataColumn column in table.Columns) {
                        // Each old value is copied into the column of the same name in the new
                        // schema; a column removed from the new schema is skipped.
                        if (!newTableSchema.Columns.Contains(column.ColumnName)) continue;
                        newTableRow[column.ColumnName] = row[column];
                    }
                    foreach (DataColumn column in newTableSchemaNotNullableColumns) {
                        // An unsupported type throws here, before the file is written, so the old
                        // file stays as it was; a table with no rows never reaches this call.
                        newTableRow[column] = GetDefaultValueForNotNullableColumn(tableName, column);
                    }
                    newTableSchema.Rows.Add(newTableRow);
                }
                newTableSchema.AcceptChanges();
                newTableSchema.WriteRecordsetXml(filename);
            }
        }

        /// <summary>
        /// Chooses a default by the column's type name, e.g. a new non-nullable Int32 column gets 0
        /// and a DateTime column gets 1900-01-01 01:01:01 UTC; any type not listed throws
        /// NotSupportedException.
        /// </summary>
        protected virtual object GetDefaultValueForNotNullableColumn(string tableName, DataColumn column) {
            switch (column.DataType.ToString()) {
                // Numeric Types
                case "System.Byte":
                case "System.Int16":
                case "System.Int32":
                case "System.Int64":
                case "System.Decimal":
                case "System.Double":
                    return 0;
                // DateTime
                case "System.DateTime":
                    return new DateTime(1900, 1, 1, 1, 1, 1, DateTimeKind.Utc);
                // Strings
                case "System.String":
                    return string.Empty;
                case "System.Guid":
                    return Guid.Empty;
                // Binary
                case "System.Byte[]":
                    return new byte[]{};
                // Boolean
                case "System.Boolean":
                    return false;
                default:
                    throw new NotSupportedException($"{column.DataType} is not supported for schema upgrade");
            }
        }
    }
}
