// Stands in for Microsoft.Office.Interop.Excel.dll (Excel's primary interop assembly): the application and window
// members the knowledge-coach Excel workbook (038) traces and looks up (its caption, user, COM add-ins, the workbook's
// windows). Excel does not run here, so nothing implements them.
using System.Collections;

namespace Microsoft.Office.Interop.Excel
{
    public partial interface _Application
    {
        string Caption { get; set; }
        string UserName { get; set; }
        Microsoft.Office.Core.COMAddIns COMAddIns { get; }
    }

    public partial interface _Workbook
    {
        Windows Windows { get; }
    }

    public partial interface Window
    {
        string Caption { get; set; }
    }

    public interface Windows : IEnumerable
    {
        Window this[object Index] { get; }
    }
}

namespace Microsoft.Office.Interop.Excel
{
    // The workbook events a workbook customization (038) handles through its VSTO workbook class.
    public delegate void WorkbookEvents_BeforeCloseEventHandler(ref bool Cancel);
    public delegate void WorkbookEvents_BeforeSaveEventHandler(bool SaveAsUI, ref bool Cancel);
}
