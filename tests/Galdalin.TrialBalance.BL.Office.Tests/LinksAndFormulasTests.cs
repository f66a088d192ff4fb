using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.BL.Office.Excel;
using Galdalin.TrialBalance.BL.Office.JournalEntries;
using Galdalin.TrialBalance.BL.Office.WM;
using Galdalin.TrialBalance.BL.Requests;
using Xunit;

namespace Galdalin.TrialBalance.BL.Office.Tests
{
    public class LinksAndFormulasTests
    {
        /// <summary>
        /// Arguments alternate property name and value.
        /// </summary>
        private static T Of<T>(params object[] namesAndValues)
        {
            var standIn = new StandIn(typeof(T));
            for (int i = 0; i < namesAndValues.Length; i += 2)
                standIn.Values[(string)namesAndValues[i]] = namesAndValues[i + 1];
            return (T)standIn.GetTransparentProxy();
        }

        private static IJournalEntryLineEntity Line(int id, string link, decimal debit, decimal credit)
        {
            // Each line gets an empty Account so reading it does not return null.
            return Of<IJournalEntryLineEntity>("JournalEntryLineId", id, "Link", link, "Debit", debit, "Credit", credit,
                "Account", Of<IAccountEntity>());
        }

        [Fact]
        public void RefreshedLinkValuesGoToDebitWhenPositiveAndCreditWhenNegative_AnUnreadLinkKeepsItsAmount()
        {
            var entry = Of<IJournalEntryEntity>("JournalEntryType", Of<IJournalEntryTypeEntity>(), "Lines", new[]
            {
                Line(1, "=[1][Book]TB!$B$7", 0, 0), Line(2, "=-[1][Book]TB!$B$8", 0, 0), Line(3, "=[1][Book]TB!$B$9", 250, 0)
            });
            // 100 is positive and goes to debit; the negated link reads -40 and goes to credit as
            // 40; null leaves the line's 250 debit as it was.
            var values = new Dictionary<string, decimal?> { { "=[1][Book]TB!$B$7", 100 }, { "=-[1][Book]TB!$B$8", -40 }, { "=[1][Book]TB!$B$9", null } };

            // CreateUpdateRequest is private and static and is found by name, so renaming it fails
            // this test only at run time.
            var request = (JournalEntryWithLinesUpdateRequest)typeof(JournalEntryLinks).GetMethod("CreateUpdateRequest", BindingFlags.NonPublic | BindingFlags.Static)
                .Invoke(null, new object[] { Of<ITrialBalanceEntity>(), entry, values });

            Assert.Equal(new[] { "100/0", "0/40", "250/0" }, request.Lines.Select(l => l.Debit + "/" + l.Credit));
        }

        [Fact]
        public void AStoredCellNumberIsReadAsItIsUnderACommaDecimalCulture()
        {
            var path = Path.Combine(Path.GetTempPath(), "jelink-" + Guid.NewGuid().ToString("N") + ".xlsx");
            var culture = Thread.CurrentThread.CurrentCulture;
            try
            {
                using (var doc = SpreadsheetDocument.Create(path, DocumentFormat.OpenXml.SpreadsheetDocumentType.Workbook))
                {
                    var workbookPart = doc.AddWorkbookPart();
                    var sheetPart = workbookPart.AddNewPart<WorksheetPart>();
                    sheetPart.Worksheet = new Worksheet(new SheetData(new Row(
                        new Cell { CellReference = "B7", CellValue = new CellValue("1234.5"), DataType = CellValues.Number }) { RowIndex = 7 }));
                    workbookPart.Workbook = new Workbook(new Sheets(new Sheet { Id = workbookPart.GetIdOfPart(sheetPart), SheetId = 1, Name = "TB" }));
                }
                // The link's [1][Book] is found through the workpaper with Index "1" and Name
                // "Book".
                var binder = Of<IBinderEntity>("Workpapers", new List<IWorkpaperEntity> { Of<IWorkpaperEntity>("Index", "1", "Name", "Book", "FilePath", path) });
                // Set after the file is written: under de-DE a comma is the decimal separator, so
                // parsing with the current culture would misread the stored number.
                Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");

                Assert.Equal(1234.5m, new JournalEntryLinks().EvaluateLink(binder, "=[1][Book]TB!$B$7"));
                // A leading minus after the equals sign negates the cell value.
                Assert.Equal(-1234.5m, new JournalEntryLinks().EvaluateLink(binder, "=-[1][Book]TB!$B$7"));
            }
            finally
            {
                // Culture and file are restored even when an assert fails.
                Thread.CurrentThread.CurrentCulture = culture;
                File.Delete(path);
            }
        }

        // Outside French Canada a French date formula is turned back into English; a two-letter day before the month
        // name becomes "dd", and only the day before the month changes.
        [Theory]
        [InlineData(typeof(ExcelRefresh), "GetLocalizedFormula")]
        [InlineData(typeof(ExcelFreezeUnfreeze), "GetLocalizedDateFormula")]
        public void AFrenchDayBeforeTheMonthNameIsTurnedBackIntoAnEnglishDay(Type type, string method)
        {
            // "jj" is the day, "aaaa" the year and " et " the joining word; "Fin j " keeps its j
            // because it stands before no month name.
            var french = "=CONCATENATE(\"Fin j \",TEXT(CYEDATE(),\"jj mmmm aaaa\"),\" et \",TEXT(PYEDATE(1),\"aaaa\"))";

            var english = type.GetMethod(method, BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { french });

            Assert.Equal("=CONCATENATE(\"Fin j \",TEXT(CYEDATE(),\"dd mmmm yyyy\"),\" and \",TEXT(PYEDATE(1),\"yyyy\"))", english);
        }

        [Fact]
        public void TheSecondYearOfACurrentYearBeginDateIsThePriorYearBeginDate()
        {
            var range = new StandIn(typeof(Microsoft.Office.Interop.Excel.Range));

            // The quoted "zzzz" at the end of the format leaves the first TEXT and becomes the
            // second year, "yyyy" of PYBDATE(1).
            NameDateLinkInsertActionExcel.InsertFormula((Microsoft.Office.Interop.Excel.Range)range.GetTransparentProxy(), "CYBDATE", "mmmm d, yyyy\"zzzz\"", -1);

            // Exactly one formula must be written.
            Assert.Equal(new[] { "set_Formula(=CONCATENATE(TEXT(CYBDATE(),\"mmmm d, yyyy\"),\" and \",TEXT(PYBDATE(1),\"yyyy\")))" },
                range.Calls.Where(c => c.StartsWith("set_Formula")));
        }
    }
}
