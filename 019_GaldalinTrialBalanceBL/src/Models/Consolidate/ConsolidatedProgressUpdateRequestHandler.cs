/*
 * Handles consolidated progress update requests by passing each one to the optional Do callback
 * and reporting success. On disposal it removes itself from the context's request sink using the
 * HandlerId generated at construction.
 */
using System;

using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.BL.Requests;

namespace Galdalin.TrialBalance.BL.Models.Consolidate
{
    public class ConsolidatedProgressUpdateRequestHandler : IRegisterableRequestHandler<ConsolidatedProgressUpdateRequest>
    {
        private readonly IContext _context;
        private bool _disposed;

        public ConsolidatedProgressUpdateRequestHandler(IContext context)
        {
            _context = context;
            HandlerId = Guid.NewGuid();
        }

        public RequestResult Handle(object request)
        {
            // A request of another type becomes null through the as cast, and Do then receives
            // null.
            return Handle(request as ConsolidatedProgressUpdateRequest);
        }

        public RequestResult Handle(ConsolidatedProgressUpdateRequest request)
        {
            // Do is copied to a local before the null check, so a reassignment cannot null it
            // between the check and the call; success is returned even with no callback.
            var action = Do;
            if (action != null) action(request);
            return RequestResult.Success;
        }

        public Action<ConsolidatedProgressUpdateRequest> Do { get; set; }

        public Guid HandlerId { get; set; }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (_disposed) return;

            if (disposing)
            {
                try
                {
                    _context.RequestSink.Unregister(HandlerId);
                }
                catch (Exception exc)
                {
                    GaldalinTrace.WriteException(exc);
                }
                _disposed = true;
            }
        }
    }
}
