using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Galdalin.TrialBalance.Reports.Engine;
using Xunit;

namespace Galdalin.TrialBalance.Reports.Engine.Tests
{
    // The parameter sheet: each report's parameter XML is written into cells and read back from them.
    class SheetWriter : ParameterSheetWriter
    {
        /// <summary>
        /// Exposes the protected writer so its cells can be checked without a workbook.
        /// </summary>
        public List<List<string>> Write(List<XElement> reports) { return MakeCellsForAllReports(reports); }
    }

    class SheetReader : ParameterSheetReader
    {
        readonly List<List<string>> cells;
        public SheetReader(List<List<string>> cells) { this.cells = cells; }
        /// <summary>
        /// Hands back the given cells in place of reading a sheet.
        /// </summary>
        protected override List<List<string>> ReadCellsForAllReports() { return cells; }
    }

    public class ParameterSheetTests
    {
        [Fact]
        public void ParametersWrittenToCellsReadBackUnchanged()
        {
            // Long enough to be cut into several 16384-character shards, with spaces in the values.
            var report = new XElement("report", new XAttribute("name", "TB Report"),
                new XElement("parameters",
                    Enumerable.Range(0, 2000).Select(i => new XElement("parameter",
                        new XAttribute("name", "p" + i), new XAttribute("value", "value with spaces " + i)))));

            var cells = new SheetWriter().Write(new List<XElement> { report });

            // One cell list per report: the "S" marker first, then the shards.
            Assert.Single(cells);
            Assert.Equal("S", cells[0][0]);
            Assert.True(cells[0].Count > 3);
            Assert.All(cells[0].Skip(1), c => Assert.True(c.Length <= 16384));
            // No shard holds a space, though the values do.
            Assert.All(cells[0].Skip(1), c => Assert.DoesNotContain(" ", c));

            var read = new SheetReader(cells).ReadParametersForAllReports();
            // DeepEquals compares names, attributes and values, so spaces and order survive the
            // round trip.
            Assert.True(XNode.DeepEquals(report, read.Single()));
        }

        [Fact]
        public void OldFormatFragmentsAreRoutedToTheirParameters()
        {
            // No "S" marker: the first cell is the report, and each later fragment goes by its
            // kind: fund to Funds, col to usercolumns, col with IsSelectedColumnList to
            // selectedbalancetypelist; others are dropped.
            var cells = new List<string>
            {
                "<report><parameters><parameter name=\"Funds\" /><parameter name=\"usercolumns\" /><parameter name=\"selectedbalancetypelist\" /></parameters></report>",
                "<fund fundtypeintid=\"1\" />",
                "<col balancetypeintid=\"2\" />",
                "<col balancetypeintid=\"3\" IsSelectedColumnList=\"1\" />",
                "<other />"
            };

            XElement read = new SheetReader(new List<List<string>> { cells }).ReadParametersForAllReports().Single();

            Assert.Equal("1", ParameterXmlHelper.GetFirstParameterElementByName(read, "Funds").Elements().Single().Attribute("fundtypeintid").Value);
            Assert.Equal("2", ParameterXmlHelper.GetFirstParameterElementByName(read, "usercolumns").Elements().Single().Attribute("balancetypeintid").Value);
            Assert.Equal("3", ParameterXmlHelper.GetFirstParameterElementByName(read, "selectedbalancetypelist").Elements().Single().Attribute("balancetypeintid").Value);
            Assert.Empty(read.Descendants("other"));
        }

        [Fact]
        public void OldFormatReportWithoutParametersIsReadAsItIs()
        {
            // With no parameters element the fund fragment has nowhere to go; the report comes
            // back with its name.
            var cells = new List<string> { "<report name=\"TB\" />", "<fund fundtypeintid=\"1\" />" };

            XElement read = new SheetReader(new List<List<string>> { cells }).ReadParametersForAllReports().Single();

            Assert.Null(ParameterXmlHelper.GetFirstParameterElementByName(read, "Funds"));
            Assert.Equal("TB", read.Attribute("name").Value);
        }
    }

    public class ExpressionTests
    {
        [Theory]
        [InlineData("5", "PREPEND=(|APPEND=)", null, "(5)")]
        [InlineData("Total %1 and %2", "APPEND=.", "A,B", "Total A and B.")]
        public void OperatorsApplyInOrderAndFillPlaceholders(string left, string op, string exprs, string expected)
        {
            var operatorExpressions = exprs == null ? null : exprs.Split(',').ToList();
            // Worked: "5" PREPEND "(" then APPEND ")" gives "(5)"; %1 and %2 take A and B before
            // "." is appended.
            Assert.Equal(expected, new ReportEngine().EvaluateOperator(left, "", op, operatorExpressions, null, null));
        }

        [Theory]
        [InlineData("NUMBER[abc]==NUMBER[ABC]", true)]
        [InlineData("NUMBER[abc]==NUMBER[abd]", false)]
        [InlineData("NUMBER[abc]!=NUMBER[ABC]", false)]
        public void ConditionsCompareBothSidesIgnoringCase(string condition, bool expected)
        {
            // abc and ABC compare equal, so == holds and != does not.
            Assert.Equal(expected, new ReportEngine().EvaluateCondition(condition, null, null));
        }

        [Fact]
        public void AnOrConditionHoldsWhenItsSecondPartHolds()
        {
            // The first part is false and the second true, so the whole holds.
            Assert.True(new ReportEngine().EvaluateConditionExpression("NUMBER[abc]==NUMBER[abd] || NUMBER[abc]==NUMBER[abc]", null, null));
        }
    }

    public class ReportInstanceTests
    {
        [Fact]
        public void NewInstanceHasTheOutputSkeletonAndReadsBackItsBody()
        {
            var instance = new ReportInstanceXML();
            XElement doc = instance.ReportInstanceDoc;

            Assert.Equal("reportOutput", doc.Name.LocalName);
            Assert.NotNull(doc.Element("layout").Element("reportHeader").Element("columns"));
            Assert.NotNull(doc.Element("layout").Element("reportBody").Element("rows"));
            Assert.NotNull(doc.Element("data"));

            // The string constructor parses the ToString output back.
            var parsed = new ReportInstanceXML(doc.ToString());
            Assert.Equal("reportBody", parsed.LayoutBodyPart.Name.LocalName);
        }
    }
}
