/*
 * Stores a journal entry type ID on a workbook as the string custom property "SelectJEs". Nothing
 * is written when the ID is -1. Exceptions are traced and rethrown, so the caller still sees them.
 */
using Galdalin.TrialBalance.BL.Office;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;
using Microsoft.Office.Interop.Excel;
using System;

namespace Galdalin.TrialBalance.LegacyReports.Helpers;

public static class JEReportHelper
{
    // save AJE types          
    public static void SaveJEType(int jeTypeIntId, Workbook wb)
    {
        try
        {
            if (jeTypeIntId != -1)
            {
                InteropCDPHelper.SetCDPAll( wb, "SelectJEs",
                    jeTypeIntId.ToString(), (int)Microsoft.Office.Core.MsoDocProperties.msoPropertyTypeString);
            }
        }
        catch (Exception ex)
        {
            GaldalinTrace.WriteException(ex);
            throw;
        }
    }
}
