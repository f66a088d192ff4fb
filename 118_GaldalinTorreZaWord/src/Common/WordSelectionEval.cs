/*
 * Answers yes/no questions about the current Word selection: whether it lies in or covers a table,
 * and whether it spans whole or partial columns, rows or cells. Each check runs inside a
 * FunctionTimer and reads Selection properties such as Type, Cells, Columns, Rows and Tables, and
 * some pass range tests to WordRangeEval. Several checks build on others, so the partial and
 * multiple variants reuse the entire and column tests, and each nested call opens its own timer.
 * Most methods log any exception through GaldalinTrace and return false, but
 * IsSelectionWithinTable and IsAnyTableSelected log and rethrow instead.
 */
using System;
using Galdalin.CommonLibrary.Tracing;


namespace Galdalin.TorreZa.Word.Common
{
    using Word = Microsoft.Office.Interop.Word;

    internal static class WordSelectionEval
    {
        private static object wdCollapseStart = Word.WdCollapseDirection.wdCollapseStart;

        /// <summary>
        /// Returns false without inspecting the selection, so callers always see it as contiguous.
        /// </summary>
        [Obsolete("Impossible to reliably detect non-contiguous selection")]
        public static bool IsNonContiguousSelection(Word.Selection objSelection)
        {
            try
            {
                return false;
            }
            catch
            {
                return true;
            }
        }


