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
}
