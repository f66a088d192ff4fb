/*
 * Null-tolerant extension methods for a Word document. One returns the document's full name, or an
 * empty string for a null document. The other reports whether a custom document property with a
 * given name exists, and returns false for a null document.
 */
namespace Galdalin.CommonLibrary.Office
{
    using System.Linq;
    using Microsoft.Office.Core;
    using Microsoft.Office.Interop.Word;
    public static class ExtensionFunctions_WordDocument
    {
        public static string GetFullName(this _Document document)
        {
            string result;
            if (document == null)
            {
                result = string.Empty;
            }
            else
            {
                result = document.FullName;
            }
            return result;
        }

        public static bool DoesCustomDocumentPropertyExist(this _Document document, string propertyName)
        {
            bool result;
            if (document != null)
            {
                // Both names are upper-cased before they are compared, so "Author" matches
                // "AUTHOR". An empty property collection yields false. propertyName must not be
                // null.
                result = ((DocumentProperties)document.CustomDocumentProperties).Cast<DocumentProperty>().Any(item => item.Name.ToUpper() == propertyName.ToUpper());
            }
            else
            {
                result = false;
            }
            return result;
        }
    }
}
