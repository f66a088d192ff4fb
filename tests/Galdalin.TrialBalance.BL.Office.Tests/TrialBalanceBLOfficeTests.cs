using System;
using System.IO;
using System.Linq;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using Galdalin.TrialBalance.BL.Office.Excel;
using Galdalin.TrialBalance.BL.Office.OpenXml;
using XlClipboardFormat = Microsoft.Office.Interop.Excel.XlClipboardFormat;
using Xunit;

namespace Galdalin.TrialBalance.BL.Office.Tests
{
    public class TrialBalanceBLOfficeTests
    {
        private static void CreateWorkbook(string path)
        {
            using (var doc = SpreadsheetDocument.Create(path, SpreadsheetDocumentType.Workbook))
            {
                var workbookPart = doc.AddWorkbookPart();
                var sheetPart = workbookPart.AddNewPart<WorksheetPart>();
                sheetPart.Worksheet = new Worksheet(new SheetData(
                    new Row(new Cell { CellReference = "A1", CellValue = new CellValue("5"), DataType = CellValues.Number }) { RowIndex = 1 },
                    new Row(new Cell { CellReference = "A2", CellFormula = new CellFormula("A1*2"), CellValue = new CellValue("10") }) { RowIndex = 2 }));
                workbookPart.Workbook = new Workbook(
                    new Sheets(new Sheet { Id = workbookPart.GetIdOfPart(sheetPart), SheetId = 1, Name = "TB" }),
                    new CalculationProperties { CalculationId = 191029 });
            }
        }

        [Fact]
        public void Refresh_OfAWorkpaperWithoutTbLinks_KeepsItsFormulasAndMakesExcelRecalculateOnLoad()
        {
            var path = Path.Combine(Path.GetTempPath(), "tbrefresh-" + Guid.NewGuid().ToString("N") + ".xlsx");
            try
            {
                CreateWorkbook(path);

                new OpenXmlExcelRefresher().Refresh(null, null, path);

                using (var doc = SpreadsheetDocument.Open(path, false))
                {
                    var calc = doc.WorkbookPart.Workbook.CalculationProperties;
                    Assert.True(calc.ForceFullCalculation.Value);
                    Assert.True(calc.FullCalculationOnLoad.Value);
                    Assert.Equal("A1*2", doc.WorkbookPart.WorksheetParts.Single().Worksheet.Descendants<CellFormula>().Single().Text);
                }
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void ClipboardFormats_AreMatchedAsExcelsDoubles_AnythingElseThrows()
        {
            Assert.True(ExcelClipboardFormats.ContainsFormat(new object[] { 5.0, 0.0 }, XlClipboardFormat.xlClipboardFormatText));
            Assert.False(ExcelClipboardFormats.ContainsFormat(new object[] { 5.0 }, XlClipboardFormat.xlClipboardFormatText));
            Assert.False(ExcelClipboardFormats.ContainsFormat(null, XlClipboardFormat.xlClipboardFormatText));
            Assert.Throws<InvalidCastException>(() => ExcelClipboardFormats.ContainsFormat(new object[] { 0 }, XlClipboardFormat.xlClipboardFormatText));
        }
    }
}
