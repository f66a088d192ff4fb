// Stands in for office.dll (the Office shared type library's primary interop assembly): the command bar members of
// Microsoft.Office.Core that 087 (the Excel ribbon) reads to tell whether Excel is in cell edit mode. Office is the
// host that implements them; nothing here does.
using System.Runtime.InteropServices;

namespace Microsoft.Office.Core
{
    [ComImport, Guid("55F88893-7708-11D1-ACEB-006008961DA5")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public partial interface CommandBars
    {
        CommandBar this[object Index] { get; }
    }

    [ComImport, Guid("000C0304-0000-0000-C000-000000000046")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public partial interface CommandBar
    {
        CommandBarControl FindControl(object Type, object Id, object Tag, object Visible, object Recursive);
    }

    [ComImport, Guid("000C0308-0000-0000-C000-000000000046")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public partial interface CommandBarControl
    {
        bool Enabled { get; set; }
    }
}
