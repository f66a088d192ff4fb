/*
 * Holds the write-up options of one journal type (date, specific date, reference and account
 * settings) for a given binder and trial balance. Populate reads the binder and any stored options
 * through the queries object, falls back to defaults when none are stored, and sets the binder's
 * period that ValidateAgainstDateRange checks dates against. Save sends the current property
 * values as a WriteupJournalOptionsSaveRequest through the context's request sink.
 */
using System;
using PostSharp.Aspects;
using Galdalin.CommonLibrary.Aspects;
using Galdalin.CommonLibrary.Infrastructure;
using Galdalin.CommonLibrary.Tracing;
using static Galdalin.TrialBalance.BL.Enums.WriteupOptionsSettings;
using Galdalin.TrialBalance.Infrastructure;
using static Galdalin.TrialBalance.Infrastructure.GlobalEnums;

namespace Galdalin.TrialBalance.BL.Models.WriteupJournal
{
    [GaldalinMethodLogger]
    public class WriteupOptionsModel : IWriteupOptionsModel
    {
        private readonly BinderGuid _binderGuid;
        private readonly int _journalTypeId;
        private readonly IWriteupJournalQueries _queries;
        private readonly TrialBalanceGuid _trialBalanceGuid;
        private DateTime _dateRangeBegin;
        private DateTime _dateRangeEnd;

        public WriteupOptionsModel(BinderGuid binderGuid, TrialBalanceGuid trialBalanceGuid, int journalTypeId,
            IWriteupJournalQueries queries, IContext context)
        {
            _binderGuid = binderGuid;
            _trialBalanceGuid = trialBalanceGuid;
            _journalTypeId = journalTypeId;
            _queries = queries;
            _context = context;
        }

        public DateTime SpecificDate { get; set; }
        public Date DateSetting { get; set; }
        public Reference ReferenceSetting { get; set; }
        public Account AccountSetting { get; set; }

        /// <summary>
        /// The attribute is set to log any exception here and return false rather than let it
        /// propagate.
        /// </summary>
        [GaldalinOnExceptionLogger(FlowBehavior = FlowBehavior.Return, ReturnValue = false)]
        [LanteLio.TestingTask.WriteUnitTests]
        public bool ValidateAgainstDateRange(DateTime date)
        {
            var isValid = false;
            try
            {
                var pbtMin = new DateTime(1900, 1, 1);
                // A date passes only inside the binder's period, both ends inclusive, and not
                // before 1 January 1900; with a period of 1 January to 31 December 2020, 31
                // December 2020 at 18:00 passes because the end is 23:59:59, while 1 January 2021
                // fails.
                isValid = date >= _dateRangeBegin && date <= _dateRangeEnd && date >= pbtMin;
            }
            finally
            {
                // The finally block traces the input and the outcome whether or not the comparison
                // completes.
                GaldalinTrace.WriteFunctionCall(date.ToString(), $"isValid={isValid}");
            }
            return isValid;
        }

        public void Populate()
        {
            var binder = _queries.GetBinder(_binderGuid);
            if (binder == null)
            {
                throw new Exception("binder not found");
            }
            // Both period dates are nullable and required; a missing one throws before any setting
            // is assigned.
            if (binder.CpbDate == null)
            {
                throw new Exception("binder CPB Date is null");
            }
            if (binder.CpeDate == null)
            {
                throw new Exception("binder CPE Date is null");
            }

            // Stored options are looked up by binder, trial balance and journal type; null means
            // none have been saved yet.
            var option = _queries.JournalTypeOptions(_binderGuid, _trialBalanceGuid, _journalTypeId);
            if (option == null)
            {
                var date = DateTime.Now;
                if (!ValidateAgainstDateRange(date))
                {
                    date = _dateRangeEnd;
                }
                DateSetting = Date.Previous;
                // The default specific date keeps only the date part of the current time.
                SpecificDate = DateTime.Now.Date;
                ReferenceSetting = Reference.Increment;
                AccountSetting = Account.Blank;
            }
            else
            {
                DateSetting = option.DateSetting;
                SpecificDate = option.SpecificDate;
                ReferenceSetting = option.ReferenceSetting;
                AccountSetting = option.AccountSetting;
            }
            // The range runs from the start of the CPB day to 23:59:59 on the CPE day, so times
            // during the last day count as inside.
            _dateRangeBegin = binder.CpbDate.Value.Date;
            _dateRangeEnd = binder.CpeDate.Value.Date.Add(new TimeSpan(23, 59, 59));
        }
        private readonly IContext _context;
        public void Save()
        {
            var request = new WriteupJournalOptionsSaveRequest
            {
                BinderGuid = _binderGuid,
                TrialBalanceGuid = _trialBalanceGuid,
                AccountSetting = AccountSetting,
                DateSetting = DateSetting,
                JournalTypeId = _journalTypeId,
                ReferenceSetting = ReferenceSetting,
                SpecificDate = SpecificDate
            };
            // Saving goes through the context's RequestSink, not through the queries object used
            // for loading.
            _context.RequestSink.Handle(request);
        }
    }
}
