// Stands in for office.dll (the Office shared type library's primary interop assembly): the ribbon interfaces of
// Microsoft.Office.Core with the type library's GUIDs, so the embedded copies in 093 (Galdalin.Ribbon.Common) unify
// with them. Office is the host that implements them; nothing here does.
using System.Runtime.InteropServices;

[assembly: ImportedFromTypeLib("Office")]
[assembly: Guid("2DF8D04C-5BFA-101B-BDE5-00AA0044DE52")]

namespace Microsoft.Office.Core
{
    [ComImport, Guid("000C0395-0000-0000-C000-000000000046")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public partial interface IRibbonControl
    {
        [DispId(1)]
        string Id { get; }
    }

    [ComImport, Guid("000C0396-0000-0000-C000-000000000046")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public partial interface IRibbonExtensibility
    {
        [DispId(1)]
        string GetCustomUI(string RibbonID);
    }

    [ComImport, Guid("000C03A7-0000-0000-C000-000000000046")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public partial interface IRibbonUI
    {
        [DispId(1)]
        void Invalidate();

        [DispId(2)]
        void InvalidateControl(string ControlID);
    }
}
