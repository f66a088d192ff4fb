using CFRBinderCleanUp.BL.Entity;
using Xunit;

namespace CFRBinderCleanUp.Tests
{
    public class EntityTests
    {
        [Fact]
        public void A_server_built_as_primary_reads_primary()
        {
            Assert.True(new Server("S1", "OFFICE1", true, false, false, false).IsPrimary);
        }
    }
}
