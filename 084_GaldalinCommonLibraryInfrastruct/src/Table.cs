/*
 * Synchronises one named table between a source and a destination data access layer, pass by pass
 * over numbered sections. The constructor settles the key columns (given, or read from the
 * primary-key schema), the comparison columns and the section count. For each section, Sync loads
 * slim comparison data from both sides. When one side is empty it does a bulk copy or a one-way
 * delete pass; otherwise it runs Algorithm to queue differing rows into two filter tables.
 * ProcessFilterList turns the filters into full rows, applies adds, updates and deletes through
 * Algorithm again and saves, while AddRow, UpdateRow, DeleteRow and CopyBulkInternal feed the
 * counters that TraceResults reports.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using Galdalin.CommonLibrary.Aspects.Diagnostics;
using Galdalin.CommonLibrary.Infrastructure.Sync.DataAccessLayer;
using Galdalin.CommonLibrary.Infrastructure.Sync.Pattern;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.CommonLibrary.Infrastructure.Sync
{
    /// <summary>
    /// The filter tables are shared state between the comparison callbacks in Sync and
    /// ProcessFilterList. The result counters are only ever incremented, so repeated Sync or
    /// CopyBulk calls on one instance report running totals.
    /// </summary>
    [MethodTracing.MethodTracingAspect]
    public class Table
    {
        #region Variables
        private readonly String _name;

        #region Patterns
        /// <summary>
        /// Not readonly because DiscoverIdentifierPattern, an ordinary method, may assign it, and a
        /// readonly field can only be set inside a constructor.
        /// </summary>
        private IIdentifierPattern _identifierPattern;
        private readonly IComparisonPattern _comparisonPattern;
        private readonly IPreservePattern _sourcePreservePattern;
        private readonly IPreservePattern _destinationPreservePattern;
        private readonly ISubsetPattern _sourceSubsetPattern;
        private readonly ISubsetPattern _destinationSubsetPattern;
        #endregion

        /// <summary>
        /// Empty-schema clones of the comparison tables that collect the key rows whose full data
        /// must be loaded. They stay null until Sync creates them, and the one-way delete path sets
        /// them to null so ProcessFilterList loads without a filter.
        /// </summary>
        private DataTable _sourceFilter;
        private DataTable _destinationFilter;
        /// <summary>
        /// Columns requested for the slim comparison load: the identifier columns first, then the
        /// comparison pattern's columns that are not already listed.
        /// </summary>
        private readonly List<String> _comparisonColumns;

        /// <summary>
        /// Comma-separated key column list used as the DataView sort on both sides, so source and
        /// destination rows are ordered by the same key; for keys Id and Code it is "Id, Code".
        /// </summary>
        private String _dataViewSortBy;

        #region Data Access Layers
        private readonly IDataAccessLayer _sourceDal;
        private readonly IDataAccessLayer _destinationDal;
        #endregion

        #region Results
        /// <summary>
        /// Running totals named by the side that received the change. Source deletes have no
        /// counter because DeleteRow only tallies destination deletions.
        /// </summary>
        private int _sourceRowsAdded;
        private int _sourceRowsUpdated;
        private int _destinationRowsAdded;
        private int _destinationRowsDeleted;
        private int _destinationRowsUpdated;
        #endregion

        #region Row Events
        /// <summary>
        /// A RowAdded subscriber also forces CopyBulkInternal onto its row-by-row path so that the
        /// event can fire for each copied row.
        /// </summary>
        public event EventHandler<RowChangeEventArgs> RowAdded;
        public event EventHandler<RowChangeEventArgs> BeforeRowUpdated;
        public event EventHandler<RowChangeEventArgs> RowUpdated;
        public event EventHandler<RowChangeEventArgs> RowDeleted;
        #endregion
        #endregion

        #region Properities
        public String Name
        {
            get { return _name; }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Passes a null identifier pattern, which makes the main constructor discover the key from
        /// the table's primary-key schema.
        /// </summary>
        public Table(String tableName,
                     IComparisonPattern comparisonPattern,
                     IPreservePattern sourcePreservePattern,
                     IPreservePattern destinationPreservePattern,
                     ISubsetPattern sourceSubsetPattern,
                     ISubsetPattern destinationSubsetPattern,
                     IDataAccessLayer sourceDataAccessLayer,
                     IDataAccessLayer destinationDataAccessLayer)
            : this(tableName,
                   null,
                   comparisonPattern,
                   sourcePreservePattern,
                   destinationPreservePattern,
                   sourceSubsetPattern,
                   destinationSubsetPattern,
                   sourceDataAccessLayer,
                   destinationDataAccessLayer)
        {
        }

        public Table(String tableName,
                     IIdentifierPattern identifierPattern,
                     IComparisonPattern comparisonPattern,
                     IPreservePattern sourcePreservePattern,
                     IPreservePattern destinationPreservePattern,
                     ISubsetPattern sourceSubsetPattern,
                     ISubsetPattern destinationSubsetPattern,
                     IDataAccessLayer sourceDataAccessLayer,
                     IDataAccessLayer destinationDataAccessLayer)
        {
            // Created before anything else because both the identifier branch and
            // DiscoverIdentifierPattern add to it.
            _comparisonColumns = new List<String>();

            // All fields are assigned before discovery runs, since DiscoverIdentifierPattern reads
            // both data access layers and both preserve patterns.
            _name = tableName;
            _comparisonPattern = comparisonPattern;
            _sourcePreservePattern = sourcePreservePattern;
            _destinationPreservePattern = destinationPreservePattern;
            _sourceSubsetPattern = sourceSubsetPattern;
            _destinationSubsetPattern = destinationSubsetPattern;
            _sourceDal = sourceDataAccessLayer;
            _destinationDal = destinationDataAccessLayer;

            #region identifier pattern
            if (identifierPattern != null)
            {
                _identifierPattern = identifierPattern;
                _comparisonColumns.AddRange(_identifierPattern.Columns);
                // Aggregate joins the columns with ", ", so Columns {"A","B"} gives "A, B". An
                // empty Columns sequence makes Aggregate throw, so a supplied pattern needs at
                // least one column.
                _dataViewSortBy = _identifierPattern.Columns.Aggregate((i, j) => i + ", " + j);
            }
            else
            {
                DiscoverIdentifierPattern();
            }
            #endregion
            #region source section count
            // Takes the larger of the two sides' section counts so that neither side's data is
            // skipped. For example, source 2 and destination 4 gives four passes over sections 0
            // to 3. A count of 0 means Sync and CopyBulk do no passes and only trace.
            _sectionCount = Math.Max(_sourceDal.GetSectionCount(Name, _sourceSubsetPattern), _destinationDal.GetSectionCount(Name, _destinationSubsetPattern));
            #endregion
            #region comparison columns
            // Adds the comparison pattern's columns after the identifier columns, skipping any
            // name already in the list so that a key column is not requested twice.
            _comparisonColumns.AddRange(comparisonPattern.Columns.Where(c => !_comparisonColumns.Contains(c)));
            if (!_comparisonColumns.Any())
            {
                // Falls back to the single entry "*" when neither the identifier nor the
                // comparison pattern contributed a column.
                _comparisonColumns.Add("*");
            }
            #endregion
        }
        #endregion

        #region Sync
        /// <summary>
        /// Each flag switches one kind of change. With oneWay set, the source is never written, and
        /// an empty source side means destination rows may be deleted rather than copied back.
        /// </summary>
        public void Sync(bool addRows, bool updateRows, bool deleteRows, bool oneWay)
        {
            #region set oneWay
            bool ow = oneWay;
            #endregion

            for (int i = 0; i < _sectionCount; i++)
            {
                #region set data section
                // A single section is passed as null rather than 0, so an unsectioned table is
                // loaded whole; with three sections the passes get 0, 1 and 2.
                int? dataSection = _sectionCount > 1 ? i : (int?) null;
                #endregion
                #region pull data
                #region source
                // Only the comparison columns are loaded here. Full rows are fetched later through
                // the filters, for just the rows that differ.
                DataTable sourceTable = _sourceDal.GetComparisonData(
                    Name,
                    _comparisonColumns,
                    _sourceSubsetPattern,
                    _identifierPattern.Columns,
                    dataSection);
                #endregion
                #region destination
                DataTable destinationTable = _destinationDal.GetComparisonData(
                    Name,
                    _comparisonColumns,
                    _destinationSubsetPattern,
                    _identifierPattern.Columns,
                    dataSection);
                #endregion
                #endregion
                #region add/del optimization
                // A section where both sides return null is skipped entirely.
                if ((sourceTable != null) || (destinationTable != null))
                {
                    int sourceRowCount = sourceTable != null ? sourceTable.Rows.Count : 0;
                    int destinationRowCount = destinationTable != null ? destinationTable.Rows.Count : 0;

                    // Source has rows and destination has none, so the whole section is bulk
                    // copied instead of compared row by row.
                    if ((sourceRowCount > 0) && (destinationRowCount == 0))
                    {
                        if (addRows)
                        {
                            ///add source to destination
                            CopyBulkInternal(true, dataSection);
                        }
                    }
                    else if ((sourceRowCount == 0) && (destinationRowCount > 0))
                    {
                        // In two-way mode an empty source is filled from the destination. In
                        // one-way mode the source is never written, so the destination's rows can
                        // only be deleted, and only when deleteRows allows it.
                        if (!ow && addRows)
                        {
                            ///add destination to source
                            CopyBulkInternal(false, dataSection);
                        }
                        else if (ow && deleteRows)
                        {
                            ///delete destination
                            _sourceFilter = null;
                            _destinationFilter = null;
                            // With both filters null, ProcessFilterList loads the section
                            // unfiltered and runs Algorithm with oneWay true, with the source side
                            // returning no rows in the comparison load.
                            ProcessFilterList(true, dataSection);
                        }
                    }
                    else
                    {
                        #endregion
                        #region compare and work
                        // A null side is reached here only when the other side exists but has no
                        // rows. Cloning gives Algorithm an empty table with the same schema
                        // instead of a null.
                        if (sourceTable == null)
                        {
                            sourceTable = destinationTable.Clone();
                        }
                        if (destinationTable == null)
                        {
                            destinationTable = sourceTable.Clone();
                        }

                        // The filters start as empty copies of the comparison schema, so that
                        // ImportRow in AddToSourceFilter and AddToDestinationFilter finds matching
                        // columns.
                        _sourceFilter = sourceTable.Clone();
                        _destinationFilter = destinationTable.Clone();

                        using (DataView sourceView = new DataView(sourceTable))
                        {
                            sourceView.Sort = _dataViewSortBy;

                            using (DataView destinationView = new DataView(destinationTable))
                            {
                                destinationView.Sort = _dataViewSortBy;

                                // Uses the caller's add, update, delete and one-way flags, so only
                                // the permitted kinds of change are queued into the filters.
                                Algorithm algorithm = new Algorithm(_identifierPattern, _comparisonPattern, addRows, updateRows, deleteRows, ow);
                                algorithm.OnAddRow += delegate(
                                    object sender,
                                    AddRowToViewEventArgs args)
                                {
                                    #region AddRow
                                    // The second argument is true when the change targets the
                                    // destination view, which means the data comes from the
                                    // source; the update and delete handlers use the same test.
                                    OnComparisonAddRow(args.RowView.Row, (args.View == destinationView), ow, dataSection);
                                    #endregion
                                };
                                algorithm.OnUpdateRow += delegate(
                                    object sender,
                                    UpdateRowInViewEventArgs args)
                                {
                                    #region UpdateRow
                                    OnComparisonUpdateRow(args.OldRowView.Row, args.NewRowView.Row, (args.View == destinationView), ow, dataSection);
                                    #endregion
                                };
                                algorithm.OnDeleteRow += delegate(
                                    object sender,
                                    DeleteRowFromViewEventArgs args)
                                {
                                    #region DeleteRow
                                    OnComparisonDeleteRow(args.RowView.Row, (args.View == destinationView), ow, dataSection);
                                    #endregion
                                };

                                algorithm.Execute(sourceView, destinationView);
                            }
                        }

                        // Flushes whatever the 75000-row threshold left in the filters; a limit of
                        // 0 means any queued row triggers the flush. If both comparison tables
                        // were empty, nothing is queued and nothing is saved.
                        ProcessFilterListIfCountIsGreaterThan(0, ow, dataSection);
                        #endregion
                        #region add/del optimization
                    }
                }
                #endregion
            }

            // Reports the cumulative counters once after all sections.
            TraceResults();
        }

        /// <summary>
        /// The row to add exists on the side it came from, so its key is queued in that side's
        /// filter and its full data is loaded from there.
        /// </summary>
        private void OnComparisonAddRow(DataRow row, Boolean source, Boolean oneWay, Int32? dataSection)
        {
            if (source)
            {
                AddToSourceFilter(row);
            }
            else
            {
                AddToDestinationFilter(row);
            }

            // Flushes mid-comparison once either filter passes 75000 rows, which bounds the filter
            // size. Clearing the filters does not disturb the comparison views, which read the
            // separate comparison tables.
            ProcessFilterListIfCountIsGreaterThan(75000, oneWay, dataSection);
        }
        /// <summary>
        /// Both sides' versions of the row are queued so that ProcessFilterList loads the full row
        /// on each side. The new values come from the side named by source, and the row to
        /// overwrite is on the other side.
        /// </summary>
        private void OnComparisonUpdateRow(DataRow rowOld, DataRow rowNew, Boolean source, Boolean oneWay, Int32? dataSection)
        {
            AddToSourceFilter(source ? rowNew : rowOld);
            AddToDestinationFilter(source ? rowOld : rowNew);

            ProcessFilterListIfCountIsGreaterThan(75000, oneWay, dataSection);
        }
        /// <summary>
        /// The row being deleted lives on the target side, so when the target is the destination
        /// its key goes into the destination filter, and the reverse for the source.
        /// </summary>
        private void OnComparisonDeleteRow(DataRow row, Boolean source, Boolean oneWay, Int32? dataSection)
        {
            if (source)
            {
                AddToDestinationFilter(row);
            }
            else
            {
                AddToSourceFilter(row);
            }

            ProcessFilterListIfCountIsGreaterThan(75000, oneWay, dataSection);
        }
        #endregion

        #region CopyBulk
        /// <summary>
        /// Copies every section wholesale in one direction, with no comparison. true sends source
        /// data to the destination and false sends destination data to the source.
        /// </summary>
        public void CopyBulk(Boolean source)
        {
            for (int i = 0; i < _sectionCount; i++)
            {
                int? section = _sectionCount > 1 ? i : (int?)null;
                CopyBulkInternal(source, section);
            }

            TraceResults();
        }
        private void CopyBulkInternal(Boolean source, Int32? section)
        {
            // A null filter asks the data access layer for the full section of the supplying side.
            DataTable sourceTable = source ? _sourceDal.GetData(Name, _sourceSubsetPattern, null, _identifierPattern.Columns, section) : _destinationDal.GetData(Name, _destinationSubsetPattern, null, _identifierPattern.Columns, section);

            if (sourceTable != null)
            {
                DataTable destinationTable;

                // Compares exact types, so any preserve pattern other than PreservePatternNone
                // itself on the receiving side, or any RowAdded subscriber, selects the slower
                // per-row path through AddRow.
                if ((source && (_destinationPreservePattern.GetType() != typeof(PreservePatternNone))) ||
                    (!source && (_sourcePreservePattern.GetType() != typeof(PreservePatternNone))) || (RowAdded != null))
                {
                    #region copy bulk with column select
                    #region create new dataset
                    // An empty clone receives rows through AddRow, which skips preserved columns,
                    // counts each row and raises RowAdded.
                    destinationTable = sourceTable.Clone();
                    #endregion
                    #region copy rows using DataAdapter
                    using (DataView sourceView = new DataView(sourceTable))
                    {
                        using (DataView destinationView = new DataView(destinationTable))
                        {
                            for (int i = 0, j = sourceView.Count; i < j; i++)
                            {
                                AddRow(sourceView[i], destinationView, source);
                            }
                        }
                    }
                    #endregion
                    #endregion
                }
                else
                {
                    #region copy bulk
                    // Without preserved columns or subscribers the table is copied as-is. The
                    // added counter then grows by the whole row count at once, because AddRow is
                    // not used on this path.
                    destinationTable = sourceTable.Copy();
                    if (source)
                    {
                        _destinationRowsAdded += destinationTable.Rows.Count;
                    }
                    else
                    {
                        _sourceRowsAdded += destinationTable.Rows.Count;
                    }
                    #endregion
                }

                // The built table goes to the receiving side's bulk load for the same section.
                if (source)
                {
                    _destinationDal.CopyBulk(Name, destinationTable, section);
                }
                else
                {
                    _sourceDal.CopyBulk(Name, destinationTable, section);
                }
            }
        }
        #endregion

        #region TraceResults
        /// <summary>
        /// Prints only the counters that are nonzero, plus a "no rows" line when nothing changed on
        /// either side.
        /// </summary>
        private void TraceResults()
        {
            GaldalinTrace.WriteLine("*****" + Name + "*****");

            if (_sourceRowsAdded > 0)
            {
                GaldalinTrace.WriteLine("Source Rows Added             : " + _sourceRowsAdded);
            }
            if (_sourceRowsUpdated > 0)
            {
                GaldalinTrace.WriteLine("Source Rows Updated           : " + _sourceRowsUpdated);
            }
            // Deletes are left out of the source total because no source delete counter exists;
            // for example, 3 added and 2 updated gives 5.
            int sourceRowsChanged = _sourceRowsAdded + _sourceRowsUpdated;
            if (sourceRowsChanged > 0)
            {
                GaldalinTrace.WriteLine("Total Source Rows Changed     : " + sourceRowsChanged);
            }

            if (_destinationRowsAdded > 0)
            {
                GaldalinTrace.WriteLine("Destination Rows Added        : " + _destinationRowsAdded);
            }
            if (_destinationRowsUpdated > 0)
            {
                GaldalinTrace.WriteLine("Destination Rows Updated      : " + _destinationRowsUpdated);
            }
            if (_destinationRowsDeleted > 0)
            {
                GaldalinTrace.WriteLine("Destination Rows Deleted      : " + _destinationRowsDeleted);
            }
            int destinationRowsChanged = _destinationRowsAdded + _destinationRowsUpdated + _destinationRowsDeleted;
            if (destinationRowsChanged > 0)
            {
                GaldalinTrace.WriteLine("Total Destination Rows Changed: " + destinationRowsChanged);
            }

            if ((destinationRowsChanged == 0) && (sourceRowsChanged == 0))
            {
                GaldalinTrace.WriteLine("*****No rows added, updated, or deleted*****");
            }
        }
        #endregion

        #region pattern discovery
        /// <summary>
        /// Builds the identifier from the primary key of whichever side's schema is available. Key
        /// columns that either side preserves are compared but not used as identity.
        /// </summary>
        protected void DiscoverIdentifierPattern()
        {
            DataTable sourceSchema = _sourceDal.GetSchema(Name);
            // The destination schema is used only when the source returns none. If both are null,
            // the identifier becomes IdentifierPatternNone with an empty sort string.
            DataTable schema = sourceSchema ?? _destinationDal.GetSchema(Name);

            List<IIdentifierPattern> identifierPatterns = new List<IIdentifierPattern>(); 
            StringBuilder dataViewSortBy = new StringBuilder();

            if (schema != null)
            {
                foreach (DataColumn column in schema.PrimaryKey)
                {
                    GaldalinTrace.WriteLine(5, "**********PRIMARYKEY COLUMN: " + column.ColumnName);

                    #region add column to comparison
                    // Every key column is compared, including preserved ones, so preserved key
                    // values still reach the comparison data.
                    _comparisonColumns.Add(column.ColumnName);
                    #endregion
                    // A key column preserved on either side may legitimately differ between sides,
                    // so it is left out of both the sort order and the identifier.
                    if (!_sourcePreservePattern.IsColumnPreserved(column.ColumnName) && !_destinationPreservePattern.IsColumnPreserved(column.ColumnName))
                    {
                        #region add column to pattern
                        dataViewSortBy.Append(column.ColumnName + ", ");
                        #region GUID
                        if (column.DataType == typeof(Guid))
                        {
                            identifierPatterns.Add(new IdentifierPatternGuid(column.ColumnName));
                        }
                        #endregion
                        #region BYTE
                        else if (column.DataType == typeof(byte))
                        {
                            identifierPatterns.Add(new IdentifierPatternByte(column.ColumnName));
                        }
                        #endregion
                        #region SHORT
                        else if (column.DataType == typeof(short))
                        {
                            identifierPatterns.Add(new IdentifierPatternShort(column.ColumnName));
                        }
                        #endregion
                        #region INTEGER
                        else if (column.DataType == typeof(int))
                        {
                            identifierPatterns.Add(new IdentifierPatternInt(column.ColumnName));
                        }
                        #endregion
                        #region LONG
                        else if (column.DataType == typeof(long))
                        {
                            identifierPatterns.Add(new IdentifierPatternLong(column.ColumnName));
                        }
                        #endregion
                        #region STRING
                        else if (column.DataType == typeof(String))
                        {
                            identifierPatterns.Add(new IdentifierPatternString(column.ColumnName));
                        }
                        #endregion
                        else
                        {
                            // Only Guid, byte, short, int, long and string key columns are
                            // supported; any other type stops construction.
                            throw new Exception("Unsupported identifier pattern type: " + column.DataType);
                        }
                        #endregion
                    }
                }
            }

            if (dataViewSortBy.Length > 0)
            {
                // Drops the trailing ", " added after the last column, so "Id, Code, " becomes
                // "Id, Code".
                dataViewSortBy.Remove(dataViewSortBy.Length - 2, 2);
            }
            #region create pattern
            _dataViewSortBy = dataViewSortBy.ToString();

            // No usable key gives IdentifierPatternNone, one column gives that column's typed
            // pattern, and more columns are wrapped in IdentifierPatternMultipleColumn.
            if (identifierPatterns.Count == 0)
            {
                _identifierPattern = new IdentifierPatternNone();
            }
            else if (identifierPatterns.Count == 1)
            {
                _identifierPattern = identifierPatterns[0];
            }
            else
            {
                _identifierPattern = new IdentifierPatternMultipleColumn(identifierPatterns);
            }
            #endregion
        }
        #endregion

        #region process list
        /// <summary>
        /// ImportRow copies the row's values by column name into the filter, so only columns the
        /// filter's schema has are kept.
        /// </summary>
        protected void AddToSourceFilter(DataRow row)
        {
            #region add to source filter
            _sourceFilter.ImportRow(row);
            #endregion
        }
        protected void AddToDestinationFilter(DataRow row)
        {
            #region add to destination filter
            _destinationFilter.ImportRow(row);
            #endregion
        }

        /// <summary>
        /// Used with 75000 during the comparison pass and with 0 at its end; it flushes when either
        /// filter exceeds the limit.
        /// </summary>
        private void ProcessFilterListIfCountIsGreaterThan(int count, bool oneWay, Int32? dataSection)
        {
            #region process list if count gets too big
            if ((_destinationFilter.Rows.Count > count) || (_sourceFilter.Rows.Count > count))
            {
                ProcessFilterList(oneWay, dataSection);
            }
            #endregion
        }

        /// <summary>
        /// Loads full rows for the queued keys on both sides, applies every difference to the
        /// in-memory tables, then saves the destination and, in two-way mode, the source. Called
        /// mid-pass, at the end of a pass, and for the one-way delete path with null filters.
        /// </summary>
        protected void ProcessFilterList(Boolean oneWay, Int32? section)
        {
            #region accept filter changes
            // Marks the imported filter rows as unchanged before they are handed to GetData.
            if (_sourceFilter != null)
            {
                _sourceFilter.AcceptChanges();
            }
            if (_destinationFilter != null)
            {
                _destinationFilter.AcceptChanges();
            }
            #endregion
            #region load real data with filter
            // A null filter loads the whole section, as in the one-way delete path.
            DataTable sourceTable = _sourceDal.GetData(Name, _sourceSubsetPattern, _sourceFilter, _identifierPattern.Columns, section);
            DataTable destinationTable = _destinationDal.GetData(Name, _destinationSubsetPattern, _destinationFilter, _identifierPattern.Columns, section);
            #endregion
            #region clear and prep filters
            // The filters are emptied right after loading so that they can collect the next batch.
            // The data already fetched for this batch is unaffected.
            if (_sourceFilter != null)
            {
                _sourceFilter.Clear();
                _sourceFilter.AcceptChanges();
            }
            if (_destinationFilter != null)
            {
                _destinationFilter.Clear();
                _destinationFilter.AcceptChanges();
            }
            #endregion

            // If one side returned null, an empty clone of the other stands in.
            if (sourceTable == null)
            {
                sourceTable = destinationTable.Clone();
            }
            if (destinationTable == null)
            {
                destinationTable = sourceTable.Clone();
            }

            DataView sourceView = new DataView(sourceTable);
            try
            {
                #region

                using (DataView destinationView = new DataView(destinationTable))
                {
                    // Added is left out of the row-state filter, so rows inserted by AddRow during
                    // this pass do not appear in the views. Deleted rows stay listed after
                    // DeleteRow marks them.
                    sourceView.RowStateFilter = DataViewRowState.Unchanged | DataViewRowState.Deleted | DataViewRowState.ModifiedCurrent;
                    sourceView.Sort = _dataViewSortBy;

                    destinationView.RowStateFilter = DataViewRowState.Unchanged | DataViewRowState.Deleted | DataViewRowState.ModifiedCurrent;
                    destinationView.Sort = _dataViewSortBy;

                    // Every operation is enabled here, so the rows loaded through the filters
                    // decide what is changed. oneWay still comes from the caller.
                    Algorithm algorithm = new Algorithm(_identifierPattern, _comparisonPattern, true, true, true, oneWay);
                    algorithm.OnAddRow += delegate(
                        object sender,
                        AddRowToViewEventArgs args)
                    {
                        #region AddRow
                        // The target view and direction come from the event, and AddRow inserts
                        // into that view's table.
                        AddRow(args.RowView, args.View, (args.View == destinationView));
                        #endregion
                    };
                    algorithm.OnUpdateRow += delegate(
                        object sender,
                        UpdateRowInViewEventArgs args)
                    {
                        #region UpdateRow
                        UpdateRow(args.NewRowView, args.OldRowView, (args.View == destinationView));
                        #endregion
                    };
                    algorithm.OnDeleteRow += delegate(
                        object sender,
                        DeleteRowFromViewEventArgs args)
                    {
                        #region DeleteRow
                        DeleteRow(args.RowView, (args.View == destinationView));
                        #endregion
                    };

                    algorithm.Execute(sourceView, destinationView);
                }
                #endregion
            }
            finally
            {
                if (sourceView != null)
                {
                    sourceView.Dispose();
                }
            }

            #region save changes
            // In one-way mode the source table is never written back; the destination is saved in
            // both modes.
            if (!oneWay)
            {
                _sourceDal.SaveChanges(Name, sourceTable);
            }
            _destinationDal.SaveChanges(Name, destinationTable);
            #endregion
        }
        #endregion

        #region add/update/delete
        /// <summary>
        /// source true means the row goes into the destination, so the destination's preserve
        /// pattern decides which columns keep the new row's own values.
        /// </summary>
        protected void AddRow(DataRowView row, DataView view, bool source)
        {
            IPreservePattern preservePattern = source ? _destinationPreservePattern : _sourcePreservePattern;

            // AddNew creates the row on the view's table, and EndEdit commits it once the
            // non-preserved columns are copied.
            DataRowView rowNew = view.AddNew();
            foreach (DataColumn column in view.Table.Columns)
            {
                // Columns are iterated from the target table and read from the supplied row by
                // name, so every target column must exist in the row's table.
                if (!preservePattern.PreserveColumn(rowNew.Row, column.ColumnName))
                {
                    rowNew[column.ColumnName] = row[column.ColumnName];
                }
            }
            rowNew.EndEdit();

            if (source)
            {
                _destinationRowsAdded++;
            }
            else
            {
                _sourceRowsAdded++;
            }

            if (RowAdded != null)
            {
                // Passes the supplying row first and the newly added row second.
                RowAdded(this, new RowChangeEventArgs(row.Row, rowNew.Row, source));
            }
        }
        /// <summary>
        /// rowCurrent holds the new values and rowOld is the target row that is overwritten in
        /// place.
        /// </summary>
        protected void UpdateRow(DataRowView rowCurrent, DataRowView rowOld, bool source)
        {
            #region prepare
            if (BeforeRowUpdated != null)
            {
                // Fires before any column changes, so handlers still see the target row's old
                // values.
                BeforeRowUpdated(this, new RowChangeEventArgs(rowCurrent.Row, rowOld.Row, source));
            }
            #endregion
            #region update
            IPreservePattern preservePattern = source ? _destinationPreservePattern : _sourcePreservePattern;

            rowOld.BeginEdit();
            // Columns come from the supplying table and are written to the target by name, so the
            // target needs every one of those column names.
            foreach (DataColumn column in rowCurrent.DataView.Table.Columns)
            {
                if (!preservePattern.PreserveColumn(rowOld.Row, column.ColumnName))
                {
                    rowOld[column.ColumnName] = rowCurrent[column.ColumnName];
                }
            }
            rowOld.EndEdit();
            #endregion

            #region totals
            if (source)
            {
                _destinationRowsUpdated++;
            }
            else
            {
                _sourceRowsUpdated++;
            }
            #endregion

            #region notify
            if (RowUpdated != null)
            {
                RowUpdated(this, new RowChangeEventArgs(rowCurrent.Row, rowOld.Row, source));
            }
            #endregion
        }
        /// <summary>
        /// source true means the row is removed from the destination.
        /// </summary>
        protected void DeleteRow(DataRowView row, bool source)
        {
            #region prepare
            if (RowDeleted != null)
            {
                // Raised before Delete, because ADO.NET does not allow reading the current values
                // of a deleted row. The first argument is null since no new row exists.
                RowDeleted(this, new RowChangeEventArgs(null, row.Row, source));
            }
            #endregion
            #region delete
            row.Delete();
            #endregion
            #region totals
            // Only destination deletions are tallied.
            if (source)
            {
                _destinationRowsDeleted++;
            }
            #endregion
        }
        #endregion

        #region Instrumentation
        #region Data required by a variety of methods
        /// <summary>
        /// Fixed in the constructor as the larger of the two sides' section counts, and read by the
        /// loops in Sync and CopyBulk.
        /// </summary>
        private readonly int _sectionCount;
        #endregion
        #endregion
    }
}
