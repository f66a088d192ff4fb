using MELRILIX.CommonUIFramework.Common;
using Xunit;

namespace MELRILIX.CommonUIFramework.Tests
{
    public class ShellConfigEntriesTests
    {
        [Fact]
        public void CheckConfigEntry_IsFalseForAKeyMissingFromTheConfiguration()
        {
            Assert.False(ShellConfigEntries.CheckConfigEntry("NoSuchShellSetting", "true"));
        }
    }
}
