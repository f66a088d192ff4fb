using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using Galdalin.TrialBalance.Reports.Engine.Excel;
using Xunit;

namespace Galdalin.TrialBalance.Reports.Engine.Excel.Tests
{
    public class OpenXMLRenderTests
    {
        private static string NewWorkbook()
        {
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".xlsx");
            using (var doc = SpreadsheetDocument.Create(path, SpreadsheetDocumentType.Workbook))
            {
                WorkbookPart wbPart = doc.AddWorkbookPart();
                wbPart.Workbook = new Workbook();
                WorksheetPart sheetPart = wbPart.AddNewPart<WorksheetPart>();
                sheetPart.Worksheet = new Worksheet(new SheetData());
                wbPart.Workbook.AppendChild(new Sheets(new Sheet { Id = wbPart.GetIdOfPart(sheetPart), SheetId = 1, Name = "Report" }));
                wbPart.Workbook.Save();
            }
            return path;
        }

        [Fact]
        public void ReportXmlIsStoredInTheWorkbookAndFoundAgain()
        {
            string path = NewWorkbook();
            try
            {
                var report = new XElement("report", new XAttribute("name", "Balance sheet"),
                    new XElement("layout", new XElement("reportBody")));

#pragma warning disable 618
                OpenXMLRender.AddCustomXML(path, report);
                string stored = OpenXMLRender.GetCustomXmlPart(path);
#pragma warning restore 618

                Assert.NotNull(stored);
                Assert.Contains(OpenXMLRender.RootElementName, stored);
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Theory]
        [InlineData("PDIFF(A1<>B1)", true)]
        [InlineData("DDIFF(A1<>)", false)]
        [InlineData("(<>B1)", false)]
        [InlineData("SUM(A1:A4)", true)]
        [InlineData("()", false)]
        public void OnlyFunctionsWithBothOperandsAreValid(string cellValue, bool valid)
        {
            Assert.Equal(valid, new OpenXMLRender().checkValidFunction(cellValue));
        }

        [Fact]
        public void AnEmptyReportIsMadeFromTheShippedTemplateWithItsParametersOnTheParameterSheet()
        {
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".xlsx");
            try
            {
                new OpenXMLRender().RenderEmptyWorkpaper(path, new XElement("ReportParams", new XElement("ReportName", "Balance sheet")), null);

                using (var doc = SpreadsheetDocument.Open(path, false))
                {
                    var parameters = (WorksheetPart)doc.WorkbookPart.GetPartById(doc.WorkbookPart.Workbook.Descendants<Sheet>().Single(x => x.Name == "Parameters").Id);
                    Assert.NotEmpty(parameters.Worksheet.Descendants<Row>());
                    Assert.Contains(doc.WorkbookPart.Workbook.Descendants<Sheet>(), x => x.Name == "Report");
                }
            }
            finally
            {
                File.Delete(path);
            }
        }
    }
}
