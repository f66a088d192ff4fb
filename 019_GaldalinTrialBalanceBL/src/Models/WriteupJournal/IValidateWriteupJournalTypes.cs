/*
 * Contract validating a writeup journal type request as a whole, or by its abbreviation or
 * description passed as a string.
 */
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.BL.Models.WriteupJournal
{
	public interface IValidateWriteupJournalTypes
	{
		ValidationResult Validate(WriteupJournalTypeRequestModel request);
		ValidationResult ValidateAbbreviation(WriteupJournalTypeRequestModel request, string newValue);
		ValidationResult ValidateDescription(WriteupJournalTypeRequestModel request, string newValue);
	}
}
