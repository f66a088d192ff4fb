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

    public partial interface Workbooks : IEnumerable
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

    public partial interface Sheets : IEnumerable
    {
    }

    public partial interface Worksheet
    {
        Range UsedRange { get; }
    }

    public partial interface Range
    {
        int Count { get; }
        Range Cells { get; }
        dynamic this[object RowIndex, object ColumnIndex] { get; set; }
        object Style { get; set; }
        object get_Value([System.Runtime.InteropServices.Optional] object RangeValueDataType);
    }

    /// <summary>
    /// Unlike Excel's Styles, this declares no indexer, Add or Merge, so a style can be reached
    /// here only by enumerating.
    /// </summary>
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

    public partial interface Borders
    {
        Border this[XlBordersIndex Index] { get; }
    }

    public partial interface Border
    {
        object LineStyle { get; set; }
        object Weight { get; set; }
        object Color { get; set; }
    }

    public partial interface Interior
    {
        object Color { get; set; }
        object Pattern { get; set; }
        object PatternColor { get; }
    }

    public partial interface Font
    {
        dynamic Name { get; set; }
        object Bold { get; set; }
        object Italic { get; set; }
        dynamic Underline { get; set; }
        object Color { get; set; }
        object Strikethrough { get; set; }
        object Superscript { get; set; }
        object Subscript { get; set; }
        object Size { get; set; }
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
