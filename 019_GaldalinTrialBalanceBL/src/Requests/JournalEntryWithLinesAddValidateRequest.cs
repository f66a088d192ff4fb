using Galdalin.TrialBalance.BL;

namespace Galdalin.TrialBalance.BL.Requests
{
    /// <summary>
    /// Pairs an add request with its validation result; both fields start null and are set by the
    /// caller.
    /// </summary>
    public class JournalEntryWithLinesAddValidateRequest
    {
        /// <summary>
        /// Journal entry add request.
        /// </summary>
        public JournalEntryWithLinesAddRequest AddRequest;

        /// <summary>
        /// Results of validation.
        /// </summary>
        public Models.ValidationResult Result;
    }
}
