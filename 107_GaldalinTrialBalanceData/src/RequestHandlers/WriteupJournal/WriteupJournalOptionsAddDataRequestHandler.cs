/*
 * Takes a write-up journal options add request, rejects null, and hands it to the settings data
 * commands' insert method, returning Completed afterwards. The untyped Handle narrows its argument
 * and defers to the typed overload, which makes the only call to the commands.
 */
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.TrialBalance.Data.DataCommands.TbBin;
using Galdalin.TrialBalance.Data.Requests.WriteupJournal;
using System;

namespace Galdalin.TrialBalance.Data.RequestHandlers.WriteupJournal
{
    /// <summary>WriteupJournalOptions AddData request handler.</summary>
    public class WriteupJournalOptionsAddDataRequestHandler : IRequestHandler
    {
        /// <summary>
        /// Set once by the constructor and used by every Handle call on this instance.
        /// </summary>
        private readonly IWriteupJournalSettingsDataCommands _commands;

        public WriteupJournalOptionsAddDataRequestHandler(
            IWriteupJournalSettingsDataCommands commands)
        {
            this._commands = commands;
        }
        /// <summary>Performs specified request processing logic.</summary>
        /// <param name="request">The request.</param>
        public RequestResult Handle(object request)
        {
            if (request == null)
                throw new ArgumentNullException(nameof (request));
            // The as cast gives null for any object that is not a
            // WriteupJournalOptionsAddDataRequest, so a wrongly typed request also ends in
            // ArgumentNullException from the typed overload, not an InvalidCastException.
            return this.Handle(request as WriteupJournalOptionsAddDataRequest);
        }
        public RequestResult Handle(WriteupJournalOptionsAddDataRequest request)
        {
            if (request == null)
                throw new ArgumentNullException(nameof (request));

            // Any exception from the insert propagates, and Completed is returned only after it
            // completes.
            _commands.InsertWriteUpJournalSetting(request);
            return RequestResult.Completed;
        }
    }
}
