/*
 * Formats the first worksheet of the shared Excel application and records the size of a pivot
 * record set for that formatting. SavePivotDimension stores the field count minus one and the row
 * count in g_lPivotWidth and g_lPivotHeight, which GetPivotWidth and GetPivotHeight return, so it
 * must run before SetSheet1NumberFormat sizes its range. Each formatting method selects a range
 * and then sets the number format on the application's selection. Exceptions are traced and shown
 * to the user, and every method returns null.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Microsoft.CSharp.RuntimeBinder;
using System.Runtime.CompilerServices;
using Microsoft.VisualBasic.CompilerServices;
using UpgradeHelpers.VB6;
using UpgradeHelpers.VB6.DB.ADO;

using UpgradeHelpers.WinAPI;

using Excel = Microsoft.Office.Interop.Excel;

using static Galdalin.CommonLibrary.Tracing.GaldalinTrace;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Office;
using Galdalin.TrialBalance.BL.Office;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.TrialBalance.LegacyReports
{
    public partial class LegacyUnclassifiedSummaryReport : LegacyReport
    {
        //Sets the Number Format of the cells from given specification - STARTS //
        private object SetSheet1NumberFormat()
        {
            try
            {
                int lUpPerc = 0;
                int lLeftPerc = 0;
                int lSetWidth = 0;
                int lSetHeight = 0;
                lUpPerc = 5;
                lLeftPerc = 12;
                // Cells takes the row first, so the block runs from row 12, column 5 to row
                // height+12, column width+3. For example, width 4 and height 10 give E12:G22.
                lSetWidth = GetPivotWidth() + 3;
                lSetHeight = GetPivotHeight() + 12;
                Excel.Worksheet ws = (Excel.Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[1];
                Excel.Range startCell = (Excel.Range)((Excel.Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[1]).Cells[lLeftPerc, lUpPerc];
                Excel.Range endCell = (Excel.Range)((Excel.Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[1]).Cells[lSetHeight, lSetWidth];
                // The format is applied through the application's Selection, so this Select must
                // come first.
                ws.Range[startCell, endCell].Select();
                ((Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Selection).NumberFormat = "0.00";
                return null;
            }
            catch (Exception exc)
            {
                GaldalinTrace.WriteException(exc);
                AppMessageBox.ShowError(Reflector.GetFunctionName(true), exc);
            }

            return null;
        }
        //Sets the Number Format of the cells from given specification - ENDS //

        private object SetSheet1AccountFormat()
        {
            // Columns B to D get the text format "@", so their values show as entered and are not
            // treated as numbers.
            try
            {
                ((Excel.Range)((Excel.Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[1]).Columns["B:D", Type.Missing]).Select();
                ((Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Selection).NumberFormat = "@";
                return null;
            }
            catch (Exception exc)
            {
                GaldalinTrace.WriteException(exc);
                AppMessageBox.ShowError(Reflector.GetFunctionName(true), exc);
            }

            return null;
        }

        private object SavePivotDimension(ADORecordSetHelper rsPivot)
        {
            try
            {
                if (rsPivot != null && rsPivot.Tables[0].Rows.Count > 0)
                {
                    // Moving to the last record and back leaves the cursor on the first record.
                    rsPivot.MoveLast();
                    rsPivot.MoveFirst();
                }
                // The width leaves out one field, so a record set with four fields gives a width
                // of 3.
                g_lPivotWidth = rsPivot.FieldsMetadata.Count - 1;
                g_lPivotHeight = rsPivot.Tables[0].Rows.Count;
                return null;
            }
            catch (Exception exc)
            {
                GaldalinTrace.WriteException(exc);
                AppMessageBox.ShowError(Reflector.GetFunctionName(true), exc);
            }

            return null;
        }

        private int GetPivotHeight()
        {
            return g_lPivotHeight;
        }

        private int GetPivotWidth()
        {
            return g_lPivotWidth;
        }
    }
}
