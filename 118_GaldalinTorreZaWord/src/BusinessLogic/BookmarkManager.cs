/*
 * Keeps Word bookmarks and VSTO host-control bookmarks in step with the workpaper data model of
 * tables, rows and cells. Tagged content is recognised by name prefixes from GaldaLinConstants,
 * and the remove methods sweep a table, row or cell range downward through those levels. Creation
 * runs top-down: a table gets a plain bookmark, then rows and cells get hosted bookmarks whose
 * selection and click events are wired to handlers on Globals.ThisDocument, with Word items paired
 * to model items by position once ConsistencyChecks has passed. The deferred path hosts only the
 * table or row level first and fills cells in later, and every name goes through auto-rename
 * helpers that write the name actually used back to the model object. Most methods log exceptions
 * through GaldalinTrace and rethrow.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Office.Interop.Word;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.CommonLibrary.Utilities;
using Galdalin.TorreZa.DataAccess;
using Galdalin.TorreZa.Word.Common;

namespace Galdalin.TorreZa.Word.BusinessLogic
{
    static internal partial class BookmarkManager
    {

        #region determine if tagged table is in selection

        /// <summary>
        /// Scans the tables touched by the selection and stops at the first one carrying a
        /// table-prefixed bookmark. The out name is that bookmark's name with the prefix cut off,
        /// so a bookmark named prefix + "ABC" yields "ABC"; when no table matches, the result is
        /// false and the out name stays empty.
        /// </summary>
        public static bool ContainsTaggedTable(Selection selection, out string strBookmarkName)
        {

            using (FunctionTimer T = new FunctionTimer())
            {



            try
            {


                bool bFound = false;
                // The out parameter is set before the loop so it holds a defined value even when
                // the selection has no tables.
                strBookmarkName = string.Empty;

                foreach (Table wdTable in selection.Tables)
                {

                    // Only the first table-prefixed bookmark in each table's range is looked at,
                    // so a table with several such bookmarks reports just one of them.
                    Bookmark wdBookmarkTaggedTable = WordLibrary.GetFirstBookmarkWithPrefix(wdTable.Range, GaldaLinConstants.PST_TBL_.ToString());

                    if (wdBookmarkTaggedTable != null)
                    {
                        // Substring starts right after the prefix, which is certain to be present
                        // because GetFirstBookmarkWithPrefix matched on it.
                        strBookmarkName = wdBookmarkTaggedTable.Name.Substring(GaldaLinConstants.PST_TBL_.ToString().Length);
                        bFound = true;
                        break;
                    }
                }

            
        
        
                return bFound;


            

            }
            catch (Exception e)
            {

                GaldalinTrace.WriteException(e);

                throw;
            }
            }





        }

        /// <summary>
        /// Counts bookmarks, not tables: every bookmark in the selection range whose name starts
        /// with the table prefix adds one. A table that carries two such bookmarks therefore counts
        /// as 2, and a selection with none returns 0.
        /// </summary>
        public static int CountTaggedTables(Selection selection)
        {

            using (FunctionTimer T = new FunctionTimer())
            {



            try
            {


                int intCnt = 0;

                string strCandidate = string.Empty;

                // Strings are compared with StartsWith, so the test is case-sensitive and follows
                // the current culture.
                foreach (Bookmark wdBookmark in selection.Range.Bookmarks)
                {
                    strCandidate = wdBookmark.Name;

                    if ( strCandidate.StartsWith(GaldaLinConstants.PST_TBL_.ToString()) )
                        intCnt++;
                }

            
        
        
                return intCnt;


            

            }
            catch (Exception e)
            {

                GaldalinTrace.WriteException(e);

                throw;
            }
            }





        }


        #endregion
        #region hosted bookmark management 


        /// <summary>
        /// Rebuilds table-level host controls for the whole document from the workpaper table
        /// collection. Tables whose bookmark wraps exactly one Word table and passes the row and
        /// column checks get a host control on that bookmark with the deferred table selection
        /// handler, so rows and cells are set up later. Model tables with no bookmark, or whose
        /// bookmark holds no table, are removed from the data model.
        /// </summary>
        public static void CreateHostedBookmarks()
        {

            using (FunctionTimer T = new FunctionTimer())
            {

                try
                {

                    // Repair runs first so the bookmark lookups below see the repaired bookmark
                    // set.
                    AutomaticRepair.RepairBookmarks();

                    // Doubles as the message flag for the consistency checks below, so check
                    // messages are suppressed while a template is being generated.
                    bool bDeleteExisting = !Globals.ThisDocument.IsGeneratingTemplate;
                    SortedList<Guid, WorkpaperTable> wpTables = Globals.ThisDocument.KTDataAccess.GetWorkpaperTablesCollection();

                    List<WorkpaperTable> listIndex = new List<WorkpaperTable>();

                    foreach (WorkpaperTable wpTable in wpTables.Values)
                    {

                        // The lookup is by the name stored on the model table, so a table renamed
                        // with an __X suffix earlier is found under that suffixed name.
                        Bookmark wdBookmark = WordLibrary.GetBookmarkFromName(Globals.ThisDocument.Bookmarks, wpTable.BookmarkName);

                        if (wdBookmark != null)
                        {

                            int iTableCount = wdBookmark.Range.Tables.Count;

                            // Exactly one Word table is the only case that gets a host control;
                            // the other two branches below either skip or discard the model table.
                            if (iTableCount == 1)
                            {

                                var wdTable = wdBookmark.Range.Tables[1];

                                bool conRow = ConsistencyChecks.CheckRowCountInTable(wpTable, wdTable, bDeleteExisting);
                                // The column check runs only when the row check passed, so at most
                                // one check message is raised per table.
                                bool conCol = conRow && ConsistencyChecks.CheckColumnCountInTable(wpTable, wdTable, bDeleteExisting);

                                if (conRow && conCol)
                                {

                                    // Only the table bookmark gets a host control here; its
                                    // Selected handler carries the deferred name.
                                    Microsoft.Office.Tools.Word.Bookmark hostedTable = AddHostControlToExistingBookmark(wpTable.BookmarkName);
                                    hostedTable.Selected += new Microsoft.Office.Tools.Word.SelectionEventHandler(Globals.ThisDocument.DeferredTable_BookmarkSelected);

                                } // consistency checks

                            }
                            else if (iTableCount > 1)
                            {
                                // A bookmark spanning several tables is only traced and left as it
                                // is: no host control is added and the model table is kept.
                                GaldalinTrace.WriteLine(1, "****** Table bookmark spans multiple tables - disabling: " + wpTable.BookmarkName);
                            }
                            else
                            {

                                // A table bookmark with no Word table in it is stripped and the
                                // model table is queued for removal.
                                RemoveBookmarkAndHostControl(wpTable.BookmarkName);
                                listIndex.Add(wpTable);


                            } // table count = 1


                        }
                        else
                        {

                            // no bookmark

                            listIndex.Add(wpTable);

                        } // bookmark exists


                    } // foreach table

                    // Removal happens only after the foreach, so nothing is taken out of the data
                    // model while wpTables.Values is being enumerated. Each pass removes the first
                    // queued table from the model and then from the list, and the loop ends when
                    // the list is empty.
                    while (listIndex.Count > 0)
                    {

                        WorkpaperTable wpTableRemove = listIndex[0];
                        wpTableRemove.Remove();

                        listIndex.Remove(wpTableRemove);

                    }

                }
                catch (Exception e)
                {

                    GaldalinTrace.WriteException(e);

                    throw;
                }
            }
        }



        #endregion        
        

        #region CheckConsistencyError

        /// <summary>
        /// Walks every model table whose bookmark exists and holds at least one Word table,
        /// checking it against the first of those Word tables. Returns false at the first table
        /// that fails the row or column check and true otherwise, including when the collection is
        /// empty; tables without a bookmark or without a Word table are skipped and never count as
        /// errors.
        /// </summary>
        public static bool CheckConsistencyError(bool DisplayConsistencyErrorMessages)
        {

            using (FunctionTimer T = new FunctionTimer())
            {

                try
                {


                    SortedList<Guid, WorkpaperTable> wpTables = Globals.ThisDocument.KTDataAccess.GetWorkpaperTablesCollection();

                    foreach (WorkpaperTable wpTable in wpTables.Values)
                    {

                        Bookmark wdBookmark = WordLibrary.GetBookmarkFromName(Globals.ThisDocument.Bookmarks, wpTable.BookmarkName);

                        // Unlike CreateHostedBookmarks(), a bookmark covering several Word tables
                        // is checked here against the first one, Tables[1], because Word
                        // collections are 1-based.
                        if (wdBookmark != null && wdBookmark.Range.Tables.Count > 0)
                        {


                            var wdTable = wdBookmark.Range.Tables[1];

                            bool conRow = ConsistencyChecks.CheckRowCountInTable(wpTable, wdTable, DisplayConsistencyErrorMessages);
                            bool conCol = conRow && ConsistencyChecks.CheckColumnCountInTable(wpTable, wdTable, DisplayConsistencyErrorMessages);

                            if (!conRow || !conCol)
                            {
                                // Returns at the first failure, so later tables are not checked
                                // and raise no messages.
                                return false; // not blocking on error message
                            }
                        }
                    }

                    return true;

                }
                catch (Exception e)
                {

                    GaldalinTrace.WriteException(e);

                    throw;
                }
            }

        }


        #endregion


        #region create host controls

        /// <summary>
        /// Builds the full bookmark tree for one table: after the checks pass, it clears old table
        /// bookmarks, sets a plain bookmark on the table range, then recurses into each row and
        /// from there into each cell. When bDeleteExisting is false, the table bookmark already
        /// named on the model is kept and reused instead of being recreated.
        /// </summary>
        public static void CreateHostedBookmarks(WorkpaperTable wpTable, Table wdTable, bool bDeleteExisting)
        {
            using (FunctionTimer T = new FunctionTimer("WorkpaperTable: " + wpTable.BookmarkName))
            {
                try
                {

                    if (wpTable != null)
                    {

                        // Messages are shown unless a template is being generated, and the column
                        // check only runs after the row check succeeds.
                        bool DisplayConsistencyErrorMessages = !Globals.ThisDocument.IsGeneratingTemplate;
                        bool consistencyRow = ConsistencyChecks.CheckRowCountInTable(wpTable, wdTable, DisplayConsistencyErrorMessages);
                        bool consistencyCol = consistencyRow && ConsistencyChecks.CheckColumnCountInTable(wpTable, wdTable, DisplayConsistencyErrorMessages);

                        if (consistencyRow && consistencyCol)
                        {
                            // add bookmark and host control

                            if (bDeleteExisting)
                            {
                                // Removes every table-prefixed bookmark in the table range,
                                // including one that already carries the model's name, so the name
                                // is created fresh below.
                                RemoveBookmarks(GetTableBookmarks(wdTable));
                            }
                            else
                            {
                                // Keeps the bookmark whose name equals the model's so
                                // CreateBookmarkUsingAutoRename can reuse it instead of adding a
                                // second one.
                                RemoveBookmarksPreserveOne(GetTableBookmarks(wdTable), wpTable.BookmarkName);
                            }


                            // The table gets a plain Word bookmark with no host control. The
                            // returned name may carry an __X suffix, so it is written back to keep
                            // the model and document in step.
                            Bookmark bookmark = CreateBookmarkUsingAutoRename(wdTable.Range, wpTable.BookmarkName);
                            wpTable.BookmarkName = bookmark.Name;


                            int totalrow = wdTable.Rows.Count;
                            int i;
                            // Word rows are 1-based and walked with Next, while model rows are
                            // 0-based. Pairing them by position relies on the row-count check
                            // above having matched the two counts.
                            Row wdRow = wdTable.Rows[1];


                            for (i = 0; i < totalrow; i++)
                            {

                                // The model row is matched by index i, so the i-th Word row is
                                // paired with model row i, for example Word row 1 with Rows[0].
                                WorkpaperRow wpRow = wpTable.Rows[i] as WorkpaperRow;

                                CreateHostedBookmarks(wpRow, wdRow, bDeleteExisting);

                                wdRow = wdRow.Next;
                            }

                        } // consistency checks

                    }

                }
                catch (Exception e)
                {

                    GaldalinTrace.WriteException(e);

                    throw;
                }

            }
        }

        /// <summary>
        /// Replaces the row-prefixed bookmarks in a Word row with one hosted bookmark for the model
        /// row, wires the row selection handlers, and then builds cell bookmarks for each cell by
        /// position. Nothing happens when the row's Parent is not a Table.
        /// </summary>
        public static void CreateHostedBookmarks(WorkpaperRow wpRow, Row wdRow, bool bDeleteExisting)
        {

            using (FunctionTimer T = new FunctionTimer("WorkpaperRow: " + wpRow.BookmarkName))
            {

                try
                {

                    // Only a row whose Parent is a Word Table is processed; otherwise the method
                    // ends without changes.
                    Table wdTable = wdRow.Parent as Table;

                    if (wdTable != null)
                    {

                        if (bDeleteExisting)
                        {
                            // Only row-prefixed bookmarks are collected by GetRowBookmarks, so
                            // cell bookmarks in the row are handled separately in the cell
                            // overload.
                            RemoveBookmarks(GetRowBookmarks(wdRow));
                        }
                        else
                        {
                            RemoveBookmarksPreserveOne(GetRowBookmarks(wdRow), wpRow.BookmarkName);
                        }

                        // add bookmarks and host controls

                        Microsoft.Office.Tools.Word.Bookmark bookmark = CreateHostedBookmarkUsingAutoRename(wdRow.Range, wpRow.BookmarkName);
                        // The hosted bookmark may come back under a suffixed name, which is stored
                        // back on the model row.
                        wpRow.BookmarkName = bookmark.Name;

                        if (bookmark != null)
                        {
                            // Each handler is removed before it is added, so a host control that
                            // is reused rather than created ends up with exactly one subscription
                            // instead of two.
                            bookmark.Selected -= new Microsoft.Office.Tools.Word.SelectionEventHandler(Globals.ThisDocument.Row_BookmarkSelected);
                            bookmark.Selected += new Microsoft.Office.Tools.Word.SelectionEventHandler(Globals.ThisDocument.Row_BookmarkSelected);

                            bookmark.Deselected -= new Microsoft.Office.Tools.Word.SelectionEventHandler(Globals.ThisDocument.Row_BookmarkDeselected);
                            bookmark.Deselected += new Microsoft.Office.Tools.Word.SelectionEventHandler(Globals.ThisDocument.Row_BookmarkDeselected);
                        }


                        // Cells are walked from Cells[1] with Next, pairing Word cell i+1 with
                        // model cell i. This relies on the row having as many cells as the model
                        // row.
                        int totalcell = wdRow.Cells.Count;
                        int i;
                        Cell wdCell = wdRow.Cells[1];

                        for (i = 0; i < totalcell; i++)
                        {

                            WorkpaperCell wpCell = wpRow.Cells[i] as WorkpaperCell;

                            CreateHostedBookmarks(wpCell, wdCell, bDeleteExisting);

                            wdCell = wdCell.Next;

                        }

                    } // check for valid word table

                }
                catch (Exception e)
                {

                    GaldalinTrace.WriteException(e);

                    throw;
                }
            }
        }


        /// <summary>
        /// Creates or reuses the hosted bookmark for one cell and wires its events by cell type.
        /// When bDeleteExisting is true, only the bookmark named on the model cell is removed
        /// first; other cell bookmarks in the Word cell are left alone.
        /// </summary>
        public static void CreateHostedBookmarks(WorkpaperCell wpCell, Cell wdCell, bool bDeleteExisting)
        {

            using (FunctionTimer T = new FunctionTimer("WorkpaperCell: " + wpCell.BookmarkName))
            {
                try
                {


                    if (bDeleteExisting)
                    {
                        // Removal is by the model's stored name, not by a prefix sweep as in
                        // RemoveBookmarks(Cell).
                        RemoveBookmarkAndHostControl(wpCell.BookmarkName);
                    }

                    // add bookmark and host control

                    Microsoft.Office.Tools.Word.Bookmark bookmark = CreateHostedBookmarkUsingAutoRename(wdCell.Range, wpCell.BookmarkName);
                    wpCell.BookmarkName = bookmark.Name;

                    if (bookmark != null)
                    {

                        // event subscriptions: we unsubscribe first and then resubscribe as needed

                        bookmark.Selected -= new Microsoft.Office.Tools.Word.SelectionEventHandler(Globals.ThisDocument.Cell_BookmarkSelected);
                        bookmark.Deselected -= new Microsoft.Office.Tools.Word.SelectionEventHandler(Globals.ThisDocument.Cell_BookmarkDeselected);
                        bookmark.SelectionChange -= new Microsoft.Office.Tools.Word.SelectionEventHandler(Globals.ThisDocument.Cell_BookmarkSelectionChange);
                        bookmark.BeforeRightClick -= new Microsoft.Office.Tools.Word.ClickEventHandler(Globals.ThisDocument.Cell_BeforeRightClick);
                        bookmark.SelectionChange -= new Microsoft.Office.Tools.Word.SelectionEventHandler(Globals.ThisDocument.TipIndicator_BookmarkSelectionChange);
                        bookmark.BeforeDoubleClick -= new Microsoft.Office.Tools.Word.ClickEventHandler(Globals.ThisDocument.TipIndicator_BookmarkBeforeDoubleClick);
                        // Every cell gets the Deselected handler whatever its type, while the
                        // other handlers depend on the type below.
                        bookmark.Deselected += new Microsoft.Office.Tools.Word.SelectionEventHandler(Globals.ThisDocument.Cell_BookmarkDeselected);


                        // Edit, procedure and signoff cells react to selection changes and
                        // right-clicks. Finding-reference and objective cells react only to being
                        // selected, and suggestion cells use the tip indicator handlers. Any other
                        // type keeps only the Deselected handler.
                        switch (wpCell.Type)
                        {

                            case CellType.WKP_EDIT:
                            case CellType.WKP_PROCEDURE:
                            case CellType.WKP_SIGNOFF:

                                bookmark.SelectionChange += new Microsoft.Office.Tools.Word.SelectionEventHandler(Globals.ThisDocument.Cell_BookmarkSelectionChange);
                                bookmark.BeforeRightClick += new Microsoft.Office.Tools.Word.ClickEventHandler(Globals.ThisDocument.Cell_BeforeRightClick);

                                break;

                            case CellType.WKP_FINDINGREF:
                            case CellType.WKP_OBJECTIVE:

                                bookmark.Selected += new Microsoft.Office.Tools.Word.SelectionEventHandler(Globals.ThisDocument.Cell_BookmarkSelected);

                                break;

                            // Suggestion cells are the only type wired to double-click, through
                            // the tip indicator handler.
                            case CellType.WKP_SUGGESTION:

                                bookmark.SelectionChange += new Microsoft.Office.Tools.Word.SelectionEventHandler(Globals.ThisDocument.TipIndicator_BookmarkSelectionChange);
                                bookmark.BeforeDoubleClick += new Microsoft.Office.Tools.Word.ClickEventHandler(Globals.ThisDocument.TipIndicator_BookmarkBeforeDoubleClick);

                                break;
                        }


                    }


                }
                catch (Exception e)
                {

                    GaldalinTrace.WriteException(e);

                    throw;
                }
            }
        }

        /// <summary>
        /// Rebuilds the cell bookmarks for one column down every row of its table, for example
        /// after a column change. A failure on one row is traced and the loop moves on to the next
        /// row instead of aborting the whole column.
        /// </summary>
        public static void CreateHostedBookmarks(WorkpaperColumn wpColumn, bool bDeleteExisting)
        {

            using (FunctionTimer T = new FunctionTimer("WorkpaperColumn: " + wpColumn.ID))
            {
                try
                {

                    WorkpaperTable wpTable = wpColumn.Table;
                    Table wdTable = DataAccessToWord.GetWordTable(wpTable);

                    if (wpTable != null && wdTable != null)
                    {

                        // The model column index is 0-based, so the Word cell in the same column
                        // is Cells[index + 1].
                        int index = wpTable.Columns.IndexOf(wpColumn);
                        int totalrow = wpTable.Rows.Count;

                        // The loop count comes from the model's row count, while Word rows are
                        // walked from Rows[1] with Next, so the two are paired by position.
                        Row row = wdTable.Rows[1];


                        for (int count = 0; count < totalrow; count++)
                        {

                            try
                            {

                                // Each model row is cast to WorkpaperRow to reach its Cells, and
                                // the cell at the column index is taken from it.
                                WorkpaperCell wpCell = ((WorkpaperRow)wpTable.Rows[count]).Cells[index] as WorkpaperCell;

                                CreateHostedBookmarks(wpCell, row.Cells[index + 1], bDeleteExisting);

                            }
                            catch (Exception ex)
                            {
                                GaldalinTrace.WriteException(ex);
                            }
                            finally
                            {
                                // Advancing in finally moves to the next Word row even when the
                                // current row failed, so later rows stay aligned with their model
                                // rows.
                                if (row != null)
                                    row = row.Next;
                            }


                        }

                    }

                }
                catch (Exception e)
                {

                    GaldalinTrace.WriteException(e);

                    throw;
                }
            }
        }

        #endregion

        #region create deferred host controls

        /// <summary>
        /// Prepares a table for lazy setup: after the consistency checks pass, only row-level
        /// hosted bookmarks are created, each wired to the deferred row selection handler. Cell
        /// bookmarks are not built here; CreateDeferredHostedBookmarks(WorkpaperRow, Row) builds
        /// them. No table bookmark is created in this method.
        /// </summary>
        public static void CreateDeferredHostedBookmarks(WorkpaperTable wpTable, Table wdTable)
        {
            using (FunctionTimer T = new FunctionTimer("WorkpaperTable: " + wpTable.BookmarkName))
            {
                try
                {

                    if (wpTable != null)
                    {

                        bool DisplayConsistencyErrorMessages = !Globals.ThisDocument.IsGeneratingTemplate;
                        bool consistencyRow = ConsistencyChecks.CheckRowCountInTable(wpTable, wdTable, DisplayConsistencyErrorMessages);
                        bool consistencyCol = consistencyRow && ConsistencyChecks.CheckColumnCountInTable(wpTable, wdTable, DisplayConsistencyErrorMessages);

                        if (consistencyRow && consistencyCol)
                        {


                            // Word rows are 1-based and walked with Next, while model rows are
                            // indexed from 0, which relies on the row-count check having matched.
                            int totalrow = wdTable.Rows.Count;
                            int i;
                            Row wdRow = wdTable.Rows[1];


                            for (i = 0; i < totalrow; i++)
                            {

                                WorkpaperRow wpRow = wpTable.Rows[i] as WorkpaperRow;

                                // Existing row bookmarks are always preserved by name here; this
                                // path has no delete-existing option.
                                RemoveBookmarksPreserveOne(GetRowBookmarks(wdRow), wpRow.BookmarkName);

                                Microsoft.Office.Tools.Word.Bookmark bookmark = CreateHostedBookmarkUsingAutoRename(wdRow.Range, wpRow.BookmarkName);
                                wpRow.BookmarkName = bookmark.Name;

                                if (bookmark != null)
                                {
                                    // Unsubscribing first keeps a single subscription when a
                                    // reused host control is returned.
                                    bookmark.Selected -= new Microsoft.Office.Tools.Word.SelectionEventHandler(Globals.ThisDocument.DeferredRow_BookmarkSelected);
                                    bookmark.Selected += new Microsoft.Office.Tools.Word.SelectionEventHandler(Globals.ThisDocument.DeferredRow_BookmarkSelected);
                                }

                                wdRow = wdRow.Next;
                            }

                        } // consistency checks

                    }

                }
                catch (Exception e)
                {

                    GaldalinTrace.WriteException(e);

                    throw;
                }
            }
        }

        /// <summary>
        /// Completes a deferred row by creating hosted bookmarks for each of its cells, pairing
        /// Word cell i+1 with model cell i. It does nothing when the row is not inside a Word
        /// table.
        /// </summary>
        public static void CreateDeferredHostedBookmarks(WorkpaperRow wpRow, Row wdRow)
        {

            using (FunctionTimer T = new FunctionTimer("WorkpaperRow: " + wpRow.BookmarkName))
            {

                try
                {

                    Table wdTable = wdRow.Parent as Table;

                    if (wdTable != null)
                    {


                        int totalcell = wdRow.Cells.Count;
                        int i;
                        Cell wdCell = wdRow.Cells[1];

                        for (i = 0; i < totalcell; i++)
                        {

                            WorkpaperCell wpCell = wpRow.Cells[i] as WorkpaperCell;
                            // Passes false, so existing cell bookmarks are not removed before the
                            // hosted bookmark is created or reused.
                            CreateHostedBookmarks(wpCell, wdCell, false);
                            wdCell = wdCell.Next;

                        }

                    } // check for valid word table

                }
                catch (Exception e)
                {

                    GaldalinTrace.WriteException(e);

                    throw;
                }
            }
        }

     
        #endregion

        #region deletion of bookmarks and host controls

        /// <summary>
        /// Removes table, row and cell bookmarks found anywhere in the table's range, along with
        /// their host controls. A null table is ignored.
        /// </summary>
        public static void RemoveBookmarks(Table wdTable)
        {

            using (FunctionTimer T = new FunctionTimer())
            {
                try
                {

                    if (wdTable != null)
                    {

                        // ToList takes a snapshot first, so removing bookmarks does not change the
                        // collection while it is being iterated.
                        foreach (Bookmark wdBookmark in wdTable.Range.Bookmarks.Cast<Bookmark>().ToList())
                        {
                            if (wdBookmark.Name.StartsWith(GaldaLinConstants.PST_TBL_.ToString()) || wdBookmark.Name.StartsWith(GaldaLinConstants.PST_ROW_.ToString()) || wdBookmark.Name.StartsWith(GaldaLinConstants.PST_CEL_.ToString()))
                            {
                                RemoveBookmarkAndHostControl(wdBookmark.Name);
                            }
                        }

                    }

                }
                catch (Exception e)
                {

                    GaldalinTrace.WriteException(e);

                    throw;
                }
            }

        }

        /// <summary>
        /// Removes row and cell bookmarks in the row's range but leaves table bookmarks alone. A
        /// null row is ignored.
        /// </summary>
        public static void RemoveBookmarks(Row wdRow)
        {

            using (FunctionTimer T = new FunctionTimer())
            {
                try
                {

                    if (wdRow != null)
                    {

                        foreach (Bookmark wdBookmark in wdRow.Range.Bookmarks.Cast<Bookmark>().ToList())
                        {
                            if (wdBookmark.Name.StartsWith(GaldaLinConstants.PST_ROW_.ToString()) || wdBookmark.Name.StartsWith(GaldaLinConstants.PST_CEL_.ToString()))
                            {
                                RemoveBookmarkAndHostControl(wdBookmark.Name);
                            }
                        }

                    }

                }
                catch (Exception e)
                {

                    GaldalinTrace.WriteException(e);

                    throw;
                }
            }

        }

        /// <summary>
        /// Removes only cell-prefixed bookmarks in the cell's range. A null cell is ignored.
        /// </summary>
        public static void RemoveBookmarks(Cell wdCell)
        {

            using (FunctionTimer T = new FunctionTimer())
            {
                try
                {

                    if (wdCell != null)
                    {

                        foreach (Bookmark wdBookmark in wdCell.Range.Bookmarks.Cast<Bookmark>().ToList())
                        {
                            if (wdBookmark.Name.StartsWith(GaldaLinConstants.PST_CEL_.ToString()))
                            {
                                RemoveBookmarkAndHostControl(wdBookmark.Name);
                            }
                        }

                    }

                }
                catch (Exception e)
                {

                    GaldalinTrace.WriteException(e);

                    throw;
                }
            }

        }

        /// <summary>
        /// Removes each listed bookmark and its host control by name. An exception is traced and
        /// not rethrown; it ends the loop, so bookmarks later in the list stay. A null list does
        /// nothing.
        /// </summary>
        private static void RemoveBookmarks(List<Bookmark> listBookmarks)
        {
            try
            {

                if (listBookmarks != null)
                {
                    foreach (Bookmark wdBookmark in listBookmarks)
                    {
                        RemoveBookmarkAndHostControl(wdBookmark.Name);
                    }
                }

            }
            catch (Exception e)
            {

                GaldalinTrace.WriteException(e);

            }
        }

        /// <summary>
        /// Removes each listed bookmark except the one whose name equals strPreserve, which is kept
        /// for reuse. When strPreserve is null every bookmark is removed. Exceptions are traced and
        /// swallowed as in RemoveBookmarks(List).
        /// </summary>
        private static void RemoveBookmarksPreserveOne(List<Bookmark> listBookmarks, string strPreserve)
        {
            try
            {

                if (listBookmarks != null)
                {
                    foreach (Bookmark wdBookmark in listBookmarks)
                    {
                        // The comparison is an exact, case-sensitive string match against the
                        // model's stored name.
                        if (strPreserve != null && wdBookmark.Name == strPreserve)
                        {
                            // do not remove - will be reused to avoid extraneous bookmarks
                        }
                        else
                        {
                            RemoveBookmarkAndHostControl(wdBookmark.Name);
                        }
                    }
                }

            }
            catch (Exception e)
            {

                GaldalinTrace.WriteException(e);

            }
        }

        #endregion


        #region bookmark specific functions

        /// <summary>
        /// Replaces the table bookmark: the one under the model's current name is removed, then a
        /// plain bookmark is created on the table range. Because a host control without a bookmark
        /// can block that name, the new bookmark may get an __X suffix, which is written back to
        /// the model.
        /// </summary>
        public static void RecreateTableBookmark(WorkpaperTable wpTable, Table wdTable)
        {

            using (FunctionTimer T = new FunctionTimer())
            {
                try
                {


                    RemoveBookmarkAndHostControl(wpTable.BookmarkName);

                    Bookmark bookmark = CreateBookmarkUsingAutoRename(wdTable.Range, wpTable.BookmarkName);
                    wpTable.BookmarkName = bookmark.Name;


                }
                catch (Exception e)
                {

                    GaldalinTrace.WriteException(e);

                    throw;
                }

            }
        }

        #endregion


        #region internal functions: Create bookmark with host control or without host control
        /// <summary>
        /// Tries the requested name first, then strBookmarkName + "__X1", "__X2" and so on up to
        /// "__X99", stopping at the first name for which CreateHostedBookmarkCarefully returns a
        /// control. If all 100 names fail, iIndex ends at 100 and an ApplicationException is
        /// thrown.
        /// </summary>
        public static Microsoft.Office.Tools.Word.Bookmark CreateHostedBookmarkUsingAutoRename(Microsoft.Office.Interop.Word.Range wdRange, string strBookmarkName)
        {
            using (FunctionTimer T = new FunctionTimer(strBookmarkName))
            {
                try
                {
                    Microsoft.Office.Tools.Word.Bookmark rangebookmark = CreateHostedBookmarkCarefully(wdRange, strBookmarkName);

                    int iIndex = 1;
                    // A null result means the name is held by a host control with no bookmark, so
                    // the next suffix is tried.
                    while (rangebookmark == null && iIndex < 100)
                    {
                        string strTempName = strBookmarkName + "__X" + iIndex.ToString();
                        rangebookmark = CreateHostedBookmarkCarefully(wdRange, strTempName);
                        iIndex++;
                    }


                    // If all 100 names failed, iIndex is 100 when the loop exits, so this test is
                    // met and creation fails with an exception instead of returning null.
                    if (rangebookmark == null && iIndex >= 99)
                    {
                        throw new ApplicationException("Unable to create bookmark " + strBookmarkName);
                    }

                    return rangebookmark;
                }
                catch (Exception e)
                {
                    GaldalinTrace.WriteException(e);
                    throw;
                }
            }

        }

        /// <summary>
        /// Picks a strategy by whether a host control and a Word bookmark already exist under the
        /// name. Both exist: the existing control is returned. Control only: null is returned so
        /// the caller can pick another name. Bookmark only: a host control is added to that
        /// bookmark. Neither: both are created on wdRange. In the two reuse cases the existing
        /// bookmark is kept wherever it lies, and wdRange is not used.
        /// </summary>
        public static Microsoft.Office.Tools.Word.Bookmark CreateHostedBookmarkCarefully(Microsoft.Office.Interop.Word.Range wdRange, string strBookmarkName)
        {
            using (FunctionTimer T = new FunctionTimer(strBookmarkName))
            {
                Microsoft.Office.Tools.Word.Bookmark rangebookmark = null;

                try
                {
                    // Both lookups run before any change, so the branch below is chosen from the
                    // state as it was on entry.
                    bool bControlExists = Globals.ThisDocument.Controls.Contains(strBookmarkName);
                    bool bBookmarkExists = Globals.ThisDocument.Bookmarks.Exists(strBookmarkName);

                    if (bControlExists)
                    {
                        if (bBookmarkExists)
                        {
                            GaldalinTrace.WriteLine(strBookmarkName + " : bookmark and host control already exist");
                            rangebookmark = Globals.ThisDocument.Controls[strBookmarkName] as Microsoft.Office.Tools.Word.Bookmark;
                        }
                        else
                        {
                            // This host control has no bookmark behind it; returning null makes
                            // the auto-rename caller move on to a suffixed name.
                            GaldalinTrace.WriteLine(strBookmarkName + " : found host control without bookmark...cannot be reused or removed without closing document");

                            // left null to allow for renaming in the calling function
                        }
                    }
                    else
                    {
                        if (bBookmarkExists)
                        {
                            rangebookmark = AddHostControlToExistingBookmark(strBookmarkName);
                        }
                        else
                        {
                            // Only when neither the control nor the bookmark exists is anything
                            // created at wdRange.
                            rangebookmark = AddBookmarkAndHostControl(strBookmarkName, wdRange);
                        }
                    }
                }
                catch (Exception e)
                {

                    GaldalinTrace.WriteException(e);
                    throw;
                }

                return rangebookmark;
            }
        }


        /// <summary>
        /// Plain-bookmark version of CreateHostedBookmarkUsingAutoRename with the same naming: the
        /// requested name, then the __X1 to __X99 suffixes, and an ApplicationException once all
        /// 100 are used up.
        /// </summary>
        public static Bookmark CreateBookmarkUsingAutoRename(Microsoft.Office.Interop.Word.Range wdRange, string strBookmarkName)
        {
            using (FunctionTimer T = new FunctionTimer())
            {
                try
                {
                    Bookmark rangebookmark = CreateBookmarkCarefully(wdRange, strBookmarkName);

                    int iIndex = 1;
                    while (rangebookmark == null && iIndex < 100)
                    {
                        string strTempName = strBookmarkName + "__X" + iIndex.ToString();
                        rangebookmark = CreateBookmarkCarefully(wdRange, strTempName);
                        iIndex++;
                    }


                    if (rangebookmark == null && iIndex >= 99)
                    {
                        throw new ApplicationException("Unable to create bookmark " + strBookmarkName);
                    }

                    return rangebookmark;
                }
                catch (Exception e)
                {
                    GaldalinTrace.WriteException(e);
                    throw;
                }
            }

        }

        /// <summary>
        /// Returns a plain Word bookmark under the name, using the same decision table as
        /// CreateHostedBookmarkCarefully but never adding a host control. A name held by a host
        /// control without a bookmark gives null, so the caller can rename. An existing bookmark is
        /// returned as it is, even if it covers a range other than wdRange.
        /// </summary>
        public static Bookmark CreateBookmarkCarefully(Microsoft.Office.Interop.Word.Range wdRange, string strBookmarkName)
        {
            using (FunctionTimer T = new FunctionTimer(strBookmarkName))
            {
                Bookmark rangebookmark = null;

                try
                {
                    bool bControlExists = Globals.ThisDocument.Controls.Contains(strBookmarkName);
                    bool bBookmarkExists = Globals.ThisDocument.Bookmarks.Exists(strBookmarkName);

                    if (bControlExists)
                    {
                        if (bBookmarkExists)
                        {
                            GaldalinTrace.WriteLine(strBookmarkName + " : bookmark and host control already exist");
                            rangebookmark = WordLibrary.GetBookmarkFromName(Globals.ThisDocument.Bookmarks, strBookmarkName);
                        }
                        else
                        {
                            GaldalinTrace.WriteLine(strBookmarkName + " : found host control without bookmark...cannot be reused or removed without closing document");

                            // left null to allow for renaming in the calling function
                        }
                    }
                    else
                    {
                        if (bBookmarkExists)
                        {
                            rangebookmark = WordLibrary.GetBookmarkFromName(Globals.ThisDocument.Bookmarks, strBookmarkName);
                        }
                        else
                        {
                            // Bookmarks.Add takes its range as a ref object, so the range is boxed
                            // into a local first.
                            object objBookmarkRange = wdRange;
                            rangebookmark = Globals.ThisDocument.Bookmarks.Add(strBookmarkName, ref objBookmarkRange);
                        }
                    }
                }
                catch (Exception e)
                {

                    GaldalinTrace.WriteException(e);
                    throw;
                }

                return rangebookmark;
            }
        }
        #endregion

        #region internal functions: Get bookmarks
        /// <summary>
        /// Collects the table-prefixed bookmarks in the table's range; the result feeds the
        /// RemoveBookmarks and RemoveBookmarksPreserveOne list overloads.
        /// </summary>
        public static List<Bookmark> GetTableBookmarks(Table wdTable)
        {
            using (FunctionTimer T = new FunctionTimer())
            {
                try
                {

                    return WordLibrary.GetAllBookmarksWithPrefix(wdTable.Range.Bookmarks, GaldaLinConstants.PST_TBL_.ToString());

                }
                catch (Exception e)
                {
                    GaldalinTrace.WriteException(e);
                    throw;
                }
            }
        }

        /// <summary>
        /// Returns the first row-prefixed bookmark in the row's range, as picked by
        /// WordLibrary.GetFirstBookmarkWithPrefix.
        /// </summary>
        public static Bookmark GetFirstRowBookmark(Row wdRow)
        {
            using (FunctionTimer T = new FunctionTimer())
            {
                try
                {

                    return WordLibrary.GetFirstBookmarkWithPrefix(wdRow.Range.Bookmarks, GaldaLinConstants.PST_ROW_.ToString());

                }
                catch (Exception e)
                {
                    GaldalinTrace.WriteException(e);
                    throw;
                }
            }
        }

        /// <summary>
        /// Returns the first cell-prefixed bookmark in the cell's range.
        /// </summary>
        public static Bookmark GetFirstCellBookmark(Cell wdCell)
        {
            using (FunctionTimer T = new FunctionTimer())
            {
                try
                {

                    return WordLibrary.GetFirstBookmarkWithPrefix(wdCell.Range.Bookmarks, GaldaLinConstants.PST_CEL_.ToString());

                }
                catch (Exception e)
                {
                    GaldalinTrace.WriteException(e);
                    throw;
                }
            }
        }


        /// <summary>
        /// Looks up by the tip prefix and passes the range itself rather than its Bookmarks
        /// collection to the helper.
        /// </summary>
        public static Bookmark GetFirstTipBookmark(Range wdRange)
        {
            using (FunctionTimer T = new FunctionTimer())
            {
                try
                {

                    return WordLibrary.GetFirstBookmarkWithPrefix(wdRange, GaldaLinConstants.PST_TIP_.ToString());

                }
                catch (Exception e)
                {
                    GaldalinTrace.WriteException(e);
                    throw;
                }
            }
        }

        /// <summary>
        /// Same lookup as GetFirstTipBookmark but with the PST_TIV_ prefix.
        /// </summary>
        public static Bookmark GetFirstTipVIBookmark(Range wdRange)
        {
            using (FunctionTimer T = new FunctionTimer())
            {
                try
                {

                    return WordLibrary.GetFirstBookmarkWithPrefix(wdRange, GaldaLinConstants.PST_TIV_.ToString());

                }
                catch (Exception e)
                {
                    GaldalinTrace.WriteException(e);
                    throw;
                }
            }
        }

        /// <summary>
        /// Collects the row-prefixed bookmarks in the row's range; cell bookmarks are not included.
        /// </summary>
        public static List<Bookmark> GetRowBookmarks(Row wdRow)
        {
            using (FunctionTimer T = new FunctionTimer())
            {
                try
                {

                    return WordLibrary.GetAllBookmarksWithPrefix(wdRow.Range.Bookmarks, GaldaLinConstants.PST_ROW_.ToString());

                }
                catch (Exception e)
                {
                    GaldalinTrace.WriteException(e);
                    throw;
                }
            }
        }

        #endregion


        #region core bookmark function to add Bookmark and HostControl
        /// <summary>
        /// Creates the Word bookmark and its host control together through Controls.AddBookmark on
        /// the given range. WordLibrary.UndoClear is called right after each add.
        /// </summary>
        private static Microsoft.Office.Tools.Word.Bookmark AddBookmarkAndHostControl(string strBookmarkName, Microsoft.Office.Interop.Word.Range wordRange)
        {
            using (FunctionTimer T = new FunctionTimer(strBookmarkName))
            {
                try
                {
                    Microsoft.Office.Tools.Word.Bookmark rangebookmark = Globals.ThisDocument.Controls.AddBookmark(wordRange, strBookmarkName);
                    WordLibrary.UndoClear();
                    return rangebookmark;
                }
                catch (Exception e)
                {
                    GaldalinTrace.WriteException(e);
                    throw;
                }
            }

        }
        #endregion


        #region prefix for new GUIDs

        /// <summary>
        /// Builds an ID from the prefix and a new GUID in "N" format, which is 32 hex digits with
        /// no hyphens, in upper case. For example, prefix "ABC_" gives "ABC_" followed by 32
        /// characters from 0 to 9 and A to F.
        /// </summary>
        public static string MakeNewGuidWithPrefix(string strPrefix)
        {
            return strPrefix + Guid.NewGuid().ToString("N").ToUpper();
        }

        #endregion





    }
}
