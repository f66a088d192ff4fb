// Stands in for more of Excel's interop (Microsoft.Office.Interop.Excel): the enums, application, range, sheet,
// window, pivot and page-setup members the legacy trial balance reports (103) call. Numbers are Excel's own.
// Excel does not run here: nothing implements the interfaces. Range's default member (_Default/Default/get__Default)
// and the indexed properties (Range[...], Offset[...]) are what the migrated code calls them by.
using System.Collections;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Excel
{
    public enum XlSummaryRow { xlSummaryAbove = 0, xlSummaryBelow = 1 }
    public enum XlFindLookIn { xlFormulas = -4123, xlComments = -4144, xlValues = -4163 }
    public enum XlLookAt { xlWhole = 1, xlPart = 2 }
    public enum XlSearchOrder { xlByRows = 1, xlByColumns = 2 }
    public enum XlAutoFillType { xlFillDefault = 0, xlFillCopy = 1, xlFillSeries = 2, xlFillFormats = 3, xlFillValues = 4 }
    public enum XlLineStyle { xlContinuous = 1, xlDouble = -4119, xlLineStyleNone = -4142 }
    public enum XlBorderWeight { xlThin = 2, xlThick = 4 }
    public enum XlVAlign { xlVAlignCenter = -4108 }
    public enum XlInsertShiftDirection { xlShiftDown = -4121, xlShiftToRight = -4161 }
    public enum XlDeleteShiftDirection { xlShiftToLeft = -4159, xlShiftUp = -4162 }
    public enum XlSortOrder { xlAscending = 1 }
    public enum XlSortDataOption { xlSortNormal = 0 }
    public enum XlSortOrientation { xlSortColumns = 1 }
    public enum XlSortMethod { xlPinYin = 1 }
    public enum XlYesNoGuess { xlGuess = 0 }
    public enum XlWindowState { xlMaximized = -4137, xlMinimized = -4140, xlNormal = -4143 }
    public enum XlReferenceStyle { xlA1 = 1 }
    public enum XlPasteType { xlPasteFormats = -4122, xlPasteValues = -4163, xlPasteAll = -4104, xlPasteColumnWidths = 8 }
    public enum XlPasteSpecialOperation { xlPasteSpecialOperationNone = -4142, xlPasteSpecialOperationSubtract = 3 }
    public enum XlColorIndex { xlColorIndexAutomatic = -4105 }
    public enum XlUnderlineStyle { xlUnderlineStyleNone = -4142 }
    public enum XlFileFormat { xlExcel8 = 56, xlOpenXMLWorkbook = 51, xlOpenXMLWorkbookMacroEnabled = 52 }
    public enum XlRangeValueDataType { xlRangeValueDefault = 10 }
    public enum XlCutCopyMode { xlCopy = 1, xlCut = 2 }

    public partial interface _Application
    {
        Range Columns { get; }
        Range Rows { get; }
        Range Range { get; }
        Range get_Range(object Cell1, [Optional] object Cell2);
        Range this[object Cell1, object Cell2] { get; }
        Application Application { get; }
        dynamic CutCopyMode { get; set; }
        bool CopyObjectsWithCells { get; set; }
        bool Interactive { get; set; }
        object ExecuteExcel4Macro(string String);
        Range Union(Range Arg1, Range Arg2, [Optional] object Arg3, [Optional] object Arg4, [Optional] object Arg5, [Optional] object Arg6, [Optional] object Arg7, [Optional] object Arg8, [Optional] object Arg9, [Optional] object Arg10, [Optional] object Arg11, [Optional] object Arg12, [Optional] object Arg13, [Optional] object Arg14, [Optional] object Arg15, [Optional] object Arg16, [Optional] object Arg17, [Optional] object Arg18, [Optional] object Arg19, [Optional] object Arg20, [Optional] object Arg21, [Optional] object Arg22, [Optional] object Arg23, [Optional] object Arg24, [Optional] object Arg25, [Optional] object Arg26, [Optional] object Arg27, [Optional] object Arg28, [Optional] object Arg29, [Optional] object Arg30);
        Range Intersect(Range Arg1, Range Arg2, [Optional] object Arg3, [Optional] object Arg4, [Optional] object Arg5, [Optional] object Arg6, [Optional] object Arg7, [Optional] object Arg8, [Optional] object Arg9, [Optional] object Arg10, [Optional] object Arg11, [Optional] object Arg12, [Optional] object Arg13, [Optional] object Arg14, [Optional] object Arg15, [Optional] object Arg16, [Optional] object Arg17, [Optional] object Arg18, [Optional] object Arg19, [Optional] object Arg20, [Optional] object Arg21, [Optional] object Arg22, [Optional] object Arg23, [Optional] object Arg24, [Optional] object Arg25, [Optional] object Arg26, [Optional] object Arg27, [Optional] object Arg28, [Optional] object Arg29, [Optional] object Arg30);
        void Volatile([Optional] object Volatile);
    }

    public partial interface Range
    {
        Borders Borders { get; }
        Interior Interior { get; }
        dynamic Text { get; }
        dynamic ColumnWidth { get; set; }
        dynamic RowHeight { get; set; }
        dynamic Hidden { get; set; }
        dynamic MergeCells { get; set; }
        object VerticalAlignment { get; set; }
        dynamic Summary { get; }
        Range EntireRow { get; }
        Range EntireColumn { get; }
        Range Offset { get; }
        Range Default { get; }
        Range _Default { get; }
        dynamic get__Default([Optional] object RowIndex, [Optional] object ColumnIndex);
        void set__Default(object RowIndex, object ColumnIndex, object value);
        void set_Value(object RangeValueDataType, object value);
        /// <summary>
        /// An omitted ReferenceStyle gives 0, which is no member of XlReferenceStyle. Excel's
        /// interop defaults it to xlA1 (1).
        /// </summary>
        string get_Address([Optional] object RowAbsolute, [Optional] object ColumnAbsolute, [Optional] XlReferenceStyle ReferenceStyle, [Optional] object External, [Optional] object RelativeTo);
        dynamic Insert([Optional] object Shift, [Optional] object CopyOrigin);
        dynamic Delete([Optional] object Shift);
        dynamic Clear();
        dynamic ClearContents();
        dynamic ClearFormats();
        dynamic Activate();
        dynamic AutoFit();
        dynamic AutoFill(Range Destination, [Optional] XlAutoFillType Type);
        dynamic Group([Optional] object Start, [Optional] object End, [Optional] object By, [Optional] object Periods);
        dynamic Cut([Optional] object Destination);
        dynamic Copy([Optional] object Destination);
        /// <summary>
        /// Omitted enum arguments give 0 here: Paste 0 is no member of XlPasteType. Excel's interop
        /// defaults Paste to xlPasteAll (-4104) and Operation to xlPasteSpecialOperationNone
        /// (-4142).
        /// </summary>
        dynamic PasteSpecial([Optional] XlPasteType Paste, [Optional] XlPasteSpecialOperation Operation, [Optional] object SkipBlanks, [Optional] object Transpose);
        /// <summary>
        /// Omitted enum arguments give 0 here, where Excel's interop declares defaults. Order1 to
        /// Order3 default to xlAscending (1), Header to xlNo and Orientation to xlSortRows. In this
        /// stub, 0 is xlGuess for Header and is no member of XlSortOrder or XlSortOrientation.
        /// </summary>
        dynamic Sort([Optional] object Key1, [Optional] XlSortOrder Order1, [Optional] object Key2, [Optional] object Type, [Optional] XlSortOrder Order2, [Optional] object Key3, [Optional] XlSortOrder Order3, [Optional] XlYesNoGuess Header, [Optional] object OrderCustom, [Optional] object MatchCase, [Optional] XlSortOrientation Orientation, [Optional] XlSortMethod SortMethod, [Optional] XlSortDataOption DataOption1, [Optional] XlSortDataOption DataOption2, [Optional] XlSortDataOption DataOption3);
        Range FindNext([Optional] object After);
        dynamic ShowDetail { get; set; }
        int CopyFromRecordset(object Data, [Optional] object MaxRows, [Optional] object MaxColumns);
    }

    public partial interface Border
    {
        object ColorIndex { get; set; }
    }
    public partial interface Borders { }

    public partial interface Interior
    {
        object ColorIndex { get; set; }
    }

    public partial interface Font
    {
        dynamic Shadow { get; set; }
        dynamic OutlineFont { get; set; }
    }

    public partial interface _Worksheet
    {
        XlSheetType Type { get; }
        XlSheetVisibility Visible { get; set; }
        bool EnableCalculation { get; set; }
        Range Range { get; }
        Range get_Range(object Cell1, [Optional] object Cell2);
        PageSetup PageSetup { get; }
        Outline Outline { get; }
        Shapes Shapes { get; }
        void Select([Optional] object Replace);
        void Paste([Optional] object Destination, [Optional] object Link);
    }

    public partial interface PageSetup
    {
        bool BlackAndWhite { get; set; }
        string CenterFooter { get; set; }
        string PrintArea { get; set; }
        string PrintTitleColumns { get; set; }
        string PrintTitleRows { get; set; }
        string RightHeader { get; set; }
        string RightFooter { get; set; }
        object Zoom { get; set; }
    }

    public interface Outline
    {
        XlSummaryRow SummaryRow { get; set; }
        object ShowLevels([Optional] object RowLevels, [Optional] object ColumnLevels);
    }

    public partial interface Shapes : IEnumerable
    {
        int Count { get; }
    }

    public partial interface Shape
    {
        string Name { get; set; }
        Range TopLeftCell { get; }
        Microsoft.Office.Core.MsoShapeType Type { get; }
        void Delete();
    }

    public partial interface WorksheetFunction
    {
        double CountIf(Range Arg1, object Arg2);
        double CountBlank(Range Arg1);
    }

    public partial interface _Workbook
    {
        bool IsInplace { get; }
        void SaveAs([Optional] object Filename, [Optional] object FileFormat, [Optional] object Password, [Optional] object WriteResPassword, [Optional] object ReadOnlyRecommended, [Optional] object CreateBackup, [Optional] XlSaveAsAccessMode AccessMode, [Optional] object ConflictResolution, [Optional] object AddToMru, [Optional] object TextCodepage, [Optional] object TextVisualLayout, [Optional] object Local);
    }

    public partial interface Workbooks
    {
        Workbook Add([Optional] object Template);
    }

    public partial interface Sheets
    {
        int Count { get; }
    }

    public partial interface Window
    {
        XlWindowState WindowState { get; set; }
        bool FreezePanes { get; set; }
        bool Close([Optional] object SaveChanges, [Optional] object Filename, [Optional] object RouteWorkbook);
    }

    public partial interface PivotTable
    {
        dynamic PivotFields([Optional] object Index);
    }

    public interface PivotItems
    {
        int Count { get; }
        object Item(object Index);
    }

    public interface PivotField
    {
        dynamic PivotItems([Optional] object Index);
    }

    public interface PivotItem
    {
        string Name { get; set; }
        dynamic Value { get; set; }
        bool Visible { get; set; }
    }
}
