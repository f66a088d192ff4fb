/*
 * Pairs an update request with a ValidationResult through two public mutable fields.
 */
using Galdalin.TrialBalance.BL.Models;

namespace Galdalin.TrialBalance.BL.Requests
{
    public class JournalEntryWithLinesUpdateValidateRequest
    {
        public JournalEntryWithLinesUpdateRequest UpdateRequest;
        public ValidationResult Result;
    }
}
