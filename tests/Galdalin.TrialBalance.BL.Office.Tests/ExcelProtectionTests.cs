using System;
using System.Linq;
using Galdalin.TrialBalance.BL.Office.Excel;
using Microsoft.Office.Interop.Excel;
using Xunit;

namespace Galdalin.TrialBalance.BL.Office.Tests
{
    public class ExcelProtectionTests
    {
        /// <summary>
        /// Builds a worksheet whose Application.ActiveCell has the given Locked state and whose
        /// Parent is a workbook.
        /// </summary>
        private static StandIn Sheet(bool protectedContents, bool activeCellLocked)
        {
            var cell = new StandIn(typeof(Range));
            cell.Values["Locked"] = activeCellLocked;
            var app = new StandIn(typeof(Application));
            app.Values["ActiveCell"] = cell.GetTransparentProxy();
            var sheet = new StandIn(typeof(_Worksheet));
            sheet.Values["ProtectContents"] = protectedContents;
            sheet.Values["Application"] = app.GetTransparentProxy();
            sheet.Values["Parent"] = new StandIn(typeof(_Workbook)).GetTransparentProxy();
            return sheet;
        }

        [Fact]
        public void UnprotectSheet_ReportsWhatTheCommandsBranchOn()
        {
            // Not protected: nothing to lift.
            var open = Sheet(false, true);
            Assert.Equal(ProtectionStatus.NotProtected, new ExcelProtection().UnprotectSheet((_Worksheet)open.GetTransparentProxy(), true));

            // A locked active cell on a protected sheet stops a cell command before any password is tried.
            var locked = Sheet(true, true);
            Assert.Equal(ProtectionStatus.ChangingCellsNotUnLocked, new ExcelProtection().UnprotectSheet((_Worksheet)locked.GetTransparentProxy(), true));
            // Calls are recorded as "Name(args)"; none starting with Unprotect means no password
            // was tried.
            Assert.DoesNotContain(locked.Calls, c => c.StartsWith("Unprotect"));

            // An enhanced report's sheet is lifted with its fixed password.
            var report = Sheet(true, false);
            Assert.Equal(ProtectionStatus.TemporarilyUnprotected, new ExcelProtection().UnprotectSheet((_Worksheet)report.GetTransparentProxy(), true));
            // The fixed password is passed to Unprotect.
            Assert.Contains("Unprotect(NoSystem)", report.Calls);

            // Without the active cell check, a sheet the password does not open stays protected (the user's own protection).
            var users = Sheet(true, false);
            // Unprotect throwing stands for Excel rejecting the password.
            users.OnCall = (name, args) => { if (name == "Unprotect") throw new UnauthorizedAccessException(); return null; };
            // The third argument false skips the active cell check.
            Assert.Equal(ProtectionStatus.ProtectedNotByNoSystem, new ExcelProtection().UnprotectSheet((_Worksheet)users.GetTransparentProxy(), true, false));
        }

        [Fact]
        public void PublishLiftsTheWorkbookProtectionAndRestoresAlertsWhenASheetCannotGo()
        {
            var sheet = new StandIn(typeof(_Worksheet));
            sheet.Values["Visible"] = XlSheetVisibility.xlSheetHidden;
            // Deleting the hidden sheet throws, so RemoveHiddenSheets stops partway.
            sheet.OnCall = (name, args) => { if (name == "Delete") throw new InvalidOperationException(); return null; };
            var sheets = new StandIn(typeof(Sheets));
            // Any call on Sheets returns an enumerator over the one hidden sheet.
            sheets.OnCall = (name, args) => new[] { sheet.GetTransparentProxy() }.GetEnumerator();
            var app = new StandIn(typeof(Application));
            app.Values["DisplayAlerts"] = true;
            var book = new StandIn(typeof(_Workbook));
            book.Values["Worksheets"] = sheets.GetTransparentProxy();
            book.Values["Application"] = app.GetTransparentProxy();
            // ProtectWB protects the structure with the fixed password and sets no file-open password.
            book.Values["ProtectStructure"] = true;
            // With no file-open password only the structure protection needs lifting.
            book.Values["HasPassword"] = false;

            ExcelGlobalFunctions.UnProtectWB((_Workbook)book.GetTransparentProxy());
            Assert.Contains("Unprotect(NoSystem)", book.Calls);

            Assert.Throws<InvalidOperationException>(() => ExcelGlobalFunctions.RemoveHiddenSheets((_Workbook)book.GetTransparentProxy()));
            // Even after the failed delete, DisplayAlerts is set back to true as the last call on
            // the application.
            Assert.Equal("set_DisplayAlerts(True)", app.Calls.Last());
        }
    }
}
