using System.Collections.Specialized;
using System.Linq;
using System.Reflection;
using Galdalin.TrialBalance.LegacyReports;
using Galdalin.TrialBalance.LegacyReports.Helpers;
using Microsoft.Office.Interop.Excel;
using Xunit;

namespace Galdalin.TrialBalance.LegacyReports.Tests
{
    public class LegacyReportsTests
    {
        // The reports address the sheet's columns by letter when they build ranges such as "C14:C20".
        [Theory]
        [InlineData(1, "A")]
        [InlineData(26, "Z")]
        [InlineData(27, "AA")]
        [InlineData(52, "AZ")]
        [InlineData(53, "BA")]
        [InlineData(256, "IV")]
        public void NumToXlLetter_GivesTheColumnLetters(int column, string letters)
        {
            Assert.Equal(letters, LegacyReportsStaticFunctions.NumToXlLetter(column));
        }

        // The number of formula parameters is the count of separators: commas and closing parentheses.
        [Fact]
        public void MaxFormulaPara_CountsCommasAndClosingParentheses()
        {
            Assert.Equal(3, LegacyReportsStaticFunctions.MaxFormulaPara("SUM(A1,B1)+ABS(C1)"));
            Assert.Equal(0, LegacyReportsStaticFunctions.MaxFormulaPara(string.Empty));
        }

        // A workpaper code picks the report's sheet kind; only the exact code matches, the empty code is none, and
        // anything else is taken as the default detail lead sheet.
        [Fact]
        public void GetSheetType_MapsWorkpaperCodes()
        {
            Assert.Equal(SheetType.SACLS, SheetTypeHelper.GetSheetType("SACLS"));
            Assert.Equal(SheetType.CAOGL, SheetTypeHelper.GetSheetType("CAOGL"));
            Assert.Equal(SheetType.NONE, SheetTypeHelper.GetSheetType(string.Empty));
            Assert.Equal(SheetType.DAOLS, SheetTypeHelper.GetSheetType("sacls"));
            Assert.Equal(SheetType.DAOLS, SheetTypeHelper.GetSheetType(null));
        }

        // The journal entry report stores the chosen journal entry type in the workbook; -1 (none chosen) leaves the
        // workbook untouched, so no workbook is even needed.
        [Fact]
        public void SaveJEType_WritesNothingWhenNoTypeIsChosen()
        {
            JEReportHelper.SaveJEType(-1, null);
        }

        // The reports take their group list from the pivot field's items: each entry is the item's name, in pivot order.
        [Fact]
        public void PivotItemsToCollection_TakesTheItemNames()
        {
            var toCollection = typeof(LegacyReportsStaticFunctions).GetMethod("PivotItemsToCollection", BindingFlags.NonPublic | BindingFlags.Static);
            var groups = (OrderedDictionary)toCollection.Invoke(null, new object[] { new FakePivotItems("100", "200") });
            Assert.Equal(new[] { "100", "200" }, groups.Values.Cast<string>());
        }

        private sealed class FakePivotItems : PivotItems
        {
            private readonly string[] _names;
            public FakePivotItems(params string[] names) { _names = names; }
            public int Count => _names.Length;
            public object Item(object Index) => new FakePivotItem { Name = _names[(int)Index - 1] };
        }

        private sealed class FakePivotItem : PivotItem
        {
            public string Name { get; set; }
            public dynamic Value { get; set; }
            public bool Visible { get; set; }
        }
    }
}
