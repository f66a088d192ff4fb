using System;
using Galdalin.TrialBalance.ServicesDAL;
using Xunit;

namespace Galdalin.TrialBalance.ServicesDAL.Tests
{
    public class RollForwardDALTests
    {
        // The roll forward works on the central admin database for a central trial balance and on the local one
        // otherwise, always on the PROFXENGAGEMENT instance of the given machine.
        [Theory]
        [InlineData(true, "TB_CentralAdmin")]
        [InlineData(false, "TB_LocalAdmin")]
        public void RollForward_TargetsTheAdminDatabaseOfItsSide(bool isCentral, string database)
        {
            using (var dal = new RollForwardDAL("127.0.0.1", isCentral))
            {
                Assert.Equal(database, dal.DatabaseName);
                Assert.StartsWith("Data Source=127.0.0.1\\PROFXENGAGEMENT;Initial Catalog=" + database + ";", dal.ConnectionString);
            }
        }

        // A roll forward step refuses a missing bin name first, and without a connection it fails before any SQL.
        [Fact]
        public void RollForwardStep_RefusesMissingBinAndMissingConnection()
        {
            using (var dal = new RollForwardDAL("127.0.0.1", false))
            {
                var missingBin = Assert.Throws<Exception>(() => dal.RF_CalculateBalanceCurrentPeriodFromTEMP(1, 1, 1, "", "#c", "#o", "#x"));
                Assert.Contains("null or empty string", missingBin.Message);
                Assert.Throws<NullReferenceException>(() => dal.RF_CalculateBalanceCurrentPeriodFromTEMP(1, 1, 1, "TB_Bin_1", "#c", "#o", "#x"));
            }
        }
    }
}