        /// <summary>
        /// Hands the test to WordRangeEval on the selection's range; unlike most checks here, a
        /// failure is logged and rethrown, so callers must handle the exception.
        /// </summary>
        public static bool IsSelectionWithinTable(Word.Selection objSelection)
        {
            using (FunctionTimer ft = new FunctionTimer(4u))
            {
                try
                {
                    return WordRangeEval.IsWithinTable(objSelection.Range);
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// True when the selection touches at least one table; as in IsSelectionWithinTable, errors
        /// are logged and then propagate instead of becoming false.
        /// </summary>
        public static bool IsAnyTableSelected(Word.Selection objSelection)
        {
            using (FunctionTimer ft = new FunctionTimer(4u))
            {
                try
                {
                    if (objSelection.Tables.Count > 0)
                        return true;
                    else
                        return false;
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// A failure leaves bRes at false, so an error reads as "not the entire table";
        /// IsColumnSelection and IsSingleEntireColumnSelection rely on this as a fallback.
        /// </summary>
        public static bool IsEntireTableSelected(Word.Selection objSelection)
        {
            using (FunctionTimer ft = new FunctionTimer(4u))
            {
                bool bRes = false;
                try
                {
                    bRes = WordRangeEval.ContainsSingleEntireTable(objSelection.Range);
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
                return bRes;
            }
        }

        /// <summary>
        /// A column-type selection counts only if it covers every row: the cell count must equal
        /// the first table's row count times the number of selected columns, so in a 4-row table
        /// two selected columns need 8 cells, and 6 cells give false. A whole-table selection also
        /// counts.
        /// </summary>
        public static bool IsColumnSelection(Word.Selection objSelection)
        {
            using (FunctionTimer ft = new FunctionTimer(4u))
            {
                bool bRes = false;
                try
                {
                    if (objSelection.Type == Word.WdSelectionType.wdSelectionColumn)
                    {
                        // Starts at 1 so that one selected column multiplies the row count by one.
                        int iSelCols = 1;
                        if (objSelection.Columns.Count > 1)
                            iSelCols = objSelection.Columns.Count;
                        // Tables[1] is the first table in the selection, since Word collections
                        // are 1-based; only that table's row count is compared.
                        if (objSelection.Cells.Count == objSelection.Tables[1].Rows.Count * iSelCols)
                            bRes = true;
                    }
                    else if (IsEntireTableSelected(objSelection))
                        bRes = true;
                    return bRes;
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    return false;
                }
            }
        }

        /// <summary>
        /// Requires a column-type or whole-table selection with exactly one column whose cell count
        /// equals the first table's rows, for example 5 cells in a 5-row table; a whole-table
        /// selection therefore passes only for a one-column table.
        /// </summary>
        public static bool IsSingleEntireColumnSelection(Word.Selection objSelection)
        {
            using (FunctionTimer ft = new FunctionTimer(4u))
            {
                try
                {
                    if ((objSelection.Type.Equals(Word.WdSelectionType.wdSelectionColumn)) || IsEntireTableSelected(objSelection))
                    {
                        if ((objSelection.Columns.Count == 1) && (objSelection.Cells.Count == objSelection.Tables[1].Rows.Count))
                            return true;
                        return false;
                    }
                    return false;
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    return false;
                }
            }
        }

        /// <summary>
        /// Any selection reporting one column that fails the entire-column test counts as partial,
        /// whatever its selection type.
        /// </summary>
        public static bool IsSinglePartialColumnSelection(Word.Selection objSelection)
        {
            using (FunctionTimer ft = new FunctionTimer(4u))
            {
                try
                {
                    if (objSelection.Columns.Count == 1)
                        return !IsSingleEntireColumnSelection(objSelection);
                    return false;
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    return false;
                }
            }
        }

        public static bool IsSelectionWithinRow(Word.Selection objSelection)
        {
            using (FunctionTimer ft = new FunctionTimer(4u))
            {
                try
                {
                    return WordRangeEval.IsWithinRow(objSelection.Range);
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    return false;
                }
            }
        }

        /// <summary>
        /// Relies only on Word's reported selection type; no row or cell counts are checked.
        /// </summary>
        public static bool IsRowSelection(Word.Selection objSelection)
        {
            using (FunctionTimer ft = new FunctionTimer(4u))
            {
                try
                {
                    if (objSelection.Type == Word.WdSelectionType.wdSelectionRow)
                        return true;
                    return false;
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    return false;
                }
            }
        }

        public static bool IsSingleEntireRowSelection(Word.Selection objSelection)
        {
            using (FunctionTimer ft = new FunctionTimer(4u))
            {
                try
                {
                    return WordRangeEval.ContainsSingleEntireRow(objSelection.Range);
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    return false;
                }
            }
        }

        /// <summary>
        /// Mirrors IsSinglePartialColumnSelection: exactly one row that is not wholly selected,
        /// such as two cells out of a five-cell row.
        /// </summary>
        public static bool IsSinglePartialRowSelection(Word.Selection objSelection)
        {
            using (FunctionTimer ft = new FunctionTimer(4u))
            {
                try
                {
                    if (objSelection.Rows.Count == 1)
                        return !IsSingleEntireRowSelection(objSelection);
                    return false;
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    return false;
                }
            }
        }

        /// <summary>
        /// A selection inside a cell qualifies if it covers some text, or if it is collapsed and
        /// Word reports an insertion point; a collapsed range of any other type gives false.
        /// </summary>
        public static bool IsSelectionWithinCell(Word.Selection objSelection)
        {
            using (FunctionTimer ft = new FunctionTimer(4u))
            {
                try
                {
                    if (WordRangeEval.IsWithinCell(objSelection.Range))
                    {
                        if (objSelection.Start != objSelection.End)
                            return true;
                        else if (objSelection.Type == Word.WdSelectionType.wdSelectionIP)
                            return true;
                    }
                    return false;
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    return false;
                }
            }
        }

        /// <summary>
        /// Unlike IsColumnSelection, this only tests that the selection type is column and compares
        /// no cell counts.
        /// </summary>
        public static bool IsCellsSelection(Word.Selection objSelection)
        {
            using (FunctionTimer ft = new FunctionTimer(4u))
            {
                try
                {
                    if (objSelection.Type == Word.WdSelectionType.wdSelectionColumn)
                        return true;
                    return false;
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    return false;
                }
            }
        }

        /// <summary>
        /// A single cell counts as entire only when the selection's Start and End both match that
        /// cell's range exactly; Cells[1] is the first cell, as the collection is 1-based.
        /// </summary>
        public static bool IsSingleEntireCellSelection(Word.Selection objSelection)
        {
            using (FunctionTimer ft = new FunctionTimer(4u))
            {
                try
                {
                    if (objSelection.Cells.Count == 1)
                    {
                        if ((objSelection.Start == objSelection.Cells[1].Range.Start) && (objSelection.End == objSelection.Cells[1].Range.End))
                            return true;

                        return false;
                    }

                    return false;
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    return false;
                }
            }
        }

        /// <summary>
        /// The same pattern for cells: exactly one cell that is not covered from its start to its
        /// end, such as a few characters inside it.
        /// </summary>
        public static bool IsSinglePartialCellSelection(Word.Selection objSelection)
        {
            using (FunctionTimer ft = new FunctionTimer(4u))
            {
                try
                {
                    if (objSelection.Cells.Count == 1)
                        return !IsSingleEntireCellSelection(objSelection);

                    return false;
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    return false;
                }
            }
        }

        /// <summary>
        /// True only when the selection reaches into two or more tables.
        /// </summary>
        public static bool IsMultipleTableSelected(Word.Selection objSelection)
        {
            using (FunctionTimer ft = new FunctionTimer(4u))
            {
                try
                {
                    if (objSelection.Tables.Count > 1)
                        return true;
                    return false;
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    return false;
                }
            }
        }

        /// <summary>
        /// Because IsColumnSelection also accepts whole-table selections, selecting an entire table
        /// with two or more columns returns true here.
        /// </summary>
        public static bool IsMultipleColumnSelected(Word.Selection objSelection)
        {
            using (FunctionTimer ft = new FunctionTimer(4u))
            {
                try
                {
                    if (IsColumnSelection(objSelection))
                    {
                        if (objSelection.Columns.Count > 1)
                            return true;
                        return false;
                    }
                    return false;
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    return false;
                }
            }
        }

        /// <summary>
        /// Only row-type selections qualify; unlike the column check, there is no whole-table
        /// fallback.
        /// </summary>
        public static bool IsMultipleRowSelected(Word.Selection objSelection)
        {
            using (FunctionTimer ft = new FunctionTimer(4u))
            {
                try
                {
                    if (objSelection.Type == Word.WdSelectionType.wdSelectionRow)
                    {
                        if (objSelection.Rows.Count > 1)
                            return true;
                        return false;
                    }
                    return false;
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    return false;
                }
            }
        }

        /// <summary>
        /// Counts cells regardless of selection type, so any two or more cells in any arrangement
        /// give true.
        /// </summary>
        public static bool IsMultipleCellSelected(Word.Selection objSelection)
        {
            using (FunctionTimer ft = new FunctionTimer(4u))
            {
                try
                {
                    if (objSelection.Cells.Count > 1)
                        return true;
                    return false;
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    return false;
                }
            }
        }

        /// <summary>
        /// Needs more than one cell spread over more than one column: a 2x2 block gives true, while
        /// three cells stacked in one column give false.
        /// </summary>
        public static bool IsMultipleCellSelectedSpanMultipleColumn(Word.Selection objSelection)
        {
            using (FunctionTimer ft = new FunctionTimer(4u))
            {
                try
                {
                    if ((IsMultipleCellSelected(objSelection)) && (objSelection.Columns.Count > 1))
                        return true;
                    return false;
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    return false;
                }
            }
        }

    }
}
