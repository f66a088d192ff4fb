using System;
using System.IO;
using Xunit;

namespace Galdalin.TrialBalance.Services.Tests
{
    public class ServicesTests
    {
        // Bringing an Access trial balance into SQL: when SQL cannot be reached, the error says which step failed.
        [Fact]
        public void CreateFromMdbWithoutSqlNamesTheFailedStep()
        {
            // A unique folder per run keeps runs apart; finally removes it even when an assert
            // fails.
            var dir = Path.Combine(Path.GetTempPath(), "tbsvc-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            // The file only has to exist; with it empty, the asserted failure still comes from the
            // SQL step.
            File.WriteAllText(Path.Combine(dir, "Acme.mdb"), "");
            try
            {
                // The .invalid domain never resolves, so the SQL step always fails here.
                var ex = Assert.Throws<Exception>(() => new Services().CreateTrialBalanceFromMDB(Guid.NewGuid().ToString(), "Acme.mdb", dir, "nohost.invalid", true));
                // StartsWith is used because the underlying connection error text follows the step
                // name.
                Assert.StartsWith("ERROR CreateTrialBalanceFromMDB: CREATE TrialBalance entry in SQL. ", ex.Message);
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        // Every operation refuses a missing required string before it touches any database.
        [Theory]
        [InlineData("DeleteTrialBalance")]
        [InlineData("SaveTrialBalanceAsTemplate")]
        [InlineData("CreateTrialBalanceFromTemplate")]
        [InlineData("CreateTrialBalanceFromMDB")]
        [InlineData("CreateTrialBalanceFromTemplateMDB")]
        [InlineData("ConvertAccountGroupingTemplateMDB")]
        [InlineData("ConvertTrialBalanceTemplateMDB")]
        [InlineData("ConvertFullTrialBalanceMDB")]
        [InlineData("CreateFullTrialBalanceFromFile")]
        [InlineData("SaveFullTrialBalance")]
        [InlineData("RollForwardTrialBalance")]
        public void MissingRequiredStringIsRefusedUpFront(string operation)
        {
            // Each case blanks at least one string argument. Contains is used because each
            // operation prefixes the message with its own name.
            var s = new Services();
            Action call;
            switch (operation)
            {
                case "DeleteTrialBalance": call = () => s.DeleteTrialBalance("", "127.0.0.1", true); break;
                case "SaveTrialBalanceAsTemplate": call = () => s.SaveTrialBalanceAsTemplate("g", "", "C:\\T", false, true, false, "127.0.0.1"); break;
                case "CreateTrialBalanceFromTemplate": call = () => s.CreateTrialBalanceFromTemplate("g", null, "127.0.0.1"); break;
                case "CreateTrialBalanceFromMDB": call = () => s.CreateTrialBalanceFromMDB("g", "a.mdb", "C:\\T", "", true); break;
                case "CreateTrialBalanceFromTemplateMDB": call = () => s.CreateTrialBalanceFromTemplateMDB("", "a.mdb", "C:\\T", "127.0.0.1"); break;
                case "ConvertAccountGroupingTemplateMDB": call = () => s.ConvertAccountGroupingTemplateMDB("a.mdb", "", "m", "127.0.0.1", 1); break;
                case "ConvertTrialBalanceTemplateMDB": call = () => s.ConvertTrialBalanceTemplateMDB("a.mdb", "C:\\T", null); break;
                case "ConvertFullTrialBalanceMDB": call = () => s.ConvertFullTrialBalanceMDB("", "C:\\T", "127.0.0.1", true); break;
                case "CreateFullTrialBalanceFromFile": call = () => s.CreateFullTrialBalanceFromFile("g", "", "127.0.0.1", true); break;
                case "SaveFullTrialBalance": call = () => s.SaveFullTrialBalance("g", "f", "", false, "127.0.0.1"); break;
                default: call = () => s.RollForwardTrialBalance("g", "", null, "127.0.0.1"); break;
            }
            var ex = Assert.Throws<Exception>(call);
            Assert.Contains("null or empty string provided for required string parameters.", ex.Message);
        }

        // Copying a trial balance names each missing argument; the old conversion entry point always refuses.
        [Fact]
        public void CopyNamesMissingArgumentsAndOldConversionIsRefused()
        {
            var s = new Services();
            var ex = Assert.Throws<Exception>(() => s.CopyTBFromTB("", "new", null));
            // Every missing argument is listed in parameter order, each as (name = null/empty),
            // after the shared refusal text.
            Assert.Equal("ERROR CopyTBFromTB: null or empty string provided for required string parameters. (strSrcTBGuid = null/empty) (strServerLocation = null/empty)", ex.Message);

            // Arguments that would pass validation show the refusal does not depend on them.
            var old = Assert.Throws<Exception>(() => s.ConvertTrialBalanceMDB("g", "a.mdb", "C:\\T", "127.0.0.1", true));
            Assert.Contains("deprecated", old.Message);
        }

        // Version validation wraps any failure in its own error; style cleanup needs a running Excel holding the book.
        [Fact]
        public void ValidationAndStyleCleanupWrapTheirFailures()
        {
            var s = new Services();
            string message;
            var ex = Assert.Throws<Exception>(() => s.ValidateTBDatabaseVersions("", true, out message));
            // The prefix appears twice: the inner refusal is caught and wrapped again by the
            // method's own handler.
            Assert.Equal("ERROR ValidateTBDatabaseVersions: ERROR ValidateTBDatabaseVersions: null or empty values provided for required parameters.", ex.Message);

            var empty = Assert.Throws<Exception>(() => s.CleanUpOpenExcelWorkbook("", false, false));
            Assert.StartsWith("ERROR CleanUpOpenExcelWorkbook: null or empty", empty.Message);

            var noExcel = Assert.Throws<Exception>(() => s.CleanUpOpenExcelWorkbook("Book1.xls", true, false));
            // With these flags the call reaches CleanUpStyles, whose failure is wrapped under the
            // outer name.
            Assert.StartsWith("ERROR CleanUpOpenExcelWorkbook: ERROR CleanUpStyles: ", noExcel.Message);
        }
    }
}
