/*
 * Stores DataSet tables as XML files in one folder behind IDataAccessLayer, using a file-based
 * transaction. Unsectioned tables are read once from XmlName.xml into CachedData by Load, then
 * queried and changed in memory. CommitTransaction writes the cache back and RollbackTransaction
 * discards it. A subclass can split a table into sections by overriding GetSectionCount,
 * GetSectionFilter, GetSectionAtRowCount and GetSectionCountWhenSectioned. Writes to sectioned
 * tables go to per-section " - UnCommitted" files that only commit renames into place. A section
 * read prefers the uncommitted file, then the committed file, then the cached table filtered to
 * that section.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.CommonLibrary.Infrastructure.Sync.Pattern;

namespace Galdalin.CommonLibrary.Infrastructure.Sync.DataAccessLayer
{
    /// <summary>
    /// The constructor is protected, so only subclasses create instances, and they supply the
    /// sectioning rules through the virtual members.
    /// </summary>
    public class XmlDataAccessLayer : IDataAccessLayer, IDisposable
    {
        #region Protected Fields

        /// <summary>
        /// Set by every write path and cleared by commit or rollback; commit writes files only when
        /// it is set.
        /// </summary>
        protected bool HasChanges = false;
        /// <summary>
        /// Set once Load has read the main file. Commit and rollback clear it, so the next read
        /// reloads from disk.
        /// </summary>
        protected bool Loaded = false;

        /// <summary>
        /// Holds only the unsectioned tables from XmlName.xml. Once SectionTable splits a table
        /// into files, that table is removed from here.
        /// </summary>
        protected DataSet CachedData = new DataSet();

        /// <summary>
        /// Base file name. The main file is XmlName.xml, and section files are
        /// XmlName_table_section.xml with an optional " - UnCommitted" suffix.
        /// </summary>
        protected string XmlName;
        protected string XmlPath;

        #endregion Protected Fields

        #region Private Fields

        /// <summary>
        /// Only a flag; reads and writes work the same whether or not a transaction is open.
        /// </summary>
        private bool _transactionStarted = false;

        #endregion Private Fields

        #region Public Properties

        public bool TransactionStarted
        {
            get
            {
                return _transactionStarted;
            }
        }

        #endregion Public Properties

        #region Constructors

        protected XmlDataAccessLayer(string xmlPath, string xmlName)
        {
            XmlPath = xmlPath;

            XmlName = xmlName;
        }

        #endregion Constructors

        #region Public Methods

        /// <summary>
        /// Disposes the cached DataSet and drops the reference to it.
        /// </summary>
        public void Dispose()
        {
            if (CachedData != null)
            {
                CachedData.Dispose();

                CachedData = null;
            }

            GC.SuppressFinalize(this);
        }

        #endregion Public Methods

        #region Public Properties

        // DB Access - this section is not applicable for non-DB Access Objects.

        public string ComputerName
        {
            get
            {
                // A fixed label, since there is no server behind this store.
                return "XML";
            }
        }

        public string DatabaseName
        {
            get
            {
                // Returns the folder path, which is what this store has in place of a database
                // name.
                return XmlPath;
            }
        }

        #endregion Public Properties

        #region Public Methods

        /// <summary>
        /// Does nothing; data is read lazily by Load on first use.
        /// </summary>
        public void Connect()
        {
        }

        /// <summary>
        /// Reads the main file only when Loaded is false, so repeated reads in one transaction
        /// reuse the cache. A missing file leaves the cache empty rather than failing.
        /// AcceptChanges marks the loaded rows Unchanged, so later GetChanges and row-state checks
        /// see only edits made after loading.
        /// </summary>
        protected virtual void Load()
        {
            if (!Loaded)
            {
                using (FunctionTimer timer = new FunctionTimer())
                {
                    CachedData.Tables.Clear();

                    if (File.Exists(Path.Combine(XmlPath, XmlName + ".xml")))
                    {
                        CachedData.ReadXml(Path.Combine(XmlPath, XmlName + ".xml"), XmlReadMode.ReadSchema);
                    }

                    CachedData.AcceptChanges();

                    Loaded = true;
                }
            }
        }

        #endregion Public Methods

        #region Public Methods

        /// <summary>
        /// A nested call only logs a warning. A single commit or rollback then ends the transaction
        /// for both levels.
        /// </summary>
        public void BeginTransaction()
        {
            if (_transactionStarted)
            {
                GaldalinTrace.WriteLine("***** WARNING: DETECTED NESTED TRANSACTION *****");
            }

            _transactionStarted = true;
        }

        /// <summary>
        /// Renaming happens first: each uncommitted section file replaces its committed file, with
        /// any existing committed file deleted before the move. For example, "Sync_Orders_2 -
        /// UnCommitted.xml" becomes "Sync_Orders_2.xml". The cache is then written to the main
        /// file, and it is cleared even when nothing changed.
        /// </summary>
        public void CommitTransaction()
        {
            _transactionStarted = false;

            if (HasChanges)
            {
                foreach (string unCommitedFileName in Directory.GetFiles(XmlPath, XmlName + "_* - UnCommitted.xml"))
                {
                    string committedFileName = unCommitedFileName.Replace(" - UnCommitted", string.Empty);

                    if (File.Exists(committedFileName))
                    {
                        File.Delete(committedFileName);
                    }

                    File.Move(unCommitedFileName, committedFileName);
                }

                CachedData.WriteXml(Path.Combine(XmlPath, XmlName + ".xml"), XmlWriteMode.WriteSchema);

                HasChanges = false;
            }

            CachedData.Tables.Clear();

            Loaded = false;
        }

        /// <summary>
        /// Clears the cache and deletes all uncommitted section files. Committed files are left as
        /// they were, so the next Load sees the last committed state.
        /// </summary>
        public void RollbackTransaction()
        {
            _transactionStarted = false;
            
            CachedData.Tables.Clear();

            foreach (string unCommitedFileName in Directory.GetFiles(XmlPath, XmlName + "_* - UnCommitted.xml"))
            {
                File.Delete(unCommitedFileName);
            }

            HasChanges = false;

            Loaded = false;
        }

        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// Builds a DataTable.Select expression that ANDs column equalities with bracketed
        /// expressions. Expressions that contain "SELECT " in any case are left out. Each column
        /// value is inserted exactly as given, so any quoting must already be part of the value.
        /// </summary>
        private string BuildSubsetFilter(ISubsetPattern subsetPattern)
        {
            StringBuilder sbFilter = new StringBuilder();

            List<string> expressionList = subsetPattern?.Expressions.Where(e => !e.ToUpper().Contains("SELECT ")).ToList() ?? new List<string>();

            if (subsetPattern != null)
            {
                if (subsetPattern.ColumnValues.Any() || expressionList.Any())
                {
                    foreach (KeyValuePair<string, string> keyValuePair in subsetPattern.ColumnValues)
                    {
                        sbFilter.AppendFormat("{0} = {1} AND ", keyValuePair.Key, keyValuePair.Value);
                    }

                    foreach (string expression in expressionList)
                    {
                        sbFilter.AppendFormat("({0}) AND ", expression);
                    }

                    // Trims the final "AND " (4 chars), leaving a trailing space. For example,
                    // {Id: 5} with "Price > 10" gives "Id = 5 AND (Price > 10) ". A null or empty
                    // subset gives "", which selects all rows.
                    sbFilter.Remove(sbFilter.Length - 4, 4);
                }
            }

            return sbFilter.ToString();
        }

        /// <summary>
        /// Joins columns into a Select sort string. For example, ["Name", "Id DESC"] gives "Name,
        /// Id DESC", and null or empty gives "", meaning no sorting.
        /// </summary>
        private string BuildOrderBy(List<string> orderByColumns)
        {
            StringBuilder sbOrderBy = new StringBuilder();

            if (orderByColumns != null && orderByColumns.Any())
            {
                foreach (string column in orderByColumns)
                {
                    sbOrderBy.AppendFormat("{0}, ", column);
                }

                sbOrderBy.Remove(sbOrderBy.Length - 2, 2);
            }

            return sbOrderBy.ToString();
        }

        /// <summary>
        /// Returns a new table with the same schema and the rows in sort order, or null when given
        /// null. An empty filter keeps every current row.
        /// </summary>
        private DataTable OrderData(DataTable unorderedData, List<string> orderByColumns)
        {
            DataTable orderedData = null;

            if (unorderedData != null)
            {
                orderedData = unorderedData.Clone();

                foreach (DataRow dr in unorderedData.Select("", BuildOrderBy(orderByColumns)))
                {
                    orderedData.ImportRow(dr);
                }

                orderedData.AcceptChanges();
            }

            return orderedData;
        }

        /// <summary>
        /// Reads one section of a table. It looks first for the uncommitted section file, then the
        /// committed one, and otherwise falls back to the cached table. For example, section 2 of
        /// "Orders" with XmlName "Sync" uses "Sync_Orders_2 - UnCommitted.xml", then
        /// "Sync_Orders_2.xml". Returns null when the file read lacks the table.
        /// </summary>
        private DataTable GetSectionedData(string tableName, ISubsetPattern subsetPattern, DataTable filter, int section)
        {
            DataTable result;

            DataSet ds = new DataSet();

            string committedPath = Path.Combine(XmlPath, string.Format("{0}_{1}_{2}.xml", XmlName, tableName, section));
            string uncommittedPath = Path.Combine(XmlPath, string.Format("{0}_{1}_{2} - UnCommitted.xml", XmlName, tableName, section));

            if (File.Exists(uncommittedPath))
            {
                ds.ReadXml(uncommittedPath, XmlReadMode.ReadSchema);
            }
            else if (File.Exists(committedPath))
            {
                ds.ReadXml(committedPath, XmlReadMode.ReadSchema);
            }
            else
            {
                // No section file exists yet, so the section is read from the cached unsectioned
                // table by combining the caller's subset, when it has one, with the section filter
                // into one Select expression; the caller's PostExpression is kept.
                ISubsetPattern sectionedSubsetPattern = new SubsetPattern();
                string subsetFilter = BuildSubsetFilter(subsetPattern);
                if (!string.IsNullOrWhiteSpace(subsetFilter))
                {
                    sectionedSubsetPattern.AddExpression(subsetFilter);
                }
                sectionedSubsetPattern.AddExpression(GetSectionFilter(tableName, section));
                sectionedSubsetPattern.PostExpression = subsetPattern?.PostExpression;

                // Called without a section, so the cached branch of GetData runs and cannot come
                // back here.
                return GetData(tableName, sectionedSubsetPattern, filter, null);
            }

            if (ds.Tables.Contains(tableName))
            {
                DataTable dt = ds.Tables[tableName];
                // Detached from its temporary DataSet so the caller can add it to another DataSet.
                ds.Tables.Remove(dt);

                if (subsetPattern != null)
                {
                    if (subsetPattern.ColumnValues.Any() || subsetPattern.Expressions.Any())
                    {
                        // The subset is applied by deleting each row that fails it, since the
                        // whole file was read rather than selected.
                        foreach (DataRow dr in dt.Select("NOT (" + BuildSubsetFilter(subsetPattern) + ")"))
                        {
                            dr.Delete();
                        }
                    }
                }

                // Keeps only rows whose values in the filter table's primary-key columns match a
                // key row in the filter. For example, a filter holding key Id 7 keeps only the row
                // with Id 7.
                if (filter != null && filter.PrimaryKey.Any())
                {
                    foreach (DataRow dr in dt.Rows.OfType<DataRow>().Where(r =>
                    {
                        object[] key = filter.PrimaryKey.Select(c => r[c.ColumnName]).ToArray();

                        return !filter.Rows.Contains(key);
                    }).ToArray())
                    {
                        dr.Delete();
                    }
                }

                // PostExpression is a row predicate run after the text filters; rows it rejects
                // are deleted.
                if (subsetPattern?.PostExpression != null)
                {
                    foreach (DataRow dr in dt.Rows.OfType<DataRow>().Where(r => !subsetPattern.PostExpression.Invoke(r)).ToArray())
                    {
                        dr.Delete();
                    }
                }

                ds.AcceptChanges();

                result = dt;
            }
            else
            {
                result = null;
            }

            return result;
        }

        #endregion Private Methods

        #region Public Methods

        /// <summary>
        /// With a section, reads it through GetSectionedData and then sorts. Without one, it
        /// selects from the cache with the subset and sort, narrows by key table and
        /// PostExpression, and copies the rows into a clone. The caller gets a detached copy, so
        /// its edits do not touch the cache until passed to SaveChanges. Returns null when the
        /// table is unknown.
        /// </summary>
        public DataTable GetData(string tableName, ISubsetPattern subset = null, DataTable filter = null, List<string> orderByColumns = null, int? section = null)
        {
            DataTable orderedData;

            if (section != null)
            {
                DataTable unorderedData = GetSectionedData(tableName, subset, filter, (int)section);

                orderedData = OrderData(unorderedData, orderByColumns);
            }
            else
            {
                Load();

                if (!CachedData.Tables.Contains(tableName))
                {
                    return null;
                }

                // Clone copies only the schema, including the primary key, so results are imported
                // into an empty table.
                DataTable dt = CachedData.Tables[tableName].Clone();

                DataRow[] drs = CachedData.Tables[tableName].Select(BuildSubsetFilter(subset), BuildOrderBy(orderByColumns));

                if (filter != null && filter.PrimaryKey.Any())
                {
                    drs = drs.Where(r =>
                    {
                        return filter.Rows.Contains(filter.PrimaryKey.Select(c => r[c.ColumnName]).ToArray());
                    }).ToArray();
                }

                if (subset?.PostExpression != null)
                {
                    drs = drs.Where(r => subset.PostExpression.Invoke(r)).ToArray();
                }

                foreach (DataRow dr in drs)
                {
                    dt.ImportRow(dr);
                }

                // Marks the imported rows Unchanged, so the caller's later edits show up as
                // Modified or Deleted.
                dt.AcceptChanges();

                orderedData = dt;
            }

            return orderedData;
        }

        /// <summary>
        /// Like GetData without the key-table filter. It then drops every column that is neither a
        /// primary-key column nor named in comparisonColumns. Names are compared ignoring case
        /// under the current culture. For example, columns Id (key), Name, Price with ["name"] keep
        /// Id and Name.
        /// </summary>
        public DataTable GetComparisonData(string tableName, List<string> comparisonColumns, ISubsetPattern subset, List<string> orderByColumns, int? section)
        {
            DataTable result;

            DataTable dt;
            if (section != null)
            {
                DataTable unorderedData = GetSectionedData(tableName, subset, null, (int)section);

                dt = OrderData(unorderedData, orderByColumns);

                if (dt == null)
                {
                    return null;
                }
            }
            else
            {
                Load();

                if (!CachedData.Tables.Contains(tableName))
                {
                    return null;
                }

                dt = CachedData.Tables[tableName].Clone();

                DataRow[] drs = CachedData.Tables[tableName].Select(BuildSubsetFilter(subset), BuildOrderBy(orderByColumns));

                if (subset?.PostExpression != null)
                {
                    drs = drs.Where(r => subset.PostExpression.Invoke(r)).ToArray();
                }

                foreach (DataRow dr in drs)
                {
                    dt.ImportRow(dr);
                }
            }

            List<DataColumn> columnsToRemove = new List<DataColumn>();

            // Columns are collected first and removed afterwards, because removing them inside the
            // foreach would change the collection being enumerated.
            foreach (DataColumn column in dt.Columns)
            {
                if (comparisonColumns.All(c => string.Compare(c, column.ColumnName, StringComparison.CurrentCultureIgnoreCase) != 0) &&
                    !dt.PrimaryKey.Contains(column))
                {
                    columnsToRemove.Add(column);
                }
            }

            foreach (DataColumn column in columnsToRemove)
            {
                dt.Columns.Remove(column);
            }

            dt.AcceptChanges();

            result = dt;

            return result;
        }

        /// <summary>
        /// The base store treats every table as one section. A count above 1 makes SaveChanges and
        /// CopyBulk write per-section files.
        /// </summary>
        public virtual int GetSectionCount(string tableName, ISubsetPattern subset)
        {
            return 1;
        }

        /// <summary>
        /// The base store throws here. A subclass that returns more than one section, or a finite
        /// GetSectionAtRowCount, must supply a Select filter for each section index.
        /// </summary>
        protected virtual string GetSectionFilter(string tableName, int section)
        {
            throw new InvalidOperationException("Attempted to get a section filter for table" + tableName + ", which isn't sectionable.");
        }

        /// <summary>
        /// Returns an empty copy of the table's schema.
        /// </summary>
        /// <param name="tableName">Table to describe</param>
        /// <returns></returns>
        public DataTable GetSchema(string tableName)
        {
            Load();

            if (CachedData.Tables.Contains(tableName))
            {
                DataTable result = CachedData.Tables[tableName].Clone();

                result.AcceptChanges();

                return result;
            }

            return null;
        }

        /// <summary>
        /// Does nothing unless some row is Added, Modified or Deleted.
        /// </summary>
        public void SaveChanges(string tableName, DataTable table)
        {
            // Simplest 'optimisation' is to say that if there are no deletes or modified rows then there will never be any
            // repeated additions.  In this case, we can instead simply extract the add records, and insert those into the
            // cached data.

            if (table.Rows.OfType<DataRow>().Any(dr => dr.RowState == DataRowState.Deleted || dr.RowState == DataRowState.Modified || dr.RowState == DataRowState.Added))
            {
                Load();

                if (CachedData.Tables.Contains(tableName))
                {
                    if (table.Rows.OfType<DataRow>().Any(dr => dr.RowState == DataRowState.Deleted || dr.RowState == DataRowState.Modified))
                    {
                        // GetChanges includes deleted rows, so merging it into the cache by
                        // primary key applies updates and deletes together.
                        DataTable copy = table.GetChanges() ?? new DataTable(tableName);

                        CachedData.Merge(copy, false, MissingSchemaAction.Add);
                    }
                    else
                    {
                        for (int i = 0; i < table.Rows.Count; i++)
                        {
                            if (table.Rows[i].RowState == DataRowState.Added)
                            {
                                // Adds a fresh row from the values, so the cached row starts as
                                // Added and AcceptChanges below makes it Unchanged.
                                CachedData.Tables[tableName].Rows.Add(table.Rows[i].ItemArray);
                            }
                        }
                    }

                    CachedData.AcceptChanges();
                }
                else
                {
                    // A table that is not cached is either sectioned, with its data in files, or
                    // new.
                    int sectionCount = GetSectionCount(tableName, null);

                    if (sectionCount > 1)
                    {
                        DataTable dataChanges = table.GetChanges() ?? new DataTable(tableName);

                        for (int section = 0; section < sectionCount; section++)
                        {
                            // Select excludes deleted rows by default, so this holds only the
                            // added and modified rows in this section.
                            DataRow[] sectionDataChanges = dataChanges.Select(GetSectionFilter(tableName, section));
                            DataTable deleteChanges = dataChanges.GetChanges(DataRowState.Deleted);

                            // A section is skipped only when it has no rows of its own and the
                            // change set has no deletions. When deletions exist, every section is
                            // rewritten and all deleted rows are merged into each one.
                            if (sectionDataChanges.Length == 0 && (deleteChanges == null || !deleteChanges.Rows.OfType<DataRow>().Any(dr => dr.RowState == DataRowState.Deleted)))
                                continue;

                            DataTable unsectionedData = table.Clone();

                            foreach (DataRow row in sectionDataChanges)
                            {
                                unsectionedData.ImportRow(row);
                            }

                            DataTable sectionedData = GetSectionedData(tableName, null, null, section) ?? table.Clone();

                            if (deleteChanges != null)
                            {
                                if (deleteChanges.Rows.OfType<DataRow>().Any(dr => dr.RowState == DataRowState.Deleted))
                                {
                                    sectionedData.Merge(deleteChanges, false, MissingSchemaAction.Add);
                                }
                            }

                            // Merge applies modified rows by key. When there are only additions,
                            // the rows are imported directly.
                            if (unsectionedData.Rows.OfType<DataRow>().Any(dr => dr.RowState == DataRowState.Modified))
                            {
                                sectionedData.Merge(unsectionedData, false, MissingSchemaAction.Add);
                            }
                            else
                            {
                                foreach (DataRow row in unsectionedData.Rows)
                                {
                                    sectionedData.ImportRow(row);
                                }
                            }

                            DataSet ds = new DataSet
                            {
                                Tables = { sectionedData }
                            };

                            ds.AcceptChanges();

                            // Changes are written only to the uncommitted file; CommitTransaction
                            // moves it over the committed one.
                            ds.WriteXml(Path.Combine(XmlPath, string.Format("{0}_{1}_{2} - UnCommitted.xml", XmlName, tableName, section)), XmlWriteMode.WriteSchema);
                        }
                    }
                    else
                    {
                        // A new unsectioned table is cached as a copy, so later changes to the
                        // caller's table do not reach the cache.
                        CachedData.Tables.Add(table.Copy());

                        CachedData.AcceptChanges();
                    }
                }

                HasChanges = true;
            }
        }

        /// <summary>
        /// Appends rows without checking keys. Passing a section, or more rows than
        /// GetSectionAtRowCount, first moves any cached table into section files. The base
        /// threshold is int.MaxValue, so row count alone never triggers this. Without a section,
        /// every section index is filled with the rows that match its filter.
        /// </summary>
        public void CopyBulk(string tableName, DataTable table, int? section = null)
        {
            bool sectioned = false;

            if (section != null || table.Rows.Count > GetSectionAtRowCount(tableName))
            {
                SectionTable(tableName);

                sectioned = true;
            }

            if (sectioned || GetSectionCount(tableName, null) > 1)
            {
                if (section != null)
                {
                    CopyBulkInternal(tableName, table, (int)section);
                }
                else
                {
                    for (int i = 0; i < GetSectionCountWhenSectioned(tableName); i++)
                    {
                        CopyBulkInternal(tableName, table, i);
                    }
                }
            }
            else
            {
                Load();

                if (CachedData.Tables.Contains(tableName))
                {
                    for (int i = 0; i < table.Rows.Count; i++)
                    {
                        CachedData.Tables[tableName].Rows.Add(table.Rows[i].ItemArray);
                    }

                    CachedData.AcceptChanges();
                }
                else
                {
                    CachedData.Tables.Add(table.Copy());

                    CachedData.AcceptChanges();
                }
            }

            HasChanges = true;
        }
        
        /// <summary>
        /// Appends the rows that match this section's filter to the current section data, or to an
        /// empty clone. The whole section is then rewritten as its uncommitted file. A section with
        /// no matching rows is left alone.
        /// </summary>
        private void CopyBulkInternal(string tableName, DataTable table, int section)
        {
            DataRow[] drsToCopy = table.Select(GetSectionFilter(tableName, section));

            if (drsToCopy.Length == 0)
            {
                return;
            }

            DataSet ds = new DataSet();

            DataTable sectionTable = GetSectionedData(tableName, null, null, section) ?? table.Clone();

            ds.Tables.Add(sectionTable);

            foreach (DataRow dr in drsToCopy)
            {
                sectionTable.Rows.Add(dr.ItemArray);
            }

            ds.AcceptChanges();
        
            ds.WriteXml(Path.Combine(XmlPath, string.Format("{0}_{1}_{2} - UnCommitted.xml", XmlName, tableName, section)), XmlWriteMode.WriteSchema);

            HasChanges = true;
        }

        /// <summary>
        /// The row count above which CopyBulk sections a table; the base store never sections by
        /// count.
        /// </summary>
        protected virtual int GetSectionAtRowCount(string tableName)
        {
            return int.MaxValue;
        }

        /// <summary>
        /// The number of section files a table is split into when it is sectioned.
        /// </summary>
        protected virtual int GetSectionCountWhenSectioned(string tableName)
        {
            return 1;
        }

        /// <summary>
        /// Writes each non-empty section of the cached table to its uncommitted file, then removes
        /// the table from the cache. Later reads of that table must then go through sections.
        /// Nothing happens when the table is not cached.
        /// </summary>
        protected virtual void SectionTable(string tableName)
        {
            Load();

            if (CachedData.Tables.Contains(tableName))
            {
                for (int i = 0; i < GetSectionCountWhenSectioned(tableName); i++)
                {
                    DataRow[] dataRows = CachedData.Tables[tableName].Select(GetSectionFilter(tableName, i));

                    if (dataRows.Length == 0)
                    {
                        continue;
                    }

                    DataSet ds = new DataSet();

                    ds.Tables.Add(CachedData.Tables[tableName].Clone());

                    foreach (DataRow row in dataRows)
                    {
                        ds.Tables[tableName].ImportRow(row);
                    }

                    ds.AcceptChanges();

                    ds.WriteXml(Path.Combine(XmlPath, string.Format("{0}_{1}_{2} - UnCommitted.xml", XmlName, tableName, i)), XmlWriteMode.WriteSchema);
                }

                CachedData.Tables.Remove(tableName);

                CachedData.AcceptChanges();

                HasChanges = true;
            }
        }

        /// <summary>
        /// Applies only to the cached, unsectioned table. Matching rows are deleted, and
        /// AcceptChanges removes them from the cache, so the next commit writes the file without
        /// them.
        /// </summary>
        protected void DeleteDataSet(string tableName, string filter)
        {
            Load();

            if (CachedData.Tables.Contains(tableName))
            {
                foreach (DataRow dr in CachedData.Tables[tableName].Select(filter))
                {
                    dr.Delete();
                }

                CachedData.AcceptChanges();

                HasChanges = true;
            }
        }

        #endregion Public Methods
    }
}
