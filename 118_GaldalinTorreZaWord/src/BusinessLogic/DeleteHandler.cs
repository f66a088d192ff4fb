/*
 * Intercepts Word's delete, cut and clear commands when the selection touches a tagged workpaper
 * table, and decides whether Word may run its own command or whether this code replaces or blocks
 * it. Each public entry point builds a fresh SelectionSnapshot and classifies the selection. It
 * then shows an error or a Yes/No confirmation, and only after that calls a private worker that
 * removes the workpaper data object together with the matching Word table, column or row. The
 * workers share one pattern: temporary Word settings held by a UsingHelper, removal of the data
 * object before the Word object, and UndoClear in a finally block. A return value of true tells
 * the caller the command was handled, and that value is also returned when an error message is
 * shown instead of deleting anything.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Galdalin.CommonLibrary;
using MSWord = Microsoft.Office.Interop.Word;

using Galdalin.TorreZa.DataAccess;
using Galdalin.TorreZa.Word.Helper;
using WordMessageBox = Galdalin.TorreZa.Word.Common.WordMessageBox;
using Galdalin.CommonLibrary.Tracing;
using System.Windows.Forms;

namespace Galdalin.TorreZa.Word.BusinessLogic
{
    /// <summary>
	///  This class handles the delete behaviors for Word.
	/// </summary>
    public static class DeleteHandler
    {
	    /// <summary>
        ///  Delete the currently selected table(s).
		/// @returns  True if command was handled.
	    /// </summary>
        public static bool DeleteTable()
	    {
		    // Passes a throwaway flag because callers of this overload do not need to know whether
		    // the user confirmed. The flag starts false and is only written on the confirm or
		    // decline paths.
		    bool bDummy = false;
		    return DeleteTable(ref bDummy);
	    }

	    /// <summary>
        ///  Deletes the table that is currently the active table.
	    /// It is assumed the table has been confirmed as a table to be deleted.
        /// @param   bConfirmStatus   True if user confirmed the edit.
        /// @returns   True if command was handled.
	    /// </summary>
         
        public static bool DeleteTable(ref bool bConfirmStatus)
        {
            // The FunctionTimer is disposed when the using block ends, whichever way the method
            // exits, including the rethrow in the catch below.
            using (FunctionTimer ft = new FunctionTimer())
            {

                try
                {
                    // Stays false when the selection holds no tagged table, so for ordinary
                    // content the caller sees the command as not handled.
                    bool bHandled = false;
                    // The snapshot is taken once and every later decision reads from it, so the
                    // classification reflects the selection at the moment the command arrives.
                    SelectionSnapshot snap = new SelectionSnapshot();
                    if (snap.HasTaggedTable)
                    {
                        bHandled = true; // Handled even if error, deny deleting row/column, etc.
                        // The overview type says where the selection lies relative to tables. Only
                        // a selection wholly inside one table can lead to a deletion; the mixed
                        // and multi-table cases only show an error.
                        switch (snap.OverviewSelectionType)
                        {
                            case OverviewSelectionType.InsideTable:
                                switch (snap.STTableSelectionType)
                                {
                                    // A partial and an entire selection within a single table both
                                    // lead to deleting the whole table. The protection check runs
                                    // before the prompt, so a protected table is refused without
                                    // asking.
                                    case TableSelectionType.SingleTablePartial:
                                    case TableSelectionType.SingleTableEntire:
                                        // Confirm table delete.
                                        if (DocumentProtectionMultipleEditors.IsUsed && DocumentProtectionMultipleEditors.IsTableProtected(snap.WpTable))
                                        {
                                            // This error path leaves bConfirmStatus unchanged, so
                                            // the caller keeps whatever value it passed in.
                                            WordMessageBox.ShowError(Galdalin.TorreZa.Word.Helper.Messages.Galdalin_TorreZa_Word_MessageResources.Msg_DeleteProtectedTable);
                                        }
                                        else if (ConfirmDeletion(Galdalin.TorreZa.Word.Helper.Messages.Galdalin_TorreZa_Word_MessageResources.Msg_DeleteTable_Confirm) == System.Windows.Forms.DialogResult.Yes)
                                        {
                                            // Written before the worker runs, so the caller's
                                            // variable already holds true even if the deletion
                                            // below throws.
                                            bConfirmStatus = true;
                                            // Tables[1] is the first table in the selection, since
                                            // Word collections are 1-based. It is paired with the
                                            // snapshot's workpaper table so that both the Word
                                            // table and its data object are removed.
                                            DeleteTable(snap.Selection.Tables[1], snap.WpTable);
                                        }
                                        else
                                        {
                                            bConfirmStatus = false;
                                        }
                                        break;

                                    // Ignore.
                                    case TableSelectionType.SingleTableLeftColumn:
                                    // Column and heading-row selections reach this empty case.
                                    // Nothing is deleted, yet bHandled stays true, so the command
                                    // is reported to the caller as handled.
                                    case TableSelectionType.SingleTableRightColumn:
                                    case TableSelectionType.SingleTableHeadingRow:
                                        break;
                                }
                                break;

                            case OverviewSelectionType.OutsideTable:
                            case OverviewSelectionType.InsideAndOutsideTable:
                                // A selection that mixes table and non-table content is refused as
                                // a whole, rather than deleting only the table part.
                                WordMessageBox.ShowError(Galdalin.TorreZa.Word.Helper.Messages.Galdalin_TorreZa_Word_MessageResources.Msg_DeleteTable_Mixed_Warning);
                                break;

                            case OverviewSelectionType.MultipleTables:
                                // Several tables at once are never deleted; the user only gets an
                                // error.
                                WordMessageBox.ShowError(Galdalin.TorreZa.Word.Helper.Messages.Galdalin_TorreZa_Word_MessageResources.Msg_DeleteTable_CannotDeleteMultiple);
                                break;
                        }
                    }
                    // True whenever a tagged table was present, whichever branch ran and even when
                    // the user answered No.
                    return bHandled;
                }
                catch (Exception ex)
                {
                    // Logs the exception, then uses a bare throw so the original exception and
                    // stack trace reach the caller.
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// Removes one table in a fixed order: protection adjustment, bookmarks, merge
        /// customization entries, the workpaper data object, then the Word table itself. The
        /// cleanup steps that read wdTable run before wdTable.Delete(), while the table is still in
        /// the document.
        /// </summary>
        private static void DeleteTable(MSWord.Table wdTable, WorkpaperTable wpTable)
        {
            // The timer is given the table's ID, unlike the other timers in this class, which take
            // no argument.
            using (FunctionTimer ft = new FunctionTimer(wpTable.TableID))
            { 
                try
                {
                  // Screen updating, display alerts, track revisions and protection are each
                  // requested with OffNow_RestoreWhenDisposed, so the helper's disposal at the end
                  // of this block also runs when an exception leaves it. With track revisions off,
                  // the deletion is not recorded as a tracked change.
                  using (UsingHelper autoSettings = new UsingHelper(
                        new Galdalin.TorreZa.Word.Common.WordScreenUpdating(Galdalin.TorreZa.Word.Common.TempSetting.OffNow_RestoreWhenDisposed),
                        new Galdalin.TorreZa.Word.Common.WordDisplayAlerts(Galdalin.TorreZa.Word.Common.TempSetting.OffNow_RestoreWhenDisposed),
                        new Galdalin.TorreZa.Word.Common.WordTrackRevisions(Galdalin.TorreZa.Word.Common.TempSetting.OffNow_RestoreWhenDisposed),
                        new Galdalin.TorreZa.Word.Common.WordProtection(     // Not really needed.
                            Galdalin.TorreZa.Word.Common.TempSetting.OffNow_RestoreWhenDisposed,
                            Galdalin.TorreZa.Word.Common.RestoreTrackRevisions.No,
                            DocumentProtectionMultipleEditors.IsUsed)
                         ))
                      {
                        try
                        {
                            if (DocumentProtectionMultipleEditors.IsUsed)
                            {
                                // Unprotect other tables before deleting.
                                DocumentProtectionMultipleEditors.ProtectOnlyOneSTtable();
                            }

                            // First remove bookmarks.
                            BookmarkManager.RemoveBookmarks(wdTable);

                            //remove from merge.xml
                            if (Globals.ThisDocument.MergeCustomization != null)
                            {
                                // Skipped when MergeCustomization is null; otherwise this table's
                                // entries are removed while the Word table still exists.
                                Globals.ThisDocument.MergeCustomization.RemoveFromCustomization(wdTable);
                            }

                            // Now remove data objects and Word object.
                            wpTable.Remove();
                            // The data object is removed before the Word table, so if
                            // wpTable.Remove() throws, the Word table is still in the document.
                            wdTable.Delete();
                        }

                        catch (Exception ex)
                        {
                            // This inner handler and the outer one both write the exception, so a
                            // single failure appears twice in the trace.
                            GaldalinTrace.WriteException(ex);
                            throw;
                        }
                        finally
                        {
                            // to solve delete previous tag from undo, if not, then press ctr+z will get delete table error. 
                            Galdalin.TorreZa.Word.Common.WordLibrary.UndoClear();
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Also catches failures from constructing or disposing the setting helpers,
                    // which lie outside the inner try.
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }

        /// <summary>
        ///  Delete the currently selected column.
		/// @returns  True if command was handled.
	    /// </summary>
        public static bool DeleteColumn()
	    {
		    // The same throwaway-flag wrapper as the table version; the confirmation result is
		    // discarded.
		    bool bDummy = false;
		    return DeleteColumn(ref bDummy);
	    }

	    /// <summary>
        ///  Deletes the column that was selected (entire or partial) if confirmed.
		/// @param   bConfirmStatus   True if user confirmed the edit.
		/// @returns  True if command was handled.
	    /// </summary>
        public static bool DeleteColumn(ref bool bConfirmStatus)
        {
            // Mirrors DeleteTable: classify the selection, refuse or prompt, then call the private
            // worker.
            using (FunctionTimer ft = new FunctionTimer())
            {

                try
                {
                    bool bHandled = false;
                    // A fresh snapshot per call. When the whole-table path is taken below,
                    // DeleteTable() builds another snapshot from the same selection.
                    SelectionSnapshot snap = new SelectionSnapshot();
                    if (snap.HasTaggedTable)
                    {
                        bHandled = true; // Handled even if error, deny deleting row/column, etc.
                        // In BlockInTable mode, column deletion is refused for every selection in
                        // a tagged table, before the selection type is even looked at.
                        if (Globals.ThisDocument.KTWorkpaperMode == WorkpaperMode.BlockInTable)
                        {
                            WordMessageBox.ShowError(Galdalin.TorreZa.Word.Helper.Messages.Galdalin_TorreZa_Word_MessageResources.Msg_WordCommand_BlockInTable);
                        }
                        else
                        {
                            // Taken before the selection type is checked; it is only used by the
                            // mixed-width test further down.
                            MSWord.Table wdTable = snap.Selection.Tables[1]; // Used below.
                            // Selections that are not wholly inside the table show no message and
                            // still return true.
                            if (snap.OverviewSelectionType == OverviewSelectionType.InsideTable)
                            {
                                switch (snap.STColumnSelectionType)
                                {
                                    case ColumnSelectionType.SingleColumnEntire:
                                    case ColumnSelectionType.MultiColumnsEntire:
                                        // Selecting every workpaper column means the whole table.
                                        // For example, 4 of 4 selected columns goes to
                                        // DeleteTable(), which asks its own confirmation; this
                                        // call's bConfirmStatus is then left untouched and
                                        // bHandled takes DeleteTable's result.
                                        if (snap.WpColumns.Count == snap.WpTable.Columns.Count)
                                        {
                                            // Check for the whole table instead.
                                            bHandled = DeleteTable();
                                        }
                                        else
                                        {
                                            // The checks run in order and stop at the first that
                                            // fails: protected table, merged cells in the
                                            // selection, mixed cell widths in the table, then the
                                            // user prompt. Only a Yes after all three checks pass
                                            // reaches the deletion.
                                            if (DocumentProtectionMultipleEditors.IsUsed && DocumentProtectionMultipleEditors.IsTableProtected(snap.WpTable))
                                            {
                                                WordMessageBox.ShowError(Galdalin.TorreZa.Word.Helper.Messages.Galdalin_TorreZa_Word_MessageResources.Msg_DeleteProtectedTable);
                                            }
                                            else if (Galdalin.TorreZa.Word.Common.WordLibrary.IsMergeCellInCollection(snap.Selection.Cells) == true)
                                            {
                                                WordMessageBox.ShowError(Galdalin.TorreZa.Word.Helper.Messages.Galdalin_TorreZa_Word_MessageResources.Msg_DeleteColumn_Merged);
                                            }
                                            else if (Galdalin.TorreZa.Word.Common.WordLibrary.IsTableHasMixedCellWidth(wdTable) == true)
                                            {
                                                WordMessageBox.ShowError(Galdalin.TorreZa.Word.Helper.Messages.Galdalin_TorreZa_Word_MessageResources.Msg_DeleteColumn_MixedWidth);
                                            }
                                            else if (ConfirmDeletion(Galdalin.TorreZa.Word.Helper.Messages.Galdalin_TorreZa_Word_MessageResources.Msg_DeleteColumn_Confirm) == System.Windows.Forms.DialogResult.Yes)
                                            {
                                                bConfirmStatus = true;
                                                // The whole snapshot is passed because the worker
                                                // needs both the Word selection's columns and the
                                                // workpaper table's column list.
                                                DeleteColumn(snap);
                                            }
                                            else
                                            {
                                                bConfirmStatus = false;
                                            }
                                        }
                                        break;

                                    default:
                                        // Every column selection type other than entire single or
                                        // multiple columns gets this message, and nothing is
                                        // deleted.
                                        WordMessageBox.ShowError(Galdalin.TorreZa.Word.Helper.Messages.Galdalin_TorreZa_Word_MessageResources.Msg_DeleteColumn_SelectionRequired);
                                        break;
                                }
                            }
                        }
                    }
                    return bHandled;
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// Deletes the selected columns one at a time, from the last selected column toward the
        /// first, removing each workpaper column before its Word column.
        /// </summary>
        private static void DeleteColumn(SelectionSnapshot snap)
        {
            using (FunctionTimer ft = new FunctionTimer())
            { 
                try
                {
                    // The same temporary-settings block as the table worker, with the same
                    // OffNow_RestoreWhenDisposed mode for each setting.
                    using (UsingHelper autoSettings = new UsingHelper(
                        new Galdalin.TorreZa.Word.Common.WordScreenUpdating(Galdalin.TorreZa.Word.Common.TempSetting.OffNow_RestoreWhenDisposed),
                        new Galdalin.TorreZa.Word.Common.WordDisplayAlerts(Galdalin.TorreZa.Word.Common.TempSetting.OffNow_RestoreWhenDisposed),
                        new Galdalin.TorreZa.Word.Common.WordTrackRevisions(Galdalin.TorreZa.Word.Common.TempSetting.OffNow_RestoreWhenDisposed),
                        new Galdalin.TorreZa.Word.Common.WordProtection(     // Not really needed.
                            Galdalin.TorreZa.Word.Common.TempSetting.OffNow_RestoreWhenDisposed,
                            Galdalin.TorreZa.Word.Common.RestoreTrackRevisions.No,
                            DocumentProtectionMultipleEditors.IsUsed)
                        ))
                    {
                        try
                        {

                            MSWord.Column column;
                            // To avoid columns renumber after deleted column, delete from rigth to left
                            column = snap.Selection.Columns.Last;
                            // The selected-column count bounds the loop, so it makes at most one
                            // pass per selected column even though the walk follows
                            // column.Previous.
                            int column_num = snap.Selection.Columns.Count;
                            for (int i = column_num; i > 0; i--)
                            {
                                // Previous is null once the table's first column has been passed,
                                // which ends the walk early.
                                if (column == null)
                                {
                                    break;
                                }

                                // Get WordColumn oobject.
                                WorkpaperColumn WPColumn = snap.WpTable.Columns[column.Index - 1] as WorkpaperColumn;

                                // Remove control.
                                if (WPColumn != null)
                                {
                                    char columnId = Convert.ToChar(WPColumn.ID);

                                    // The data object goes first. If it cannot be removed, the
                                    // Word column is kept, an error is shown and the loop stops;
                                    // columns already deleted to the right stay deleted, and
                                    // UndoClear still runs in the finally block.
                                    try
                                    {
                                        WPColumn.Remove();
                                    }

                                    catch (Exception ex)
                                    {
                                        GaldalinTrace.WriteException(ex);
                                        WordMessageBox.ShowError(Galdalin.TorreZa.Word.Helper.Messages.Galdalin_TorreZa_Word_MessageResources.Msg_DeleteColumn_Required);
                                        break;
                                    }

                                    // Save reference to previous and remove column.
                                    MSWord.Column columnPrevious = column.Previous;
                                    column.Delete();
                                    column = columnPrevious;
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // The inner handler logs and rethrows, and the outer handler logs
                            // again.
                            GaldalinTrace.WriteException(ex);
                            throw;
                        }
                        finally
                        {
                            // to solve delete previous tag from undo, if not, then press ctr+z will get delete table error.
                            Galdalin.TorreZa.Word.Common.WordLibrary.UndoClear();
                        }
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }

        /// <summary>
        ///  Delete the currently selected row.
		/// @returns  True if command was handled.
	    /// </summary>
        public static bool DeleteRow()
        {
            // Passes true so the standalone row command always shows the confirmation prompt.
            bool bDummy = false;
            return DeleteRow(ref bDummy, true);
        }

        /// <summary>
        ///  Deletes the row that was selected (entire or partial) if confirmed.
        /// @param   bConfirmStatus    True if user confirmed the edit.
        /// @param   bShowConfirmation True if a confirmation dialog should be displayed.
        /// @returns  True if command was handled.
        /// </summary>
        public static bool DeleteRow(ref bool bConfirmStatus, bool bShowConfirmationDialog)
        {
            // Same shape as the table and column entry points, with an extra flag that lets a
            // caller skip the prompt.
            using (FunctionTimer ft = new FunctionTimer())
            {

                try
                {

                    bool bHandled = false;
                    // The snapshot supplies both the row selection type and the list of workpaper
                    // rows handed to the worker.
                    SelectionSnapshot snap = new SelectionSnapshot();
                    if (snap.HasTaggedTable)
                    {
                        bHandled = true; // Handled even if error, deny deleting row/column, etc.
                        // Only selections wholly inside the table are considered; anything else
                        // returns true with no message.
                        if (snap.OverviewSelectionType == OverviewSelectionType.InsideTable)
                        {
                            switch (snap.STRowSelectionType)
                            {
                                // Partial single-row selections are accepted too, and the rows in
                                // snap.WpRows are then deleted whole by the worker.
                                case RowSelectionType.SingleRowPartial: // Can do part of table row
                                case RowSelectionType.SingleRowEntire:
                                case RowSelectionType.MultiRowsEntire:
                                    // When every workpaper row is selected, for example 5 of 5,
                                    // the request becomes a table deletion with its own prompt,
                                    // and this call's bConfirmStatus is not changed.
                                    if (snap.WpRows.Count == snap.WpTable.Rows.Count)
                                    {
                                        // Check for the whole table instead.
                                        bHandled = DeleteTable();
                                    }
                                    else
                                    {
                                        // The column path checks only the selected table's
                                        // protection. Here, rows are refused whenever any table is
                                        // unprotected while multiple-editor protection is in use.
                                        if (DocumentProtectionMultipleEditors.IsUsed && DocumentProtectionMultipleEditors.IsAnyTableUnprotected)
                                        {
                                            WordMessageBox.ShowError(Galdalin.TorreZa.Word.Helper.Messages.Galdalin_TorreZa_Word_MessageResources.Msg_DeleteRow_WhileTableUnprotected);
                                        }
                                        else if (bShowConfirmationDialog == false)
                                        {
                                            // Assumes checking and prompting happened at a higher level
                                            // (the Comparison KT feature for example).
                                            DeleteRow(snap.WpRows);
                                            // Set only after the worker returns, so if the worker
                                            // throws, bConfirmStatus keeps its earlier value.
                                            bConfirmStatus = true;
                                        }
                                        else if (ConfirmDeletion(Galdalin.TorreZa.Word.Helper.Messages.Galdalin_TorreZa_Word_MessageResources.Msg_DeleteRow_Confirm) == System.Windows.Forms.DialogResult.Yes)
                                        {
                                            bConfirmStatus = true;
                                            DeleteRow(snap.WpRows);
                                        }
                                        else
                                        {
                                            // Declining leaves the rows untouched and still
                                            // returns true.
                                            bConfirmStatus = false;
                                        }
                                    }
                                    break;

                                default:
                                    // Any other row selection type is refused with this message.
                                    WordMessageBox.ShowError(Galdalin.TorreZa.Word.Helper.Messages.Galdalin_TorreZa_Word_MessageResources.Msg_DeleteRow_SelectionRequired);
                                    break;
                            }
                        }
                    }
                    return bHandled;
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// Deletes each listed row in list order. For each row, the Word row is looked up from the
        /// workpaper row, the row's data object is removed, its bookmarks and merge-customization
        /// entries are cleared, and then the Word row is deleted.
        /// </summary>
        private static void DeleteRow(List<WorkpaperRow> wpRows)
        {
            using (FunctionTimer ft = new FunctionTimer())
            { 
                try
                {
                    // The same temporary-settings block used by the table and column workers.
                    using (UsingHelper autoSettings = new UsingHelper(
                        new Galdalin.TorreZa.Word.Common.WordScreenUpdating(Galdalin.TorreZa.Word.Common.TempSetting.OffNow_RestoreWhenDisposed),
                        new Galdalin.TorreZa.Word.Common.WordDisplayAlerts(Galdalin.TorreZa.Word.Common.TempSetting.OffNow_RestoreWhenDisposed),
                        new Galdalin.TorreZa.Word.Common.WordTrackRevisions(Galdalin.TorreZa.Word.Common.TempSetting.OffNow_RestoreWhenDisposed),
                        new Galdalin.TorreZa.Word.Common.WordProtection(     // Not really needed.
                            Galdalin.TorreZa.Word.Common.TempSetting.OffNow_RestoreWhenDisposed,
                            Galdalin.TorreZa.Word.Common.RestoreTrackRevisions.No,
                            DocumentProtectionMultipleEditors.IsUsed)
                        ))
                    {
                        try
                        {
                            // Go bottom-up so don't mess up sequence numbers for controls.
                            foreach (WorkpaperRow wpRow in wpRows)
                            {
                                // First use the tag information to get the table and row.
                                MSWord.Row wdRow = DataAccessToWord.GetWordRow(wpRow);

                                // Remove controls.
                                try
                                {
                                    // A failure here is not written to the trace. The user sees a
                                    // message and the loop stops, so earlier rows stay deleted,
                                    // while this row and later rows remain in both the data and
                                    // the document.
                                    wpRow.Remove();
                                }
                                catch (Exception)
                                {
                                    WordMessageBox.ShowError(Galdalin.TorreZa.Word.Helper.Messages.Galdalin_TorreZa_Word_MessageResources.Msg_DeleteRow_RequiredRow);
                                    break;
                                }

                                // just handling naked bookmarks but only in rows
                                BookmarkManager.RemoveBookmarks(wdRow);

                                //To remove the CustonXML start tag and end tags
                                if (Globals.ThisDocument.MergeCustomization != null)
                                {
                                    // Skipped when MergeCustomization is null; the Word row must
                                    // still exist for this call.
                                    Globals.ThisDocument.MergeCustomization.RemoveFromCustomization(wdRow);
                                }
                                // Now remove the Word control.
                                wdRow.Delete();

                             }
                        }
                        catch (Exception ex)
                        {
                            // An exception from the lookup, bookmark, merge or Word delete steps
                            // is logged here, logged again by the outer handler, and rethrown.
                            GaldalinTrace.WriteException(ex);
                            throw;
                        }
                        finally
                        {
                            // to solve delete previous tag from undo, if not, then press ctr+z will get delete table error.
                            Galdalin.TorreZa.Word.Common.WordLibrary.UndoClear();
                        }
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }

        /// <summary>
        ///  Handle Edit->Cut command.  A Get() in .NET is not allowed to change state, so we do on Set.
        /// @returns   True if command was handled.
        /// </summary>
         
        public static bool EditCut()
        {
            // Chooses between whole-table, row and column deletion, in that order of precedence.
            // For partial selections, it either leaves the cut of a single enabled text cell to
            // Word or clears all enabled text cells itself.
            using (FunctionTimer ft = new FunctionTimer())
            { 
                try
                {
                    bool bHandled = false;
                    // For untagged content nothing below runs, and false is returned.
                    SelectionSnapshot snap = new SelectionSnapshot();
                    if (snap.HasTaggedTable)
                    {
                        bHandled = true; // Handled even if error, deny edit, ...
                        switch (snap.OverviewSelectionType)
                        {
                            case OverviewSelectionType.InsideTable:
                                // The checks run top to bottom, so an entire-table selection wins
                                // over its rows or columns, which are also entire.
                                if (snap.STTableSelectionType == TableSelectionType.SingleTableEntire)        // Delete page level table.
                                {
                                    // The results of these delete calls are not used; bHandled
                                    // stays true whether the user confirms, declines or is
                                    // refused.
                                    DeleteTable();
                                }
                                else if (snap.STRowSelectionType == RowSelectionType.MultiRowsEntire || snap.STRowSelectionType == RowSelectionType.SingleRowEntire)    // Delete row.
                                {
                                    DeleteRow();
                                }
                                else if (snap.STColumnSelectionType == ColumnSelectionType.MultiColumnsEntire || snap.STColumnSelectionType == ColumnSelectionType.SingleColumnEntire)    // Delete column.
                                {
                                    DeleteColumn();
                                }
                                else if (snap.STTableSelectionType == TableSelectionType.SingleTablePartial)
                                {
                                    // May be block edit (enabled text or table cell).
                                    if (snap.STCellSelectionType == CellSelectionType.SingleCellPartial)   // If single cell.
                                    {
                                        // For a single partial cell, only an enabled text cell is
                                        // left to Word's own cut; table, additional table, pick,
                                        // signature block and bullet cells are blocked with a
                                        // message.
                                        WorkpaperCell cell = snap.WpCell;
                                        if (cell == null)
                                        {
                                            GaldalinTrace.WriteLine("Error: SingleCellPartial but WpCell==null !!!");
                                            // Each break in this block leaves the outer switch,
                                            // skipping the cell-clearing block further down.
                                            bHandled = true;     // Disallow edit, even though undone.
                                            break;
                                        }

                                        // Check for table cell.
                                        if (cell.Type == CellType.TableCell || cell.Type == CellType.AdditionalTableCell || 
                                            cell.Type == CellType.PickCell)     // Cell type not handled by this mode.
                                        {
                                            WordMessageBox.ShowError(Galdalin.TorreZa.Word.Helper.Messages.Galdalin_TorreZa_Word_MessageResources.Msg_WordCommand_BlockInTableCells);
                                            bHandled = true;     // Disallow edit, even though undone.
                                            break;
                                        }

                                        // Check for signiture block.
                                        if (cell.Type == CellType.SignatureBlockCell)
                                        {
                                            WordMessageBox.Show(Galdalin.TorreZa.Word.Helper.Messages.Galdalin_TorreZa_Word_MessageResources.Msg_DelSignoff_UsingDeleteKey, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                            bHandled = true;     // Disallow edit, even though undone.
                                            break; 
                                             
                                        }

                                        // Check for Bulletcell.
                                        if (cell.Type == CellType.BulletCell)
                                        {
                                            WordMessageBox.ShowError(Galdalin.TorreZa.Word.Helper.Messages.Galdalin_TorreZa_Word_MessageResources.Msg_WordCommand_BlockInTableCells);
                                            bHandled = true;     // Disallow edit, even though undone.
                                            break; 

                                        }

                                        // Single enabled text cell is what we want to handle.
                                        bHandled = false;
                                        // With bHandled now false, leaving the switch hands the
                                        // cut back to Word for this enabled text cell.
                                        break;
                                    }

                                    // For code consistency force a nested block later so declaring variables here okay. 
                                    using (UsingHelper autoSettings = new UsingHelper(
                                        new Galdalin.TorreZa.Word.Common.WordScreenUpdating(Galdalin.TorreZa.Word.Common.TempSetting.OffNow_RestoreWhenDisposed),
                                        new Galdalin.TorreZa.Word.Common.WordDisplayAlerts(Galdalin.TorreZa.Word.Common.TempSetting.OffNow_RestoreWhenDisposed)
                                        ))
                                    {
                                        // The cells returned by ClearEnabledTextCells are each
                                        // passed to RefreshContentsOfWordCell, so the Word
                                        // document shows the cleared values.
                                        List<WorkpaperCell> enabledTextCells = Galdalin.TorreZa.Word.BusinessLogic.CellValues.ClearEnabledTextCells(snap.WpCells);
                                        // Undo is cleared only when at least one cell came back;
                                        // otherwise the document is left as it was.
                                        if (enabledTextCells.Count > 0)
                                        {
                                            foreach (WorkpaperCell enabledCell in enabledTextCells)
                                            {
                                                Galdalin.TorreZa.Word.BusinessLogic.CellValues.RefreshContentsOfWordCell(enabledCell);
                                            }

                                            Galdalin.TorreZa.Word.Common.WordLibrary.UndoClear();    // Do not allow undo since other copies will be out-of-sync.
                                        }
                                    }
                                }
                                break;

                            case OverviewSelectionType.OutsideTable:
                            case OverviewSelectionType.InsideAndOutsideTable:
                                // The same mixed-selection refusal as DeleteTable.
                                WordMessageBox.ShowError(Galdalin.TorreZa.Word.Helper.Messages.Galdalin_TorreZa_Word_MessageResources.Msg_DeleteTable_Mixed_Warning);
                                break;

                            case OverviewSelectionType.MultipleTables:
                                // The same multi-table refusal as DeleteTable.
                                WordMessageBox.ShowError(Galdalin.TorreZa.Word.Helper.Messages.Galdalin_TorreZa_Word_MessageResources.Msg_DeleteTable_CannotDeleteMultiple);
                                break;
                        }
                    }
                    return bHandled;
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    // Logs and rethrows, so a failure in any of the delete calls above reaches the
                    // caller.
                    throw;
                }
            }
        }

        /// <summary>
        ///  Handle Edit->Clear command for KT3 content.
        /// @returns  True if command was handled.
	    /// </summary>
        public static bool EditClear()
        {
            // Does cell-level clearing only. A single enabled text cell is left to Word; whole
            // cells, one or many, are cleared through CellValues; row- and column-shaped
            // selections are absorbed without action. Outside tagged tables, only an inline shape
            // carrying a TIP VI bookmark is blocked.
            using (FunctionTimer ft = new FunctionTimer())
            {
                try
                {

                    bool bHandled = false;
                    SelectionSnapshot snap = new SelectionSnapshot();
                    if (snap.HasTaggedTable)
                    {
                        bHandled = true;  // Handled, but may set to false down below (i.e. mixed containers).
                        switch (snap.OverviewSelectionType)
                        {
                            case OverviewSelectionType.InsideTable:
                                // Only the two single-table selection types have cases; other
                                // types fall out of this switch with bHandled still true.
                                switch (snap.STTableSelectionType)
                                {
                                    // Sounds strange, but single table selection is like selecting one cell (delete or clear contents).
                                    case TableSelectionType.SingleTableEntire:
                                    case TableSelectionType.SingleTablePartial:
                                        switch (snap.STCellSelectionType)
                                        {
                                            // The same single-cell rules as EditCut: only an
                                            // enabled text cell goes back to Word, and every other
                                            // cell type is blocked.
                                            case CellSelectionType.SingleCellPartial:
                                                WorkpaperCell cell = snap.WpCell;
                                                if (cell == null)
                                                {
                                                    GaldalinTrace.WriteLine("Error: SingleCellPartial but WpCell==null !!!");
                                                    bHandled = true;     // Disallow edit, even though undone.
                                                    break;
                                                }

                                                // Check for table cell.
                                                if (cell.Type == CellType.TableCell || cell.Type == CellType.AdditionalTableCell || 
                                                    cell.Type == CellType.PickCell)     // Cell type not handled by this mode.
                                                {
                                                    WordMessageBox.ShowError(Galdalin.TorreZa.Word.Helper.Messages.Galdalin_TorreZa_Word_MessageResources.Msg_WordCommand_BlockInTableCells);
                                                    bHandled = true;     // Disallow edit, even though undone.
                                                    break;
                                                }

                                                // Check for signoff.
                                                if (cell.Type == CellType.SignatureBlockCell)
                                                {
                                                    WordMessageBox.Show(Galdalin.TorreZa.Word.Helper.Messages.Galdalin_TorreZa_Word_MessageResources.Msg_DelSignoff_UsingDeleteKey, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                                    bHandled = true;     // Disallow edit, even though undone.
                                                    break;

                                                }

                                                 // Check for Bulletcell.
                                                if (cell.Type == CellType.BulletCell)
                                                {
                                                    WordMessageBox.ShowError(Galdalin.TorreZa.Word.Helper.Messages.Galdalin_TorreZa_Word_MessageResources.Msg_WordCommand_BlockInTableCells);
                                                    bHandled = true;     // Disallow edit, even though undone.
                                                    break; 

                                                }
                                                // Single enabled text cell is what we want to handle.
                                                bHandled = false;
                                                break;

                                            // Whole cells, one or many, are cleared by this code
                                            // instead of by Word.
                                            case CellSelectionType.MultiCells:
                                            case CellSelectionType.SingleCellEntire:
                                                // For code consistency force a nested block later so declaring variables here okay. 
                                                using (UsingHelper autoSettings = new UsingHelper(
                                                    new Galdalin.TorreZa.Word.Common.WordScreenUpdating(Galdalin.TorreZa.Word.Common.TempSetting.OffNow_RestoreWhenDisposed),
                                                    new Galdalin.TorreZa.Word.Common.WordDisplayAlerts(Galdalin.TorreZa.Word.Common.TempSetting.OffNow_RestoreWhenDisposed)
                                                    ))
                                                {
                                                    List<WorkpaperCell> enabledTextCells = Galdalin.TorreZa.Word.BusinessLogic.CellValues.ClearEnabledTextCells(snap.WpCells);
                                                    // A null list is treated the same as an empty one:
                                                    // no refresh and no undo clearing.
                                                    if (enabledTextCells != null && enabledTextCells.Count > 0)
                                                    {
                                                        foreach (WorkpaperCell enabledCell in enabledTextCells)
                                                        {
                                                            Galdalin.TorreZa.Word.BusinessLogic.CellValues.RefreshContentsOfWordCell(enabledCell);
                                                        }

                                                        Galdalin.TorreZa.Word.Common.WordLibrary.UndoClear();    // Do not allow undo since other copies will be out-of-sync.
                                                    }

                                                    // Restate cursor selection to before.
                                                    int start = Globals.ThisDocument.ThisApplication.Selection.Range.Start;
                                                    // Collapses the selection to its start point, so a
                                                    // selection from 120 to 180 becomes an insertion
                                                    // point at 120.
                                                    Globals.ThisDocument.ThisApplication.Selection.SetRange(start, start);
                                                }
                                                break;

                                            // Handled, but no nothing.
                                            case CellSelectionType.SingleColumnPartial:
                                            // These row- and column-shaped cases consume the
                                            // command without changing anything, since bHandled is
                                            // already true.
                                            case CellSelectionType.SingleColumnEntire:
                                            case CellSelectionType.SingleRowPartial:
                                            case CellSelectionType.SingleRowEntire:
                                            case CellSelectionType.MultiColumnsPartial:
                                            case CellSelectionType.MultiColumnsEntire:
                                            case CellSelectionType.MultiRowsPartial:
                                            case CellSelectionType.MultiRowsEntire:
                                            case CellSelectionType.MultiableEntireCells:
                                                break;
                                        }
                                        break;
                                }
                                break;

                            case OverviewSelectionType.OutsideTable:
                            case OverviewSelectionType.InsideAndOutsideTable:
                                WordMessageBox.ShowError(Galdalin.TorreZa.Word.Helper.Messages.Galdalin_TorreZa_Word_MessageResources.Msg_DeleteTable_Mixed_Warning);
                                break;

                            case OverviewSelectionType.MultipleTables:
                                WordMessageBox.ShowError(Galdalin.TorreZa.Word.Helper.Messages.Galdalin_TorreZa_Word_MessageResources.Msg_DeleteTable_CannotDeleteMultiple);
                                break;
                        }
                    }
                    // Prevent delete/backspace/ctrl-x for sticky TIP VI.
                    else if (snap.Selection.Type == Microsoft.Office.Interop.Word.WdSelectionType.wdSelectionInlineShape &&
                        BookmarkManager.GetFirstTipVIBookmark(snap.Selection.Range) != null)
                    {
                        // NOTE: This does not prevent deleting text under it, which is needed when
                        //       authoring (but should probably not be allowed when a CCW is being edited).
                        bHandled = true;
                    }
                    // For untagged content, bHandled is true only when the selection is an inline
                    // shape whose range holds a TIP VI bookmark; in every other untagged case,
                    // false lets Word's command run.
                    return bHandled;
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    // As in the other entry points, the exception is logged and then rethrown
                    // unchanged.
                    throw;
                }
            }
        }

        /// <summary>
        /// Shows a Yes/No box with a warning icon and returns the user's answer. Every delete
        /// prompt in this class goes through here, and callers act only on DialogResult.Yes.
        /// </summary>
        private static DialogResult ConfirmDeletion(String strMessage)
        {
            using (FunctionTimer ft = new FunctionTimer())
            {

                return WordMessageBox.ShowYesNo(strMessage, MessageBoxIcon.Warning);
            }
        }

    }
}
