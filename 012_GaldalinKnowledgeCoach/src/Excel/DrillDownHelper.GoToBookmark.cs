namespace Galdalin.KnowledgeCoach.Excel
{
    public partial class DrillDownHelper
    {
        /// <summary>The Excel drill-down's GoToBookmark (declared nowhere in the tree): the Word library's, which moves
        /// Word's selection to the named bookmark and returns it.</summary>
        private Microsoft.Office.Interop.Word.Bookmark GoToBookmark(Microsoft.Office.Interop.Word.Document document, string bookmarkName)
        {
            return Galdalin.KnowledgeCoach.Word.BusinessLogic.WordLibrary.GoToBookmark(document, bookmarkName);
        }
    }
}
