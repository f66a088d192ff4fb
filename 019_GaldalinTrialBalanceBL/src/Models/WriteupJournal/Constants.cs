/*
 * Holds writeup journal length limits and the field name strings that identify entry and type
 * fields.
 */
namespace Galdalin.TrialBalance.BL.Models.WriteupJournal
{
	public static class Constants
	{
		/// <summary>
		/// A journal type abbreviation allows at most three characters, and a type name at most
		/// fifty.
		/// </summary>
		public const int MaxJournalTypeAbbreviationLength = 3;
		public const int MaxJournalTypeNameLength = 50;

		public static class EntryFieldNames
		{
			public const string TransactionDate = "TransactionDate";
			public const string ReferenceNumber = "ReferenceNumber";
			public const string Account = "Account";
			public const string TransactionDescription = "TransactionDescription";
			public const string Credit = "Credit";
			public const string Debit = "Debit";
			public const string JournalType = "JournalTtype";
		}

		public static class TypeFieldNames
		{
			public const string Abbreviation = "Abbreviation";
			/// <summary>
			/// Description maps to the field name "Name", not "Description".
			/// </summary>
			public const string Description = "Name";
		}
	}
}
