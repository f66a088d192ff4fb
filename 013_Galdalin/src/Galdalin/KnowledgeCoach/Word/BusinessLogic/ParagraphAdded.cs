/*
 * Callback that receives one WordParagraph and returns nothing to whoever raises it.
 */
namespace Galdalin.KnowledgeCoach.Word.BusinessLogic
{
    public delegate void ParagraphAdded(WordParagraph paragraph);
}
