/*
 * Carries the keys for deleting one writeup journal entry, which are a binder, a trial balance and
 * the entry's own Guid, along with a nested holder for the outcome. The constructor creates that
 * holder, so a fresh request already has a non-null Results whose WasDeleted flag can be read or
 * set at once.
 */
using System;

using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.BL.Models.WriteupJournal
{
    public class WriteupJournalEntryDeleteRequest
    {
        public WriteupJournalEntryDeleteRequest()
        {
            // Built here so that code setting Results.WasDeleted on a new request needs no null
            // check; a setter can still replace it with null.
            Results = new RequestResults();
        }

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

        private Guid _entryGuid;
        public Guid EntryGuid
        {
            get { return _entryGuid; }
            set { _entryGuid = value; }
        }

        private RequestResults _results;
        public RequestResults Results
        {
            get { return _results; }
            set { _results = value; }
        }

        public class RequestResults
        {
            /// <summary>
            /// Keeps the bool default of false until a setter changes it, so an untouched result
            /// reads as not deleted.
            /// </summary>
            private bool _WasDeleted;

            public bool WasDeleted
              {
                  get
                  {
                      return _WasDeleted;
                  }
                  set
                  {
                      _WasDeleted = value;
                  }
              }
        }
    }
}
