// Stands in for Microsoft.Office.Tools.Word (VSTO, Microsoft.Office.Tools.Word.dll): the event arguments and delegates
// of a Word document's host events and the bookmark host control, which the knowledge-coach back end (012) handles.
// GUIDs are VSTO's (013 holds these as embedded copies). Word is the host that raises them; nothing here does.
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Microsoft.Office.Tools.Word
{
    [ComImport, Guid("1669c37b-2ce5-4924-ac10-2e50a5b95901")]
    public interface SelectionEventArgs
    {
        Microsoft.Office.Interop.Word.Selection Selection { get; }
    }

    public delegate void SelectionEventHandler(object sender, SelectionEventArgs e);

    [ComImport, Guid("307bfad5-b108-4235-9612-e8d5da6b2f4d")]
    public partial interface ClickEventArgs
    {
        bool Cancel { get; set; }
    }

    public delegate void ClickEventHandler(object sender, ClickEventArgs e);

    public interface WindowEventArgs
    {
        Microsoft.Office.Interop.Word.Window Window { get; }
    }

    public delegate void WindowEventHandler(object sender, WindowEventArgs e);

    [ComImport, Guid("716bd356-0f64-430b-9ea0-bde2921a0227")]
    public partial interface Bookmark : IBindableComponent, IComponent, IDisposable, ISupportInitialize
    {
        event ClickEventHandler BeforeDoubleClick;
        event ClickEventHandler BeforeRightClick;
        event SelectionEventHandler Selected;
        event SelectionEventHandler Deselected;
        string Name { get; set; }
        string Text { get; set; }
        Microsoft.Office.Interop.Word.Font Font { get; set; }
        Microsoft.Office.Interop.Word.Paragraphs Paragraphs { get; }
        Microsoft.Office.Interop.Word.Shading Shading { get; }
    }

    [ComImport, Guid("E1180F09-B903-4D03-8D30-2845219AEE2C")]
    public partial interface ControlCollection : System.Collections.IEnumerable
    {
        Bookmark AddBookmark(Microsoft.Office.Interop.Word.Bookmark bookmark, string name);
        object this[string name] { get; }
        bool Contains(string name);
        bool Remove(string name);
        void Remove(object control);
    }
}
