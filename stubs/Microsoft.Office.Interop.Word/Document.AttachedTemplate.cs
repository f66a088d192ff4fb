// Stands in for Microsoft.Office.Interop.Word (Word's primary interop assembly): the members part 138
// (Galdalin.KnowledgeCoach.CCW) calls to look through Word's open documents for a knowledge-coach one: enumerating
// Documents, a document's attached template and the template's name. Word does not run here, so nothing implements
// them.
namespace Microsoft.Office.Interop.Word
{
    public partial interface Documents : System.Collections.IEnumerable
    {
    }

    public partial interface Document
    {
        object AttachedTemplate { get; set; }
    }

    public partial interface Template
    {
        string Name { get; }
    }
}
