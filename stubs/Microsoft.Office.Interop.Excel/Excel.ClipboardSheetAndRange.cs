// Stands in for more of Excel's interop (Microsoft.Office.Interop.Excel): the clipboard formats, application, sheet,
// range and font members the trial balance Office layer (037) calls. Excel does not run here: nothing implements them.
// Find takes its search direction as an object, as the late-bound calls of 037 pass it.
namespace Microsoft.Office.Interop.Excel
{
    public enum XlClipboardFormat
    {
        xlClipboardFormatText = 0
    }

    public partial interface _Application
    {
        Range Cells { get; }
        Sheets Sheets { get; }
        Sheets Worksheets { get; }
        dynamic StatusBar { get; set; }
        WorksheetFunction WorksheetFunction { get; }
        dynamic ActiveSheet { get; }
        void Undo();
    }

    public partial interface _Workbook
    {
        Sheets Worksheets { get; }
    }

    public partial interface _Worksheet
    {
        Application Application { get; }
        int Index { get; }
        Range Rows { get; }
        Range Columns { get; }
    }

    public partial interface Range
    {
        int Column { get; }
        Range Rows { get; }
        Range Columns { get; }
        dynamic Value { get; set; }
        Range Find(object What, [System.Runtime.InteropServices.Optional] object After, [System.Runtime.InteropServices.Optional] object LookIn,
            [System.Runtime.InteropServices.Optional] object LookAt, [System.Runtime.InteropServices.Optional] object SearchOrder,
            [System.Runtime.InteropServices.Optional] object SearchDirection, [System.Runtime.InteropServices.Optional] object MatchCase,
            [System.Runtime.InteropServices.Optional] object MatchByte, [System.Runtime.InteropServices.Optional] object SearchFormat);
    }

    public enum XlSearchDirection
    {
        xlNext = 1,
        xlPrevious = 2
    }

    public partial interface Font
    {
        dynamic FontStyle { get; set; }
    }

    public partial interface WorksheetFunction
    {
        double CountA(object Arg1, [System.Runtime.InteropServices.Optional] object Arg2);
    }
    // The sheet's parent workbook, sheet deletion, a range's formula test, areas and scrolling into view, and the
    // clipboard's formats, which 037's command context, workbook checks, link replace, edit mode and quick link jump call.
    public partial interface _Worksheet
    {
        dynamic Parent { get; }
        void Delete();
    }

    public partial interface Range
    {
        dynamic HasFormula { get; }
        Areas Areas { get; }
        object Show();
    }

    public interface Areas : System.Collections.IEnumerable
    {
        int Count { get; }
        Range this[int Index] { get; }
    }

    public partial interface _Application
    {
        dynamic ClipboardFormats { get; }
    }
    // The window, printer, chart and personal-information members 037's global functions use to bring Excel forward,
    // print and tidy a workbook; the shapes' placement; and OpenText with its optional arguments, which the
    // clipboard text import calls.
    public partial interface _Application
    {
        XlWindowState WindowState { get; set; }
        int Hwnd { get; }
        string ActivePrinter { get; set; }
        Sheets Charts { get; }
    }

    public partial interface _Workbook
    {
        bool RemovePersonalInformation { get; set; }
    }

    public partial interface Shape
    {
        XlPlacement Placement { get; set; }
    }

    public enum XlPlacement
    {
        xlMoveAndSize = 1,
        xlMove = 2,
        xlFreeFloating = 3
    }

    public enum XlTextQualifier
    {
        xlTextQualifierNone = -4142,
        xlTextQualifierDoubleQuote = 1,
        xlTextQualifierSingleQuote = 2
    }

    public partial interface Workbooks
    {
        void OpenText(string Filename, [System.Runtime.InteropServices.Optional] object Origin, [System.Runtime.InteropServices.Optional] object StartRow,
            [System.Runtime.InteropServices.Optional] object DataType, [System.Runtime.InteropServices.Optional] XlTextQualifier TextQualifier,
            [System.Runtime.InteropServices.Optional] object ConsecutiveDelimiter, [System.Runtime.InteropServices.Optional] object Tab,
            [System.Runtime.InteropServices.Optional] object Semicolon, [System.Runtime.InteropServices.Optional] object Comma,
            [System.Runtime.InteropServices.Optional] object Space, [System.Runtime.InteropServices.Optional] object Other,
            [System.Runtime.InteropServices.Optional] object OtherChar, [System.Runtime.InteropServices.Optional] object FieldInfo,
            [System.Runtime.InteropServices.Optional] object TextVisualLayout, [System.Runtime.InteropServices.Optional] object DecimalSeparator,
            [System.Runtime.InteropServices.Optional] object ThousandsSeparator, [System.Runtime.InteropServices.Optional] object TrailingMinusNumbers,
            [System.Runtime.InteropServices.Optional] object Local);
    }
    // Clearing a sheet's outline (grouping), which 037's trial balance workbook does before it regroups the rows.
    public partial interface Range
    {
        object ClearOutline();
    }
    // A text box's text, a cell's position in points, and a picture's transparency and fill, which 037's tickmark
    // helper and tickmark insert read and set.
    public partial interface Shape
    {
        TextFrame TextFrame { get; }
        PictureFormat PictureFormat { get; }
        FillFormat Fill { get; }
    }

    public interface TextFrame
    {
        Characters Characters([System.Runtime.InteropServices.Optional] object Start, [System.Runtime.InteropServices.Optional] object Length);
    }

    public interface Characters
    {
        string Text { get; set; }
    }

    public interface PictureFormat
    {
        Microsoft.Office.Core.MsoTriState TransparentBackground { get; set; }
        int TransparencyColor { get; set; }
    }

    public interface FillFormat
    {
        Microsoft.Office.Core.MsoTriState Visible { get; set; }
    }

    public partial interface Range
    {
        dynamic Left { get; }
        dynamic Top { get; }
    }

    // Clearing a sheet's filters, which 037's publish action does before it saves the published copy.
    public partial interface _Worksheet
    {
        bool AutoFilterMode { get; set; }
        AutoFilter AutoFilter { get; }
        bool FilterMode { get; }
        void ShowAllData();
    }

    public interface AutoFilter
    {
        void ShowAllData();
    }
}
