/*
 * Holds one detail line of a grouping journal entry as a mutable record. Each property reads and
 * writes its own private field with no checks, so callers can set values in any order. The empty
 * constructor leaves the numbers at zero, the nullable id at null and the date at
 * DateTime.MinValue.
 */
using System;
using Galdalin.CommonLibrary;

namespace Galdalin.TrialBalance.Data.DataModels.TbBin
{
	public  class GroupingJournalEntryDetailDataModel
	{
		#region Member Variables
        private  Int64 _trialBalanceIntId;
        private  Int32 _journalEntryDetailIntIntId;
        /// <summary>
        /// This is the only nullable id in the class, so a detail line can be held without any
        /// journal entry id.
        /// </summary>
        private  Int32? _journalEntryIntId;
        private  Int32 _groupingIntId;
        /// <summary>
        /// Debit and credit are separate decimals, and nothing here requires either one to be zero
        /// or non-negative.
        /// </summary>
        private  Decimal _debit;
        private  Decimal _credit;
        private  Int16 _m3Type;
        private  DateTime _lastUpdatedDtTm;
	
		#endregion

		#region Constructors
        public  GroupingJournalEntryDetailDataModel()
		{
			
		}

		#endregion

		#region Properties

        public Int64 TrialBalanceIntId { get => _trialBalanceIntId; set => _trialBalanceIntId = value; }
        public Int32 JournalEntryDetailIntIntId { get => _journalEntryDetailIntIntId; set => _journalEntryDetailIntIntId = value; }
        public Int32? JournalEntryIntId { get => _journalEntryIntId; set => _journalEntryIntId = value; }
        public Int32 GroupingIntId { get => _groupingIntId; set => _groupingIntId = value; }
        public Decimal Debit { get => _debit; set => _debit = value; }
        public Decimal Credit { get => _credit; set => _credit = value; }
        public Int16 M3Type { get => _m3Type; set => _m3Type = value; }
        public DateTime LastUpdatedDtTm { get => _lastUpdatedDtTm; set => _lastUpdatedDtTm = value; }

		#endregion

	}
}
