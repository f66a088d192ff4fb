// DrillDownHelper's GoToBookmark, which its drill-down calls but which is declared nowhere in the tree: the named
// bookmark of the Word document (null when the document has none of that name).
namespace Galdalin.KnowledgeCoach.Excel
{
    public partial class DrillDownHelper
    {
        private Microsoft.Office.Interop.Word.Bookmark GoToBookmark(Microsoft.Office.Interop.Word.Document document, string bookmarkName)
        {
            foreach (Microsoft.Office.Interop.Word.Bookmark bookmark in document.Bookmarks)
            {
                if (bookmark.Name == bookmarkName)
                    return bookmark;
            }
            return null;
        }
    }
}
