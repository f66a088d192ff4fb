/*
 * Replaces each Word field whose code text contains the given substring with its current result,
 * leaving plain text.
 */
using Microsoft.Office.Interop.Word;
using System;
using System.Linq;

namespace Galdalin.CommonLibrary.Office.Word
{
    public static class WordFieldsHelper
    {
        public static void UnlinkDocPropertyFieldCodes(Fields oFields, string startsWith)
        {
            // The matches are copied to a list first, because unlinking removes fields from the
            // collection while it is being walked.
            foreach (Field fc in oFields.Cast<Field>()
                .Where(oField => oField.Code.Text.Contains(startsWith)).ToList())
            {
                fc.Unlink();
            }
        }
    }
}
