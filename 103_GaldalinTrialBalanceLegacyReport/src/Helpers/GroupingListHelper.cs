/*
 * Works with the grouping list for a legacy report. One method asks the data layer whether a
 * grouping list ID exists for the current global trial balance and warns the user when it does
 * not. The other reads the ID back from the open workbook. It uses the first item of the UID field
 * of PivotTable1 when that pivot table exists, otherwise the displayed text of cell E8 on the
 * first sheet.
 */
using System;
using Microsoft.Office.Interop.Excel;
using Microsoft.VisualBasic;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TrialBalance.DAL.COMInterop;
using Galdalin.TrialBalance.Infrastructure;
using UpgradeHelpers.VB6.DB.ADO;

namespace Galdalin.TrialBalance.LegacyReports.Helpers;

public static class GroupingListHelper
{
    public static bool WarnUserIfGroupingListIdNotExist(AccessDataLayer oCOMTB, int iGroupingListID)
    {
        // True means no record was found or the lookup threw. False means a matching record
        // exists.
        var bFlag = true;
        try
        {
            ADORecordSetHelper poRs =
                oCOMTB.SelectGrpNameByID(LegacyReportsGlobalVariables.gTrialBalanceIntID, iGroupingListID);
            if (poRs.EOF)
            {
                ErrorHandler.DisplayMessageBox(MessageId.MSG298, MsgBoxStyle.Exclamation);
            }
            else
            {
                bFlag = false;
            }
        }
        catch (Exception ex)
        {
            GaldalinTrace.WriteException(ex);
            // After an exception, the method still returns the initial true.
            AppMessageBox.ShowError(Reflector.GetFunctionName(true), ex);
        }

        return bFlag;
    }


    public static int GetGroupingListID(Workbook activeWorkbook)
    {
        int GetGroupingListIDRet = 0;
        if (LegacyReportsStaticFunctions.IsPivotTableExist("PivotTable1"))
        {
            //test pivot table
            GetGroupingListIDRet = GaldalinConvert.ToInt32(((PivotItem)((PivotField)((PivotTable)((Worksheet)activeWorkbook.Worksheets[1])
                .PivotTables("PivotTable1")).PivotFields("UID")).PivotItems(1)).Value);
        }
        else
        {
            // Cells[8, 5] is row 8, column E. Text is the displayed, formatted string, not the raw
            // cell value.
            GetGroupingListIDRet =
                GaldalinConvert.ToInt32(((Range)((Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[1])
                    .Cells[8, 5]).Text.ToString());
        }

        return GetGroupingListIDRet;
    }
}
