using Microsoft.Office.Interop.Word;

namespace Galdalin.TrialBalance.BL.Office.Word
{
    /// <summary>
    /// The lookup WordProtection.Unprotect makes before lifting form protection to write into a locked field; declared
    /// nowhere in the tree: the form field the caret is in, or null when the selection holds none.
    /// </summary>
    public partial class WordProtection
    {
        static FormField GetCurrentFormField(_Document document)
        {
            FormFields formFields = document.Application.Selection.FormFields;
            return formFields.Count > 0 ? formFields[1] : null;
        }
    }
}
