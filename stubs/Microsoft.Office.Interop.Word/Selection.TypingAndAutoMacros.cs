// Stands in for more of Word's interop (Microsoft.Office.Interop.Word): the selection's typing and font, a document's
// auto macros, which 037's workpaper reference insert calls. Range and Variables take Word's GUIDs, as Selection does,
// so that callers may pass their by-reference arguments without ref, as Word's COM interfaces allow (037's link insert).
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Word
{
    public partial interface Selection
    {
        Font Font { get; set; }
        void TypeText(string Text);
    }

    public partial interface _Document
    {
        void RunAutoMacro(WdAutoMacros Which);
    }

    public enum WdAutoMacros
    {
        wdAutoExec = 0,
        wdAutoNew = 1,
        wdAutoOpen = 2,
        wdAutoClose = 3,
        wdAutoExit = 4,
        wdAutoSync = 5
    }

    [ComImport, Guid("0002095E-0000-0000-C000-000000000046")]
    public partial interface Range
    {
    }

    [ComImport, Guid("00020938-0000-0000-C000-000000000046")]
    public partial interface Variables
    {
    }
}
