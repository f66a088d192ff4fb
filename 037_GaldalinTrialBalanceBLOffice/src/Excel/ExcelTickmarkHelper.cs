/*
 * Computes and applies a print area for the sheet named TICKMARKS. It finds the lowest row that
 * holds the top-left cell of a text box with non-blank text, and covers columns A to H down to one
 * row below it. SetPrintArea4TickmarkSheet walks the active workbook's worksheets, matching names
 * through ToUpper, and assigns the computed range to each match. Errors are traced and not passed
 * on.
 */
using System;

using Galdalin.CommonLibrary.Office;
using Galdalin.CommonLibrary.Tracing;
using Microsoft.Office.Interop.Excel;

namespace Galdalin.TrialBalance.BL.Office.Excel
{
    using Excel = Microsoft.Office.Interop.Excel;

    public static class ExcelTickmarkHelper
    {
        public const string TickmarkSheetName = "TICKMARKS";

        public static string PrintAreaforTickmarkSheet(Worksheet worksheet)
        {
            var value = string.Empty;

            try
            {
                var intBottom = 0;
                // Only text boxes with non-blank text count toward the bottom row; other shapes
                // and empty boxes are ignored.
                foreach (Shape oneShp in worksheet.Shapes)
                {
                    if (oneShp.Type == Microsoft.Office.Core.MsoShapeType.msoTextBox)
                    {
                        if (!string.IsNullOrWhiteSpace(oneShp.TextFrame.Characters().Text))
                        {
                            // The address comes back in absolute A1 form, for example "$C$12".
                            var strAddr = oneShp.TopLeftCell.get_Address(Type.Missing, Type.Missing, Excel.XlReferenceStyle.xlA1, Type.Missing, Type.Missing);

                            // The search starts at position 2 to skip the leading $, so for
                            // "$C$12" it finds the second $ at 1-based position 3.
                            var delimitInd = Microsoft.VisualBasic.Strings.InStr(2, strAddr, "$", Microsoft.VisualBasic.CompareMethod.Binary);
                            // Right takes Length minus 3, that is 2 characters, "12", and Val
                            // turns that into 12.
                            var intRow = Convert.ToInt32(Microsoft.VisualBasic.Conversion.Val(Microsoft.VisualBasic.Strings.Right(strAddr, strAddr.Length - delimitInd)));
                            if (intRow > intBottom)
                            {
                                intBottom = intRow;
                            }
                        }
                    }
                }
                if (intBottom > 0)
                {
                    // For a bottom row of 12 this yields "$A$1:$H13", one spare row below the
                    // lowest text box.
                    value = "$A$1:$H" + (intBottom + 1).ToString();
                }
                else
                {
                    value = string.Empty;
                }

                return value;
            }
            catch (Exception ex)
            {
                // value is only set after the loop, so an exception inside it returns the empty
                // string.
                GaldalinTrace.WriteException(ex);

                return value;
            }
        }

        public static void SetPrintArea4TickmarkSheet(Excel._Application excelApp)
        {
            try
            {
                
                foreach (Worksheet worksheet in excelApp.ActiveWorkbook.Worksheets)
                {
                    if (worksheet.Name.ToUpper() == TickmarkSheetName)
                    {                        
                        // An empty string comes back when no text box qualifies, which removes any
                        // print area on that sheet.
                        worksheet.PageSetup.PrintArea = PrintAreaforTickmarkSheet(worksheet);
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
    }
}
