using System.Reflection;
using System.Runtime.Serialization;
using Xunit;

namespace Galdalin.TrialBalance.LegacyReports.Tests
{
    // The reports walk their sheets by the markers in column A; each walk must end and leave the rows it keeps.
    public class ReportRowWalkTests
    {
        // The journal entry sheet's clean-up below the last entry: with no -4 end marker under the start row, the rows
        // that were there (down to row 2000) are deleted and the walk ends; the row above the start stays.
        [Fact]
        public void JournalEntrySheet_DeleteRest_EndsWithoutAnEndMarker()
        {
            var sheet = new FakeExcelSheet("x", "x", "x", "x", "x", "x", "x", "x", "x", "-9", "123");
            LegacyReportsGlobalVariables.oxlAPP = sheet.Application;

            typeof(LegacyJournalEntrySheet).GetMethod("Delete_Rest", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { 10 });

            Assert.Equal("x", sheet[9]);
            Assert.Null(sheet[10]);
            Assert.Null(sheet[11]);
            Assert.Equal(1990, sheet.Deletes);
        }

        // The general ledger refresh removes a period block that no longer belongs: from its "B" label down to the
        // next period's label, its account rows ("C" and the row's id) go and blank rows stay; the row where the next
        // label now sits comes back.
        [Fact]
        public void GeneralLedger_RemoveCurrentPeriod_RemovesTheBlockUpToTheNextPeriod()
        {
            var sheet = new FakeExcelSheet(null, null, null, null, "B2", "C101", "C102", null, "B3", "-1");
            LegacyReportsGlobalVariables.oxlAPP = sheet.Application;
            var report = FormatterServices.GetUninitializedObject(typeof(LegacyGeneralLedgerReport));

            object row = typeof(LegacyGeneralLedgerReport).GetMethod("RemoveCurrentPeriod", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(report, new object[] { 5 });

            Assert.Equal(6, row);
            Assert.Null(sheet[5]);
            Assert.Equal("B3", sheet[6]);
            Assert.Equal("-1", sheet[7]);
        }
    }
}
