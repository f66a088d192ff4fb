/*
 * Reads report column headers from an Excel sheet into an ordered map keyed by column number. It
 * walks the columns rightward from column 5 and takes formula text, a column key and an
 * abbreviation from rows 9 to 11. Each numeric key is looked up through TBSearchController with
 * the global trial balance ID and connection, and a key of -1 ends the walk.
 */
using System;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;
using Microsoft.VisualBasic;
using DATA = Galdalin.TrialBalance.DataAccess;

namespace Galdalin.TrialBalance.LegacyReports.Reports
{
    public class LegacyReportProperties
    {
        /// <summary>
        /// Columns named Account or Description, non-numeric keys and keys the search does not find
        /// get no entry, so the result keys can skip numbers.
        /// </summary>
        public static System.Collections.Specialized.OrderedDictionary SetHeaderCollectionFromSheet(Microsoft.Office.Interop.Excel._Application excelApp)
        {
            System.Collections.Specialized.OrderedDictionary tempReturn = default;
            System.Collections.Specialized.OrderedDictionary HeaderCollection = new System.Collections.Specialized.OrderedDictionary();
            Galdalin.TrialBalance.DAL.TBSearchController Criteria = new Galdalin.TrialBalance.DAL.TBSearchController();

            int Count = 5;

            // Column 5 is set to text format before the loop reads it.
            excelApp.Cells[1, 5].EntireColumn.NumberFormat = "@";

            while (true)
            {
                string strFormula = Convert.ToString(excelApp.Cells[9, Count].Text);
                string ReportColumnName = Convert.ToString(excelApp.Cells[10, Count].Value);
                double dblTmpOut;
                string strColumnAbbrev = Convert.ToString(excelApp.Cells[11, Count].Text);

                // The -1 sentinel in row 10 is the only exit from the loop.
                if (ReportColumnName == "-1")
                {
                    tempReturn = HeaderCollection;
                    break;
                }
                else if (ReportColumnName != "Account" && ReportColumnName != "Description")
                {
                    // Only whether the parse succeeds matters; the search is given the original
                    // string.
                    if (double.TryParse(ReportColumnName, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.CurrentCulture.NumberFormat, out dblTmpOut))
                    {
                        DAL.TBSearchResultDictionary results = null;
                        DAL.TBSearchResult mySearchResult = Criteria.Search(ref results, "Columns", "PrimaryKey", ReportColumnName, LegacyReportsGlobalVariables.gTrialBalanceIntID2, LegacyReportsGlobalVariables.gConnectionObject2);

                        if (mySearchResult != null)
                        {
                            CellInfo cellData = new CellInfo
                            {
                                Column = Count,
                                Name = ReportColumnName,
                                Abbrev = strColumnAbbrev
                            };
                            // DIF in the row 9 text overrides the stored type, and the column
                            // keeps its formula text.
                            if (strFormula.Contains("DIF"))
                            {
                                cellData.ColumnType = DATA.TBColumn.TBColumnType.FormulaColumns;
                                cellData.Formula = strFormula;
                            }
                            else if (mySearchResult.Type == DATA.TBColumn.TBColumnType.ComputedColumns)
                            {
                                cellData.ColumnType = DATA.TBColumn.TBColumnType.ComputedColumns;
                            }
                            else
                            {
                                cellData.ColumnType = mySearchResult.Type;
                                cellData.Formula = null;
                            }

                            // Str puts a space before a non-negative number, so column 7 is stored
                            // under "7" after Trim; each column is visited once, so keys don't
                            // repeat.
                            HeaderCollection.Add(Conversion.Str(Count).Trim().ToLower(), cellData);
                        }
                    }
                }

                Count += 1;
            }

            return tempReturn;
        }
    }
}
