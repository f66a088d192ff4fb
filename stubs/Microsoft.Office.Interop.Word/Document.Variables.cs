// Stands in for Microsoft.Office.Interop.Word.Document, Variables and Variable (Word's primary interop assembly):
// the members part 096 (Galdalin.TorreZa.CCW) calls. _Document is part 013's own embedded copy, so it is not here.
using System.Collections;

namespace Microsoft.Office.Interop.Word
{
    public partial interface Document
    {
        Application Application { get; }

        void Activate();
    }

    public partial interface Variables : IEnumerable
    {
        Variable Add(string Name, ref object Value);
    }

    public partial interface Variable
    {
        string Name { get; }

        string Value { get; set; }
    }
}
