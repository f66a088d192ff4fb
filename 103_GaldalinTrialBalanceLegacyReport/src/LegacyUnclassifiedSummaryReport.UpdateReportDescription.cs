/*
 * Copies description text from a row of the second Excel sheet onto a matching row of the fourth,
 * using the shared application object in LegacyReportsGlobalVariables; columns 5 and 6 are checked
 * and copied independently.
 */
using System;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Microsoft.Office.Interop.Excel;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.TrialBalance.LegacyReports
{
    public partial class LegacyUnclassifiedSummaryReport : LegacyReport
    {
        /// <summary>
        /// Always returns null; exceptions are traced and shown to the user, not thrown.
        /// </summary>
        private object UpdateReportDescription(int lSheet2Row, int lSheet4Row)
        {
            string sSheet2Code = string.Empty;
            string sSheet4Code = string.Empty;
            string sSheet2Group = string.Empty;
            string sSheet2Marker = string.Empty;
            try
            {
                sSheet2Code = LegacyReportsGlobalVariables.oxlAPP.Sheets[2].Cells[lSheet2Row, 3].Text.Trim().ToString();
                sSheet2Marker = LegacyReportsGlobalVariables.oxlAPP.Sheets[2].Cells[lSheet2Row, 1].Text.Trim().ToString();
                // Rows marked "-4" in column 1 or with a blank code are skipped before sheet 4 is
                // read.
                if (sSheet2Marker != "-4" && sSheet2Code.Length != 0)
                {
                    sSheet4Code = LegacyReportsGlobalVariables.oxlAPP.Sheets[4].Cells[lSheet4Row, 3].Text.Trim().ToString();
                    sSheet2Group = Convert.ToString(LegacyReportsGlobalVariables.oxlAPP.Sheets[2].Cells[lSheet2Row, 2].Text.Trim().ToString());
                    // Taken from the cell's value, not its display text, and untrimmed, so it must
                    // equal sheet 2's trimmed text exactly.
                    string sSheet4Group = Convert.ToString(LegacyReportsGlobalVariables.oxlAPP.Sheets[4].Cells[lSheet4Row, 2].Value).ToString();
                    // Only matching "G1" rows change: both rows G1, group A, column 5 reading Cash
                    // versus Bank sets sheet 4 to Cash; equal text is left unwritten.
                    if (sSheet2Code == sSheet4Code && sSheet2Group == sSheet4Group && sSheet2Code == "G1" && LegacyReportsGlobalVariables.oxlAPP.Sheets[4].Cells[lSheet4Row, 5].Text.ToString() != LegacyReportsGlobalVariables.oxlAPP.Sheets[2].Cells[lSheet2Row, 5].Text.ToString())
                    {
                        LegacyReportsGlobalVariables.oxlAPP.Sheets[4].Cells[lSheet4Row, 5].Value2 = LegacyReportsGlobalVariables.oxlAPP.Sheets[2].Cells[lSheet2Row, 5].Text.ToString();
                    }
                    // Same test for column 6, so one column can be updated without the other.
                    if (sSheet2Code == sSheet4Code && sSheet2Group == sSheet4Group && sSheet2Code == "G1" && LegacyReportsGlobalVariables.oxlAPP.Sheets[4].Cells[lSheet4Row, 6].Text.ToString() != LegacyReportsGlobalVariables.oxlAPP.Sheets[2].Cells[lSheet2Row, 6].Text.ToString())
                    {
                        LegacyReportsGlobalVariables.oxlAPP.Sheets[4].Cells[lSheet4Row, 6].Value2 = LegacyReportsGlobalVariables.oxlAPP.Sheets[2].Cells[lSheet2Row, 6].Text.ToString();
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                AppMessageBox.ShowError(Reflector.GetFunctionName(true), ex);
            }
            return null;
        }
    }
}
