// Stands in for Microsoft.Office.Core.COMAddIns and COMAddIn (office.dll): the host's list of COM add-ins, which the
// knowledge-coach Excel workbook (038) looks through to find and connect an add-in. Office is the host that
// implements them; nothing here does.
using System.Runtime.InteropServices;

namespace Microsoft.Office.Core
{
    [ComImport, Guid("000C0339-0000-0000-C000-000000000046")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public partial interface COMAddIns
    {
        [DispId(0)]
        COMAddIn Item([In] ref object Index);
    }

    [ComImport, Guid("000C033A-0000-0000-C000-000000000046")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public partial interface COMAddIn
    {
        [DispId(6)]
        bool Connect { get; set; }

        [DispId(7)]
        object Object { get; set; }
    }
}
