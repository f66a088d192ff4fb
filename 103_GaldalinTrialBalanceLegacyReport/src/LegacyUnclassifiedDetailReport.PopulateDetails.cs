/*
 * Fills the active Excel sheet with trial-balance data read through the shared connection.
 * PopulateDetails picks one of three queries by sheet index: account descriptions, level-1
 * grouping names or level-2 grouping names. It writes the result down column 6 from row 13, using
 * a transfer helper chosen by the Excel version string. ProcessWPRefInColumn reads column keys
 * from row 10, starting at column 7 and ending at TotalCol. For each key whose lookup type is 5,
 * WPRefColumnToExcel writes one note per account down that column from row 13, in the same
 * AccountCharNo order as the descriptions.
 */
using System;
using System.Data;
using System.Globalization;
using System.Linq;
using Microsoft.VisualBasic;
using static Microsoft.VisualBasic.Interaction;
using Microsoft.VisualBasic.CompilerServices;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;
using UpgradeHelpers.VB6.DB.ADO;
using Galdalin.CommonLibrary.Office.Excel;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Office;
using Galdalin.TrialBalance.DAL;
using Excel = Microsoft.Office.Interop.Excel;

namespace Galdalin.TrialBalance.LegacyReports
{
    public partial class LegacyUnclassifiedDetailReport : LegacyReport
    {
        /// <summary>
        /// Always returns null; any exception is traced and shown in an error box instead of being
        /// rethrown, so callers cannot tell success from failure.
        /// </summary>
        private object PopulateDetails(int iTHSheet)
        {
            try
            {
                string SQLstr = string.Empty;
                ADORecordSetHelper rsTmp;
                Excel.Range rngTarget;

                // Indexes outside 1 to 3 run no query and write nothing.
                if (iTHSheet >= 1 && iTHSheet <= 3)
                {
                    rsTmp = null;
                    if (iTHSheet == 1)
                    {
                        // Sheet 1 is only filled when _sheet1Bottom is at least 12; otherwise
                        // rsTmp stays null and nothing is closed.
                        if (_sheet1Bottom >= 12)
                        {
                            SQLstr = "SELECT Description FROM Account WHERE TrialBalanceIntID = " + LegacyReportsGlobalVariables.gTrialBalanceIntID + " Order By AccountCharNo";
                            rsTmp = LegacyReportsGlobalVariables.gConnectionObject.GetConnDataSetCI(SQLstr);
                            // Any version string containing the character 8 takes the 97 path, for
                            // example "8.0"; a string such as "16.0" takes the 2000 path.
                            if (LegacyReportsGlobalVariables.oxlAPP.Version.IndexOf('8') >= 0)
                            {
                                // The range is the single cell at row 13, column 6, and serves
                                // only as the top-left anchor for the helper, which takes it by
                                // reference.
                                rngTarget = LegacyReportsGlobalVariables.oxlAPP.Range[(Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[13, 6], (Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[13, 6]];
                                ExcelDataTransferHelper.ADOFromAccessToExcel97(rsTmp, "Description", ref rngTarget);
                            }
                            else
                            {
                                rngTarget = LegacyReportsGlobalVariables.oxlAPP.Range[(Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[13, 6], (Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[13, 6]];
                                ExcelDataTransferHelper.ADOFromAccessToExcel2000(rsTmp, "Description", ref rngTarget);
                            }

                            rsTmp.Close();
                        }
                    }
                    else if (iTHSheet == 2)
                    {
                        // Conversion.Str puts a leading space before non-negative numbers, which
                        // the SQL parser ignores. Names come out ordered by Sequence and then
                        // FirstLevelIndex.
                        SQLstr = "SELECT Grouping.Name FROM Grouping WHERE GroupingLevel = 1 AND Grouping.GroupingListIntID = " + Conversion.Str(GroupingID) + " AND TrialBalanceIntID = " + LegacyReportsGlobalVariables.gTrialBalanceIntID + " ORDER BY Grouping.Sequence, Grouping.FirstLevelIndex ";
                        rsTmp = LegacyReportsGlobalVariables.gConnectionObject.GetConnDataSetCI(SQLstr);
                        if (LegacyReportsGlobalVariables.oxlAPP.Version.IndexOf('8') >= 0)
                        {
                            rngTarget = LegacyReportsGlobalVariables.oxlAPP.Range[(Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[13, 6], (Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[13, 6]];
                            ExcelDataTransferHelper.ADOFromAccessToExcel97(rsTmp, "Name", ref rngTarget);
                        }
                        else
                        {
                            rngTarget = LegacyReportsGlobalVariables.oxlAPP.Range[(Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[13, 6], (Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[13, 6]];
                            ExcelDataTransferHelper.ADOFromAccessToExcel2000(rsTmp, "Name", ref rngTarget);
                        }

                        rsTmp.Close();
                    }
                    else if (iTHSheet == 3)
                    {
                        // The query matches sheet 2's, except that it selects level-2 groupings.
                        SQLstr = "SELECT Grouping.Name FROM Grouping WHERE GroupingLevel = 2 AND Grouping.GroupingListIntID = " + Conversion.Str(GroupingID) + " AND TrialBalanceIntID = " + LegacyReportsGlobalVariables.gTrialBalanceIntID + " ORDER BY Grouping.Sequence, Grouping.FirstLevelIndex";
                        rsTmp = LegacyReportsGlobalVariables.gConnectionObject.GetConnDataSetCI(SQLstr);
                        if (LegacyReportsGlobalVariables.oxlAPP.Version.IndexOf('8') >= 0)
                        {
                            rngTarget = LegacyReportsGlobalVariables.oxlAPP.Range[(Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[13, 6], (Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[13, 6]];
                            ExcelDataTransferHelper.ADOFromAccessToExcel97(rsTmp, "Name", ref rngTarget);
                        }
                        else
                        {
                            rngTarget = LegacyReportsGlobalVariables.oxlAPP.Range[(Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[13, 6], (Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[13, 6]];
                            ExcelDataTransferHelper.ADOFromAccessToExcel2000(rsTmp, "Name", ref rngTarget);
                        }

                        rsTmp.Close();
                    }


                    rsTmp = null;

                }
            }
            catch (Exception exc)
            {
                GaldalinTrace.WriteException((Exception)(exc));
                AppMessageBox.ShowError(Reflector.GetFunctionName(true), exc);
            }
            return null;
        }

        private object ProcessWPRefInColumn(int iTHSheet)
        {
            string iColumID = string.Empty;
            TBSearchResult iColumResult = null;
            int iTotalColumn = TotalCol();
            // Column 6 holds the names written by PopulateDetails, so the scan starts at column 7
            // and runs to TotalCol inclusive.
            for (int icol = 7; icol <= iTotalColumn; icol++)
            {
                // Row 10 holds the column keys. An empty cell converts to an empty string, fails
                // the parse below and is skipped.
                iColumID = (Convert.ToString(LegacyReportsGlobalVariables.oxlAPP.Cells[10, icol].Value, (IFormatProvider)null));

                double iID = 0;
                if (double.TryParse(iColumID, NumberStyles.Any, (IFormatProvider)CultureInfo.CurrentCulture.NumberFormat, out iID))
                {
                    string _TBColumns = ("Columns");
                    iColumResult = g_GlobalTBSearch.Search(ref g_oColumnsRS, _TBColumns, "PrimaryKey", GaldalinConvert.ToInt32(iColumID), LegacyReportsGlobalVariables.gTrialBalanceIntID2, LegacyReportsGlobalVariables.gConnectionObject2);
                    // Only columns whose lookup returns type 5 receive notes; a null result or any
                    // other type leaves the column untouched.
                    if (iColumResult != null && iColumResult.Type == 5)
                    {
                        // Row 13 matches the first data row used by PopulateDetails, so each note
                        // lands beside its account.
                        WPRefColumnToExcel(GaldalinConvert.ToInt32(iColumID), icol, 13);

                    }
                }
            }
            iColumResult = null;
            return null;
        }

        private int TotalCol()
        {
            // Each JeColumnCollection entry takes two columns. For example, with _sheet1Left 6,
            // _iNumberOfColumns 4 and two entries, the result is 6 + 4 + 4 + 1 = 15.
            int iTotalCol = _sheet1Left + _iNumberOfColumns + JeColumnCollection.Count * 2 + 1;
            return iTotalCol;
        }

        /// <summary>
        /// atX is the target column and atY the first row; returns null.
        /// </summary>
        private object WPRefColumnToExcel(int idColumn, int atX, int atY)
        {
            ADORecordSetHelper ors = new ADORecordSetHelper(string.Empty);
            string osql;
            // The left outer join keeps every account of the trial balance, so the query yields
            // one row per account even when no note exists, ordered like the descriptions.
            osql = "SELECT     T2.Note FROM         Account AS T1 LEFT OUTER JOIN " +
                  "( select Note, AccountIntID, TrialBalanceIntID " +
                  "from WorkPaperReferenceText where Balancetypeperiodmappingintid = " + idColumn + " and TrialBalanceIntID = " + LegacyReportsGlobalVariables.gTrialBalanceIntID +
                  " )AS T2 ON T1.AccountIntID = T2.AccountIntID and t1.TrialBalanceIntID = t2.TrialBalanceIntID " +
                  "Where T1.TrialBalanceIntID = " + LegacyReportsGlobalVariables.gTrialBalanceIntID + " order by T1.AccountCharNo ";

            ors = (ADORecordSetHelper)LegacyReportsGlobalVariables.gConnectionObject.GetConnDataSetCI(osql);
            while (!ors.EOF)
            {
                // A null note leaves the cell unchanged, but the row still advances so that later
                // notes stay aligned with their accounts.
                if (!Convert.IsDBNull(ors["Note"]))
                    LegacyReportsGlobalVariables.oxlAPP.Cells[atY, atX].Value2 = ors["Note"];
                atY++;
                ors.MoveNext();

            }
            ors = null;
            return null;
        }
    }
}
