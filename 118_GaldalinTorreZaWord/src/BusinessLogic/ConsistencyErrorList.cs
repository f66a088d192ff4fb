/*
 * Collects row mismatches between Word document tables and their data access (DAL) workpaper
 * tables, then lets a caller step through them while moving the Word selection to each one. An
 * InitializeErrorList overload resets the navigation position to zero and hands off to a
 * FindRowConsistencyError overload, which appends one ConsistencyError per unmatched document row
 * or per DAL row whose bookmark is absent from the document. Previous, Next, First and Last read
 * entries and call Select to move the selection. Previous and Next share one private index with
 * NavigateIndex and Refresh. Most methods trace exceptions through GaldalinTrace and show the
 * message with KtMessageBox instead of letting them propagate, but the indexers, IsResolvedAll and
 * the navigation properties do not.
 */
using System;
using System.Collections.Generic;
using Microsoft.Office.Interop.Word;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TorreZa.DataAccess;

namespace Galdalin.TorreZa.Word.BusinessLogic
{
    /// <summary>
    /// List of <see cref="ConsistencyError" />  
    /// </summary>
    public class ConsistencyErrorList : List<ConsistencyError>
    {
        /// <summary>
        /// Zero-based position of the current entry used by Previous and Next; both
        /// InitializeErrorList overloads and Refresh reset it to 0.
        /// </summary>
        private int m_NavigateIndex;

        /// <summary>
        /// The getter reports the position one-based, so an index of 0 reads as 1. The setter
        /// stores the value as given without subtracting one, so writing back a value read from the
        /// getter moves the position one entry further on.
        /// </summary>
        public int NavigateIndex
        {
            get { return (m_NavigateIndex + 1); }
            set { m_NavigateIndex = value; }
        }

        /// <summary>
        /// Get the flag which indicates that all errors are already resolved or not
        /// </summary>
        public bool IsResolvedAll
        {
            // Stops at the first unresolved entry; an empty list counts as all resolved and
            // returns true.
            get
            {
                foreach (ConsistencyError objError in this)
                {
                    if (!objError.IsResolved)
                        return false;
                }

                return true;
            }
        }

