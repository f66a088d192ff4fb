using System.Data;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Galdalin.TrialBalance.Reports.CommonLibrary;
using Xunit;

namespace Galdalin.TrialBalance.Reports.CommonLibrary.Tests
{
    public class ReportsCommonLibraryTests
    {
        // The report package job: report XML is compressed and Base64-encoded for the package, and decoding and
        // decompressing gives the same XML back.
        [Fact]
        public void ReportXml_SurvivesThePackageEncodingRoundTrip()
        {
            var report = new XElement("report", new XAttribute("name", "Balance sheet"),
                Enumerable.Range(1, 2000).Select(i => new XElement("row", new XAttribute("id", i), "Account " + i)));

            var compressed = new MemoryStream();
            XmlLinqHelper.CompressXElement(report, compressed);
            compressed.Position = 0;
            var encoded = new MemoryStream();
            Base64Helper.EncodeLargeStream(compressed, encoded);

            encoded.Position = 0;
            var decoded = new MemoryStream();
            Base64Helper.DecodeStream(encoded, decoded);
            decoded.Position = 0;
            var xml = new MemoryStream();
            CompressionHelper.Decompress(decoded, xml);
            xml.Position = 0;

            Assert.True(XNode.DeepEquals(report, XElement.Load(xml)));
        }

        private static DataSet Accounts(params object[][] rows)
        {
            var table = new DataTable("Accounts");
            table.Columns.Add("id");
            table.Columns.Add("number");
            table.Columns.Add("name");
            table.Columns.Add("balance");
            foreach (var row in rows)
            {
                table.Rows.Add(row);
            }
            var set = new DataSet();
            set.Tables.Add(table);
            return set;
        }

        // Only rows of the changed set with no full match in the original count: an edited cell or a new row does,
        // a removed row alone does not.
        [Fact]
        public void ChangeSet_HoldsOnlyEditedAndNewRows()
        {
            var helper = new DataSetHelper();
            var original = Accounts(new object[] { "1", "100", "Cash", "10" }, new object[] { "2", "200", "Bank", "20" });
            var edited = Accounts(new object[] { "1", "100", "Cash", "10" }, new object[] { "2", "200", "Bank", "25" }, new object[] { "3", "300", "Loan", "5" });
            var removedOnly = Accounts(new object[] { "1", "100", "Cash", "10" });

            DataTable changes = helper.GetChangeSet(original, edited).Tables[0];

            Assert.Equal(new[] { "2", "3" }, changes.Rows.Cast<DataRow>().Select(r => (string)r["id"]));
            Assert.True(helper.HasChanges(original, edited));
            Assert.False(helper.HasChanges(original, removedOnly));
            Assert.False(helper.HasChanges(original, Accounts(new object[] { "2", "200", "Bank", "20" }, new object[] { "1", "100", "Cash", "10" })));
        }

        // Trial balance reports and consolidated reports are reports whatever the case of the type; other workpaper
        // types and a missing type are not.
        [Theory]
        [InlineData("TBReport", true)]
        [InlineData("consolidatedreport", true)]
        [InlineData("Workpaper", false)]
        [InlineData(null, false)]
        public void IsReport_ByWorkpaperType(string wpType, bool expected)
        {
            Assert.Equal(expected, CommonFunctions.IsReport(wpType));
        }
    }
}
