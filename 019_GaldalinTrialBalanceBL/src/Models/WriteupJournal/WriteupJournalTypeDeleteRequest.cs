/*
 * Names a writeup journal type to delete by its integer id, within a given binder and trial
 * balance.
 */
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.BL.Models.WriteupJournal
{
    public class WriteupJournalTypeDeleteRequest
    {
        private BinderGuid _binderGuid;
        public BinderGuid BinderGuid
        {
            get { return _binderGuid; }
            set { _binderGuid = value; }
        }

        private TrialBalanceGuid _trialBalanceGuid;
        public TrialBalanceGuid TrialBalanceGuid
        {
            get { return _trialBalanceGuid; }
            set { _trialBalanceGuid = value; }
        }

        /// <summary>
        /// Non-nullable, so a request built without setting it carries id 0.
        /// </summary>
        private int _journalTypeId;
        public int JournalTypeId
        {
            get { return _journalTypeId; }
            set { _journalTypeId = value; }
        }
    }
}
