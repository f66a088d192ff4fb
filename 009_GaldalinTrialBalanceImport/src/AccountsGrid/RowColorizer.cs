/*
 * Colors Infragistics grid cells from the column errors recorded on the DataRow behind each grid
 * row. ColorizeRows walks a row collection and passes each row bound to a DataRowView, with its
 * DataRow, to ColorizeRow. ColorizeRow maps each column's error text to one of four shared
 * Appearance objects, which the static constructor creates once. Every cell with the same state
 * holds the same instance, so changing a property on one of these objects changes all cells that
 * use it.
 */
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using System.Data;
using System.Drawing;

namespace Galdalin.TrialBalance.Import.AccountsGrid
{
    public class RowColorizer
    {
        public static readonly Appearance BlankRow;
        public static readonly Appearance InvalidRow;
        public static readonly Appearance ValidRow;
        public static readonly Appearance DuplicateRow;

        static RowColorizer()
        {
            BlankRow = new Appearance()
            {
                BackColor = Color.Yellow,
                ForeColor = Color.Black
            };

            InvalidRow = new Appearance()
            {
                BackColor = Color.White,
                ForeColor = Color.Red
            };

            ValidRow = new Appearance()
            {
                BackColor = Color.White,
                ForeColor = Color.Black
            };

            DuplicateRow = new Appearance()
            {
                BackColor = Color.White,
                ForeColor = Color.Blue
            };
        }

        /// <summary>
        /// cellCount is used as a column index into both the DataRow and the grid row's Cells, so
        /// it must not exceed either count; zero leaves every row untouched.
        /// </summary>
        public static void ColorizeRows(RowsCollection rows, int cellCount)
        {
            foreach (UltraGridRow row in rows)
            {
                // Rows that are not backed by a DataRowView have no DataRow errors to read, so
                // they keep whatever appearance they already have.
                if (!(row.ListObject is DataRowView))
                    continue;
                var dataRow = (row.ListObject as DataRowView).Row;

                ColorizeRow(row, dataRow, cellCount);
            }
        }

        public static void ColorizeRow(UltraGridRow row, DataRow dataRow, int cellCount)
        {
            if (!dataRow.HasErrors)
            {
                // Because the Appearance for a cell can be inherited from the row,
                // we must set all cells to ValidRow when the row has no errors.
                SetAllCellsToValidAppearance(row, cellCount);
            }
            else
            {
                // Only the first cellCount columns are colored; any cells beyond that keep their
                // current appearance.
                for (int columnIndex = 0; columnIndex < cellCount; columnIndex++)
                {
                    var rowError = dataRow.GetColumnError(columnIndex);
                    Appearance appearance;

                    // A column with no recorded error, or with any other text, gets ValidRow, so a
                    // row whose only error is "Blank" in column 2 shows ValidRow in columns 0 and
                    // 1 and BlankRow in column 2.
                    switch (rowError)
                    {
                        case "Invalid":
                            appearance = InvalidRow;
                            break;
                        case "Blank":
                            appearance = BlankRow;
                            break;
                        case "Duplicate":
                            appearance = DuplicateRow;
                            break;
                        default:
                            appearance = ValidRow;
                            break;
                    }

                    // This replaces any appearance set on the cell earlier, so a column whose
                    // error has been cleared returns to ValidRow.
                    row.Cells[columnIndex].Appearance = appearance;
                }
            }
        }

        private static void SetAllCellsToValidAppearance(UltraGridRow row, int cellCount)
        {
            for (int columnIndex = 0; columnIndex < cellCount; columnIndex++)
            {
                var cell = row.Cells[columnIndex];

                // This is a reference comparison against the shared instance, so cells that
                // already hold ValidRow are not assigned again.
                if (cell.Appearance != ValidRow)
                {
                    cell.Appearance = ValidRow;
                }
            }
        }
    }
}
