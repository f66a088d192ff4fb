using Galdalin.CommonLibrary;
using Galdalin.TrialBalance.Commands.Office.Queries;
using Xunit;

public class StateCacheFunctionsTests
{
    [Fact]
    public void GetAppState_answers_the_cached_setting()
    {
        // StateCacheMgr.Instance is shared by every test, so each test uses its own key.
        StateCacheMgr.Instance.SetAppState("H18_CACHED", "c:\\ticks");
        Assert.Equal("c:\\ticks", StateCacheFunctions.GetAppState("H18_CACHED"));
    }

    [Fact]
    public void GetAppState_of_a_key_with_no_source_stays_empty_and_uncached()
    {
        // Discarding the key first ensures no earlier value makes it look cached.
        StateCacheMgr.Instance.DiscardAppState("H18_NOSOURCE");
        Assert.True(string.IsNullOrEmpty(StateCacheFunctions.GetAppState("H18_NOSOURCE")));
        // Looking up a key with no source must not leave an entry in the cache.
        Assert.True(string.IsNullOrEmpty(StateCacheMgr.Instance.GetAppState("H18_NOSOURCE")));
    }
}
