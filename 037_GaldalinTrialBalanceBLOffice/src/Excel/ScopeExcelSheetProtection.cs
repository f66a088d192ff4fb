/*
 * Unprotects a worksheet on construction and reprotects it when the scope is disposed. One
 * ExcelProtection instance is shared by the unprotect call and the reprotect callback passed to
 * the base class. Each public constructor creates that instance and chains to a private one. The
 * out overload also returns the ProtectionStatus from UnprotectSheet.
 */
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Office.Excel;
using Microsoft.Office.Interop.Excel;
using PostSharp.Patterns.Diagnostics;

namespace Galdalin.TrialBalance.BL.Office.Excel
{
    public class ScopeExcelSheetProtection : ScopeAction
    {
        public ScopeExcelSheetProtection(_Worksheet sheet, bool isEnhancedReport, bool checkLockedCell)
            : this(new ExcelProtection(), sheet, isEnhancedReport, checkLockedCell)
        {
        }

        /// <summary>
        /// C# cannot create a local before calling base, so the instance arrives as a parameter;
        /// this lets the reprotect lambda and the body use the same object.
        /// </summary>
        private ScopeExcelSheetProtection(ExcelProtection excelProtection, _Worksheet sheet, bool isEnhancedReport,
            bool checkLockedCell) : base(() => excelProtection.ReprotectSheet())
        {
            excelProtection.UnprotectSheet(sheet, isEnhancedReport, checkLockedCell);
        }

        // ReSharper disable once UnusedMember.Global
        public ScopeExcelSheetProtection(_Worksheet sheet, bool isEnhancedReport, bool checkLockedCell, out ProtectionStatus protectionStatus)
            : this(new ExcelProtection(), sheet, isEnhancedReport, checkLockedCell, out protectionStatus)
        {
        }

        private ScopeExcelSheetProtection(ExcelProtection excelProtection, _Worksheet sheet, bool isEnhancedReport,
            bool checkLockedCell, out ProtectionStatus protectionStatus) : base(() => excelProtection.ReprotectSheet())
        {
            protectionStatus = excelProtection.UnprotectSheet(sheet, isEnhancedReport, checkLockedCell);
        }
    }
}
