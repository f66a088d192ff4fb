/*
 * Extension methods on Excel worksheets for finding pivot tables by name, reading and writing
 * single cells, protecting and unprotecting with a password, and activating a sheet with a trace
 * line. Cell access goes through dynamic because the Cells indexer returns an untyped COM object.
 * GetCellValueAsInt is built on GetCellValueAsString, so integers are parsed from a cell's
 * displayed text rather than its stored value.
 */
using System;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.CommonLibrary.Office.ExtensionFunctions
{
    using Excel = Microsoft.Office.Interop.Excel;

    public static class ExcelWorksheet
    {
        public static bool IsPivotTableExists(this Excel._Worksheet worksheet, string pivotTableName)
        {
            try {
                // Scans the sheet's whole PivotTables collection. The == comparison is
                // case-sensitive, so "Sales" does not match "sales", and a sheet with no pivot
                // tables returns false.
                foreach (Excel.PivotTable pivotTable in (Excel.PivotTables)worksheet.PivotTables()) {
                    if (pivotTable.Name == pivotTableName) {
                        return true;
                    }
                }
                return false;
            } catch (Exception e) {
                throw;
            }
        }

        public static Excel.PivotTable GetPivotTable(this Excel._Worksheet worksheet, string pivotTableName)
        {
            try {
                // Same scan as IsPivotTableExists, returning the first table with a matching name,
                // or null when none matches.
                foreach (Excel.PivotTable pivotTable in (Excel.PivotTables)worksheet.PivotTables()) {
                    if (pivotTable.Name == pivotTableName) {
                        return pivotTable;
                    }
                }
                return null;
            } catch (Exception e) {
                throw;
            }
        }

        public static void SetCellValue(this Excel._Worksheet worksheet, int row, int column, string value)
        {
            try {
                // Cells[row, column] is untyped, so dynamic lets the Value and Text properties be
                // reached without a cast to Range.
                dynamic dCell = worksheet.Cells[row, column];
                dCell.Value = value;
            } catch (Exception e) {
                throw;
            }
        }

        public static string GetCellValueAsString(this Excel._Worksheet worksheet, int row, int column)
        {
            try {
                // Text is the cell's displayed, formatted text. For example, 0.5 formatted as a
                // percentage reads back as "50%", not "0.5".
                dynamic dCell = worksheet.Cells[row, column];
                string value = dCell.Text;
                return value;
            } catch (Exception e) {
                throw;
            }
        }

        public static int GetCellValueAsInt(this Excel._Worksheet worksheet, int row, int column)
        {
            try {
                string value = GetCellValueAsString(worksheet, row, column);
                // An empty cell gives 0. Any other text goes to Convert.ToInt32, so "12" gives 12,
                // while "12.5" or "50%" throws FormatException.
                if (string.IsNullOrEmpty(value))
                    return 0;
                else
                    return Convert.ToInt32(value);
            } catch (Exception e) {
                throw;
            }
        }

        public static void UnprotectEx(this Excel._Worksheet worksheet, string password)
        {
            try {
                worksheet.Unprotect(password);
            } catch (Exception e) {
                throw;
            }
        }

        public static void ProtectEx(this Excel._Worksheet workSheet, string password)
        {
            try {
                // The password fills the first slot and every other option keeps Excel's default.
                workSheet.Protect(password, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                    Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                    Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
            } catch (Exception e) {
                throw;
            }
        }

        public static void ProtectEx(this Excel._Worksheet workSheet, string password, bool drawingObjects, bool userInterfaceOnly, 
            bool allowFormattingCells, bool allowFormattingColumns, bool allowInsertingHyperlinks)
        {
            try {
                // The arguments are positional and must follow Protect's parameter order; the
                // inline comments name each slot left at its default.
                workSheet.Protect(password,
                    drawingObjects,
                    Type.Missing,    // contents
                    Type.Missing,    // scenarios
                    userInterfaceOnly,
                    allowFormattingCells,
                    allowFormattingColumns,
                    Type.Missing,  // formatting rows
                    Type.Missing,  // inserting columns
                    Type.Missing,  // inserting rows
                    allowInsertingHyperlinks,
                    Type.Missing,    // deleting columns
                    Type.Missing,    // deleting rows
                    Type.Missing,     // sorting
                    Type.Missing,     // filtering
                    Type.Missing);    // pivot tables
            } catch (Exception e) {
                throw;
            }
        }

        public static void ActivateEx(this Excel._Worksheet sheet)
        {
            try {
                // The trace is written before Activate, so the log names the sheet even when
                // activation throws.
                GaldalinTrace.WriteLineWithContext("Activating sheet " + sheet.Name, 0);
                sheet.Activate();
            } catch (Exception e) {
                throw;
            }
        }

    }
}
