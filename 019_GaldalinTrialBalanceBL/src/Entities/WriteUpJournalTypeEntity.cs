/*
 * Wraps a write-up journal type data model for read-only access. Stored "T" flag strings are
 * turned into booleans, and all other fields are passed through unchanged.
 */
using System;
using Galdalin.TrialBalance.Data.DataModels.TbBin;

namespace Galdalin.TrialBalance.BL.Entities
{
	public class WriteUpJournalTypeEntity : IWriteUpJournalTypeEntity
	{
		private readonly WriteUpJournalTypeDataModel _dataModel;

		public WriteUpJournalTypeEntity(WriteUpJournalTypeDataModel dataModel)
		{
			_dataModel = dataModel;
		}

		#region IWriteUpJournalTypeEntity members

		public short Id
		{
			get { return _dataModel.WriteUpJournalTypeIntId; }
		}

		public string Abbreviation
		{
			get { return _dataModel.Abbreviation; }
		}

		public string Name
		{
			get { return _dataModel.Name; }
		}

		public bool UsedPreviousDateAsDefaultFlag
		{
			// Only the exact string "T" counts as true. The == comparison on strings is ordinal
			// and case-sensitive, so "t", "F", an empty string or null all give false.
			get { return _dataModel.UsedPrevDtAsDefaultFlg == "T"; }
		}

		public DateTime DefaultTransactionDate
		{
			get { return _dataModel.DefaultTransactionDt; }
		}

		public int ReferenceNumber
		{
			get { return _dataModel.ReferenceIntNo; }
		}

		public bool RepeatPreviousAccountNumberFlag
		{
			// This flag follows the same rule: only "T" yields true.
			get { return _dataModel.RepeatPrevAccountNoFlg == "T"; }
		}

		public bool RepeatPreviousAccountDescriptionFlag
		{
			// Kept separate from the account-number flag, so the two can differ for the same type.
			get { return _dataModel.RepeatPrevAccountDescriptionFlg == "T"; }
		}
		#endregion
	}
}
