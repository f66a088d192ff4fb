/*
 * Finds the workpaper objects in the data access layer that correspond to Word tables, rows, cells
 * and cell ranges. Tables and rows are resolved by passing their bookmark names to
 * KTDataAccess.GetWorkpaperObjectByBookmark. Cells and ranges are then resolved by position,
 * turning Word's one-based row and column indexes into zero-based indexes into the workpaper
 * collections. Lookups return null, or an empty or partial list, instead of throwing, and
 * exceptions are traced.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.Office.Interop.Word;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TorreZa.Compare;
using Galdalin.TorreZa.DataAccess;
using Galdalin.TorreZa.ModuleEx;
using Galdalin.TorreZa.Word.BusinessEntity;
using Galdalin.TorreZa.Word.BusinessLogic;
using Galdalin.TorreZa.Word.Common;
using Galdalin.TickMarkModel;

namespace Galdalin.TorreZa.Word.BusinessLogic
{
    static class WordToDataAccess
    {
        /// <summary>
        /// Get workpaper table from Word table
        /// </summary>
        /// <param name="wdTable"><see cref="Table" /> object type</param>
        /// <returns><see cref="WorkpaperTable" /> object type</returns>
        public static WorkpaperTable GetWorkpaperTable(Table wdTable)
        {
            WorkpaperTable objWorkpaperTable = null;

            try
            {
                // Tries each of the table's bookmarks in turn and keeps the first one whose
                // workpaper object is a WorkpaperTable. An exception for one bookmark is traced
                // and the loop moves on to the next, and the result is null if none resolve.
                List<Bookmark> objBookmarkList = BookmarkManager.GetTableBookmarks(wdTable);

                if (objBookmarkList != null)
                {
                    foreach (Bookmark objBookmark in objBookmarkList)
                    {
                        try
                        {
                            objWorkpaperTable = Globals.ThisDocument.KTDataAccess.GetWorkpaperObjectByBookmark(objBookmark.Name) as WorkpaperTable;
                            if (objWorkpaperTable != null)
                                break;
                        }
                        catch (Exception ex)
                        {
                            GaldalinTrace.WriteException(ex);
                            objWorkpaperTable = null;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                objWorkpaperTable = null;
            }

            return objWorkpaperTable;
        }
        public static WorkpaperRow GetWorkpaperRow(Row wdRow)
        {
            WorkpaperRow objWorkpaperRow = null;

            try
            {
                // Only the first bookmark with the PST_ROW_ prefix in the row's range is tried; if
                // it does not resolve to a WorkpaperRow, the result is null.
                Bookmark objBookmark = Common.WordLibrary.GetFirstBookmarkWithPrefix(wdRow.Range, GaldaLinConstants.PST_ROW_.ToString());
                if (objBookmark != null)
                    objWorkpaperRow = Globals.ThisDocument.KTDataAccess.GetWorkpaperObjectByBookmark(objBookmark.Name) as WorkpaperRow;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                objWorkpaperRow = null;
            }

            return objWorkpaperRow;
        }
        public static WorkpaperCell GetWorkpaperCell(Cell wdCell)
        {
            WorkpaperCell objWorkpaperCell = null;

            try
            {
                // Word's ColumnIndex is one-based, so Word column 3 reads Cells[2] of the
                // workpaper row; the cell is chosen by position alone.
                WorkpaperRow objWorkpaperRow = GetWorkpaperRow(wdCell.Row);
                if (objWorkpaperRow != null)
                    objWorkpaperCell = objWorkpaperRow.Cells[wdCell.ColumnIndex - 1] as WorkpaperCell;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                objWorkpaperCell = null;
            }

            return objWorkpaperCell;
        }
        public static List<WorkpaperRow> GetWorkpaperRows(Cells wdCells, WorkpaperTable wpTable)
        {
            
            List<WorkpaperRow> objWpRows = new List<WorkpaperRow>();
            try
            {
                // A null table, null cells or zero cells give an empty list.
                if (wpTable != null 
                    && wdCells != null && wdCells.Count > 0)
                {

                    // The span runs from the first cell's row to the last cell's row, converted to
                    // zero-based indexes with an exclusive end. For example, cells on Word rows 2
                    // to 4 give i = 1, 2, 3. If an index is out of range, the exception is traced
                    // and the rows collected so far are returned.
                    int intStartRowIndex = wdCells[1].RowIndex - 1;
                    int intEndRowIndex = wdCells[wdCells.Count].RowIndex;

                    for (int i = intStartRowIndex; i < intEndRowIndex; i++)
                    {
                        WorkpaperRow objWpRow = (WorkpaperRow)wpTable.Rows[i];
                        
                        if(objWpRow != null)
                            objWpRows.Add(objWpRow);
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }

            return objWpRows;
        }
        public static List<WorkpaperColumn> GetWorkpaperColumns(Cells wdCells, WorkpaperTable wpTable)
        {
            List<WorkpaperColumn> objColumns = new List<WorkpaperColumn>();

            try
            {
                if (wpTable != null
                    && wdCells != null && wdCells.Count > 0)
                {
                    // Same conversion for columns: a first cell in column 2 and a last cell in
                    // column 4 give workpaper columns 1, 2 and 3.
                    int intStartColumnIndex = wdCells[1].ColumnIndex - 1;
                    int intEndColumnIndex = wdCells[wdCells.Count].ColumnIndex;

                    for (int i = intStartColumnIndex; i < intEndColumnIndex; i++)
                    {
                        WorkpaperColumn objWpColumn = (WorkpaperColumn)wpTable.Columns[i];                        

                        if (objWpColumn != null)
                            objColumns.Add(objWpColumn);
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }

            return objColumns;
        }
        public static List<WorkpaperCell> GetWorkpaperCells(Cells wdCells, WorkpaperTable wpTable)
        {
            List<WorkpaperCell> objCells = new List<WorkpaperCell>();

            try
            {
                if (wpTable != null
                    && wdCells != null && wdCells.Count > 0)
                {
                    // The first and last cells act as opposite corners of a rectangle. For
                    // example, going from row 2, column 2 to row 3, column 4, the loops visit rows
                    // 1 and 2 and columns 1 to 3, which is six workpaper cells in row order. An
                    // out-of-range index ends the scan with the cells found so far.
                    int intStartRowIndex = wdCells[1].RowIndex - 1;
                    int intStartColumnIndex = wdCells[1].ColumnIndex - 1;

                    int intEndRowIndex = wdCells[wdCells.Count].RowIndex;
                    int intEndColumnIndex = wdCells[wdCells.Count].ColumnIndex;

                    for (int i = intStartRowIndex; i < intEndRowIndex; i++)
                    {
                        WorkpaperRow objWpRow = (WorkpaperRow)wpTable.Rows[i];

                        if (objWpRow != null)
                        {
                            for (int j = intStartColumnIndex; j < intEndColumnIndex; j++)
                            {
                                WorkpaperCell objWpCell = (WorkpaperCell)objWpRow.Cells[j];                                
                                
                                if (objWpCell != null)
                                    objCells.Add(objWpCell);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }

            return objCells;
        }
    }
}
