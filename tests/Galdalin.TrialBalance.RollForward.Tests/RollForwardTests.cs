using System;
using Xunit;

namespace Galdalin.TrialBalance.RollForward.Tests
{
    public class RollForwardTests
    {
        // The roll forward works on the SQL trial balance only; without its DAL it refuses before touching anything.
        [Fact]
        public void RollForwardWithoutSqlDalIsRefused()
        {
            var rollForward = new RollForward(42, null, 41, "SrcBin", "LocalBin");
            rollForward.SetupJESetting("settings.xml");

            var ex = Assert.Throws<NullReferenceException>(() => rollForward.RollForwardTrialBalance());
            Assert.Equal("ERROR RollForwardTrialBalance: Require SQL DAL object does not exists.", ex.Message);
        }
    }
}
