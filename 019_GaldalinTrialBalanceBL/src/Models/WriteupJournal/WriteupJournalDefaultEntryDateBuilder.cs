/*
 * Chooses the default date for a new writeup journal entry from the journal type's date setting
 * (today, a stored specific date, or the previous entry's date). A candidate is used only if the
 * queries report it as a valid entry date for the binder. When no candidate passes, it falls back
 * to the binder's current period end date. It also saves the options back through the context's
 * request sink with the setting switched to Previous, so reading a default here can change stored
 * options.
 */
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.BL.Enums;
using Galdalin.TrialBalance.Infrastructure;
using System;

namespace Galdalin.TrialBalance.BL.Models.WriteupJournal
{
    public class WriteupJournalDefaultEntryDateBuilder : IBuildWriteupEntryDateDefaults
    {
        private readonly BinderGuid _binderGuid;
        private readonly IContext _context;
        private readonly IWriteupJournalQueries _queries;

        public WriteupJournalDefaultEntryDateBuilder(BinderGuid binderGuid, IContext context,
            IWriteupJournalQueries queries)
        {
            _queries = queries;
            _context = context;
            _binderGuid = binderGuid;
        }

        public DateTime GetNewEntryDate(TrialBalanceGuid trialBalanceGuid, int journalTypeId,
            DateTime? mostRecentDate)
        {
            var options = _queries.JournalTypeOptions(_binderGuid, trialBalanceGuid, journalTypeId);
            if (options == null)
                throw new Exception("Journal options were not found.");
            // DateTime.Now carries the time of day as well as the date.
            var today = DateTime.Now;
            switch (options.DateSetting)
            {
                case WriteupOptionsSettings.Date.Today:
                    if (IsValidEntryDate(today))
                    {
                        return today;
                    }
                    return ChangeDateOptionsToPreviousAndCpeEndDate(options, trialBalanceGuid, journalTypeId);
                case WriteupOptionsSettings.Date.Specific:
                    if (IsValidEntryDate(options.SpecificDate))
                    {
                        return options.SpecificDate;
                    }
                    return ChangeDateOptionsToPreviousAndCpeEndDate(options, trialBalanceGuid, journalTypeId);
                case WriteupOptionsSettings.Date.Previous:
                    // Previous tries the caller's last date first, then today; for example, a null
                    // mostRecentDate with a valid today returns today.
                    var mostRecentDateOrNull = mostRecentDate;
                    if (IsValidEntryDate(mostRecentDateOrNull))
                    {
                        return mostRecentDateOrNull.Value;
                    }
                    if (IsValidEntryDate(today))
                    {
                        return today;
                    }
                    return ChangeDateOptionsToPreviousAndCpeEndDate(options, trialBalanceGuid, journalTypeId);
                default:
                    throw new Exception("could not compute a new entry date");
            }
        }

        /// <summary>
        /// A null date is never valid, so no query is made for it.
        /// </summary>
        private bool IsValidEntryDate(DateTime? date)
        {
            if (!date.HasValue) return false;
            return _queries.IsValidEntryDate(_binderGuid, date.Value);
        }

        private DateTime ChangeDateOptionsToPreviousAndCpeEndDate(IWriteUpJournalSettingEntity settings,
            TrialBalanceGuid trialBalanceGuid, int journalTypeId)
        {
            // Throws when the binder has no current period end date, before any options are saved.
            var cpeEndDate = _queries.GetBinder(_binderGuid).CpeDate;
            if (!cpeEndDate.HasValue)
                throw new Exception("Current period end date was null");
            // AccountSetting and ReferenceSetting are carried over unchanged; only the date part
            // becomes Previous, with the period end as its specific date.
            var savedValues = new WriteupJournalOptionsSaveRequest
            {
                AccountSetting = settings.AccountSetting,
                BinderGuid = _binderGuid,
                DateSetting = WriteupOptionsSettings.Date.Previous,
                JournalTypeId = journalTypeId,
                ReferenceSetting = settings.ReferenceSetting,
                SpecificDate = cpeEndDate.Value,
                TrialBalanceGuid = trialBalanceGuid
            };
            _context.RequestSink.Handle(savedValues);

            return cpeEndDate.Value;
        }
    }
}
