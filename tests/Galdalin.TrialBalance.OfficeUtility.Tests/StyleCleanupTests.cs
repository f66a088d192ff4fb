using System;
using System.Text;
using Galdalin.TrialBalance.OfficeUtility;
using Microsoft.Office.Interop.Excel;
using Xunit;

namespace Galdalin.TrialBalance.OfficeUtility.Tests
{
    public class StyleCleanupTests
    {
        /// <summary>A named custom style; only the name is read by clCellSTYLE.</summary>
        class NamedStyle : Style
        {
            public NamedStyle(string name) { Name = name; }
            public string Name { get; }
            public bool BuiltIn => false;
            public string NumberFormat => "General";
            public string Value => Name;
            public Borders Borders => null;
            public Interior Interior => null;
            public Font Font => null;
            public object HorizontalAlignment => null;
            public object VerticalAlignment => null;
            public object WrapText => null;
            public object ShrinkToFit => null;
            public object Orientation => null;
            public bool AddIndent => false;
            public object IndentLevel => null;
            public bool Locked => true;
            public bool FormulaHidden => false;
            public object Delete() => null;
        }

        static clCellSTYLE Holder(string attributes, string styleName)
        {
            return new clCellSTYLE { CellAttributes = new StringBuilder(attributes), CellSTYLE = new NamedStyle(styleName) };
        }

        // A style is merged into a kept one only when their formats match and they are two different styles.
        [Theory]
        [InlineData("1,2,Arial,10", "Style 1", "1,2,Arial,10", "Style 2", true)]
        [InlineData("1,2,Arial,10", "Style 1", "1,2,Arial,10", "Style 1", false)]
        [InlineData("1,2,Arial,10", "Style 1", "1,2,Arial,12", "Style 2", false)]
        public void DuplicateStyleIsSameFormatUnderAnotherName(string attributes, string name, string otherAttributes, string otherName, bool duplicate)
        {
            Assert.Equal(duplicate, Holder(attributes, name).Equals(Holder(otherAttributes, otherName)));
        }

        // Checking a workbook needs a running Excel that has it open; without one the cleanup stops with its own error.
        [Fact]
        public void CleanUpStylesWithoutRunningExcelFailsWithItsError()
        {
            var utility = new ExcelUtility();
            utility.SetWPInfo(false, false);

            var ex = Assert.ThrowsAny<Exception>(() => utility.CleanUpStyles("Book1.xls"));
            Assert.StartsWith("ERROR CleanUpStyles: ", ex.Message);
        }
    }
}
