/*
 * Captures the Excel application, workbook, worksheet and active cell that a command runs against,
 * along with the host facts the base context needs. Callers go through the static CreateInstance
 * overloads. Any workbook or sheet they don't pass is resolved from the application's active
 * state, and explicit arguments take precedence. The constructor fills its fields in a fixed order
 * because sheet resolution reads the workbook and application fields assigned just before it.
 */
using System;
using Microsoft.Office.Interop.Excel;
using Galdalin.CommonLibrary.Office;
using Galdalin.TrialBalance.BL.Enums;
using Galdalin.TrialBalance.BL.Office.Helpers;

namespace Galdalin.TrialBalance.BL.Office
{
    public partial class CommandContextExcel : CommandContextOffice, ICommandContextExcel
    {
        private readonly Microsoft.Office.Interop.Excel._Worksheet _sheet;
        private readonly Microsoft.Office.Interop.Excel._Workbook _workbook;
        private readonly Microsoft.Office.Interop.Excel._Application _excelApp;
        /// <summary>
        /// Stays null unless the resolved sheet is the application's active sheet, so it never
        /// refers to a cell on a different sheet.
        /// </summary>
        private readonly Microsoft.Office.Interop.Excel.Range _cell;
        private CommandContextExcel(
          Microsoft.Office.Interop.Excel._Application excelApp,
          Microsoft.Office.Interop.Excel._Workbook workbook,
          Microsoft.Office.Interop.Excel._Worksheet sheet,
          CommandOrigin commandOrigin,
          CommandId commandId)
          : base(HostProcessType.Excel, commandOrigin, commandId)
        {
            this._tbLocation = Galdalin.TrialBalance.Infrastructure.TBLocation.ExcelUS;
            this._excelAppAsDynamic = (object)excelApp;
            this._excelApp = excelApp;
            // Must run after _excelApp is set and before GetContextSheet, which reads both
            // _workbook and _excelApp; reordering would make the sheet fallback see unset fields
            // and return null.
            this._workbook = (Microsoft.Office.Interop.Excel._Workbook)GetContextWorkbook(excelApp, workbook, sheet);
            this._sheet = (Microsoft.Office.Interop.Excel._Worksheet)this.GetContextSheet(excelApp, sheet);
            // The cell is captured only when the context sheet is the one currently active in
            // Excel.
            if (_sheet == excelApp.ActiveSheet)
                _cell = excelApp.ActiveCell;
            _isOfficeFrenchLanguageId = ExcelApplication.IsFrenchLanguageID(excelApp);
            this.SetBinderAndWorkpaper(ExcelWorkbook.GetFullName(this._workbook));
            // Enhanced-report detection needs a workbook, so with none resolved the flag is left
            // unset here.
            if (this._workbook == null)
                return;
            this._isEnhancedReport = EnhancedReportHelper.IsEnhancedReport(this._workbook);
        }

        private static object GetContextWorkbook(
          Microsoft.Office.Interop.Excel._Application excelApp,
          Microsoft.Office.Interop.Excel._Workbook workbook,
          Microsoft.Office.Interop.Excel._Worksheet sheet)
        {
            // An explicit workbook wins. Otherwise a passed sheet supplies its owning workbook
            // through Parent, and with neither the application's active workbook is used. For
            // example, CreateInstance(app, null, sheetX, ...) resolves to sheetX.Parent.
            return workbook ?? (sheet == null ? (object)excelApp.ActiveWorkbook : sheet.Parent);
        }

        private object GetContextSheet(
          Microsoft.Office.Interop.Excel._Application excelApp,
          Microsoft.Office.Interop.Excel._Worksheet sheet)
        {
            if (sheet != null)
                return (object)sheet;
            // Only an xlWorksheet qualifies, so an active chart sheet is passed over. The same
            // test is then applied to the application's active sheet, and null is returned if that
            // fails too.
            if (this._workbook != null && this._workbook.ActiveSheet != null && this._workbook.ActiveSheet.Type == (int)XlSheetType.xlWorksheet)
                return (object)this._workbook.ActiveSheet;
            return this._excelApp != null && this._excelApp.ActiveSheet != null && excelApp.ActiveSheet.Type == (int)XlSheetType.xlWorksheet ? (object)excelApp.ActiveSheet : (object)null;
        }

        public bool IsExcelFrenchLanguageID
        {
            get => this.IsOfficeFrenchLanguageID;
        }

        public Microsoft.Office.Interop.Excel._Application OfficeApp
        {
            get => this._excelApp;
        }

        public Microsoft.Office.Interop.Excel._Application ExcelApp
        {
            get => (Microsoft.Office.Interop.Excel._Application)this._excelAppAsDynamic;
        }

        public Microsoft.Office.Interop.Excel._Workbook Workbook => this._workbook;

        public Microsoft.Office.Interop.Excel._Worksheet Sheet => this._sheet;

        public Microsoft.Office.Interop.Excel.Range Cell => _cell;

        public bool IsActiveSheetFund
        {
            get
            {
                // Checks the application's currently active sheet rather than the context Sheet,
                // matching its name exactly against the two summary sheet names.
                return this.ExcelApp.ActiveSheet != null
                    && (this.ExcelApp.ActiveSheet.Name == "Fund Group Summary" || this.ExcelApp.ActiveSheet.Name == "Fund Sub-Group Summary");
            }
        }

        public static ICommandContextExcel CreateInstance(
          Microsoft.Office.Interop.Excel._Application excelApp,
          CommandOrigin commandOrigin,
          CommandId commandId)
        {
            // Passing nulls makes the workbook and sheet resolve from whatever is active in Excel
            // at creation time.
            return (ICommandContextExcel)new CommandContextExcel(excelApp, (Microsoft.Office.Interop.Excel._Workbook)null, (Microsoft.Office.Interop.Excel._Worksheet)null, commandOrigin, commandId);
        }

        public static ICommandContextExcel CreateInstance(
          Microsoft.Office.Interop.Excel._Application excelApp,
          Microsoft.Office.Interop.Excel._Workbook workbook,
          Microsoft.Office.Interop.Excel._Worksheet sheet,
          CommandOrigin commandOrigin,
          CommandId commandId)
        {
            return (ICommandContextExcel)new CommandContextExcel(excelApp, workbook, sheet, commandOrigin, commandId);
        }
    }
}
