using System;
using Galdalin.TrialBalance.TBServicesAPILib;
using Xunit;

namespace Galdalin.TrialBalance.TBServicesAPILib.Tests
{
    public class TBServicesAPITests
    {
        // A COM caller asking for a roll forward gets a status and the service's message back, never an exception.
        [Fact]
        public void FailedRequestComesBackAsErrorWithTheServiceMessage()
        {
            using (var api = new TBServicesAPI())
            {
                string msg;
                Assert.Equal(TBStatus.Error, api.RollForwardTrialBalance("src", "", null, "nohost.invalid", out msg));
                Assert.Equal("ERROR RollForwardTrialBalance: null or empty string provided for required string parameters.", msg);

                Assert.Equal(TBStatus.Error, api.CreateFullTrialBalanceFromFile(Guid.NewGuid().ToString(), "Acme.tbf", "nohost.invalid", out msg));
                Assert.StartsWith("ERROR CreateFullTrialBalanceFromFile: CREATE TrialBalance entry in SQL database. ", msg);
            }
        }

        // Only Access files (.mdb) and trial balance templates (.tbt), in any letter case, are passed on to the service.
        [Theory]
        [InlineData("TemplateMDB", "Acme.xls", "Invalid Access file.")]
        [InlineData("TemplateMDB", null, "Invalid Access file.")]
        [InlineData("TemplateMDB", "Acme.MDB", "ERROR CreateTrialBalanceFromTemplateMDB: null or empty")]
        [InlineData("MDB", "Acme.mdb.bak", "Invalid Access file.")]
        [InlineData("MDB", "Acme.Mdb", "ERROR CreateTrialBalanceFromMDB: null or empty")]
        [InlineData("Template", "C:\\T\\Acme.tbf", "Invalid Trial Balance Template file.")]
        [InlineData("Template", "C:\\T\\Acme.TBT", "ERROR CreateTrialBalanceFromTemplate: null or empty")]
        public void OnlyMatchingFileTypesReachTheService(string call, string file, string expected)
        {
            using (var api = new TBServicesAPI())
            {
                string msg;
                TBStatus status;
                // The empty GUID makes the service refuse at once, which shows the file got past the type check.
                if (call == "TemplateMDB")
                    status = api.CreateTrialBalanceFromTemplateMDB("", file, "C:\\T", "nohost.invalid", out msg);
                else if (call == "MDB")
                    status = api.CreateTrialBalanceFromMDB("", file, "C:\\T", "nohost.invalid", true, out msg);
                else
                    status = api.CreateTrialBalanceFromTemplate("", file, "nohost.invalid", out msg);

                Assert.Equal(TBStatus.Error, status);
                Assert.StartsWith(expected, msg);
            }
        }

        // Style cleanup without a running Excel is an Error; a failed version check leaves the "valid" flag set
        // and reports the reason.
        [Fact]
        public void CleanupAndValidationReportErrorsByStatus()
        {
            using (var api = new TBServicesAPI())
            {
                Assert.Equal(TBStatus.Error, api.CleanUpOpenExcelWorkbook("Book1.xls", true, false));

                bool valid;
                string msg;
                Assert.Equal(TBStatus.Error, api.ValidateTBDatabaseVersions("", true, out valid, out msg));
                Assert.True(valid);
                Assert.StartsWith("ERROR ValidateTBDatabaseVersions: ", msg);
            }
        }
    }
}
