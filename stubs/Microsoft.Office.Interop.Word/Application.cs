// Stands in for Microsoft.Office.Interop.Word.Application (Word's primary interop assembly).
namespace Microsoft.Office.Interop.Word
{
    public partial interface Application
    {
    }
}
