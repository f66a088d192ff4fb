// ==================================================
// Galdalin.KnowledgeCoach.Word.WordAppPasteFormatOptions
// ==================================================
namespace Galdalin.KnowledgeCoach.Word
{
    using Microsoft.Office.Interop.Word;
    using Galdalin.KnowledgeCoach.Interface;

    /// <summary>
    /// Process-wide paste settings held in static fields. Each Set flag starts false and records
    /// whether its matching WdPasteOptions field has been assigned, since those fields start at the
    /// enum's zero value.
    /// </summary>
    public class WordAppPasteFormatOptions
    {
        public static bool SetWithinDocument = false;
        public static bool SetBetweenDocument = false;
        public static bool SetBetweenPrograms = false;

        public static WdPasteOptions WithinDocument;
        public static WdPasteOptions BetweenDocument;
        public static WdPasteOptions BetweenPrograms;
    }
}
