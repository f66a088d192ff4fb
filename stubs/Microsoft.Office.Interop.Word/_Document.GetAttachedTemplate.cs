// Stands in for Microsoft.Office.Interop.Word._Document (Word's primary interop assembly): the attached template as
// Word's type library gives it to C# (a getter method; its setter takes the template by reference), which part 096
// (Galdalin.TorreZa.CCW) reads. Word does not run here, so nothing implements it.
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Word
{
    public partial interface _Document
    {
        [DispId(3)]
        object get_AttachedTemplate();
    }
}
