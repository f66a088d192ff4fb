// Stands in for Microsoft.Office.Interop.Word.Document and Window (Word's primary interop assembly): the members
// part 104 (Galdalin.KnowledgeCoach.WordWorkPaperManager) calls. Part 013 holds its own embedded Window type.
namespace Microsoft.Office.Interop.Word
{
    public partial interface Document
    {
        string Name { get; }

        Window ActiveWindow { get; }
    }

    public partial interface Window
    {
        string Caption { get; set; }
    }
}
