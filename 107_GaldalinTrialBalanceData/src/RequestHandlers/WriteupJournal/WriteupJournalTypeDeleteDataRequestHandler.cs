using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.TrialBalance.Data.DataCommands.TbBin;
using Galdalin.TrialBalance.Data.Requests.WriteupJournal;
using System;

namespace Galdalin.TrialBalance.Data.RequestHandlers.WriteupJournal
{
    /// <summary>WriteupJournalType DeleteData request handler.</summary>
    public class WriteupJournalTypeDeleteDataRequestHandler : IRequestHandler
    {
        private readonly IWriteupJournalTypeDataCommands _commands;

        public WriteupJournalTypeDeleteDataRequestHandler(
            IWriteupJournalTypeDataCommands commands)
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
            return this.Handle(request as WriteupJournalTypeDeleteDataRequest);
        }
        /// <summary>
        /// Both overloads reject null, so a wrong type and a null reach the caller alike.
        /// </summary>
        public RequestResult Handle(WriteupJournalTypeDeleteDataRequest request)
        {
            if (request == null)
                throw new ArgumentNullException(nameof (request));

            // Any exception from the type delete propagates, and Completed is returned only after it
            // completes.
            _commands.DeleteWriteUpJournalType(request);
            return RequestResult.Completed;
        }
    }
}
