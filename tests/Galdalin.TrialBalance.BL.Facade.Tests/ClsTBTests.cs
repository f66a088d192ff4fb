using Galdalin.TrialBalance.BL.Facade.LegacyCom.TBSummary;
using Xunit;

namespace Galdalin.TrialBalance.BL.Facade.Tests
{
    // clsTB, created as its COM callers create it (the facade's start-up runs in its constructor), answers the TB-link
    // abbreviation of each kind of code: type 1 is Assets "A", class 1 current assets "CA", ratio class 1 receivables "AR".
    public class ClsTBTests
    {
        public ClsTBTests() { InstallFolder.Set(); }

        [Fact]
        public void EachTBLinkCodeIsAnsweredByItsOwnKind()
        {
            var tb = new clsTB();
            int one = 1;
            Assert.Equal("A", tb.GetTBLinkAccountType(ref one));
            Assert.Equal("CA", tb.GetTBLinkAccountClass(ref one));
            Assert.Equal("AR", tb.GetTBLinkRatioClass(ref one));
        }
    }
}
