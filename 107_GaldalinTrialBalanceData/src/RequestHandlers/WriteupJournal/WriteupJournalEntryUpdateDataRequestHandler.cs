using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.TrialBalance.Data.DataCommands.TbBin;
using Galdalin.TrialBalance.Data.Requests.WriteupJournal;
using System;

namespace Galdalin.TrialBalance.Data.RequestHandlers.WriteupJournal
{
    /// <summary>WriteupJournalEntry UpdateData request handler.</summary>
    public class WriteupJournalEntryUpdateDataRequestHandler : IRequestHandler
    {
        private readonly IWriteupJournalEntryDetailsDataCommands _commands;

        public WriteupJournalEntryUpdateDataRequestHandler(
            IWriteupJournalEntryDetailsDataCommands commands)
        {
            this._commands = commands;
        }
        /// <summary>Performs specified request processing logic.</summary>
        /// <param name="request">The request.</param>
        public RequestResult Handle(object request)
        {
            if (request == null)
                throw new ArgumentNullException(nameof (request));
            // A request of some other type becomes null through "as", so the typed overload throws
            // ArgumentNullException rather than InvalidCastException.
            return this.Handle(request as WriteupJournalEntryUpdateDataRequest);
        }
        /// <summary>
        /// Both overloads reject null, so a wrong type and a null reach the caller as the same
        /// exception.
        /// </summary>
        public RequestResult Handle(WriteupJournalEntryUpdateDataRequest request)
        {
            if (request == null)
                throw new ArgumentNullException(nameof (request));

            // Any exception from the update command propagates, and Completed is returned only after it
            // completes.
            _commands.UpdateWriteUpTransaction(request);
            return RequestResult.Completed;
        }
    }
}
