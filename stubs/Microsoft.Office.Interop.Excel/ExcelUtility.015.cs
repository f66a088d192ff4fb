// Stands in for Microsoft.Office.Interop.Excel.dll (Excel's primary interop assembly): the application, workbook,
// worksheet, range and style members that part 015 (Galdalin.TrialBalance.OfficeUtility, ExcelUtility) calls to
// count, merge and delete cell styles. Excel does not run here, so nothing implements them.
using System.Collections;

namespace Microsoft.Office.Interop.Excel
{
    public partial interface _Application
    {
        string Version { get; }
        Workbooks Workbooks { get; }
    }

    public partial interface Application : _Application
    {
    }

    public interface Workbooks : IEnumerable
    {
    }

    public partial interface Workbook
    {
        Application Application { get; }
        string FullName { get; }
        string Name { get; }
        Sheets Worksheets { get; }
        Styles Styles { get; }
    }

    public interface Sheets : IEnumerable
    {
    }

    public partial interface Worksheet
    {
        Range UsedRange { get; }
    }

    public interface Range
    {
        int Count { get; }
        Range Cells { get; }
        Range this[object RowIndex, object ColumnIndex] { get; }
        object Style { get; set; }
        object get_Value(object RangeValueDataType);
    }

    public interface Styles : IEnumerable
    {
        int Count { get; }
    }

    public interface Style
    {
        string Name { get; }
        bool BuiltIn { get; }
        string NumberFormat { get; }
        string Value { get; }
        Borders Borders { get; }
        Interior Interior { get; }
        Font Font { get; }
        object HorizontalAlignment { get; }
        object VerticalAlignment { get; }
        object WrapText { get; }
        object ShrinkToFit { get; }
        object Orientation { get; }
        bool AddIndent { get; }
        object IndentLevel { get; }
        bool Locked { get; }
        bool FormulaHidden { get; }
        object Delete();
    }

    public interface Borders
    {
        Border this[XlBordersIndex Index] { get; }
    }

    public interface Border
    {
        object LineStyle { get; }
        object Weight { get; }
        object Color { get; }
    }

    public interface Interior
    {
        object Color { get; }
        object Pattern { get; }
        object PatternColor { get; }
    }

    public interface Font
    {
        object Name { get; }
        object Bold { get; }
        object Italic { get; }
        object Underline { get; }
        object Color { get; }
        object Strikethrough { get; }
        object Superscript { get; }
        object Subscript { get; }
        object Size { get; }
    }

    public enum XlBordersIndex
    {
        xlDiagonalDown = 5,
        xlDiagonalUp = 6,
        xlEdgeLeft = 7,
        xlEdgeTop = 8,
        xlEdgeBottom = 9,
        xlEdgeRight = 10,
        xlInsideVertical = 11,
        xlInsideHorizontal = 12
    }
}
