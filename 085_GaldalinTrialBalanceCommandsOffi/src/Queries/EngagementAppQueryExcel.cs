/*
 * Exposes two static pass-throughs that read an Excel workbook's binder and workpaper identifiers
 * as strings. All the work is delegated to ExcelGlobalFunctions, and nothing is cached or checked
 * here.
 */
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;
using PostSharp.Patterns.Diagnostics;
using Excel = Microsoft.Office.Interop.Excel;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.BL.Office;

namespace Galdalin.TrialBalance.Commands.Office.Queries
{
    public static class EngagementAppQueryExcel
    {

        #region Invoke methods
        /// <summary>
        /// The Log attribute with AttributeExclude keeps this pass-through out of PostSharp
        /// logging, as it does for its sibling.
        /// </summary>
        [Log(AttributeExclude = true)]
        public static string InvokeGetBinderGuid(Excel.Workbook workbook)
        {
            return ExcelGlobalFunctions.GetBinderGuid(workbook);
        }

        [Log(AttributeExclude = true)]
        public static string InvokeGetWorkpaperGuid(Excel.Workbook workbook)
        {
            return ExcelGlobalFunctions.GetWorkpaperGuid(workbook);
        }

        #endregion

    }
}
