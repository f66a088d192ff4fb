using System;
using Galdalin.TrialBalance.AccessDAL;
using Xunit;

namespace Galdalin.TrialBalance.AccessDAL.Tests
{
    public class AccessDALTests
    {
        [Theory]
        [InlineData(@"C:\Data")]
        [InlineData(@"C:\Data\")]
        public void DataSourceIsThePathWithOneBackslashBeforeTheFile(string path)
        {
            // With or without a trailing backslash the data source gets exactly one separator:
            // C:\Data + tb.mdb gives C:\Data\tb.mdb.
            var dal = new Galdalin.TrialBalance.AccessDAL.AccessDAL("tb.mdb", path);
            Assert.StartsWith("Provider=Microsoft.Jet.OLEDB.4.0;", dal.ConnectionString);
            Assert.EndsWith(@";Data Source=C:\Data\tb.mdb", dal.ConnectionString);
        }

        [Theory]
        [InlineData(null, @"C:\Data")]
        [InlineData("tb.mdb", null)]
        [InlineData("", @"C:\Data")]
        [InlineData("tb.mdb", "")]
        public void FileAndPathAreRequired(string name, string path)
        {
            // Null or empty for either argument is rejected at construction, before any connection
            // is attempted.
            var ex = Assert.Throws<Exception>(() => new Galdalin.TrialBalance.AccessDAL.AccessDAL(name, path));
            Assert.Equal("ERROR GetConnectionString: Require Access File and Path not provided.", ex.Message);
        }

        [Fact]
        public void ReadsNeedAConnectionFirstAndATableName()
        {
            // No connection is opened here, so every read below must fail first on the missing
            // connection.
            var dal = new Galdalin.TrialBalance.AccessDAL.AccessDAL("tb.mdb", @"C:\Data");
            Assert.Equal("Access connection object not established.", Assert.Throws<Exception>(() => dal.GetVendorType()).Message);
            Assert.Equal("Access connection object not established.", Assert.Throws<Exception>(() => dal.GetTable("TBType")).Message);
            // IsTableExists prefixes its method name to the same message.
            Assert.Equal("ERROR IsTableExists: Access connection object not established.", Assert.Throws<Exception>(() => dal.IsTableExists("TBType")).Message);
            // The filtered read checks its arguments only.
            Assert.Equal("ERROR GetTable: null/empty string value provided for required string parameters.",
                Assert.Throws<Exception>(() => dal.GetTable("TBType", "", "UID")).Message);
            // Closing what was never opened is allowed.
            dal.dbClose();
        }
    }
}
