/*
 * Writes starting values into report columns on the worksheet and extends them down to a last row.
 * Row 10 holds one identifier per column, from column 3 onward. The loop walks those cells left to
 * right until one reads "-1" or column 255 is reached. Numeric identifiers are looked up in the
 * Columns table, and formula-type columns get 0 in their first row, autofilled downward. A
 * non-numeric column 3 gets a code chosen by report type, copied down the same span.
 */
using System;
using Galdalin.CommonLibrary;
using Galdalin.TrialBalance.DAL;

namespace Galdalin.TrialBalance.LegacyReports
{
    public partial class LegacyUnclassifiedDetailReport : LegacyReport
    {
        private object SetZeroToColumns(int iType)
        {
            string sFormulasRan = "";
            // lColumn is passed as the row index in Cells[lColumn, iCol], so it is the first row
            // written; lRow is the last row of the fill.
            Int32 lRow = 0;
            Int32 lColumn = 0;
            int iCol = 3;
            // Example: Current_Month with _sheet1Bottom at 40 gives start row 13 and end row 41,
            // so column 3 fills rows 13 through 41.
            switch (iType)
            {
                case (int)ReportSourceType.Current_Month:
                case (int)ReportSourceType.Prior_Month:
                case (int)ReportSourceType.Current_VS_Last:
                    {
                        lRow = (int)_sheet1Bottom + 1;
                        lColumn = 13;
                        break;
                    }

                case (int)ReportSourceType.Current_VS_Last_Last:
                case (int)ReportSourceType.Current_VS_Last_VS_Last_Last:
                case (int)ReportSourceType.Month_YTD:
                    {
                        lColumn = 14;
                        lRow = (int)_sheet1Bottom + 2;
                        break;
                    }

                default:
                    {
                        lRow = (int)_sheet1Bottom;
                        lColumn = 14;
                        break;
                    }

            }

            // Convert.ToString turns an empty cell's null Value into an empty string, so blank
            // cells do not end the loop; only "-1" or column 255 does.
            string sRan = System.Convert.ToString(((Microsoft.Office.Interop.Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[10, iCol]).Value);
            while (sRan != "-1" && iCol < 255)
            {
                double dblValue = 0;
                // Parsing uses the current culture; text that does not parse goes to the else
                // branch below.
                if (Double.TryParse(sRan, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.CurrentCulture.NumberFormat, out dblValue))
                {
                    string strTableName = "Columns";
                    // The row 10 value is converted to an int and used as the Columns primary key;
                    // a null result leaves the column untouched.
                    TBSearchResult oTBSearchResult = g_GlobalTBSearch.Search(ref g_oColumnsRS, strTableName, "PrimaryKey", GaldalinConvert.ToInt32(sRan), LegacyReportsGlobalVariables.gTrialBalanceIntID2, LegacyReportsGlobalVariables.gConnectionObject2);
                    if (oTBSearchResult != null)
                    {
                        if (oTBSearchResult.Type == (int)TBSearchResult.TypeEnum.Formula || oTBSearchResult.Type == (int)TBSearchResult.TypeEnum.External_Formula)
                        {
                            // The first row is seeded and selected first because AutoFill extends
                            // the current selection into the target range.
                            LegacyReportsGlobalVariables.oxlAPP.Cells[lColumn, iCol].Value2 = 0;
                            LegacyReportsGlobalVariables.oxlAPP.Cells[lColumn, iCol].Select();

                            // Str gives positive numbers a leading space, but both sides carry it,
                            // so the test still compares addresses; equal addresses mean a
                            // one-cell range and no fill.
                            if (LegacyReportsStaticFunctions.NumToXlLetter(iCol) + Microsoft.VisualBasic.Conversion.Str(lColumn) != LegacyReportsStaticFunctions.NumToXlLetter(iCol) + Microsoft.VisualBasic.Conversion.Str(lRow))
                            {
                                sFormulasRan = $"{LegacyReportsStaticFunctions.NumToXlLetter(iCol)}" + "" + Microsoft.VisualBasic.Conversion.Str(lColumn).Trim() + ":" + LegacyReportsStaticFunctions.NumToXlLetter(iCol) + "" + Microsoft.VisualBasic.Conversion.Str(lRow).Trim();
                                // xlFillDefault lets Excel pick the fill pattern, while the column
                                // 3 branch uses xlFillCopy to repeat the code unchanged.
                                LegacyReportsGlobalVariables.oxlAPP.Selection.AutoFill(LegacyReportsGlobalVariables.oxlAPP.Range[sFormulasRan], Microsoft.Office.Interop.Excel.XlAutoFillType.xlFillDefault);
                            }
                        }
                    }

                    oTBSearchResult = null;
                }
                else
                {
                    // Non-numeric identifiers are acted on only in column 3; in any other column
                    // they are skipped.
                    if (iCol == 3)
                    {
                        // Report types not listed here leave the first cell's value as it is, but
                        // it is still selected and copied down.
                        switch (iType)
                        {
                            case (int)ReportSourceType.Current_Month:
                                {
                                    LegacyReportsGlobalVariables.oxlAPP.Cells[lColumn, iCol].Value2 = "G3";
                                    break;
                                }

                            case (int)ReportSourceType.Prior_Month:
                                {
                                    LegacyReportsGlobalVariables.oxlAPP.Cells[lColumn, iCol].Value2 = "G1";
                                    break;
                                }

                            case (int)ReportSourceType.Current_VS_Last:
                                {
                                    LegacyReportsGlobalVariables.oxlAPP.Cells[lColumn, iCol].Value2 = "G2";
                                    break;
                                }

                        }

                        LegacyReportsGlobalVariables.oxlAPP.Cells[lColumn, iCol].Select();

                        if (LegacyReportsStaticFunctions.NumToXlLetter(iCol) + Microsoft.VisualBasic.Conversion.Str(lColumn).Trim() != LegacyReportsStaticFunctions.NumToXlLetter(iCol) + Microsoft.VisualBasic.Conversion.Str(lRow).Trim())
                        {
                            sFormulasRan = $"{LegacyReportsStaticFunctions.NumToXlLetter(iCol)}" + "" + Microsoft.VisualBasic.Conversion.Str(lColumn).Trim() + ":" + LegacyReportsStaticFunctions.NumToXlLetter(iCol) + "" + Microsoft.VisualBasic.Conversion.Str(lRow).Trim();
                            LegacyReportsGlobalVariables.oxlAPP.Selection.AutoFill(LegacyReportsGlobalVariables.oxlAPP.Range[sFormulasRan], Microsoft.Office.Interop.Excel.XlAutoFillType.xlFillCopy);
                        }
                    }
                }

                iCol++;
                sRan = System.Convert.ToString(((Microsoft.Office.Interop.Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[10, iCol]).Value);
            }

            // The result is always null, so callers gain nothing from it.
            return null;
        }

    }
}
