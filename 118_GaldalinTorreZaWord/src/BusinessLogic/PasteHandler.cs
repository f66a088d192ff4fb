/*
 * Handles a paste into a table that carries a workpaper tag: only plain clipboard text may go into
 * one enabled text or numeric cell, and the pasted text is also written to the data layer. Other
 * selections inside a tagged table get an error message instead of a paste. The result is true
 * whenever the selection is in a tagged table, whether or not text was pasted, and false when it
 * is not.
 */
using System;
using System.Windows.Forms;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TorreZa.DataAccess;
using Galdalin.TorreZa.Word.Common;
using Galdalin.TorreZa.Word.Helper.Messages;
using Microsoft.Office.Interop.Word;

namespace Galdalin.TorreZa.Word.BusinessLogic
{
    /// <summary>
    /// Helper class to handle paste event.
    /// </summary>
    internal class PasteHandler
    {
        /// <summary>
        /// Holds no state; EditPaste is static and is called without an instance.
        /// </summary>
        public PasteHandler()
        {
        }
        #region Paste
        /// <summary>
        /// Paste may mean:
        /// 1.Paste Block in Table Cell.
        /// </summary>
        public static bool EditPaste()
        {
            using (FunctionTimer timer = new FunctionTimer())
            {
                bool bResult = false;

                try
                {                    
                    SelectionSnapshot oSelectionSnapshot = new SelectionSnapshot();

                    // Outside a tagged table the method returns false without touching the
                    // document or the clipboard.
                    if (oSelectionSnapshot.HasTaggedTable)
                    {
                        // Set before any checks, so a refused paste that shows an error message
                        // still returns true.
                        bResult = true;

                        switch (oSelectionSnapshot.OverviewSelectionType)
                        {
                            case OverviewSelectionType.InsideTable:
                                // Only a selection within a single cell, whole or partial, can
                                // take a paste; multi-cell selections fall to the error below.
                                if (oSelectionSnapshot.STCellSelectionType == CellSelectionType.SingleCellEntire
                                     || oSelectionSnapshot.STCellSelectionType == CellSelectionType.SingleCellPartial)
                                {
                                    WorkpaperCell oWorkpaperCell = oSelectionSnapshot.WpCell;
                                    if (oWorkpaperCell == null)
                                    {
                                        GaldalinTrace.WriteLine("Error: SingleCellPartial but WpCell==null !!!");
                                    }
                                    else
                                    {
                                        // The cell must be enabled and hold text or numeric data;
                                        // other cell types are refused.
                                        if (oWorkpaperCell.IsEnabled && (oWorkpaperCell.Type == CellType.Text
                                            || oWorkpaperCell.Type == CellType.Numeric))
                                        {
                                            if (Clipboard.ContainsText() == true)
                                            {
                                                // Assigning Range.Text inserts the clipboard content
                                                // as plain text, so no formatting from the clipboard
                                                // is applied.
                                                oSelectionSnapshot.Selection.Range.Text = Clipboard.GetText();

                                                Cell oCell = null;
                                                if (oSelectionSnapshot.Selection.Cells.Count > 0)
                                                {
                                                    // Reads the first selected cell back from Word after
                                                    // the paste, so the stored value is the cell's full
                                                    // text rather than only the pasted part; Word
                                                    // includes its end-of-cell marker in a cell range's
                                                    // text and it is passed on unchanged.
                                                    oCell = oSelectionSnapshot.Selection.Cells[1];
                                                    CellValues.StoreCellTextInDAL(oWorkpaperCell, oCell.Range.Text);
                                                }

                                                WordLibrary.UndoClear();
                                            }
                                            else
                                            {
                                                // User is trying to paste value from word to a financial data cell.
                                                WordMessageBox.ShowError(Galdalin_TorreZa_Word_MessageResources.Msg_WordCommand_BlockInTable_EditPaste);
                                            }
                                        }
                                        else
                                        {
                                            WordMessageBox.ShowError(Galdalin_TorreZa_Word_MessageResources.Msg_WordCommand_BlockInTableCells);
                                        }
                                    }
                                }
                                else
                                {
                                    WordMessageBox.ShowError(Galdalin_TorreZa_Word_MessageResources.Msg_WordCommand_BlockInTableCells);
                                }
                                break;

                            default:
                                WordMessageBox.ShowError(Galdalin_TorreZa_Word_MessageResources.Msg_WordCommand_BlockInTableCells);
                                break;
                        }
                    }
                }                
                catch (Exception ex)
                {
                    // Exceptions are traced and rethrown, so the caller sees any failure.
                    GaldalinTrace.WriteException(ex);
                    throw;
                }

                return bResult;
            }
        }
        #endregion
    }
}
