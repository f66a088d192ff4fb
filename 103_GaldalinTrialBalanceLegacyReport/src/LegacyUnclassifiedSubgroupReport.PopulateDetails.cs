/*
 * Fills the detail area of the active Excel workbook from the trial-balance database, then scans a
 * header row for column references. PopulateDetails chooses a query by sheet number: account
 * descriptions for sheet 1, first-level grouping names for sheet 2 and second-level grouping names
 * for sheet 3. It runs the query on the shared connection and passes the record set to a transfer
 * helper that writes it starting at row 13, column 6. ProcessWPRefInColumn reads row 10 from
 * column 7 onward, looks up each numeric header in the columns search, and writes a reference
 * column at row 13 for certain matches. Both methods trace and display any exception, and they
 * always return null because result is never assigned.
 */
namespace Galdalin.TrialBalance.LegacyReports
{

using System;
using Microsoft.VisualBasic;
using Galdalin.CommonLibrary;
using Galdalin.TrialBalance.DAL;

	public partial class LegacyUnclassifiedSubgroupReport : LegacyReport
	{
		/// <summary>
		/// Writes one list of names into column F, starting at row 13, for the given sheet number.
		/// Any iTHSheet outside 1 to 3 writes nothing, and the method returns null.
		/// </summary>
		private object PopulateDetails(int iTHSheet)
		{
			object result = null;
            UpgradeHelpers.VB6.DB.ADO.ADORecordSetHelper g_recSet = null;
			string SQL = String.Empty;
			try
			{

                if ((iTHSheet >= 1 && iTHSheet <= 3))
                {
                    if (iTHSheet == 1)
                    {

                        // Sheet 1 is only queried when Sheet1Bottom is at least 12. Otherwise
                        // g_recSet stays null and nothing is written. Account descriptions come
                        // out in AccountCharNo order.
                        if (Sheet1Bottom >= 12)
                        {
                            SQL = "SELECT Description FROM Account WHERE TrialBalanceIntID = " + LegacyReportsGlobalVariables.gTrialBalanceIntID + " Order By AccountCharNo";
                            g_recSet = LegacyReportsGlobalVariables.gConnectionObject.GetConnDataSetCI(SQL);
                            // The transfer helper is chosen by searching for the character '8'
                            // anywhere in the Excel version string. For example, "8.0" takes the
                            // Excel97 helper and "16.0" takes the Excel2000 helper. Both helpers
                            // get the same anchor cell and field name.
                            if (LegacyReportsGlobalVariables.oxlAPP.Version.IndexOf('8') >= 0)
                            {

                                string FieldName_1 = "Description";

                                // topLeft and bottomRight are the same cell, so the target range
                                // is the single cell at row 13, column 6. It serves as the anchor
                                // from which the helper writes the record set's field.
                                Microsoft.Office.Interop.Excel.Range topLeft = LegacyReportsGlobalVariables.oxlAPP.Cells[13, 6] as Microsoft.Office.Interop.Excel.Range;
                                Microsoft.Office.Interop.Excel.Range bottomRight = LegacyReportsGlobalVariables.oxlAPP.Cells[13, 6] as Microsoft.Office.Interop.Excel.Range;
                                Microsoft.Office.Interop.Excel.Range targetExcel = LegacyReportsGlobalVariables.oxlAPP.get_Range(topLeft, bottomRight);
                                ExcelDataTransferHelper.ADOFromAccessToExcel97(g_recSet, FieldName_1, ref targetExcel);
                            }
                            else
                            {

                                Microsoft.Office.Interop.Excel.Range topLeft2 = LegacyReportsGlobalVariables.oxlAPP.Cells[13, 6] as Microsoft.Office.Interop.Excel.Range;
                                Microsoft.Office.Interop.Excel.Range bottomRight2 = LegacyReportsGlobalVariables.oxlAPP.Cells[13, 6] as Microsoft.Office.Interop.Excel.Range;
                                Microsoft.Office.Interop.Excel.Range targetExcel2 = LegacyReportsGlobalVariables.oxlAPP.get_Range(topLeft2, bottomRight2);
                                ExcelDataTransferHelper.ADOFromAccessToExcel2000(g_recSet, "Description", ref targetExcel2);
                            }
                            // The record set is closed inside the branch that opened it. When
                            // Sheet1Bottom is below 12 there is nothing to close.
                            g_recSet.Close();
                        }

                    }
                    else if (iTHSheet == 2)
                    {

                        // Conversion.Str puts a leading space before non-negative numbers, so a
                        // GroupingID of 42 is inserted as " 42". Rows are restricted to
                        // GroupingLevel 1 and sorted by Sequence, then FirstLevelIndex.
                        SQL = "SELECT Grouping.Name FROM Grouping WHERE GroupingLevel = 1 AND Grouping.GroupingListIntID = " + Conversion.Str(GroupingID) + " AND TrialBalanceIntID = " + LegacyReportsGlobalVariables.gTrialBalanceIntID + " ORDER BY Grouping.Sequence, Grouping.FirstLevelIndex ";
                        g_recSet = LegacyReportsGlobalVariables.gConnectionObject.GetConnDataSetCI(SQL);
                        if (LegacyReportsGlobalVariables.oxlAPP.Version.IndexOf('8') >= 0)
                        {

                            string FieldName_2 = "Name";

                            Microsoft.Office.Interop.Excel.Range topLeft3 = LegacyReportsGlobalVariables.oxlAPP.Cells[13, 6] as Microsoft.Office.Interop.Excel.Range;
                            Microsoft.Office.Interop.Excel.Range bottomRight3 = LegacyReportsGlobalVariables.oxlAPP.Cells[13, 6] as Microsoft.Office.Interop.Excel.Range;
                            Microsoft.Office.Interop.Excel.Range targetExcel3 = LegacyReportsGlobalVariables.oxlAPP.get_Range(topLeft3, bottomRight3);
                            ExcelDataTransferHelper.ADOFromAccessToExcel97(g_recSet, FieldName_2, ref targetExcel3);
                        }
                        else
                        {

                            Microsoft.Office.Interop.Excel.Range topLeft4 = LegacyReportsGlobalVariables.oxlAPP.Cells[13, 6] as Microsoft.Office.Interop.Excel.Range;
                            Microsoft.Office.Interop.Excel.Range bottomRight4 = LegacyReportsGlobalVariables.oxlAPP.Cells[13, 6] as Microsoft.Office.Interop.Excel.Range;
                            Microsoft.Office.Interop.Excel.Range targetExcel4 = LegacyReportsGlobalVariables.oxlAPP.get_Range(topLeft4, bottomRight4);
                            ExcelDataTransferHelper.ADOFromAccessToExcel2000(g_recSet, "Name", ref targetExcel4);
                        }
                        g_recSet.Close();
                    }
                    else if (iTHSheet == 3)
                    {

                        // Same query shape as sheet 2, but for GroupingLevel 2, so the
                        // second-level names land in the same column-F area.
                        SQL = "SELECT Grouping.Name FROM Grouping WHERE GroupingLevel = 2 AND Grouping.GroupingListIntID = " + Conversion.Str(GroupingID) + " AND TrialBalanceIntID = " + LegacyReportsGlobalVariables.gTrialBalanceIntID + " ORDER BY Grouping.Sequence, Grouping.FirstLevelIndex";
                        g_recSet = LegacyReportsGlobalVariables.gConnectionObject.GetConnDataSetCI(SQL);
                        if (LegacyReportsGlobalVariables.oxlAPP.Version.IndexOf('8') >= 0)
                        {

                            string FieldName_3 = "Name";

                            Microsoft.Office.Interop.Excel.Range topLeft5 = LegacyReportsGlobalVariables.oxlAPP.Cells[13, 6] as Microsoft.Office.Interop.Excel.Range;
                            Microsoft.Office.Interop.Excel.Range bottomRight5 = LegacyReportsGlobalVariables.oxlAPP.Cells[13, 6] as Microsoft.Office.Interop.Excel.Range;
                            Microsoft.Office.Interop.Excel.Range targetExcel5 = LegacyReportsGlobalVariables.oxlAPP.get_Range(topLeft5, bottomRight5);
                            ExcelDataTransferHelper.ADOFromAccessToExcel97(g_recSet, FieldName_3, ref targetExcel5);
                        }
                        else
                        {

                            Microsoft.Office.Interop.Excel.Range topLeft6 = LegacyReportsGlobalVariables.oxlAPP.Cells[13, 6] as Microsoft.Office.Interop.Excel.Range;
                            Microsoft.Office.Interop.Excel.Range bottomRight6 = LegacyReportsGlobalVariables.oxlAPP.Cells[13, 6] as Microsoft.Office.Interop.Excel.Range;
                            Microsoft.Office.Interop.Excel.Range targetExcel6 = LegacyReportsGlobalVariables.oxlAPP.get_Range(topLeft6, bottomRight6);
                            ExcelDataTransferHelper.ADOFromAccessToExcel2000(g_recSet, "Name", ref targetExcel6);
                        }
                        g_recSet.Close();
                    }
                    // The reference is cleared for every valid sheet number, including sheet 1
                    // when its query was skipped.
                    g_recSet = null;
                }

			}
			catch(Exception e)
            {
                
                // Any failure from the query, the version check or the Excel transfer ends up
                // here. It is traced, then shown to the user, and the caller still receives null.
                Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(e);
                Galdalin.CommonLibrary.AppMessageBox.ShowError(Galdalin.CommonLibrary.Reflector.GetFunctionName(), e);
			}
			return result;
		}
        /// <summary>
        /// For each numeric header in row 10 that the columns search resolves to type 5, writes
        /// that column's reference data into the same column from row 13. Returns null in all
        /// cases.
        /// </summary>
        private object ProcessWPRefInColumn(int iTHSheet)
        {
            object result = null;            
            string sText = String.Empty;
			try
            {
                sText = String.Empty;
                TBSearchResult oResult = null;
                int iTotalCol = 0;
                int i = 0;
                double dNumeric = 0;
                string sSearchBy = "";
                // The scan runs from column 7, the first column after the description column F, up
                // to the column count given by TotalCol. If that count is below 7, nothing is
                // checked.
                iTotalCol = TotalCol();
                for (i = 7; (i <= iTotalCol); i++)
                {

                    Microsoft.Office.Interop.Excel.Range topLeft = LegacyReportsGlobalVariables.oxlAPP.Cells[10, i] as Microsoft.Office.Interop.Excel.Range;
                    Microsoft.Office.Interop.Excel.Range bottomRight = LegacyReportsGlobalVariables.oxlAPP.Cells[10, i] as Microsoft.Office.Interop.Excel.Range;
                    Microsoft.Office.Interop.Excel.Range targetExcel = LegacyReportsGlobalVariables.oxlAPP.get_Range(topLeft, bottomRight);
                    // An empty cell yields null, which Convert.ToString turns into an empty
                    // string. That fails TryParse, so the column is skipped.
                    sText = Convert.ToString(targetExcel.get_Value());
                    dNumeric = 0;
                    // NumberStyles.Any with the current culture also accepts text such as "1,234"
                    // or values with currency symbols. Only the original text is used afterward;
                    // dNumeric is not.
                    if (double.TryParse(sText, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.CurrentCulture.NumberFormat, out dNumeric))
                    {
                        sSearchBy = "Columns";

                            // The search uses the secondary trial-balance ID and connection. It
                            // passes g_oColumnsRS by reference, so the shared columns record set
                            // may be replaced by the call.
                            oResult = g_GlobalTBSearch.Search(ref g_oColumnsRS, sSearchBy, "PrimaryKey", sText, LegacyReportsGlobalVariables.gTrialBalanceIntID2, LegacyReportsGlobalVariables.gConnectionObject2);
                            if ((oResult != null))
                        {
                            // Only results whose Type is 5 lead to output. Any other type, or a
                            // null result, leaves the column untouched.
                            if (oResult.Type == 5)
                            {
                                // The header text is converted to an integer and passed along with
                                // the current column index. For example, the text "12" in column 9
                                // calls WPRefColumnToExcel(12, 9, 13). The 13 is the same row that
                                // PopulateDetails starts writing from.
                                WPRefColumnToExcel((int)GaldalinConvert.ToInt32(sText), i, 13);
                            }
                        }
                    }
                }
                oResult = null;
			}
			catch(Exception e)
            {
                
                // Errors are handled as in PopulateDetails. An exception stops the scan at the
                // current column, so any later columns are not processed.
                Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(e);
                Galdalin.CommonLibrary.AppMessageBox.ShowError(Galdalin.CommonLibrary.Reflector.GetFunctionName(), e);
			}
			return result;
        }
	}
}
