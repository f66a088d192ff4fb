/*
 * Contract validating writeup journal entries, either as a whole request or one field at a time.
 * Each field check takes the request plus the new value. Only the date arrives typed, as a
 * nullable DateTime; account, credit and debit arrive as strings, so the validator receives
 * unparsed text.
 */
using System;
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.BL.Models.WriteupJournal
{
	public interface IValidateWriteupJournalEntries
	{
		ValidationResult Validate(WriteupJournalEntryRequestModel request);
		ValidationResult ValidateTransactionDate(WriteupJournalEntryRequestModel request, DateTime? newValue);
		ValidationResult ValidateReferenceNumber(WriteupJournalEntryRequestModel request, string newValue);
		ValidationResult ValidateAccount(WriteupJournalEntryRequestModel request, string newValue);
		ValidationResult ValidateTransactionDescription(WriteupJournalEntryRequestModel request, string newValue);
		ValidationResult ValidateCredit(WriteupJournalEntryRequestModel request, string newValue);
		ValidationResult ValidateDebit(WriteupJournalEntryRequestModel request, string newValue);
	}
}
