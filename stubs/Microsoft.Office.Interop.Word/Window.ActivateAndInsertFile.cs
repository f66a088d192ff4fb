// Stands in for more of Word's interop (Microsoft.Office.Interop.Word): focusing a window, a document's active window,
// saving a template, inserting a file at the selection and activating Word, which 085's Word commands and events call.
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Word
{
    public partial interface Window
    {
        void SetFocus();
    }

    public partial interface _Document
    {
        Window ActiveWindow { get; }
    }

    public partial interface Template
    {
        void Save();
    }

    public partial interface Selection
    {
        void InsertFile(string FileName, [Optional] ref object Range, [Optional] ref object ConfirmConversions, [Optional] ref object Link, [Optional] ref object Attachment);
    }

    public partial interface _Application
    {
        void Activate();
    }
}
