// Stands in for Microsoft.Office.Interop.Word._Document (Word's primary interop assembly): the attached template as a
// property, which 085's WordApplicationEvents reads on a document's close. The interop assembly's property has a
// by-reference setter, which C# reads both as this property and as the get_AttachedTemplate() method 096 calls
// (_Document.GetAttachedTemplate.cs); C# source cannot declare both on one interface, so the property stands on a base interface of
// _Document. Word does not run here, so nothing implements it.
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Word
{
    public partial interface _Document : _DocumentAttachedTemplate
    {
    }

    public interface _DocumentAttachedTemplate
    {
        [DispId(3)]
        object AttachedTemplate { get; set; }
    }
}
