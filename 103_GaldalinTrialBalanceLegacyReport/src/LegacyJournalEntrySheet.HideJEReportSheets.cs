/*
 * Builds absolute Excel cell references from numeric column and row positions, and hides
 * worksheets 2 to 4 of the active workbook in the shared Excel application. Both methods trace any
 * exception instead of rethrowing it, so callers only see an empty string or sheets left
 * unchanged.
 */
using System;
using Microsoft.Office.Interop.Excel;
using Galdalin.Common.UpgradeHelpers.VB6.DB;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.DAL;

namespace Galdalin.TrialBalance.LegacyReports
{
    public partial class LegacyJournalEntrySheet : ILegacyJournalEntrySheet
    {

        internal static string NumToRange(double x, double y, double xWidth = 0, double yWidth = 0)
        {
            try
            {
                // A single cell is returned only when both widths are zero. Otherwise the end
                // corner is x + xWidth - 1 and y + yWidth - 1, so x=3, y=5, xWidth=2, yWidth=4
                // spans columns 3 to 4 and rows 5 to 8.
                if (xWidth == 0 && yWidth == 0)
                {
                    
                    return "$" + LegacyReportsStaticFunctions.NumToXlLetter(Convert.ToInt32(x)).Trim() + "$" + Convert.ToString(y).Trim();
                }
                return "$" + LegacyReportsStaticFunctions.NumToXlLetter(Convert.ToInt32(x)).Trim() + "$" + Convert.ToString(y).Trim() + ":$" + LegacyReportsStaticFunctions.NumToXlLetter(Convert.ToInt32(x + xWidth - 1)) + "$" + Convert.ToString(y + yWidth - 1).Trim();
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);

            }
            // This line is reached only after an exception.
            return string.Empty;
        }
        internal static void HideJEReportSheets()
        {
            try
            {
                // Each sheet is hidden in its own try, so a missing sheet is traced without
                // skipping the rest. Sheets is 1-based, so sheet 1 stays visible.
                try { ((Worksheet)LegacyReportsGlobalVariables.oxlAPP.ActiveWorkbook.Sheets[2]).Visible = XlSheetVisibility.xlSheetHidden; }
                catch (Exception e)
                {
                    GaldalinTrace.WriteException(e);

                }
                try { ((Worksheet)LegacyReportsGlobalVariables.oxlAPP.ActiveWorkbook.Sheets[3]).Visible = XlSheetVisibility.xlSheetHidden; }
                catch (Exception e)
                {
                    GaldalinTrace.WriteException(e);

                }
                try { ((Worksheet)LegacyReportsGlobalVariables.oxlAPP.ActiveWorkbook.Sheets[4]).Visible = XlSheetVisibility.xlSheetHidden; }
                catch (Exception e)
                {
                    GaldalinTrace.WriteException(e);

                }
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);

            }
        }


    }
}
