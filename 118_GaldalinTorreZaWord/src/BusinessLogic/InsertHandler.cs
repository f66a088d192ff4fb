/*
 * Inserts columns and rows into workpaper tables in a Word document and keeps the Word table and
 * its workpaper data model in step. InsertColumn and InsertRow check a fresh SelectionSnapshot,
 * show an error message for selections they refuse, and otherwise open a dialog to pick the new
 * column or row type, which they pass to InsertWorkpaperColumn or InsertWorkpaperRow. Those two
 * methods change the Word table and the model together. They then rebuild hosted bookmarks, editor
 * permissions and cell formatting around the change, and clear Word's undo stack. InsertBottomRow
 * appends a FooterBottom row directly, and CopyFloatieData carries floatie settings from one cell
 * to another; every method runs under a FunctionTimer and traces, then rethrows, any exception.
 */
namespace Galdalin.TorreZa.Word.BusinessLogic
{
    public static class InsertHandler
    {

        /// <summary>
        /// Checks the current selection for a column insert and, when it is allowed, runs the
        /// column-type dialog and inserts. It returns true when the selection is outside any table,
        /// and for every path through a tagged table, even after a successful insert. For a
        /// selection in an untagged table it shows nothing and returns false.
        /// </summary>
        public static bool InsertColumn(Galdalin.TorreZa.Word.Common.InsertDirection eInsertDirection)
        {
            using (Galdalin.CommonLibrary.Tracing.FunctionTimer otimer = new Galdalin.CommonLibrary.Tracing.FunctionTimer())
            {
                try
                {
                    bool is_error = false;

                    // One snapshot is taken here and every later check and the insert itself read
                    // it, so they all see the selection as it was when the command started.
                    SelectionSnapshot selectionSnapshot = new SelectionSnapshot();

                    if (selectionSnapshot.OverviewSelectionType == OverviewSelectionType.OutsideTable)
                    {
                        is_error = true;
                        Galdalin.TorreZa.Word.Common.WordMessageBox.ShowError(Galdalin.TorreZa.Word.Helper.Messages.Galdalin_TorreZa_Word_MessageResources.Msg_InsertColumn_OutsideTable);
                    }
                    else if (selectionSnapshot.HasTaggedTable == true)
                    {
                        // The flag is set before the mode check, so the tagged-table branch
                        // returns true whichever message is shown or whether the dialog inserts a
                        // column.
                        is_error = true;

                        //To begin with, Workpaper Mode: None (free form) is the only mode where column insert
                        //will be avaialble.
                        if(Globals.ThisDocument.KTWorkpaperMode == Galdalin.TorreZa.DataAccess.WorkpaperMode.None)
                        {
                            // The overall selection kind picks the message first; only a selection
                            // inside one table goes on to be checked for how many columns it
                            // spans.
                            switch (selectionSnapshot.OverviewSelectionType)
                            {
                                case OverviewSelectionType.InsideTable:
                                    switch (selectionSnapshot.STColumnSelectionType)
                                    {
                                        case ColumnSelectionType.SingleColumnPartial:
                                        case ColumnSelectionType.SingleColumnEntire:
                                            // Tables[1] is the first table in the selection, since
                                            // Word collections are 1-based. The merged-cell check
                                            // runs before the dialog, so the user is never asked
                                            // to pick a column type for a table that will be
                                            // refused.
                                            if (Galdalin.TorreZa.Word.Common.WordLibrary.IsTableHasHorizontalMergedCells(selectionSnapshot.Selection.Tables[1]))
                                            {
                                                Galdalin.TorreZa.Word.Common.WordMessageBox.ShowError(Galdalin.TorreZa.Word.Helper.Messages.Galdalin_TorreZa_Word_MessageResources.Msg_InsertColumn_HorizontalMergedCells);
                                            }
                                            else
                                            {
                                                //Insert single column, popup the dialog to choose column
                                                Galdalin.TorreZa.Word.UserInterface.InsertColumn frmInsertColumn = new Galdalin.TorreZa.Word.UserInterface.InsertColumn();
                                                frmInsertColumn.ShowDialog();
                                                // An empty SelectedColumnType means no type came
                                                // back from the dialog, and nothing is inserted. The
                                                // bool returned by InsertWorkpaperColumn is not used
                                                // here.
                                                if (frmInsertColumn.SelectedColumnType != string.Empty)
                                                {
                                                    InsertWorkpaperColumn(frmInsertColumn.SelectedColumnType, eInsertDirection, selectionSnapshot);
                                                }
                                            }
                                            break;
                                        case ColumnSelectionType.MultiColumnsPartial:
                                        case ColumnSelectionType.MultiColumnsEntire:
                                            // Any selection spanning more than one column is
                                            // refused, whether it covers the columns partly or
                                            // entirely.
                                            Galdalin.TorreZa.Word.Common.WordMessageBox.ShowError(Galdalin.TorreZa.Word.Helper.Messages.Galdalin_TorreZa_Word_MessageResources.Msg_InsertColumn_SingleColumn);
                                            break;
                                    }
                                    break;
                                case OverviewSelectionType.MultipleTables:
                                    Galdalin.TorreZa.Word.Common.WordMessageBox.ShowError(Galdalin.TorreZa.Word.Helper.Messages.Galdalin_TorreZa_Word_MessageResources.Msg_InsertColumn_MultipleTables);
                                    break;
                                case OverviewSelectionType.OutsideTable:
                                    Galdalin.TorreZa.Word.Common.WordMessageBox.ShowError(Galdalin.TorreZa.Word.Helper.Messages.Galdalin_TorreZa_Word_MessageResources.Msg_InsertColumn_OutsideTable);
                                    break;
                                case OverviewSelectionType.InsideAndOutsideTable:
                                    Galdalin.TorreZa.Word.Common.WordMessageBox.ShowError(Galdalin.TorreZa.Word.Helper.Messages.Galdalin_TorreZa_Word_MessageResources.Msg_InsertColumn_InsideAndOutsideTable);
                                    break;
                            }
                        }
                        else
                        {
                            Galdalin.TorreZa.Word.Common.WordMessageBox.ShowError(Galdalin.TorreZa.Word.Helper.Messages.Galdalin_TorreZa_Word_MessageResources.Msg_InsertColumn_UseMode);
                        }
                    }

                    return is_error;
                }
                catch (System.Exception ex)
                {
                    Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// Checks the current selection for a row insert and, when it is allowed, runs the row
        /// dialog and inserts. IsFromKTMenu only matters for a selection in an untagged table: from
        /// that menu an error is shown and true is returned, otherwise the method returns false
        /// silently.
        /// </summary>
        public static bool InsertRow(Galdalin.TorreZa.Word.Common.InsertDirection eInsertDirection, bool IsFromKTMenu)
        {
            using (Galdalin.CommonLibrary.Tracing.FunctionTimer otimer = new Galdalin.CommonLibrary.Tracing.FunctionTimer())
            {
                try
                {
                    bool is_error = false;

                    SelectionSnapshot  selectionSnapshot = new SelectionSnapshot();

                    // This check comes first, so inserting below a FooterBottom row is refused
                    // with its own message before the selection kind is looked at. WpRow is
                    // null-checked because the selection may not map to a workpaper row.
                    if (selectionSnapshot.WpRow != null
                        && selectionSnapshot.WpRow.Type == Galdalin.TorreZa.DataAccess.RowType.FooterBottom
                        && eInsertDirection == Galdalin.TorreZa.Word.Common.InsertDirection.Below)
                    {
                        is_error = true;
                        Galdalin.TorreZa.Word.Common.WordMessageBox.ShowError(Galdalin.TorreZa.Word.Helper.Messages.Galdalin_TorreZa_Word_MessageResources.Msg_InsertRow_BelowBottomRow);
                    }
                    else if (selectionSnapshot.OverviewSelectionType == OverviewSelectionType.OutsideTable)
                    {
                        is_error = true;
                        Galdalin.TorreZa.Word.Common.WordMessageBox.ShowError(Galdalin.TorreZa.Word.Helper.Messages.Galdalin_TorreZa_Word_MessageResources.Msg_TableNeeded_OutsideTable);
                    }
                    else if (selectionSnapshot.HasTaggedTable == false)
                    {
                        // Without the menu flag nothing is shown and is_error stays false.
                        if (IsFromKTMenu)
                        {
                            is_error = true;
                            Galdalin.TorreZa.Word.Common.WordMessageBox.ShowError(Galdalin.TorreZa.Word.Helper.Messages.Galdalin_TorreZa_Word_MessageResources.Msg_InsertRow_InvalidSelection);
                        }
                    }
                    else
                    {
                        // As with columns, every path through a tagged table returns true,
                        // including a completed insert.
                        is_error = true;
                        switch (selectionSnapshot.OverviewSelectionType)
                        {
                            case OverviewSelectionType.InsideTable:
                                switch (selectionSnapshot.STRowSelectionType)
                                {
                                    case RowSelectionType.SingleRowPartial:
                                    case RowSelectionType.SingleRowEntire:
                                        // Unlike the column dialog, the row dialog receives the
                                        // snapshot, so it can read the selected row and table.
                                        Galdalin.TorreZa.Word.UserInterface.InsertRow frmInsertRow = new Galdalin.TorreZa.Word.UserInterface.InsertRow(selectionSnapshot);
                                        frmInsertRow.ShowDialog();
                                        if (frmInsertRow.SelectedRowType != string.Empty)
                                        {
                                            // The dialog's copy, sign-off and restart-numbering
                                            // choices are passed straight through; the returned
                                            // bool is not used.
                                            InsertWorkpaperRow(frmInsertRow.SelectedRowType,
                                                                eInsertDirection,
                                                                selectionSnapshot,
                                                                frmInsertRow.CopyRow,
                                                                frmInsertRow.IsIncludeSignoff,
                                                                frmInsertRow.RestartNumbering);
                                        }
                                        break;
                                    case RowSelectionType.MultiRowsPartial:
                                    case RowSelectionType.MultiRowsEntire:
                                        Galdalin.TorreZa.Word.Common.WordMessageBox.ShowError(Galdalin.TorreZa.Word.Helper.Messages.Galdalin_TorreZa_Word_MessageResources.Msg_InsertRow_SingleRow);
                                        break;
                                }
                                break;
                            // Outside, multiple-table and inside-and-outside selections all show
                            // the same table-needed message.
                            case OverviewSelectionType.OutsideTable:
                            case OverviewSelectionType.MultipleTables:
                                Galdalin.TorreZa.Word.Common.WordMessageBox.ShowError(Galdalin.TorreZa.Word.Helper.Messages.Galdalin_TorreZa_Word_MessageResources.Msg_TableNeeded_OutsideTable);
                                break;
                            case OverviewSelectionType.InsideAndOutsideTable:
                                Galdalin.TorreZa.Word.Common.WordMessageBox.ShowError(Galdalin.TorreZa.Word.Helper.Messages.Galdalin_TorreZa_Word_MessageResources.Msg_TableNeeded_OutsideTable);
                                break;
                        }
                    }

                    return is_error;
                }
                catch (System.Exception ex)
                {
                    Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }

        //ASSUMPTION: NO MERGES ON THE HORIZONANTAL SCALE IS THE ASSUMPTION; the mixed-type rows capabilities result in rows that need more logic to keep track of new cells.
        public static bool InsertWorkpaperColumn(string insertColumnType, Galdalin.TorreZa.Word.Common.InsertDirection eInsertDirection, SelectionSnapshot snap)
        {
            using (Galdalin.CommonLibrary.Tracing.FunctionTimer otimer = new Galdalin.CommonLibrary.Tracing.FunctionTimer())
            {
                try
                {
                    if (snap.Selection.Tables == null || snap.Selection.Tables.Count == 0)
                    {
                        return false;
                    }

                    //to begin with, Workpaper Mode: None (free form) is the only mode where column insert
                    //will be avaialble.
                    if(Globals.ThisDocument.KTWorkpaperMode != Galdalin.TorreZa.DataAccess.WorkpaperMode.None)
                    {
                        return false;
                    }

                    Galdalin.TorreZa.DataAccess.WorkpaperTable wpTable = snap.WpTable;

                    Galdalin.TorreZa.DataAccess.ColumnType eInsertColumnType = (Galdalin.TorreZa.DataAccess.ColumnType)System.Enum.Parse(typeof(Galdalin.TorreZa.DataAccess.ColumnType), insertColumnType);

                    // The selected column's position in the model decides both the template column
                    // and where the new column lands.
                    int nWrittingColIndex = wpTable.Columns.IndexOf(snap.WpColumn);

                    Galdalin.TorreZa.DataAccess.WorkpaperColumn prevWpColumnTemplate = null;
                    Galdalin.TorreZa.DataAccess.WorkpaperColumn newWpColumn = null;

                    // The template is the column the new one will follow in the model. For
                    // example, with the selection in column 2, Left uses column 1 and Right uses
                    // column 2 itself. Left at column 0 leaves the template null, so the new
                    // column goes first.
                    if (eInsertDirection == Galdalin.TorreZa.Word.Common.InsertDirection.Left)
                    {
                        if (nWrittingColIndex != 0)
                        {
                            prevWpColumnTemplate = wpTable.Columns[nWrittingColIndex - 1] as Galdalin.TorreZa.DataAccess.WorkpaperColumn;
                        }
                    }
                    else
                    {
                        prevWpColumnTemplate = wpTable.Columns[nWrittingColIndex] as Galdalin.TorreZa.DataAccess.WorkpaperColumn;
                    }
                    try
                    {
                        // Under multi-editor protection the table is unprotected before Word is
                        // touched; the finally block reprotects it even when a later step throws.
                        if (Galdalin.TorreZa.Word.BusinessLogic.DocumentProtectionMultipleEditors.IsUsed)
                        {
                            Galdalin.TorreZa.Word.BusinessLogic.DocumentProtectionMultipleEditors.UnprotectTemporarily(wpTable);
                        }
                        // The Word column is inserted first and the model column second, after the
                        // template column, so both sides gain a column in the same place.
                        Galdalin.TorreZa.Word.Common.WordLibrary.InsertColumn(snap.Selection, eInsertDirection);

                        newWpColumn = wpTable.InsertColumn(eInsertColumnType, prevWpColumnTemplate);

                        // The index is read again from the model because the new column's position
                        // differs from the selected one when inserting to the right.
                        nWrittingColIndex = wpTable.Columns.IndexOf(newWpColumn);

                        //create all bookmarks for all columns beyond new column, since parsed column references need to be updated
                        for (int i = nWrittingColIndex; i < wpTable.Columns.Count; i++)
                        {
                            Galdalin.TorreZa.DataAccess.WorkpaperColumn aWpColumn = (Galdalin.TorreZa.DataAccess.WorkpaperColumn)wpTable.Columns[i];
                            BookmarkManager.CreateHostedBookmarks(aWpColumn, true);
                        }

                        // Workaround for non-generic new column property setting due to generic changes to WP cells (AdjustCellFormat) & non factory based instantiations.
                        foreach (Galdalin.TorreZa.DataAccess.WorkpaperRow aWpRow in wpTable.Rows)
                        {
                            Microsoft.Office.Interop.Word.Row tempWordRow = Galdalin.TorreZa.Word.BusinessLogic.DataAccessToWord.GetWordRow(aWpRow);
                            Galdalin.TorreZa.Word.BusinessLogic.ColumnRowProperties.ApplyCellStyleNew(tempWordRow, wpTable, nWrittingColIndex + 1);
                        }

                        // A VisualIndicator column gets extra setup after its cells are styled;
                        // the index is read again from the model to find it.
                        if (eInsertColumnType == Galdalin.TorreZa.DataAccess.ColumnType.VisualIndicator)
                        {
                            int nInsertColIndex = wpTable.Columns.IndexOf(newWpColumn);
                            Galdalin.TorreZa.Word.BusinessLogic.ColumnRowProperties.InsertVisualIndicator(wpTable, nInsertColIndex);
                        }

                        if (Galdalin.TorreZa.Word.BusinessLogic.DocumentProtectionMultipleEditors.IsUsed)
                        {
                            // Editor permissions are added back only after the structural change
                            // and before Reprotect runs in the finally block.
                            Galdalin.TorreZa.Word.BusinessLogic.DocumentProtectionMultipleEditors.AddEditors(wpTable);
                        }

                        // The undo stack is cleared only after a successful insert, so Word's undo
                        // cannot reverse the Word change and leave the model out of step.
                        Galdalin.TorreZa.Word.Common.WordLibrary.UndoClear();
                    }
                    catch
                    {
                        throw;
                    }
                    finally
                    {
                        if (Galdalin.TorreZa.Word.BusinessLogic.DocumentProtectionMultipleEditors.IsUsed)
                        {
                            Galdalin.TorreZa.Word.BusinessLogic.DocumentProtectionMultipleEditors.Reprotect();
                        }
                    }
                    return true;
                }
                catch (System.Exception ex)
                {
                    Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// Inserts a row of the named RowType above or below the selected row. It either pastes a
        /// copy of a nearby row of the same type or inserts a plain Word row, and adds the matching
        /// model row. It then rebuilds bookmarks and editor permissions on the new row and its
        /// neighbours, sets up the new cells and may reapply list numbering. It returns false when
        /// nothing was inserted and true otherwise; an unknown type name makes Enum.Parse throw.
        /// </summary>
        public static bool InsertWorkpaperRow(string insertRowType, Galdalin.TorreZa.Word.Common.InsertDirection eInsertDirection, SelectionSnapshot snap, bool bCopyRow, bool bIncludeSignOff, bool bRestartNumbering)
        {
            // Screen updating and display alerts are switched off for the whole method and
            // restored when the helper is disposed, including on exceptions.
            using (Galdalin.CommonLibrary.Tracing.FunctionTimer oFunctionTimer = new Galdalin.CommonLibrary.Tracing.FunctionTimer())
            using (Galdalin.CommonLibrary.UsingHelper ScreenUpdatingDisplayAlerts = new Galdalin.CommonLibrary.UsingHelper(new Galdalin.TorreZa.Word.Common.WordScreenUpdating(Galdalin.TorreZa.Word.Common.TempSetting.OffNow_RestoreWhenDisposed),
                                                                                                                                   new Galdalin.TorreZa.Word.Common.WordDisplayAlerts(Galdalin.TorreZa.Word.Common.TempSetting.OffNow_RestoreWhenDisposed)))
            {
                try
                {
                    // Without a table and at least one selected row there is nothing to insert
                    // relative to, so the method returns false without a message.
                    if (snap.Selection.Tables == null || snap.Selection.Tables.Count == 0 || snap.Selection.Rows == null || snap.Selection.Rows.Count == 0)
                    {
                        return false;
                    }

                    // Under multi-editor protection the insert is refused while any table is
                    // unprotected.
                    if (Galdalin.TorreZa.Word.BusinessLogic.DocumentProtectionMultipleEditors.IsUsed
                        && Galdalin.TorreZa.Word.BusinessLogic.DocumentProtectionMultipleEditors.IsAnyTableUnprotected)
                    {
                        //unable to insert rows while one or more tables are unprotected
                        Galdalin.TorreZa.Word.Common.WordMessageBox.ShowError(Galdalin.TorreZa.Word.Helper.Messages.Galdalin_TorreZa_Word_MessageResources.Msg_InsertRow_WhileTableUnprotected);
                        return false;
                    }

                    // Set only when the new Word row came from pasting a sample row; it later
                    // stops list numbering from being reapplied to pasted rows.
                    bool bWasRowCopied = false;

                    Galdalin.TorreZa.DataAccess.WorkpaperTable wpTable = snap.WpTable;

                    Galdalin.TorreZa.DataAccess.RowType eInsertRowType = (Galdalin.TorreZa.DataAccess.RowType)System.Enum.Parse(typeof(Galdalin.TorreZa.DataAccess.RowType),
                                                                                                                                    insertRowType);

                    // Position of the selected row in the model; the neighbour rows below are all
                    // found relative to it.
                    int nWritingRowIndex = wpTable.Rows.IndexOf(snap.WpRow);

                    Galdalin.TorreZa.DataAccess.WorkpaperRow newWpRow = null;
                    Microsoft.Office.Interop.Word.Row newWordRow = null;

                    Galdalin.TorreZa.DataAccess.WorkpaperRow beforeWpRowAdjacent = null;
                    Microsoft.Office.Interop.Word.Row beforeWordRowAdjacent = null;

                    Galdalin.TorreZa.DataAccess.WorkpaperRow firstWritingWpRowAdjacentToInsertedRow = null;

                    Galdalin.TorreZa.DataAccess.WorkpaperRow selectedWpRow = snap.WpRow;
                    Microsoft.Office.Interop.Word.Row selectedWordRow = Galdalin.TorreZa.Word.BusinessLogic.DataAccessToWord.GetWordRow(selectedWpRow);

                    Galdalin.TorreZa.DataAccess.WorkpaperRow afterWpRowAdjacent = null;
                    Microsoft.Office.Interop.Word.Row afterWordRowAdjacent = null;

                    bool bApplyListFormat = false;

                    Galdalin.TorreZa.DataAccess.WorkpaperRow sampleWritingWpRow = null;

                    // A row cannot follow a FooterBottom row that ends the table.
                    if (nWritingRowIndex == wpTable.Rows.Count - 1 && eInsertDirection == Galdalin.TorreZa.Word.Common.InsertDirection.Below && (wpTable.Rows[nWritingRowIndex] as Galdalin.TorreZa.DataAccess.WorkpaperRow).Type == Galdalin.TorreZa.DataAccess.RowType.FooterBottom)
                    {
                        Galdalin.TorreZa.Word.Common.WordMessageBox.ShowError(Galdalin.TorreZa.Word.Helper.Messages.Galdalin_TorreZa_Word_MessageResources.Msg_InsertRow_LastRow);
                        return false;
                    }


                    // The selected row and its neighbours fill three roles: before (the row the
                    // new row follows), firstWriting (the row that will follow it) and after. For
                    // rows 0 to 4 with row 2 selected, Above gives before 1, firstWriting 2, after
                    // 3 and sample 1. Below gives before 2, firstWriting 3, after 3 and sample 1.
                    // A top or bottom selection leaves the missing neighbours null.
                    if (eInsertDirection == Galdalin.TorreZa.Word.Common.InsertDirection.Above)
                    {
                        if (nWritingRowIndex != 0)
                        {
                            beforeWpRowAdjacent = wpTable.Rows[nWritingRowIndex - 1] as Galdalin.TorreZa.DataAccess.WorkpaperRow;
                            sampleWritingWpRow = beforeWpRowAdjacent;
                        }
                        firstWritingWpRowAdjacentToInsertedRow = selectedWpRow;
                        if (nWritingRowIndex < wpTable.Rows.Count - 1)
                        {
                            afterWpRowAdjacent = wpTable.Rows[nWritingRowIndex + 1] as Galdalin.TorreZa.DataAccess.WorkpaperRow;
                        }
                    }
                    else
                    {
                        if (nWritingRowIndex != 0)
                        {
                            sampleWritingWpRow = wpTable.Rows[nWritingRowIndex - 1] as Galdalin.TorreZa.DataAccess.WorkpaperRow;
                        }
                        beforeWpRowAdjacent = selectedWpRow;
                        if (nWritingRowIndex < wpTable.Rows.Count - 1)
                        {
                            firstWritingWpRowAdjacentToInsertedRow = wpTable.Rows[nWritingRowIndex + 1] as Galdalin.TorreZa.DataAccess.WorkpaperRow;
                            afterWpRowAdjacent = firstWritingWpRowAdjacentToInsertedRow;
                        }
                    }

                    // The original cursor is saved so the finally block can restore it after the
                    // wait cursor, whatever happens.
                    Microsoft.Office.Interop.Word.WdCursorType origCursor = Globals.ThisDocument.ThisApplication.System.Cursor;
                    try
                    {
                        Globals.ThisDocument.ThisApplication.System.Cursor = Microsoft.Office.Interop.Word.WdCursorType.wdCursorWait;

                        // Document protection is lifted for the block and restored on dispose,
                        // with revision tracking restored too; the last argument passes whether
                        // multi-editor protection is in use.
                        using (Galdalin.TorreZa.Word.Common.WordProtection oTableProt = new Galdalin.TorreZa.Word.Common.WordProtection(Galdalin.TorreZa.Word.Common.TempSetting.OffNow_RestoreWhenDisposed,
                                                                                                                                             Galdalin.TorreZa.Word.Common.RestoreTrackRevisions.Yes,
                                                                                                                                            DocumentProtectionMultipleEditors.IsUsed))
                        {
                            // Bookmarks and editor ranges are removed from both rows that will
                            // touch the new row before the table changes; they are rebuilt on the
                            // same rows after the insert.
                            if (beforeWpRowAdjacent != null)
                            {
                                beforeWordRowAdjacent = Galdalin.TorreZa.Word.BusinessLogic.DataAccessToWord.GetWordRow(beforeWpRowAdjacent);

                                BookmarkManager.RemoveBookmarks(beforeWordRowAdjacent);

                                if (DocumentProtectionMultipleEditors.IsUsed)
                                {
                                    DocumentProtectionMultipleEditors.RemoveEditors(beforeWordRowAdjacent);
                                }
                            }
                            if (firstWritingWpRowAdjacentToInsertedRow != null)
                            {
                                afterWordRowAdjacent = Galdalin.TorreZa.Word.BusinessLogic.DataAccessToWord.GetWordRow(firstWritingWpRowAdjacentToInsertedRow);
                                BookmarkManager.RemoveBookmarks(afterWordRowAdjacent);

                                if (DocumentProtectionMultipleEditors.IsUsed)
                                {
                                    DocumentProtectionMultipleEditors.RemoveEditors(afterWordRowAdjacent);
                                }
                            }

                            // A copied row is cloned from the selected model row; otherwise a new
                            // row of the chosen type is created. Either way it is placed after the
                            // before row, and a null before row means the new row goes first.
                            if (bCopyRow == true)
                            {
                                newWpRow = wpTable.CopyRow(beforeWpRowAdjacent, snap.WpRow);
                            }
                            else
                            {
                                newWpRow = wpTable.InsertRow(eInsertRowType, beforeWpRowAdjacent);
                            }

                            // The Word table is captured so the new row can be looked up by index
                            // after the paste.
                            Microsoft.Office.Interop.Word.Table selectedWordTable = selectedWordRow.Parent as Microsoft.Office.Interop.Word.Table;

                            Microsoft.Office.Interop.Word.Row sampleWritingWdRow = null;
                            // A sample row supplies the new row's Word formatting. The selected
                            // row is used when its type matches the chosen type. Otherwise the row
                            // on the far side in the insert direction is used if its type matches
                            // (the row before for Above, the row after for Below), and if none
                            // matches no sample is used.
                            if (eInsertRowType == snap.WpRow.Type)
                            {
                                sampleWritingWdRow = selectedWordRow;
                            }
                            else if (eInsertDirection == Galdalin.TorreZa.Word.Common.InsertDirection.Above)
                            {
                                if (sampleWritingWpRow != null && sampleWritingWpRow.Type == eInsertRowType)
                                {
                                    sampleWritingWdRow = Galdalin.TorreZa.Word.BusinessLogic.DataAccessToWord.GetWordRow(sampleWritingWpRow);
                                }
                            }
                            else
                            {
                                if (afterWpRowAdjacent != null && afterWpRowAdjacent.Type == eInsertRowType)
                                {
                                    sampleWritingWdRow = Galdalin.TorreZa.Word.BusinessLogic.DataAccessToWord.GetWordRow(afterWpRowAdjacent);
                                }
                            }

                            // Copying the sample row's range and pasting it at a collapsed range
                            // on the selected row's edge makes Word add a whole row that keeps the
                            // sample's formatting.
                            if (sampleWritingWdRow != null)
                            {
                                sampleWritingWdRow.Range.Copy();
                                if (eInsertDirection == Galdalin.TorreZa.Word.Common.InsertDirection.Below)
                                {
                                    // Pasting at the end of the selected row adds the new row
                                    // under it, so with Word's 1-based indexes the new row is at
                                    // the selected index plus one.
                                    object wdUIPastevoStart = selectedWordRow.Range.End;
                                    object wdUIPastevoEnd = selectedWordRow.Range.End;
                                    Microsoft.Office.Interop.Word.Range oRange = Globals.ThisDocument.Range(ref wdUIPastevoStart, ref wdUIPastevoEnd);
                                    oRange.Paste();
                                    newWordRow = selectedWordTable.Rows[selectedWordRow.Index + 1];
                                }
                                else
                                {
                                    // Pasting at the start of the selected row pushes the selected
                                    // row down, and Index is read after the paste. For example, a
                                    // selected row at 3 becomes 4, and 4 minus 1 gives 3, the
                                    // pasted row.
                                    object wdUIPastevoStart = selectedWordRow.Range.Start;
                                    object wdUIPastevoEnd = selectedWordRow.Range.Start;
                                    Microsoft.Office.Interop.Word.Range oRange = Globals.ThisDocument.Range(ref wdUIPastevoStart, ref wdUIPastevoEnd);
                                    oRange.Paste();
                                    newWordRow = selectedWordTable.Rows[selectedWordRow.Index - 1];
                                }

                                try
                                {
                                    // Clearing the clipboard is best effort: a failure is traced
                                    // but does not stop the insert.
                                    System.Windows.Forms.Clipboard.Clear();
                                }
                                catch (System.Exception ex)
                                {
                                    Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
                                }
                                //Datapath changes for copied rows
                                bWasRowCopied = true;
                            }
                            else
                            {
                                // With no matching sample row, a plain Word row is inserted in the
                                // chosen direction.
                                newWordRow = Galdalin.TorreZa.Word.Common.WordLibrary.InsertRow(selectedWordRow, eInsertDirection);
                            }

                            // The first bookmark pass ties the new model row to its Word row
                            // before its cells are set up; a second pass after the cell loop
                            // passes false instead.
                            BookmarkManager.CreateHostedBookmarks(newWpRow, newWordRow, true);

                            // When inserting below, the before row is always the selected row, so
                            // this case only arises for Above on the first row.
                            if (beforeWpRowAdjacent == null)
                            {
                                //we only do this because all column-hosted bookmarks actually tie back to the unsettable first cell in first row of a table.  This only needs to be done in the event that
                                //a new row inserted at the top of a table removes that first cell from the workpaper (and thus the column bookmark)
                                BookmarkManager.RecreateTableBookmark(wpTable, snap.Selection.Tables[1]);
                            }

                            // The neighbours whose bookmarks and editors were removed before the
                            // insert get them back here, now pointing at their current Word rows.
                            if (beforeWpRowAdjacent != null)
                            {
                                BookmarkManager.CreateHostedBookmarks(beforeWpRowAdjacent, beforeWordRowAdjacent, true);
                                if (DocumentProtectionMultipleEditors.IsUsed)
                                {
                                    DocumentProtectionMultipleEditors.AddEditors(beforeWpRowAdjacent);
                                }
                            }

                            if (firstWritingWpRowAdjacentToInsertedRow != null)
                            {
                                BookmarkManager.CreateHostedBookmarks(firstWritingWpRowAdjacentToInsertedRow, afterWordRowAdjacent, true);
                                if (DocumentProtectionMultipleEditors.IsUsed)
                                {
                                    DocumentProtectionMultipleEditors.AddEditors(firstWritingWpRowAdjacentToInsertedRow);
                                }
                            }

                            // A cell's index in the row is used as its column index, so the loop
                            // relies on the new row having one cell per table column.
                            foreach (Galdalin.TorreZa.DataAccess.WorkpaperCell newCell in newWpRow.Cells)
                            {
                                int nCellIndex = newWpRow.Cells.IndexOf(newCell);
                                Galdalin.TorreZa.DataAccess.WorkpaperColumn insertedWpColumn = (Galdalin.TorreZa.DataAccess.WorkpaperColumn)wpTable.Columns[nCellIndex];
                                if (bCopyRow == false)
                                {
                                    // For a row that was not copied, every cell is enabled and its
                                    // type may be adjusted.
                                    newCell.IsEnabled = true;
                                    //Adjust the new cell type
                                    if (newWpRow.Type == Galdalin.TorreZa.DataAccess.RowType.SignOff && insertedWpColumn.Type == Galdalin.TorreZa.DataAccess.ColumnType.DescriptionSimple)
                                    {
                                        // In a SignOff row, the DescriptionSimple cell becomes a
                                        // SignOff cell when the dialog asked to include sign-off
                                        // and a String cell otherwise, changing only when the type
                                        // differs.
                                        if (bIncludeSignOff == true && newCell.Type != Galdalin.TorreZa.DataAccess.CellType.SignOff)
                                        {
                                            newCell.Type = Galdalin.TorreZa.DataAccess.CellType.SignOff;
                                        }
                                        else if (bIncludeSignOff == false && newCell.Type != Galdalin.TorreZa.DataAccess.CellType.String)
                                        {
                                            newCell.Type = Galdalin.TorreZa.DataAccess.CellType.String;
                                        }
                                    }

                                    //if row type is "Signoff" and column type is Description
                                    //or if row type is "Item" and column type is GenericData
                                    //then set the listFormatting as indicated
                                    if ((newWpRow.Type == Galdalin.TorreZa.DataAccess.RowType.SignOff && insertedWpColumn.Type == Galdalin.TorreZa.DataAccess.ColumnType.Description)
                                        || (newWpRow.Type == Galdalin.TorreZa.DataAccess.RowType.Item && insertedWpColumn.Type == Galdalin.TorreZa.DataAccess.ColumnType.GenericData))
                                    {
                                        Microsoft.Office.Interop.Word.Cell newWordCell = Galdalin.TorreZa.Word.BusinessLogic.DataAccessToWord.GetWordCell(newCell);
                                        // Only numbered list types set the flag; bulleted or
                                        // unformatted cells leave it unchanged, so one numbered
                                        // cell in a matching column is enough.
                                        switch (newWordCell.Range.ListFormat.ListType)
                                        {
                                            //list format is one of the listypes that need to have numbering applied to
                                            case Microsoft.Office.Interop.Word.WdListType.wdListListNumOnly:
                                            case Microsoft.Office.Interop.Word.WdListType.wdListSimpleNumbering:
                                            case Microsoft.Office.Interop.Word.WdListType.wdListOutlineNumbering:
                                            case Microsoft.Office.Interop.Word.WdListType.wdListMixedNumbering:
                                                //polish the ordering in Column :: description
                                                bApplyListFormat = true;
                                                break;
                                        }
                                    }
                                    // Pushes the model cell's contents into its Word cell once its
                                    // type and state are settled.
                                    CellValues.RefreshContentsOfWordCell(newCell);
                                }
                                else
                                {
                                    // reset new row cell values
                                    switch (newCell.Type)
                                    {
                                        case Galdalin.TorreZa.DataAccess.CellType.GenericData:
                                        case Galdalin.TorreZa.DataAccess.CellType.String:
                                        case Galdalin.TorreZa.DataAccess.CellType.Numeric:
                                        case Galdalin.TorreZa.DataAccess.CellType.SignOff:
                                        case Galdalin.TorreZa.DataAccess.CellType.TickMark:
                                            // For a copied row, plain value cells keep the
                                            // selected row's enabled state and have their value
                                            // cleared, reading the selected row's cell at the same
                                            // index.
                                            Galdalin.TorreZa.DataAccess.WorkpaperCell existingCell = snap.WpRow.Cells[nCellIndex] as Galdalin.TorreZa.DataAccess.WorkpaperCell;
                                            newCell.IsEnabled = existingCell.IsEnabled;
                                            newCell.Value = null;
                                            break;
                                        case Galdalin.TorreZa.DataAccess.CellType.FloatieWithString:
                                        case Galdalin.TorreZa.DataAccess.CellType.FloatieWithNumeric:
                                        case Galdalin.TorreZa.DataAccess.CellType.FloatieWithTickMark:
                                            Galdalin.TorreZa.DataAccess.WorkpaperCell oldCell = snap.WpRow.Cells[nCellIndex] as Galdalin.TorreZa.DataAccess.WorkpaperCell;
                                            // Floatie cells take their list, default, enablement,
                                            // retain and reset settings from the matching cell of
                                            // the selected row.
                                            CopyFloatieData(newCell, oldCell);
                                            break;
                                        default:
                                            // Any other cell type only copies the enabled state
                                            // from the selected row's cell.
                                            Galdalin.TorreZa.DataAccess.WorkpaperCell oldCell2 = snap.WpRow.Cells[nCellIndex] as Galdalin.TorreZa.DataAccess.WorkpaperCell;
                                            newCell.IsEnabled = oldCell2.IsEnabled;
                                            break;
                                    }

                                    //if row type is "Signoff" and column type is Description
                                    //or if row type is "Item" and column type is GenericData
                                    //then set the listFormatting as indicated
                                    if ((newWpRow.Type == Galdalin.TorreZa.DataAccess.RowType.SignOff && insertedWpColumn.Type == Galdalin.TorreZa.DataAccess.ColumnType.Description)
                                        || (newWpRow.Type == Galdalin.TorreZa.DataAccess.RowType.Item && insertedWpColumn.Type == Galdalin.TorreZa.DataAccess.ColumnType.GenericData))
                                    {
                                        Microsoft.Office.Interop.Word.Cell newWordCell = Galdalin.TorreZa.Word.BusinessLogic.DataAccessToWord.GetWordCell(newCell);
                                        switch (newWordCell.Range.ListFormat.ListType)
                                        {
                                            //list format is one of the listypes that need to have numbering applied to
                                            case Microsoft.Office.Interop.Word.WdListType.wdListListNumOnly:
                                            case Microsoft.Office.Interop.Word.WdListType.wdListSimpleNumbering:
                                            case Microsoft.Office.Interop.Word.WdListType.wdListOutlineNumbering:
                                            case Microsoft.Office.Interop.Word.WdListType.wdListMixedNumbering:
                                                //polish the ordering in Column :: description
                                                bApplyListFormat = true;
                                                break;
                                        }
                                    }
                                    CellValues.RefreshContentsOfWordCell(newCell);
                                }
                            }
                            // Second bookmark pass for the new row, run after every cell's type
                            // and contents are final.
                            BookmarkManager.CreateHostedBookmarks(newWpRow, newWordRow, false);

                            //adjust cell formatting
                            Galdalin.TorreZa.Word.BusinessLogic.ColumnRowProperties.ApplyCellStyleNew(newWordRow, wpTable);

                            // List numbering is reapplied only to a row that was not pasted from a
                            // sample, and only when a numbered cell was found in the loop above.
                            if (bApplyListFormat == true && !bWasRowCopied)
                            {
                                foreach (Galdalin.TorreZa.DataAccess.WorkpaperCell newCell in newWpRow.Cells)
                                {
                                    int nCellIndex = newWpRow.Cells.IndexOf(newCell);
                                    Galdalin.TorreZa.DataAccess.WorkpaperColumn insertedWpColumn = (Galdalin.TorreZa.DataAccess.WorkpaperColumn)wpTable.Columns[nCellIndex];
                                    if ((newWpRow.Type == Galdalin.TorreZa.DataAccess.RowType.SignOff && insertedWpColumn.Type == Galdalin.TorreZa.DataAccess.ColumnType.Description)
                                        || (newWpRow.Type == Galdalin.TorreZa.DataAccess.RowType.Item && insertedWpColumn.Type == Galdalin.TorreZa.DataAccess.ColumnType.GenericData))
                                    {
                                        Microsoft.Office.Interop.Word.Cell newWordCell = Galdalin.TorreZa.Word.BusinessLogic.DataAccessToWord.GetWordCell(newCell);
                                        switch (newWordCell.Range.ListFormat.ListType)
                                        {
                                            //list format is one of the listypes that need to have numbering applied to
                                            case Microsoft.Office.Interop.Word.WdListType.wdListListNumOnly:
                                            case Microsoft.Office.Interop.Word.WdListType.wdListSimpleNumbering:
                                            case Microsoft.Office.Interop.Word.WdListType.wdListOutlineNumbering:
                                            case Microsoft.Office.Interop.Word.WdListType.wdListMixedNumbering:
                                                //polish the ordering in Column :: description
                                                object oContinuePreviousList = !bRestartNumbering;
                                                object oApplyTo = (bRestartNumbering == true) ? Microsoft.Office.Interop.Word.WdListApplyTo.wdListApplyToSelection : Microsoft.Office.Interop.Word.WdListApplyTo.wdListApplyToThisPointForward;
                                                object oApplyLevel = Microsoft.Office.Interop.Word.WdDefaultListBehavior.wdWord10ListBehavior;
                                                newWordCell.Range.ListFormat.ApplyListTemplate(newWordCell.Range.ListFormat.ListTemplate, ref oContinuePreviousList, ref oApplyTo, ref oApplyLevel);
                                                break;
                                        }
                                    }
                                }
                            }
                            // Editor permissions are added to the new row last, after its
                            // bookmarks and formatting exist.
                            if (DocumentProtectionMultipleEditors.IsUsed)
                            {
                                DocumentProtectionMultipleEditors.AddEditors(newWpRow);
                            }
                        }
                    }
                    catch (System.Exception ex)
                    {
                        Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
                        throw;
                    }
                    finally
                    {
                        // The undo stack is cleared and the cursor restored on every path,
                        // including failures, so Word's undo cannot reverse part of the insert.
                        Galdalin.TorreZa.Word.Common.WordLibrary.UndoClear();
                        Globals.ThisDocument.ThisApplication.System.Cursor = origCursor;
                    }
                    return true;
                }
                catch (System.Exception ex)
                {
                    Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// Appends a FooterBottom row after the last row of both the Word table and the model and
        /// bookmarks it. It takes the Word table and model table as a pair, assuming the model has
        /// a row for every Word row. bIsFromRF is not read.
        /// </summary>
        public static void InsertBottomRow(Microsoft.Office.Interop.Word.Table wdTable, Galdalin.TorreZa.DataAccess.WorkpaperTable wpTable, bool bIsFromRF)
        {
            using (Galdalin.CommonLibrary.Tracing.FunctionTimer oFunctionTimer = new Galdalin.CommonLibrary.Tracing.FunctionTimer())
            {
                try
                {
                    // Zero-based index of the last row. For a Word table with 4 rows, nRef is 3:
                    // model row 3 is the last one, and in Word's 1-based collection it is Rows[4],
                    // hence Rows[nRef + 1].
                    int nRef = wdTable.Rows.Count - 1;

                    Microsoft.Office.Interop.Word.Row newlyInsertedWordRow = Galdalin.TorreZa.Word.Common.WordLibrary.InsertRow(wdTable.Rows.Last, Galdalin.TorreZa.Word.Common.InsertDirection.Below);
                    Galdalin.TorreZa.DataAccess.WorkpaperRow newWpRow = wpTable.InsertRow(Galdalin.TorreZa.DataAccess.RowType.FooterBottom, (Galdalin.TorreZa.DataAccess.WorkpaperRow)wpTable.Rows[nRef]);
                    // The previous last row is re-bookmarked against its Word row once the new row
                    // sits after it.
                    BookmarkManager.CreateHostedBookmarks((Galdalin.TorreZa.DataAccess.WorkpaperRow)wpTable.Rows[nRef], wdTable.Rows[nRef + 1], true);
                    foreach (Galdalin.TorreZa.DataAccess.WorkpaperCell newCell in newWpRow.Cells)
                    {
                        // Every cell of the footer row is set to String, whatever type InsertRow
                        // gave it.
                        newCell.Type = Galdalin.TorreZa.DataAccess.CellType.String;
                    }
                    // The new footer row is bookmarked last, after its cell types are set.
                    BookmarkManager.CreateHostedBookmarks(newWpRow, newlyInsertedWordRow, true);
                }
                catch (System.Exception ex)
                {
                    Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// Copies a floatie cell's list link, default value, enablement, retain flag and reset
        /// behavior from oldCell to newCell, then resets newCell's value. It is used for copied
        /// rows so the new floatie behaves like the one it came from without keeping its current
        /// value.
        /// </summary>
        public static void CopyFloatieData(Galdalin.TorreZa.DataAccess.WorkpaperCell newCell, Galdalin.TorreZa.DataAccess.WorkpaperCell oldCell)
        {
            using (Galdalin.CommonLibrary.Tracing.FunctionTimer oFunctionTimer = new Galdalin.CommonLibrary.Tracing.FunctionTimer())
            {
                try
                {
                    newCell.AssociatedListID = oldCell.AssociatedListID;
                    newCell.DefaultValue = oldCell.DefaultValue;
                    newCell.IsEnabled = oldCell.IsEnabled;
                    newCell.RetainValue = oldCell.RetainValue;

                    newCell.BehaviorOnReset = oldCell.BehaviorOnReset;
                    // The reset runs after BehaviorOnReset is copied and is called with the fixed
                    // value 3.
                    uint iCustomBehaviorValue = 3;
                    newCell.ResetCellValue(iCustomBehaviorValue);
                }
                catch (System.Exception ex)
                {
                    Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }
    }
}
