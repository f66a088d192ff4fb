using Xunit;

namespace Galdalin.TrialBalance.LegacyReports.Tests
{
    public class WriteupSheetTests
    {
        // The write-up sheet is updated only when the first sheet of the Excel it is given is active; with another
        // sheet active the call does nothing, even as the first call, before any report has set the global Excel.
        [Fact]
        public void UpdateWUSheet_DoesNothingWhenTheGivenExcelShowsAnotherSheet()
        {
            var grid = new FakeExcelGrid { SheetIndex = 2 };
            LegacyReportsGlobalVariables.oxlAPP = null;

            Assert.Null(new LegacyWriteupSheet().UpdateWUSheet(grid.Application, "tb.mdb", 1));
            Assert.Null(LegacyReportsGlobalVariables.oxlAPP);
        }
    }
}
