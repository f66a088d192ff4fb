/*
 * Exposes a stored write-up journal setting. Three of its raw integer codes are cast to the Date,
 * Reference and Account enums, which are imported statically from WriteupOptionsSettings. All
 * other properties pass model values through unchanged.
 */
using System;
using static Galdalin.TrialBalance.BL.Enums.WriteupOptionsSettings;
using Galdalin.TrialBalance.Data.DataModels.TbBin;

namespace Galdalin.TrialBalance.BL.Entities
{
	public class WriteUpJournalSettingEntity : IWriteUpJournalSettingEntity
	{
		private readonly WriteUpJournalSettingDataModel _dataModel;

		public WriteUpJournalSettingEntity(WriteUpJournalSettingDataModel dataModel)
		{
			_dataModel = dataModel;
		}

		#region IWriteUpJournalSettingEntity members
		
		public short WriteUpJournalTypeId
		{
			get { return _dataModel.WriteUpJournalEntryTypeIntId; }
		}

		public Date DateSetting
		{
			// An integer-to-enum cast does not check that the value is a defined member. An
			// unknown code gives an undefined Date value instead of throwing.
			get { return (Date)_dataModel.DateTypeIntId; }
		}

		public DateTime SpecificDate
		{
			get { return _dataModel.TranDtTm; }
		}

		public Reference ReferenceSetting
		{
			// The stored ReferenceNo is cast directly, with no range check.
			get { return (Reference)_dataModel.ReferenceNo; }
		}

		public Account AccountSetting
		{
			// The field AccountNoDescription is cast to the Account enum.
			get { return (Account)_dataModel.AccountNoDescription; }
		}		

		public DateTime LastUpdatedDate
		{
			get { return _dataModel.LastUpdatedDtTm; }
		}

		#endregion
	}
}
