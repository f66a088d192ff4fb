// Stands in for Word's interop Constants enumeration (Microsoft.Office.Interop.Word.Constants), which 085's footnote
// command imports under an alias and names no member of.
namespace Microsoft.Office.Interop.Word
{
    public enum Constants { }
}
