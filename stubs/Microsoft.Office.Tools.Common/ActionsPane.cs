// Stands in for Microsoft.Office.Tools.ActionsPane (VSTO, Microsoft.Office.Tools.Common.dll): the document actions
// pane that the Office host creates for a document customization (038, 012, 013). It is a control container here:
// it holds the controls the workpaper adds and shows nothing.
using System;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Tools
{
    [ComImport, Guid("b835a67a-c3c0-45ba-9a3f-c878bf531dd5")]
    public partial interface ActionsPane : IDisposable
    {
        void BeginInit();
        void EndInit();
    }
}
