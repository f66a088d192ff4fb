using System;
using System.Collections.Generic;
using Galdalin.TorreZa.DataAccess;
using Galdalin.TorreZa.Workpaper;
using Galdalin.CommonLibrary.Tracing;

using Galdalin.TorreZa.Word.Common;
using Galdalin.TorreZa.Word.Helper;
using Galdalin.TorreZa.Word.Helper.Messages;

namespace Galdalin.TorreZa.Word.BusinessLogic
{
    /// <summary>
    /// This class performs various consistency checks on the workpaper document.
    /// </summary>
    static internal class ConsistencyChecks
    {
        #region Public Methods
        /// <summary>
        /// Check if the Number of Rows in the Word Table and the Workpaper Database Table are consistent.
        /// If they are not, remove a trailing deleted row if that is the only difference, otherwise show a warning.
        /// </summary>
        /// <returns>Returns True if the Consistency Check passes. False otherwise.</returns>
        static public bool CheckRowCountInTable(WorkpaperTable wpTable, Microsoft.Office.Interop.Word.Table wdTable
                                                              , bool bDisplayMessageBox)
        // ---------------------------------------------------
        {
            // Timed under the table's ID, so a null wpTable throws here, outside the try below,
            // and reaches the caller instead of being logged.
            using (FunctionTimer objFunctionTimer = new FunctionTimer(wpTable.TableID))
            {
                // Starts true so that a thrown exception leaves the check as passed; only a
                // detected mismatch that is not repaired returns false.
                bool bGoodConsistency = true;
                try
                {
                    // Word's row count and the stored row count are compared as whole totals, so
                    // the check cannot tell which row differs, only how many.
                    int iWordTableRowCount = wdTable.Rows.Count;
                    int iDbTableRowCount = wpTable.Rows.Count;

                    // Check if number of rows are same, if not then the database and word table is inconsistent ...
                    if (iWordTableRowCount != iDbTableRowCount)
                    {
                        // Cleared up front; only the single repairable case below sets it back to
                        // true.
                        bGoodConsistency = false;

                        // Check if there is a delete row at the end of the table. If this is the only difference in the
                        // number of rows, we'll simply get rid of the extra row and move on.
                        Galdalin.TorreZa.DataAccess.WorkpaperRow objWorkpaperRow
                            = wpTable.Rows[iDbTableRowCount - 1] as Galdalin.TorreZa.DataAccess.WorkpaperRow;
                        // Here the stored table has rows in addition to Word's, or fewer; when the
                        // stored table is empty the index above is -1 and the exception is logged
                        // and false is returned.
                        if (objWorkpaperRow != null)
                        {
                            // Repair only when the stored table has exactly one row more and that
                            // last row is a deleted-content row. Example: Word 5, stored 6 with
                            // row 6 deleted gives a removal; Word 5, stored 7 falls through to the
                            // warning.
                            if (iWordTableRowCount + 1 == iDbTableRowCount
                                && objWorkpaperRow.Type == Galdalin.TorreZa.DataAccess.RowType.ContentDeleted)
                            {
                                // We're fine ... need to remove the Last Row in Database table and carry on .. we're fine !!
                                objWorkpaperRow.Remove();
                                // The repair is counted as a pass even though the counts differed
                                // on entry.
                                bGoodConsistency = true;

                                // show message to user in event viewer message so the user knows what happened !
                                string sMessage = Galdalin_TorreZa_Word_MessageResources.Msg_ConsistencyError_Rows_Repaired;
                                // Placeholders in order are window caption, table ID, Word row
                                // count, stored row count; the resource text has to use them in
                                // that order.
                                sMessage = string.Format(sMessage
                                                            , Globals.ThisDocument.ActiveWindow.Caption
                                                            , wpTable.TableID
                                                            , iWordTableRowCount
                                                            , iDbTableRowCount);

                                // Always traced, whatever the mode or flag, so the repair stays on
                                // record when no box is shown.
                                GaldalinTrace.WriteLine(sMessage);

                                // In any mode other than Edit the repair happens silently, with
                                // only the trace.
                                if (Globals.ThisDocument.KTWorkpaperMode == WorkpaperMode.Edit)
                                {
                                    // Display the warning to the user ... also
                                    if (bDisplayMessageBox)
                                    {
                                        WordMessageBox.ShowError(sMessage);
                                    }
                                }
                            }
                            else
                            {
                                // The 2 tables are drastically different from each other...
                                // Cannot do much at this point without more info...

                                // Display a warning to the user ... also
                                string sMessage = string.Empty;
                                // Edit mode gets the detailed counts; every other mode gets a
                                // general message carrying only the window caption.
                                if (Globals.ThisDocument.KTWorkpaperMode == WorkpaperMode.Edit)
                                {
                                    sMessage = string.Format(Galdalin_TorreZa_Word_MessageResources.Msg_ConsistencyError_Rows_NotRepaired
                                                                            , Globals.ThisDocument.ActiveWindow.Caption
                                                                            , wpTable.TableID
                                                                            , iWordTableRowCount
                                                                            , iDbTableRowCount);
                                }
                                else
                                {
                                    sMessage = string.Format(Galdalin_TorreZa_Word_MessageResources.Msg_ConsistencyError_UseMode
                                                                            , Globals.ThisDocument.ActiveWindow.Caption);
                                }

                                GaldalinTrace.WriteLine(sMessage);

                                // Unlike the repair case, this box is shown in any mode whenever
                                // the flag is set.
                                if (bDisplayMessageBox)
                                {
                                    WordMessageBox.ShowError(sMessage);
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Any failure, including Word interop errors, is swallowed and the current
                    // flag value is returned.
                    GaldalinTrace.WriteException(ex);
                }
                return bGoodConsistency;
            }
        }

        /// <summary>
        /// Check if the Number of Columns in the Word Table and the Workpaper Database Table are consistent.
        /// If they are not, show a warning.
        /// </summary>
        /// <returns>Returns True if the Consistency Check passes. False otherwise.</returns>
        static public bool CheckColumnCountInTable(WorkpaperTable wpTable, Microsoft.Office.Interop.Word.Table wdTable
                                                                 , bool bDisplayMessageBox)
        // ---------------------------------------------------
        {
            // As with rows, a null wpTable throws here, outside the try.
            using (FunctionTimer objFunctionTimer = new FunctionTimer(wpTable.TableID))
            {
                bool bGoodConsistency = true;
                try
                {
                    int iWordTableColumnCount = wdTable.Columns.Count;
                    int iDbTableColumnCount = wpTable.Columns.Count;

                    // Check if number of Columns are same, if not then the database and word table is inconsistent ...
                    if (iWordTableColumnCount != iDbTableColumnCount)
                    {
                        // No repair is attempted for columns; any difference fails the check.
                        bGoodConsistency = false;

                        // The 2 tables are different from each other...
                        // Cannot do much at this point without more info...

                        // Display a warning to the user ... also
                        string sMessage = string.Empty;
                        if (Globals.ThisDocument.KTWorkpaperMode == WorkpaperMode.Edit)
                        {
                            sMessage = string.Format(Galdalin_TorreZa_Word_MessageResources.Msg_ConsistencyError_Columns_NotRepaired
                                                                    , Globals.ThisDocument.ActiveWindow.Caption
                                                                    , wpTable.TableID
                                                                    , iWordTableColumnCount
                                                                    , iDbTableColumnCount);
                        }
                        else
                        {
                            // The same general message as the row check is used outside Edit mode.
                            sMessage = string.Format(Galdalin_TorreZa_Word_MessageResources.Msg_ConsistencyError_UseMode
                                                                    , Globals.ThisDocument.ActiveWindow.Caption);
                        }

                        GaldalinTrace.WriteLine(sMessage);

                        if (bDisplayMessageBox)
                        {
                            WordMessageBox.ShowError(sMessage);
                        }
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
                // Returns true when an exception happened before the mismatch was found.
                return bGoodConsistency;
            }
        }
        #endregion
    }
}
