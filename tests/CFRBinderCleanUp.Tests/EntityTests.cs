using System.Linq;
using System.Reflection;
using CFRBinderCleanUp.BL.Entity;
using CFRBinderCleanUp.BL.Entity.EntityCache;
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

        [Fact]
        public void Cfrs_with_the_same_guid_are_one_in_a_distinct_query()
        {
            // No SQL Server here: mark the shared server cache as loaded (empty), as after a load.
            typeof(ServerCache).GetProperty("Loaded", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(ServerCache.GetInstance, true);
            var cfrs = new[] { new Cfr("C1", "S1", "Room", false, false, @"\\s1\room"), new Cfr("C1", "S1", "Room renamed", true, false, @"\\s1\room") };

            Assert.Single(cfrs.Distinct());
        }
    }
}
