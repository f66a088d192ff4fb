// Stands in for Microsoft.Office.Tools.Word (VSTO, Microsoft.Office.Tools.Word.dll): the bookmark host control's
// members and the click arguments' selection that 118 (TorreZa Word) uses. Word is the host that raises the events.
namespace Microsoft.Office.Tools.Word
{
    public partial interface Bookmark
    {
        event SelectionEventHandler SelectionChange;
        Microsoft.Office.Interop.Word.Bookmark InnerObject { get; }
        Microsoft.Office.Interop.Word.Range Range { get; }
        Microsoft.Office.Interop.Word.Cells Cells { get; }
        Microsoft.Office.Interop.Word.Rows Rows { get; }
        Microsoft.Office.Interop.Word.Tables Tables { get; }
        int Start { get; set; }
        int End { get; set; }
        int MoveEnd(ref object Unit, ref object Count);
        void Delete();
    }

    public partial interface ControlCollection
    {
        Bookmark AddBookmark(Microsoft.Office.Interop.Word.Range range, string name);
    }

    public partial interface ClickEventArgs
    {
        Microsoft.Office.Interop.Word.Selection Selection { get; }
    }
}
