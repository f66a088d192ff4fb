/*
 * Callback that receives one WordTable and returns nothing to whoever invokes it.
 */
namespace Galdalin.KnowledgeCoach.Word.BusinessLogic
{
    using System.Windows.Forms;
    using Microsoft.Office.Tools.Word;

    public delegate void TableAdded(WordTable table);
}
