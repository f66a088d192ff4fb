using System;
using System.Xml.Linq;
using Xunit;

namespace Galdalin.TrialBalance.Reports.ExcelWorkpaperManager.Tests
{
    public class ParameterHelperTests
    {
        [Fact]
        public void ReportParametersTakeTheDefinitionsVersion()
        {
            var definition = new XElement("reportDefinition", new XAttribute("version", "7.5"));
            var fresh = new XElement("report");
            var stale = new XElement("report", new XAttribute("version", "6.1"));

            // The definition's version is written over any version already on the report: 6.1
            // becomes 7.5.
            ParameterHelper.SetVersionInfo(fresh, definition);
            ParameterHelper.SetVersionInfo(stale, definition);

            Assert.Equal("7.5", fresh.Attribute("version").Value);
            Assert.Equal("7.5", stale.Attribute("version").Value);
            // A definition without a version attribute throws NullReferenceException.
            Assert.Throws<NullReferenceException>(() => ParameterHelper.SetVersionInfo(new XElement("report"), new XElement("reportDefinition")));
        }
    }
}
