using System.Linq;
using Galdalin.KnowledgeCoach.Word.BusinessLogic;
using Microsoft.Office.Interop.Word;

namespace Galdalin.KnowledgeCoach.Word
{
    public partial class KCRibbon
    {
        /// <summary>
        /// Tab in a table's last cell (declared nowhere in the tree): instead of Word appending a row, the selection goes
        /// to the first field (content control) after the table; with none after it the selection stays.
        /// </summary>
        public void CheckAndSelectNextTableCell(Table table)
        {
            int tableEnd = table.Range.End;
            ContentControl next = Word.WorkPaperDocument.ContentControls.OfType<ContentControl>()
                .Where(cc => cc.Range.Start > tableEnd)
                .OrderBy(cc => cc.Range.Start)
                .FirstOrDefault();
            if (next != null)
                WordLibrary.SelectInsideContentControl(next, Word);
        }
    }
}
