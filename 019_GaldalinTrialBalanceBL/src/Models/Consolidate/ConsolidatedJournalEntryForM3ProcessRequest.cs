/*
 * Creates a placeholder journal entry header for a consolidated trial balance, then adds journal
 * entry lines for each subsidiary in the request under that header. The handler needs the header's
 * Guid before any lines can be written. An empty Guid stops the work after the header step and
 * leaves the entity and the timestamp untouched.
 */
#nullable enable
using System.Collections.Generic;
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.BL.Models.Consolidate
{
    public class ConsolidatedJournalEntryForM3ProcessRequest
    {
        public ConsolidatedJournalEntryForM3ProcessRequest()
        {
            // Starting with an empty list means a request with no subsidiaries gets a header but
            // no lines, rather than failing in the loop.
            this.Subsidiaries = new List<SubsidiaryRequestModel>();
        }

        public BinderGuid BinderGuid { get; set; }
        public AlternateWorkpaperGuid? ConsolidatedDocId { get; set; }

        public List<SubsidiaryRequestModel> Subsidiaries { get; set; }
        public ConsolidationLevels ConsolidationLevel { get; set; }
    }

    public class ConsolidatedJournalEntryForM3ProcessRequestHandler : IRequestHandler
    {
        private readonly IContext _context;
        private readonly IM3SubsidiaryJournalEntryLines _lines;
        private readonly IM3JournalEntryHeader _m3Header;

        public ConsolidatedJournalEntryForM3ProcessRequestHandler(IContext context,
            IM3JournalEntryHeader m3Header, IM3SubsidiaryJournalEntryLines lines)
        {
            _context = context;
            _m3Header = m3Header;
            _lines = lines;
        }

        public RequestResult Handle(object request)
        {
            return this.Handle(request as ConsolidatedJournalEntryForM3ProcessRequest);
        }

        public RequestResult Handle(ConsolidatedJournalEntryForM3ProcessRequest request)
        {
            var entity = this._context.GetTrialBalance(request.BinderGuid, request.ConsolidatedDocId);
            // The header is inserted before the entity is touched, and its returned Guid links
            // every line added below.
            var JEId = this._m3Header.InsertM3PlaceHolderJournalEntryHeader(request);
            // An empty Guid still reports Success, so callers cannot tell from the result alone
            // whether anything was written.
            if (JEId == System.Guid.Empty)
                return RequestResult.Success;

            entity.Handle(request);
            this._context.UpdateTimeStamp();

            // Each subsidiary is passed with the same request, entity and header id, so all lines
            // land under one journal entry.
            foreach (var subsidiary in request.Subsidiaries)
            {
                this._lines.AddJournalEntryLines(request, subsidiary, entity, JEId);
            }

            return RequestResult.Success;
        }
    }
}
