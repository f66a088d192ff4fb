/*
 * Finds the column span around a header column in the shared Excel application's header row. It
 * scans left for a boundary marker and right for the first blank header, then returns both ends
 * joined by a colon and passes their numbers back through the ref parameters.
 */
using System;
using System.Windows.Forms;

using Galdalin.TrialBalance.Data;
using Galdalin.TrialBalance.UI.MVP.Presenters;
using Galdalin.TrialBalance.LegacyReports;
using Microsoft.VisualBasic;

using VB = Microsoft.VisualBasic;
using MS_Excel = Microsoft.Office.Interop.Excel;

namespace Galdalin.TrialBalance.UI.MVP.Views
{
    public partial class LegacyReportPropertiesView
        : LegacyReportPropertiesView_Base, IViews.ILegacyReportPropertiesView, IViews.IGenericBaseView<LegacyReportPropertiesPresenter>
    {
        #region Others
        //
        //-----------------------------------+
        //--------- FindBoundryStr ----------+
        //-----------------------------------+
        //
        private string FindBoundryStr(int iCol, ref int iLeft, ref int iRight)
        {
            string strLeft;
            strLeft = "";
            for (int i = iCol; i >= 1; i--)
            {
                // A header that is HIDDEN, blank or Description ends the left scan, and the span
                // starts one column to its right.
                if (Convert.ToString(((MS_Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[con_RowHeader, i]).Value) == "HIDDEN"
                    || Strings.Len(Convert.ToString(((MS_Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[con_RowHeader, i]).Value)) == 0
                    || Convert.ToString(((MS_Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[con_RowHeader, i]).Value) == "Description")
                {
                    strLeft = LegacyReportsStaticFunctions.NumToXlLetter(i + 1).Trim();
                    iLeft = i + 1;
                    break;
                }
            }

            string strRight;
            // If no left boundary is met, strLeft stays empty, iLeft keeps the caller's value and
            // strRight falls back to strLeft.
            strRight = strLeft;
            for (int i = iCol; i <= 255; i++)
            {
                if (Strings.Len(Convert.ToString(((MS_Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[con_RowHeader, i]).Value)) == 0)
                {
                    // The right end is the blank column itself: Description, Jan, Feb and a blank
                    // header in columns 1 to 4 with iCol 3 give iLeft 2 and iRight 4.
                    strRight = LegacyReportsStaticFunctions.NumToXlLetter(i).Trim();
                    iRight = i;
                    break;
                }
            }
            return strLeft + ":" + strRight;
        }
        #endregion
    }
}
