/*
 * Wraps a stored write-up journal entry and reads its scalar fields straight from the model. The
 * journal type and the account are stored only as integer ids. Those ids are resolved against the
 * owning trial balance's WriteUpJournalTypes and Accounts collections. The trial balance must
 * therefore already hold those collections before either property is read.
 */
using System;
using System.Linq;
using Galdalin.CommonLibrary.Infrastructure;
using Galdalin.TrialBalance.Data.DataModels.TbBin;

namespace Galdalin.TrialBalance.BL.Entities
{
	public class WriteUpJournalEntryEntity : IWriteUpJournalEntryEntity
	{
		private readonly WriteUpJournalEntryDataModel _dataModel;
		/// <summary>
		/// The trial balance provides the collections used to resolve the type and account ids.
		/// </summary>
		private readonly ITrialBalanceEntity _trialBalance;
		private readonly LazyProperty<IAccountEntity> _account = new LazyProperty<IAccountEntity>();

		public WriteUpJournalEntryEntity(WriteUpJournalEntryDataModel dataModel, ITrialBalanceEntity trialBalance)
		{
			_dataModel = dataModel;
			_trialBalance = trialBalance;
		}

		#region IWriteUpJournalEntryEntity members
		public Guid JournalEntryGuid
		{
			get { return _dataModel.JournalEntryGuid; }
		}

		public IWriteUpJournalTypeEntity JournalType
		{
			// This search runs again on every read. It returns null when no journal type has the
			// model's WriteUpJournalTypeIntId.
			get { return _trialBalance.WriteUpJournalTypes.FirstOrDefault(d => d.Id == _dataModel.WriteUpJournalTypeIntId); }
		}

		public int Id
		{
			// Id is taken from JournalEntryIntId, not from the Guid.
			get { return _dataModel.JournalEntryIntId; }
		}

		public string JournalEntryCharNo
		{
			get { return _dataModel.JournalEntryCharNo; }
		}

		public short PeriodTypeId
		{
			get { return _dataModel.PeriodTypeIntId; }
		}

		public short PeriodNumber
		{
			get { return _dataModel.PeriodIntNo; }
		}

		public IAccountEntity Account
		{
			// The result is null when no account's AccountIntId matches. The lookup is routed
			// through the _account LazyProperty rather than searched directly here.
			get { return _account.Get(() => _trialBalance.Accounts.FirstOrDefault(a => a.AccountIntId == _dataModel.AccountIntId)); }
		}

		public string Description
		{
			get { return _dataModel.Description; }
		}

		public DateTime TransactionDate
		{
			get { return _dataModel.TransactionDt; }
		}

		public decimal Amount
		{
			get { return _dataModel.Amount; }
		}

		public string WorkpaperReference
		{
			get { return _dataModel.WorkpaperReference; }
		}

		public string Note
		{
			get { return _dataModel.Note; }
		}
		#endregion
	}
}