        /// <summary>
        /// Linear search by error ID that returns the first match, or null when no entry has that
        /// ID; unlike the int indexer it does not throw for a missing key.
        /// </summary>
        public ConsistencyError this[Guid ID]
        {
            get
            {
                foreach (ConsistencyError objError in this)
                {
                    if (objError.ID.CompareTo(ID) == 0)
                        return objError;
                }

                return null;
            }
        }
        /// <summary>
        /// Initialize error list for all inconsistency tables
        /// </summary>
        /// <param name="pListDocTables">List of document tables</param>
        /// <param name="pListDALTables">List of Data Access Layer tables</param>
        public void InitializeErrorList(Tables pListDocTables, List<WorkpaperTable> pListDALTables)
        {
            try
            {
                using (FunctionTimer objFunctionTimer = new FunctionTimer())
                {
                    // Navigation is reset before scanning, but the list is not cleared, so errors
                    // from earlier calls stay and new ones are appended after them.
                    m_NavigateIndex = 0;
                    FindRowConsistencyError(pListDocTables, pListDALTables);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                KtMessageBox.ShowError(ex.Message);
            }
        }

        /// <summary>
        /// Initialize error list for single inconsistency table
        /// </summary>
        /// <param name="pDocTable">A document table</param>
        /// <param name="pDALTable">Data Access Layer table</param>
        public void InitializeErrorList(Table pDocTable, WorkpaperTable pDALTable)
        {
            try
            {
                using (FunctionTimer objFunctionTimer = new FunctionTimer())
                {
                    // Same reset as the multi-table overload; existing entries are kept and the
                    // single pair's errors are appended.
                    m_NavigateIndex = 0;
                    FindRowConsistencyError(pDocTable, pDALTable);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                KtMessageBox.ShowError(ex.Message);
            }
        }
        public void Refresh()
        {
            try
            {
                using (FunctionTimer objFunctionTimer = new FunctionTimer())
                {
                    // Only rewinds navigation to the first entry, after which NavigateIndex reads
                    // 1; it does not rescan tables or change any IsResolved flag.
                    m_NavigateIndex = 0;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                KtMessageBox.ShowError(ex.Message);
            }
        }
        /// <summary>
        /// Pairs document tables with DAL tables by position: the first Word table goes with
        /// pListDALTables[0], the second with [1], and so on. A pair is examined only when its row
        /// counts differ, and the direction of the difference decides which side is searched. If
        /// the DAL list is shorter than the document's table collection, the index throws, the
        /// exception is reported, and errors already added for earlier tables stay in the list.
        /// </summary>
        private void FindRowConsistencyError(Tables pListDocTables, List<WorkpaperTable> pListDALTables)
        {
            try
            {
                using (FunctionTimer objFunctionTimer = new FunctionTimer())
                {
                    bool bIsExist = false;
                    Bookmark objBookmark = null;

                    int i = 0;
                    WorkpaperTable objDALTable = null;
                    Row objRow = null;
                    WorkpaperRow objDALRow = null;
                    ConsistencyError objError = null;

                    foreach (Table objDocTable in pListDocTables)
                    {
                        // i advances once per Word table, whether or not the pair is examined,
                        // which keeps the two collections in step.
                        objDALTable = pListDALTables[i++];

                        // Equal row counts skip the pair entirely, so a table whose rows were
                        // rebookmarked but kept the same count yields no row errors here.
                        if (objDocTable.Rows.Count != objDALTable.NumberOfRows)
                        {
                            // More Word rows than the DAL row count, so the scan looks for
                            // document rows that have no DAL row.
                            if (objDocTable.Rows.Count > objDALTable.NumberOfRows)
                            {
                                // Word's Rows collection is one-based, hence 1 to Count inclusive;
                                // the DAL rows below are indexed from 0.
                                for (int iRow = 1; iRow <= objDocTable.Rows.Count; iRow++)
                                {
                                    objRow = objDocTable.Rows[iRow];
                                    // A row without a row bookmark keeps bIsExist false and is
                                    // always reported.
                                    objBookmark = GetRowBookmark(objRow);

                                    bIsExist = false;
                                    if (objBookmark != null)
                                    {
                                        // Enumerate the DAL table rows to find document row in DAL table
                                        for (int iDALRow = 0; iDALRow < objDALTable.Rows.Count; iDALRow++)
                                        {
                                            objDALRow = (WorkpaperRow)objDALTable.Rows[iDALRow];

                                            // A match needs equal trimmed bookmark names and a
                                            // bookmark that begins exactly where the row begins. A
                                            // row whose row bookmark starts anywhere else is
                                            // treated as unmatched even if its name is known to
                                            // the DAL table.
                                            if (objDALRow.BookmarkName.Trim() == objBookmark.Name.Trim() && objBookmark.Range.Start == objRow.Range.Start)
                                            {
                                                bIsExist = true;

                                                break;
                                            }
                                        }
                                    }

                                    if (!bIsExist)
                                    {
                                        // The error for an unmatched document row records the Word
                                        // row and both tables, and starts unresolved.
                                        objError = new ConsistencyError();
                                        objError.DocumentRow = objRow;
                                        objError.DocumentTable = objDocTable;
                                        objError.DALTable = objDALTable;
                                        objError.Specifier = ConsistencyErrorSpecifier.DocumentRow;
                                        objError.IsResolved = false;

                                        // Column counts are classified too. For example, 5 Word
                                        // columns against 4 DAL columns gives DocumentColumn, 4
                                        // against 5 gives DalColumn, and equal counts give None.
                                        // HasColumnErrorInTable reads this value.
                                        if (objDALTable.Columns.Count == objDocTable.Columns.Count)
                                        {
                                            objError.ColumnErrorSpecifier = ConsistencyErrorSpecifier.None;
                                        }
                                        else if (objDocTable.Columns.Count > objDALTable.Columns.Count)
                                        {
                                            objError.ColumnErrorSpecifier = ConsistencyErrorSpecifier.DocumentColumn;
                                        }
                                        else if (objDALTable.Columns.Count > objDocTable.Columns.Count)
                                        {
                                            objError.ColumnErrorSpecifier = ConsistencyErrorSpecifier.DalColumn;
                                        }

                                        // Comment is called only after both specifiers and the
                                        // tables are set, then the error is added.
                                        objError.Comment();

                                        this.Add(objError);
                                    }
                                }
                            }
                            else if (objDocTable.Rows.Count < objDALTable.NumberOfRows)
                            {
                                for (int iDALRow = 0; iDALRow < objDALTable.Rows.Count; iDALRow++)
                                {
                                    objDALRow = (WorkpaperRow)objDALTable.Rows[iDALRow];

                                    // The check covers every bookmark in the whole document, not
                                    // just this table, so a DAL row whose bookmark still exists
                                    // elsewhere in the document is not reported.
                                    if (!Globals.ThisDocument.Bookmarks.Exists(objDALRow.BookmarkName))
                                    {
                                        // DAL-row errors carry no DocumentRow, so Select falls
                                        // back to the document table for them.
                                        objError = new ConsistencyError();
                                        objError.DALRow = objDALRow;
                                        objError.DALTable = objDALTable;
                                        objError.DocumentTable = objDocTable;
                                        objError.Specifier = ConsistencyErrorSpecifier.DalRow;
                                        objError.IsResolved = false;

                                        if (objDALTable.Columns.Count == objDocTable.Columns.Count)
                                        {
                                            objError.ColumnErrorSpecifier = ConsistencyErrorSpecifier.None;
                                        }
                                        else if (objDocTable.Columns.Count > objDALTable.Columns.Count)
                                        {
                                            objError.ColumnErrorSpecifier = ConsistencyErrorSpecifier.DocumentColumn;
                                        }
                                        else if (objDALTable.Columns.Count > objDocTable.Columns.Count)
                                        {
                                            objError.ColumnErrorSpecifier = ConsistencyErrorSpecifier.DalColumn;
                                        }

                                        objError.Comment();

                                        this.Add(objError);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                KtMessageBox.ShowError(ex.Message);
            }
        }

        /// <summary>
        /// Runs the same matching rules on a single Word table and its DAL table, without
        /// positional pairing. When the row counts are equal, neither branch runs and nothing is
        /// added.
        /// </summary>
        private void FindRowConsistencyError(Table pDocTable, WorkpaperTable pDALTable)
        {
            try
            {
                using (FunctionTimer objFunctionTimer = new FunctionTimer())
                {
                    bool bIsExist = false;
                    Bookmark objBookmark = null;
                    Row objRow = null;
                    WorkpaperRow objDALRow = null;
                    ConsistencyError objError = null;

                    if (pDocTable.Rows.Count > pDALTable.NumberOfRows)
                    {
                        for (int iRow = 1; iRow <= pDocTable.Rows.Count; iRow++)
                        {
                            objRow = pDocTable.Rows[iRow];
                            objBookmark = GetRowBookmark(objRow);

                            bIsExist = false;
                            if (objBookmark != null)
                            {
                                // Enumerate the DAL table rows to find document row in DAL table
                                for (int iDALRow = 0; iDALRow < pDALTable.Rows.Count; iDALRow++)
                                {
                                    objDALRow = (WorkpaperRow)pDALTable.Rows[iDALRow];

                                    // Same two-part match as the multi-table scan: trimmed names
                                    // must agree and the bookmark must start at the row's start.
                                    if (objDALRow.BookmarkName.Trim() == objBookmark.Name.Trim() && objBookmark.Range.Start == objRow.Range.Start)
                                    {
                                        bIsExist = true;

                                        break;
                                    }
                                }
                            }

                            if (!bIsExist)
                            {
                                objError = new ConsistencyError();
                                objError.DocumentRow = objRow;
                                objError.DocumentTable = pDocTable;
                                objError.DALTable = pDALTable;
                                objError.Specifier = ConsistencyErrorSpecifier.DocumentRow;
                                objError.IsResolved = false;

                                if (pDALTable.Columns.Count == pDocTable.Columns.Count)
                                {
                                    objError.ColumnErrorSpecifier = ConsistencyErrorSpecifier.None;
                                }
                                else if (pDocTable.Columns.Count > pDALTable.Columns.Count)
                                {
                                    objError.ColumnErrorSpecifier = ConsistencyErrorSpecifier.DocumentColumn;
                                }
                                else if (pDALTable.Columns.Count > pDocTable.Columns.Count)
                                {
                                    objError.ColumnErrorSpecifier = ConsistencyErrorSpecifier.DalColumn;
                                }

                                objError.Comment();

                                this.Add(objError);
                            }
                        }
                    }
                    else if (pDocTable.Rows.Count < pDALTable.NumberOfRows)
                    {
                        for (int iDALRow = 0; iDALRow < pDALTable.Rows.Count; iDALRow++)
                        {
                            objDALRow = (WorkpaperRow)pDALTable.Rows[iDALRow];

                            // Document-wide bookmark lookup, as in the multi-table scan.
                            if (!Globals.ThisDocument.Bookmarks.Exists(objDALRow.BookmarkName))
                            {
                                objError = new ConsistencyError();
                                objError.DALRow = objDALRow;
                                objError.DALTable = pDALTable;
                                objError.DocumentTable = pDocTable;
                                objError.Specifier = ConsistencyErrorSpecifier.DalRow;
                                objError.IsResolved = false;

                                if (pDALTable.Columns.Count == pDocTable.Columns.Count)
                                {
                                    objError.ColumnErrorSpecifier = ConsistencyErrorSpecifier.None;
                                }
                                else if (pDocTable.Columns.Count > pDALTable.Columns.Count)
                                {
                                    objError.ColumnErrorSpecifier = ConsistencyErrorSpecifier.DocumentColumn;
                                }
                                else if (pDALTable.Columns.Count > pDocTable.Columns.Count)
                                {
                                    objError.ColumnErrorSpecifier = ConsistencyErrorSpecifier.DalColumn;
                                }

                                objError.Comment();

                                this.Add(objError);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                KtMessageBox.ShowError(ex.Message);
            }
        }

        /// <summary>
        /// Get the specified document row's bookmark. 
        /// </summary>
        /// <param name="docRow">Document row</param>
        /// <returns>Bookmark attached to DAL row</returns>
        private Bookmark GetRowBookmark(Row docRow)
        {
            // Returns the first bookmark in the row's range, in the order Word enumerates them,
            // whose name starts with the PST_ROW_ prefix. Other bookmarks are skipped, and null
            // means the row has no such bookmark.
            foreach (Bookmark objBookmark in docRow.Range.Bookmarks)
            {
                if (objBookmark.Name.StartsWith(GaldaLinConstants.PST_ROW_.ToString()))
                {
                    return objBookmark;
                }
            }

            return null;
        }

        /// <summary>
        /// Get the previous inconsistent error from the list of errors
        /// </summary>
        public ConsistencyError Previous
        {
            // At index 0 the first entry is returned without calling Select, so the document
            // selection stays where it was. On an empty list this[0] throws
            // ArgumentOutOfRangeException, and nothing here catches it.
            get
            {
                // Make sure of the navigate index and size
                if (m_NavigateIndex == 0)
                    return this[0];

                // Example: at index 2, Previous moves to 1, selects that error in Word and returns
                // it.
                if (m_NavigateIndex >= 1)
                    m_NavigateIndex--;

                Select(this[m_NavigateIndex]);

                return this[m_NavigateIndex];
            }
        }
        /// <summary>
        /// Get the next inconsistent error from the list of errors
        /// </summary>
        public ConsistencyError Next
        {
            // At the last index the last entry is returned without calling Select. On an empty
            // list Count - 1 is -1, neither condition holds, and this[0] throws.
            get
            {
                // Make sure of the navigate index and size
                if (m_NavigateIndex == this.Count - 1)
                    return this[this.Count - 1];

                // Example with three errors: index 0 becomes 1, then 2, and any further Next stays
                // at 2.
                if (m_NavigateIndex < this.Count - 1)
                    m_NavigateIndex++;

                Select(this[m_NavigateIndex]);

                return this[m_NavigateIndex];
            }
        }
        /// <summary>
        /// Get the first error in the list of errors
        /// </summary>
        public ConsistencyError First
        {
            // First and Last select and return an end entry but leave m_NavigateIndex unchanged,
            // so a later Next or Previous continues from the earlier position. Both throw on an
            // empty list.
            get
            {
                Select(this[0]);

                return this[0];
            }
        }

        /// <summary>
        /// Get the last error in the list of error
        /// </summary>
        public ConsistencyError Last
        {
            get
            {
                Select(this[this.Count - 1]);

                return this[this.Count - 1];
            }
        }

        /// <summary>
        /// Indicates that table has inconsistent column error
        /// </summary>
        /// <param name="pTableGUID">GUID string of the table</param>
        /// <returns>TRUE/FALSE</returns>
        public bool HasColumnErrorInTable(string pTableGUID)
        {
            try
            {

                foreach (ConsistencyError objError in this)
                {
                    // Guid.ToString() gives the lowercase, hyphenated 36-character form, and ==
                    // compares case-sensitively, so pTableGUID must use exactly that format. The
                    // first matching entry whose column specifier is not None returns true. An
                    // entry with a null DALTable throws, and the exception is reported and gives
                    // false.
                    if (objError.DALTable.TableGuid.ToString() == pTableGUID)
                    {
                        if (objError.ColumnErrorSpecifier != ConsistencyErrorSpecifier.None)
                            return true;
                    }
                }

                return false;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                KtMessageBox.ShowError(ex.Message);
            }

            return false;
        }

        /// <summary>
        /// Unresolved document-row errors select the row itself, while resolved ones or ones
        /// without a row select the whole table. DAL-row errors select the table only while
        /// unresolved and the table is set; otherwise the selection is not touched. Any other
        /// specifier sets the start and end of the application selection's range to 0.
        /// </summary>
        private void Select(ConsistencyError pError)
        {
            try
            {
                if (pError.Specifier == ConsistencyErrorSpecifier.DocumentRow)
                {
                    if (!pError.IsResolved && pError.DocumentRow != null)
                    {
                        pError.DocumentRow.Select();
                    }
                    else
                    {
                        pError.DocumentTable.Select();
                    }
                }
                else if (pError.Specifier == ConsistencyErrorSpecifier.DalRow)
                {
                    // Need to select the table where the document row is missing
                    if (!pError.IsResolved && pError.DocumentTable != null)
                    {
                        pError.DocumentTable.Select();
                    }
                }
                else
                {
                    Globals.ThisDocument.ThisApplication.Selection.Range.Start = 0;
                    Globals.ThisDocument.ThisApplication.Selection.Range.End = 0;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                KtMessageBox.ShowError(ex.Message);
            }
        }

        /// <summary>
        /// Indicates that specified <see cref="ConsistencyError" /> is the first error in the list of errors
        /// </summary>
        /// <param name="pError"><see cref="ConsistencyError" /> object to be compared</param>
        /// <returns>TRUE/FALSE</returns>
        public bool IsFirstError(ConsistencyError pError)
        {
            try
            {
                // Compares by ID with the entry at index 0. A null argument or an empty list
                // raises an exception, which is reported and turned into false.
                return pError.ID.Equals(this[0].ID);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                KtMessageBox.ShowError(ex.Message);
            }

            return false;
        }

        /// <summary>
        /// Indicates that specified <see cref="ConsistencyError" /> is the last error in the list of error
        /// </summary>
        /// <param name="pError"><see cref="ConsistencyError" /> object to be compared</param>
        /// <returns>TRUE/FALSE</returns>
        public bool IsLastError(ConsistencyError pError)
        {
            try
            {
                // The last entry sits at Count - 1; failures are handled the same way as in
                // IsFirstError.
                return pError.ID.Equals(this[this.Count - 1].ID);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                KtMessageBox.ShowError(ex.Message);
            }

            return false;
        }

        /// <summary>
        /// Get the list of inconsistency errors by DAL table's GUID string
        /// </summary>
        /// <param name="pTableGuid">DAL table's GUID</param>
        /// <param name="pResolved">FALSE - get unresolved errors; TRUE - get resolved errors</param>
        /// <returns><see cref="ConsistencyErrorList" /> object</returns>
        public ConsistencyErrorList GetErrorsByTableGuid(string pTableGuid, bool pResolved)
        {
            // Builds a new list of the entries whose DAL table GUID string matches and whose
            // IsResolved equals pResolved, in their original order; its navigation index starts at
            // 0. The GUID string must follow the same format as in HasColumnErrorInTable. An empty
            // result means no match, while null is returned only when an exception is caught, for
            // instance from an entry with a null DALTable.
            try
            {
                ConsistencyErrorList objErrorList = new ConsistencyErrorList();

                foreach (ConsistencyError objError in this)
                {
                    if (pResolved)
                    {
                        if (objError.DALTable.TableGuid.ToString() == pTableGuid
                            && objError.IsResolved == true)
                        {
                            objErrorList.Add(objError);
                        }
                    }
                    else
                    {
                        if (objError.DALTable.TableGuid.ToString() == pTableGuid
                            && objError.IsResolved == false)
                        {
                            objErrorList.Add(objError);
                        }
                    }
                }

                return objErrorList;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                KtMessageBox.ShowError(ex.Message);
            }

            return null;
        }
    }
}
