using System.Data;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using Galdalin.KnowledgeCoach.OpenXmlAPI;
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

        // Only rows of the changed set with no full match in the original are in the change set: an edited cell or a
        // new row is; a removed row alone is no row of the change set, yet it is a change.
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
            Assert.True(helper.HasChanges(original, removedOnly));
            Assert.False(helper.HasChanges(original, Accounts(new object[] { "2", "200", "Bank", "20" }, new object[] { "1", "100", "Cash", "10" })));
        }

        // The merge for saving tags an edited row "M" with its edited values, a new row "A" and a removed row "D".
        [Fact]
        public void Merge_TagsEditedRowWithItsNewValues()
        {
            var original = Accounts(new object[] { "1", "100", "Cash", "10" }, new object[] { "2", "200", "Bank", "20" });
            var changed = Accounts(new object[] { "2", "200", "Bank", "25" }, new object[] { "3", "300", "Loan", "5" });

            var merged = new DataSetHelper().MergeDataSet(original, changed).Tables[0].Rows.Cast<DataRow>()
                .ToDictionary(r => (string)r["id"], r => (string)r["ChangeType"] + ":" + r["balance"]);

            Assert.Equal("D:10", merged["1"]);
            Assert.Equal("M:25", merged["2"]);
            Assert.Equal("A:5", merged["3"]);
            Assert.Equal(3, merged.Count);
        }

        // A double custom property is stored as an xsd float with a point, whatever the regional settings.
        [Fact]
        public void DoubleCustomProperty_IsStoredCultureFree()
        {
            var culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
            try
            {
                using (var document = SpreadsheetDocument.Create(new MemoryStream(), SpreadsheetDocumentType.Workbook))
                {
                    CommonFunctions.SetCustomProperty("Rate", 1.5, PropertyTypes.NumberDouble, document);
                    Assert.Equal("1.5", CommonFunctions.GetCustomProperty("Rate", PropertyTypes.NumberDouble, document));
                }
            }
            finally
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        // The parent tag of a path is every segment but the last and the sibling tag every segment but the last two,
        // even where the last segments' text occurs inside earlier segments.
        [Theory]
        [InlineData("A|B|C", "C", "A|B", "A")]
        [InlineData("Cash|Assets|Cash", "Cash", "Cash|Assets", "Cash")]
        [InlineData("Bank A|Bank|A", "A", "Bank A|Bank", "Bank A")]
        public void TagInterpreter_SplitsThePath(string fullTag, string tag, string childTag, string siblingTag)
        {
            var interpreter = new TagInterpreter(fullTag);
            Assert.Equal(tag, interpreter.Tag);
            Assert.Equal(childTag, interpreter.ChildTag);
            Assert.Equal(siblingTag, interpreter.SiblingTag);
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
