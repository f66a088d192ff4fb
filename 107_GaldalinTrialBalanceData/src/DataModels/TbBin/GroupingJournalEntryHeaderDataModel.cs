/*
 * Carries the header of a grouping journal entry as a mutable record whose properties pass
 * straight through to private fields. The empty constructor leaves numeric fields at zero,
 * TranDate and LastUPdatedDtTm at DateTime.MinValue and every string at null, so readers must
 * allow for unset values. The class holds no reference to detail lines. The fields it shares with
 * GroupingJournalEntryDetailDataModel are TrialBalanceIntId and JournalEntryIntId, and the entry
 * id is non-nullable here but nullable there.
 */
using System;
using Galdalin.CommonLibrary;

namespace Galdalin.TrialBalance.Data.DataModels.TbBin
{
	public  class GroupingJournalEntryHeaderDataModel
	{
		#region Member Variables
        private  Int64 _trialBalanceIntId;
        private  Int32 _journalEntryIntId;
        /// <summary>
        /// These two Int16 fields are the same type-and-number pair that InterimPeriodDataModel
        /// holds, so each is limited to -32768 through 32767.
        /// </summary>
        private  Int16 _periodTypeIntId;
        private  Int16 _periodIntNo;
        private  Int32 _journalTentryTypeIntId;
        private  Int32 _journalEntryNo;
        private  DateTime _tranDate;
        private  String _description;
        private  String _workpaperReference;
        /// <summary>
        /// The three rollforward flags are plain strings, and their setters accept any text or
        /// null, so whoever sets them must keep their allowed values.
        /// </summary>
        private  String _recurringOnRollforwardFlg;
        private  String _reversingOnRollforwardFlg;
        private  String _emptyRecurringOnRollForwardFlg;
        private  DateTime _lastUPdatedDtTm;
	
		#endregion

		#region Constructors
        public  GroupingJournalEntryHeaderDataModel()
		{
			
		}

		#endregion

		#region Properties

        public Int64 TrialBalanceIntId { get => _trialBalanceIntId; set => _trialBalanceIntId = value; }
        public Int32 JournalEntryIntId { get => _journalEntryIntId; set => _journalEntryIntId = value; }
        public Int16 PeriodTypeIntId { get => _periodTypeIntId; set => _periodTypeIntId = value; }
        public Int16 PeriodIntNo { get => _periodIntNo; set => _periodIntNo = value; }
        public Int32 JournalTentryTypeIntId { get => _journalTentryTypeIntId; set => _journalTentryTypeIntId = value; }
        public Int32 JournalEntryNo { get => _journalEntryNo; set => _journalEntryNo = value; }
        public DateTime TranDate { get => _tranDate; set => _tranDate = value; }
        public String Description { get => _description; set => _description = value; }
        public String WorkpaperReference { get => _workpaperReference; set => _workpaperReference = value; }
        public String RecurringOnRollforwardFlg { get => _recurringOnRollforwardFlg; set => _recurringOnRollforwardFlg = value; }
        public String ReversingOnRollforwardFlg { get => _reversingOnRollforwardFlg; set => _reversingOnRollforwardFlg = value; }
        public String EmptyRecurringOnRollForwardFlg { get => _emptyRecurringOnRollForwardFlg; set => _emptyRecurringOnRollForwardFlg = value; }
        public DateTime LastUPdatedDtTm { get => _lastUPdatedDtTm; set => _lastUPdatedDtTm = value; }

		#endregion

	}
}
