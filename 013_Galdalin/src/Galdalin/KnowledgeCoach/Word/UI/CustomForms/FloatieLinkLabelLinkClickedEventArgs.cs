/*
 * Carries the table, row and cell identifiers of a clicked floatie link; each stays settable after
 * construction.
 */
using System.Windows.Forms;

namespace Galdalin.KnowledgeCoach.Word.UI.CustomForms
{
    public class FloatieLinkLabelLinkClickedEventArgs
    {
        /// <summary>
        /// Identifiers are stored unchecked, so null or empty values pass through as given.
        /// </summary>
        public FloatieLinkLabelLinkClickedEventArgs(string tId, string rId,string cId)
        {
            TableId = tId;
            RowId = rId;
            CellId = cId;
        }
        public string TableId { get; set; }
        public string RowId { get; set; }
        public string CellId { get; set; }
    }
}
