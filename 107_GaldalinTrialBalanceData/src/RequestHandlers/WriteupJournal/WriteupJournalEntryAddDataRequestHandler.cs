/*
 * Adds a single write-up journal entry by passing the request unchanged to the write-up journal
 * entry detail commands' InsertWriteUpJournalEntrySingle. The object overload rejects null with
 * ArgumentNullException and then casts with as. A non-null request of another type becomes null
 * and fails the same check in the typed overload, so both paths throw ArgumentNullException.
 */
using System;
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.TrialBalance.Data.DataCommands.TbBin;
using Galdalin.TrialBalance.Data.Requests.WriteupJournal;

namespace Galdalin.TrialBalance.Data.RequestHandlers.WriteupJournal
{
    public class WriteupJournalEntryAddDataRequestHandler : IRequestHandler
    {
        private readonly IWriteupJournalEntryDetailsDataCommands _commands;

        public WriteupJournalEntryAddDataRequestHandler(IWriteupJournalEntryDetailsDataCommands commands)
        {
            _commands = commands;
        }

        public RequestResult Handle(object request)
        {
            if (request == null)
            {
                throw new ArgumentNullException("request");
            }

            return Handle(request as WriteupJournalEntryAddDataRequest);
        }

        public RequestResult Handle(WriteupJournalEntryAddDataRequest request)
        {
            if (request == null)
            {
                throw new ArgumentNullException("request");
            }

            _commands.InsertWriteUpJournalEntrySingle(request);
            return RequestResult.Completed;
        }
    }
}
