using ELDETEC.LORDETRA.Web.API.Business.Collections.SRM;
using ELDETEC.LORDETRA.Web.API.Business.SRM;
using ELDETEC.LORDETRA.Web.SRM.Client.Impl;
using Xunit;

namespace WKIAM24.Tests
{
    public class SRMClientTests
    {
        [Theory]
        [InlineData("OK", 0)]
        [InlineData("GRACE_PERIOD", 0)]
        [InlineData("SKIPPED", 0)]
        [InlineData("RECALC", 1)]
        [InlineData("EXPIRED", 2)]
        [InlineData("UPGRADE", 2)]
        [InlineData("", 2)]
        public void ReleaseStatusOfAUnitMapsToItsCode(string status, int code)
        {
            var client = new SRMClient();
            // A no-op log handler is set so the lookups can log without output.
            client.LogHandler((caller, msg, critical) => { });
            // The collection's overall status is EXPIRED, yet only the unit's own status decides
            // its code. OK, GRACE_PERIOD and SKIPPED give 0, RECALC gives 1, and anything else,
            // empty included, gives 2.
            client._ReleaseEntityCollection = new ReleasesValidityEntityCollection { Status = "EXPIRED" };
            client._ReleaseEntityCollection.ListOfRelease.Add(new ReleaseValidityEntity { UnitCode = "1040", Status = status });

            Assert.Equal(code, client.GetSRMStatusCodeByUnit("1040"));
            // A unit the service did not list counts as OK.
            Assert.Equal(0, client.GetSRMStatusCodeByUnit("1065"));
        }
    }
}
