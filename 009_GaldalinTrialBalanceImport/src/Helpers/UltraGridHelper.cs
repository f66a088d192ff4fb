namespace Galdalin.TrialBalance.Import.Helpers
{
    using Infragistics.Win.UltraWinGrid;
    using Galdalin.CommonLibrary.CommonUI;
    using System;
    using System.Data;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;

    /// <summary>
    /// Helper methods for UltraGrid.
    /// </summary>
    public static class UltraGridHelper
    {
        /// <summary>
        /// Copies one column back from the saved table into the current one, matching rows by
        /// "rowid". The saved table must have a primary key on that value for Rows.Find to work,
        /// and every current row must have a saved match.
        /// </summary>
        public static void RevertColumnToOriginalValues(UltraGrid grid, DataTable current, DataTable originalClone, int columnIndex)
        {
            try
            {
                // Grid painting is held off while the bound table changes row by row.
                grid.SuspendFor(g =>
                {
                    // to find matching rows, must use rowid as a key field
                    var rowIdFieldIndex = current.Columns.Cast<DataColumn>().First(c => c.ColumnName == "rowid").Ordinal;
                    foreach (DataRow row in current.Rows)
                    {
                        object primaryKeyValue = row[rowIdFieldIndex];

                        // select row in saved DT that has the same PK value as one in the modified DT
                        DataRow savedRow = originalClone.Rows.Find(primaryKeyValue);
                        // columnIndex is used as an ordinal in both tables, so their column order
                        // must be the same.
                        object originalValue = savedRow[columnIndex];

                        // update value in modified DT with saved value
                        row[columnIndex] = originalValue;
                    }
                });
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Transforms all empty values into zeros in specified column.
        /// </summary>
        public static void TransformEmptyIntoZero(UltraGrid grid, int iCurrColumn)
        {
            try
            {
                grid.SuspendFor(g =>
                {
                    // Only the top-level rows are visited.
                    foreach (UltraGridRow row in grid.Rows)
                    {
                        TransformEmptyIntoZero(row.Cells[iCurrColumn]);
                    }
                });
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Transforms empty cell values into zeros.
        /// </summary>
        private static void TransformEmptyIntoZero(UltraGridCell cell)
        {
            try
            {
                // Null, DBNull, empty and whitespace-only values all read as empty here, e.g. "  "
                // becomes 0 but "0.00" stays as it is.
                if (Convert.ToString(cell.Value).Trim().Length == 0)
                {
                    cell.Value = 0;
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Checks if such column header has been already used in the grid.
        /// </summary>
        public static bool IsHeaderCaptionUsed(string headerCaption, UltraGrid grid)
        {
            try
            {
                // Only captions in the first band are compared, and the match is exact and
                // case-sensitive.
                return
                    grid.DisplayLayout.Bands[0].Columns.Cast<UltraGridColumn>().Any(column => column.Header.Caption == headerCaption);
            }
            catch
            {
                // Any failure, such as a grid with no bands, is reported as "not used".
                return false;
            }
        }

        /// <summary>
        /// Sets forecolors and backcolors for all cells in specified column.
        /// </summary>
        public static void SetColumnColors(int iColumn, Color foreColor, Color backColor, UltraGrid grid)
        {
            try
            {
                using (var wc = new ScopeWaitCursor(grid.FindForm()))
                {
                    // If a cell access throws, EndUpdate is skipped and the error is swallowed, so
                    // the grid stays suspended.
                    grid.BeginUpdate();
                    for (int iRow = 0; iRow < grid.Rows.Count; iRow++)
                    {
                        grid.Rows[iRow].Cells[iColumn].Appearance.ForeColor = foreColor;
                        grid.Rows[iRow].Cells[iColumn].Appearance.BackColor = backColor;
                    }
                    grid.EndUpdate();
                }
            }
            catch { return; }
        }

        /// <summary>
        /// Performs auto-resize for all columns in the grid.
        /// </summary>
        public static void AutoResizeColumns(UltraGrid grid)
        {
            try
            {
                using (var wc = new ScopeWaitCursor(grid.FindForm()))
                {
                    grid.BeginUpdate();
                    foreach (var column in grid.DisplayLayout.Bands[0].Columns)
                    {
                        // Only the first column also takes its header into account when sizing.
                        column.PerformAutoResize(
                            PerformAutoSizeType.AllRowsInBand,
                            column.Index == 0);
                    }
                    grid.EndUpdate();
                    // Forces a repaint once the batched width changes are in.
                    grid.Refresh();
                }
            }
            catch
            {
                throw;
            }
        }
    }
}
