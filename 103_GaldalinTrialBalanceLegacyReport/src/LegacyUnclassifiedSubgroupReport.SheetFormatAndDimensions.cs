using Microsoft.Office.Interop.Excel;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;
using System;
using System.Data;
using UpgradeHelpers.VB6.DB;
using UpgradeHelpers.VB6.DB.ADO;

namespace Galdalin.TrialBalance.LegacyReports
{
    public partial class LegacyUnclassifiedSubgroupReport : LegacyReport
    {
        // Summary: 
        //    Sets the Sheet1 default cell style.
        //
        // Parameters: 
        //   None
        //
        // Returns: 
        //   The reference to the procedure results. If a procedure does not
        //    return a result, the return value is null
        private object SetSheet1NumberFormat()
        {
            try
            {
                int left = 0;
                int right = 0;
                int top = 0;
                int iBottom = 0;
                left = 5;
                top = 12;
                // The right edge is the pivot width plus 3; a width of 5 gives column 8, so the
                // number range runs from column F to column H.
                right = GetPivotWidth() + 3;
                // Data rows start at row 12, so the bottom row is the row count plus 12; 10 rows
                // give row 22.
                iBottom = GetPivotHeight() + 12;
                Worksheet sheet = (Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[1];
                // The number range starts one column right of the left edge, at column F, so
                // column E keeps its own format.
                Range firstCell = (Range)((Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[1]).Cells[top, left + 1];
                Range lastCell = (Range)((Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[1]).Cells[iBottom, right];
                sheet.get_Range(firstCell, lastCell).Select();
                ((Range)LegacyReportsGlobalVariables.oxlAPP.Selection).NumberFormat = "0.00";
                // Column E, the left edge, is set to text after the number range is formatted; it
                // lies outside that range, so the two formats do not overlap.
                dynamic column = ((Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[1]).Columns[left];
                column.NumberFormat = "@";
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                AppMessageBox.ShowError(Reflector.GetFunctionName(true), ex);
            }

            // Errors are logged and shown in the catch; the result is always null.
            return null;
        }

        //
        // Summary: 
        //    Saves the pivot table dimension.
        //
        // Parameters: 
        //   rsPivot: 
        //    The rsPivot recordset.
        //
        // Returns: 
        //   The reference to the procedure results. If a procedure does not
        //    return a result, the return value is null
        private object SavePivotDimension(ADORecordSetHelper rsPivot)
        {
            try
            {
                if (rsPivot != null)
                {
                    // Moving to the last record and back is done only when rows exist, and it
                    // leaves the cursor on the first record.
                    if (((DataSet)rsPivot).Tables[0].Rows.Count > 0)
                    {
                        ((RecordSetHelper)rsPivot).MoveLast();
                        ((RecordSetHelper)rsPivot).MoveFirst();
                    }
                }
                // The width counts every field but one; a recordset with 6 fields gives a width of
                // 5.
                g_lPivotWidth = ((RecordSetHelper)rsPivot).FieldsMetadata.Count - 1;
                g_lPivotHeight = ((DataSet)rsPivot).Tables[0].Rows.Count;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                AppMessageBox.ShowError(Reflector.GetFunctionName(true), ex);
            }

            return null;
        }

        //
        // Summary: 
        //    Sets the Sheet1 account format.
        //
        // Parameters: 
        //   None
        //
        // Returns: 
        //   The reference to the procedure results. If a procedure does not
        //    return a result, the return value is null
        private object SetSheet1AccountFormat()
        {
            // Columns B to E are set to text as a whole, not limited to the data rows.
            try
            {
                ((Range)((Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[1]).Columns["B:E"]).Select();
                ((Range)LegacyReportsGlobalVariables.oxlAPP.Selection).NumberFormat = "@";
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                AppMessageBox.ShowError(Reflector.GetFunctionName(true), ex);
            }

            return null;
        }

        //
        // Summary: 
        //    Gets the pivot table height.
        //
        // Parameters: 
        //   None
        //
        // Returns: 
        //   The pivot table height.
        private int GetPivotHeight()
        {
            return g_lPivotHeight;
        }

        //
        // Summary: 
        //    Gets the pivot table width.
        //
        // Parameters: 
        //   None
        //
        // Returns: 
        //   The pivot table width.
        private int GetPivotWidth()
        {
            return g_lPivotWidth;
        }

        // Summary: 
        //    Stores the Sheet1 dimension.
        //
        // Parameters: 
        //   iType: 
        //    The iType variable that specifies the layout to use.
        //
        // Returns: 
        //   The reference to the procedure results. If a procedure does not
        //    return a result, the return value is null
        private object StoreSheetDimension(int iType)
        {
            ADORecordSetHelper rsView = null;
            try
            {
                // These edges match the ones used when the number format is set, so both methods
                // describe the same data area.
                Sheet1Left = 5;
                Sheet1Top = 12;
                Sheet1Right = GetPivotWidth() + 3;
                Sheet1Bottom = GetSheet1Bottom();
                // The view is looked up by the current trial balance and iColumnViewID, and its
                // record count becomes the number of columns.
                rsView = LegacyReportsGlobalVariables.gConnectionObject.GetViewColumnByViewID(LegacyReportsGlobalVariables.gTrialBalanceIntID, iColumnViewID);
                iNumberOfColumns = ((RecordSetHelper)rsView).RecordCount;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                AppMessageBox.ShowError(Reflector.GetFunctionName(true), ex);
            }

            return null;
        }

        //
        // Summary: 
        //    Gets the bottom of Sheet1.
        //
        // Parameters: 
        //   None
        //
        // Returns: 
        //   The bottom row of Sheet1.
        private int GetSheet1Bottom()
        {
            int result = default;
            int iPivotHeight = GetPivotHeight();
            // For more than one pivot row the bottom is row 12 plus the row count less one, so 10
            // rows give row 21; 0 or 1 rows give row 12. This is one row less than the bottom used
            // when formatting numbers, which for 10 rows is row 22.
            result = ((iPivotHeight > 1) ? (iPivotHeight - 1 + 12) : 12);
            return result;
        }
    }
}
