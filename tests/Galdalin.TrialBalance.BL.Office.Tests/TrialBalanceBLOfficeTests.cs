using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using Galdalin.TrialBalance.BL.Office.Excel;
using Galdalin.TrialBalance.BL.Enums;
using Galdalin.TrialBalance.BL.Office.OpenXml;
using Galdalin.TrialBalance.BL.Office.Reports;
using XlClipboardFormat = Microsoft.Office.Interop.Excel.XlClipboardFormat;
using Microsoft.Office.Core;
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
    
        // Office's custom property collection as a document holds it: 1-based, by number or by name.
        private class Properties : DocumentProperties
        {
            public readonly List<Property> Items = new List<Property>();
            public int Count => Items.Count;
            public DocumentProperty this[object index] => index is int i ? Items[i - 1] : Items.First(p => p.Name == (string)index);
            public DocumentProperty Add(string name, bool link, object type, object value, object source)
            {
                var p = new Property(this) { Name = name, Value = value };
                Items.Add(p);
                return p;
            }
            public IEnumerator GetEnumerator() => Items.ToList().GetEnumerator();
        }

        private class Property : DocumentProperty
        {
            private readonly Properties _owner;
            public Property(Properties owner) { _owner = owner; }
            public string Name { get; set; }
            public object Value { get; set; }
            public MsoDocProperties Type { get; set; }
            public void Delete() => _owner.Items.Remove(this);
        }

        [Fact]
        public void CustomProperties_AreReadByNameIgnoringCase_AndClearedExceptTheVersion()
        {
            var props = new Properties();
            foreach (var name in new[] { "TBGUID", "Version", "PRF", "Workpaper Type" })
                props.Add(name, false, null, name + "-value", null);

            object value = "unchanged";
            Assert.False(InteropCDPHelper.GetCDP(props, "missing", ref value));
            Assert.Equal("unchanged", value);
            Assert.True(InteropCDPHelper.GetCDP(props, "workpaper type", ref value));
            Assert.Equal("Workpaper Type-value", value);

            InteropCDPHelper.RemoveAllCustomPropertiesExceptVersion(props);
            Assert.Equal(new[] { "Version" }, props.Items.Select(p => p.Name));
        }

        [Fact]
        public void AClosingBalanceColumn_GetsTheAmountFormatOfAPeriodColumn_NotText()
        {
            var formatOf = new Func<BalanceTypeCategory, string>(category =>
            {
                var range = new StandIn(typeof(Microsoft.Office.Interop.Excel.Range));
                range.OnCall = (name, args) => name == "get_Item" ? range.GetTransparentProxy() : null;
                range.Values["Cells"] = range.GetTransparentProxy();
                var sheet = new StandIn(typeof(Microsoft.Office.Interop.Excel._Worksheet));
                sheet.Values["Range"] = range.GetTransparentProxy();
                sheet.Values["Cells"] = range.GetTransparentProxy();
                typeof(TrialBalanceWorkbook).GetMethod("RefreshFormatColumnNumberFormat", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(new TrialBalanceWorkbook(null), new object[] { sheet.GetTransparentProxy(), 7, category, VarianceType.NoVariance });
                return range.Calls.Last(c => c.StartsWith("set_NumberFormat"));
            });

            Assert.NotEqual("set_NumberFormat(@)", formatOf(BalanceTypeCategory.Closing));
            Assert.Equal(formatOf(BalanceTypeCategory.Period), formatOf(BalanceTypeCategory.Closing));
        }

        [Fact]
        public void PublisherLog_AppendsOneLinePerPublishedCopy()
        {
            var dir = Path.Combine(Path.GetTempPath(), "publog-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            try
            {
                WorkpaperPublisherLog.WriteLogFile("first.xls", dir, "alice");
                WorkpaperPublisherLog.WriteLogFile("second.doc", dir, "bob");

                var lines = File.ReadAllLines(Path.Combine(dir, "PUBLOG.TXT"));
                Assert.Equal(2, lines.Length);
                Assert.StartsWith("Save as [first.xls], on ", lines[0]);
                Assert.EndsWith(", by alice", lines[0]);
                Assert.StartsWith("Save as [second.doc], on ", lines[1]);
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }
    }
}
