using System;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml.Linq;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using Galdalin.TrialBalance.Reports.CommonLibrary;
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
            // A report as the engine (072) outputs it: named after its parameters, one body row tagged "Cash".
        private static XElement ReportOutput(string name)
        {
            XElement output = new ReportInstanceXML().ReportInstanceDoc;
            output.Add(new XAttribute("name", name));
            output.Element("layout").Element("reportBody").Element("rows").Add(new XElement("row", new XAttribute("tag", "Cash")));
            return output;
        }

        private static XElement Parameters(string name)
        {
            return new XElement("report", new XAttribute("name", name), new XAttribute("type", "TBView"), new XElement("parameters"));
        }

        private static string RenderedRowTag(string path, string sheetName)
        {
            using (var doc = SpreadsheetDocument.Open(path, false))
            {
                var sheet = (WorksheetPart)doc.WorkbookPart.GetPartById(doc.WorkbookPart.Workbook.Descendants<Sheet>().Single(x => x.Name == sheetName).Id);
                Assert.Contains(doc.WorkbookPart.WorkbookStylesPart.Stylesheet.NumberingFormats.Elements<NumberingFormat>(), f => f.NumberFormatId.Value == 49);
                return sheet.Worksheet.Descendants<Cell>().Single(c => c.CellReference == "A1").InnerText;
            }
        }

        // 034 renders a TB report into the "Report" template, and a TB view's five reports into the "TBViewWorkPaper"
        // template's sheets by name; both add the TB number formats to the template's list first (a failure shows a box).
        [Fact]
        public void TBReportsAndViewsAreRenderedIntoTheShippedTemplates()
        {
            string report = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".xlsx");
            string view = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".xlsx");
            var closer = new Timer { Interval = 200 };
            closer.Tick += (s, e) => { foreach (Form f in Application.OpenForms.Cast<Form>().ToList()) f.Close(); };
            closer.Start();
            try
            {
                new OpenXMLRender().RenderReport(report, null, ReportOutput("TB Report"), Parameters("TB Report"));
                new OpenXMLRender().RenderWorkpaper(view, null, new List<XElement> { ReportOutput("Fund Group Summary") }, new List<XElement> { Parameters("Fund Group Summary") });

                Assert.Equal("Cash", RenderedRowTag(report, "TB Report"));
                Assert.Equal("Cash", RenderedRowTag(view, "Fund Group Summary"));
            }
            finally
            {
                closer.Stop();
                File.Delete(report);
                File.Delete(view);
            }
        }

        // A temp workpaper records where the rows customized outside the report land, after its rendered rows.
        [Fact]
        public void TempWorkpaperRecordsWhereOutsideRowCustomizationsGo()
        {
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".xlsx");
            var note = new UserCustomizationInterop { ColumnIndex = 3 };
            try
            {
                new OpenXMLRender().CreateTempWorkpaper(path, "TB Report", Parameters("TB Report"), ReportOutput("TB Report"), null, null,
                    new Dictionary<int, List<UserCustomizationInterop>> { { 0, new List<UserCustomizationInterop> { note } } });

                Assert.Equal(2, note.TranferRowIndex);
                Assert.Equal(3, note.TranferCellIndex);
            }
            finally
            {
                File.Delete(path);
            }
        }
    }
}
