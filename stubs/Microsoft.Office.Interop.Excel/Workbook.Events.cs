// Stands in for Excel's workbook events, Activate/ChangeFileAccess and XlFileAccess (Excel's primary interop
// assembly): what the TorreZa Excel workbook (011) handles and calls through its VSTO workbook class.
namespace Microsoft.Office.Interop.Excel
{
    public delegate void WorkbookEvents_ActivateEventHandler();
    public delegate void WorkbookEvents_DeactivateEventHandler();
    public delegate void WorkbookEvents_BeforePrintEventHandler(ref bool Cancel);
    public delegate void WorkbookEvents_NewSheetEventHandler(object Sh);
    public delegate void WorkbookEvents_OpenEventHandler();
    public delegate void WorkbookEvents_SheetActivateEventHandler(object Sh);
    public delegate void WorkbookEvents_SheetDeactivateEventHandler(object Sh);
    public delegate void WorkbookEvents_WindowActivateEventHandler(Window Wn);
    public delegate void WorkbookEvents_WindowDeactivateEventHandler(Window Wn);
    public delegate void WorkbookEvents_WindowResizeEventHandler(Window Wn);

    public partial interface _Workbook
    {
        void Activate();
        /// <summary>
        /// Excel marks WritePassword and Notify optional. Here they are not, so every call must
        /// pass both.
        /// </summary>
        void ChangeFileAccess(XlFileAccess Mode, object WritePassword, object Notify);
    }

    public enum XlFileAccess
    {
        xlReadOnly = 3,
        xlReadWrite = 2
    }
}

namespace Microsoft.Office.Interop.Excel
{
    public partial interface _Application
    {
        Range ActiveCell { get; }
        string TemplatesPath { get; }
        bool DisplayDocumentActionTaskPane { get; set; }
    }

    public partial interface Workbooks
    {
        int Count { get; }
    }

    public partial interface _Workbook
    {
        Names Names { get; }
    }

    public partial interface Sheets
    {
        dynamic this[object Index] { get; }
        object Add([System.Runtime.InteropServices.Optional] object Before, [System.Runtime.InteropServices.Optional] object After, [System.Runtime.InteropServices.Optional] object Count, [System.Runtime.InteropServices.Optional] object Type);
    }

    public partial interface Worksheet
    {
        XlSheetVisibility Visible { get; set; }
    }

    public partial interface Range
    {
        dynamic NumberFormat { get; set; }
        object FormulaR1C1 { get; set; }
    }

    public interface Names : System.Collections.IEnumerable
    {
        /// <summary>
        /// Excel marks every argument of Item and Add optional. Here none are, so callers must pass
        /// all of them, for example Type.Missing.
        /// </summary>
        Name Item(object Index, object IndexLocal, object RefersTo);
        Name Add(object Name, object RefersTo, object Visible, object MacroType, object ShortcutKey, object Category,
            object NameLocal, object RefersToLocal, object CategoryLocal, object RefersToR1C1, object RefersToR1C1Local);
    }

    public interface Name
    {
        string Name { get; set; }
        string Value { get; set; }
        void Delete();
    }

    public enum XlSheetVisibility
    {
        xlSheetVisible = -1,
        xlSheetHidden = 0,
        xlSheetVeryHidden = 2
    }
}
