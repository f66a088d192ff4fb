// Stands in for Microsoft.Office.Interop.Word.dll (Word's primary interop assembly): the members the knowledge-coach
// Excel workbook (038) calls to drill down into a Word workpaper: select a bookmark, set the window state and the
// zoom. GUIDs and values are Word's (013 holds Zoom and WdWindowState as embedded copies). Word does not run here, so
// nothing implements them.
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Word
{
    public partial interface Bookmark
    {
        void Select();
    }

    public partial interface Window
    {
        WdWindowState WindowState { get; set; }
        Document Document { get; }
    }

    public partial interface View
    {
        Zoom Zoom { get; }
    }

    [ComImport, Guid("000209A6-0000-0000-C000-000000000046")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public partial interface Zoom
    {
        [DispId(0)]
        int Percentage { get; set; }
    }

    public enum WdWindowState
    {
        wdWindowStateNormal = 0,
        wdWindowStateMaximize = 1,
        wdWindowStateMinimize = 2
    }
}
