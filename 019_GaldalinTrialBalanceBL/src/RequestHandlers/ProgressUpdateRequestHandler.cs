using System;
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.TrialBalance.BL.RequestHandlers
{
    /// <summary>
    /// Request handler that calls an action while abstracting
    /// the details of the request surrounding it.
    /// </summary>
    /// <typeparam name="T">The request type being handled</typeparam>
    public class ProgressUpdateRequestHandler<T> : IDisposable, IRegisterableRequestHandler<T> where T : class
    {
        /// <summary>
        /// The <see cref="IContext"/> in which the action is being performed.
        /// </summary>
        private readonly IContext _context;

        /// <summary>
        /// Initializes a new instance of the <see cref="ProgressUpdateRequestHandler{T}"/> class.
        /// </summary>
        /// <param name="context">The <see cref="IContext"/></param>
        public ProgressUpdateRequestHandler(IContext context)
        {
            _context = context;
            // Each instance gets a fresh id, which is the key Dispose uses to unregister it from
            // the request sink.
            HandlerId = Guid.NewGuid();
        }

        /// <summary>
        /// Handles the given request using the supplied action.
        /// </summary>
        /// <param name="request">The request being handled</param>
        /// <returns>The <see cref="RequestResult"/> of the action.</returns>
        public RequestResult Handle(object request)
        {
            // A request of the wrong type becomes null through the as cast and is still passed to
            // the action instead of throwing.
            return Handle(request as T);
        }

        /// <summary>
        /// Handles the given request using the supplied action.
        /// </summary>
        /// <param name="request">The request being handled</param>
        /// <returns>The <see cref="RequestResult"/> of the action.</returns>
        public RequestResult Handle(T request)
        {
            // With no action set the request is ignored.
            if (Do != null)
            {
                Do(request);
            }

            // Continue is always returned, so other handlers still see the request whether or not
            // the action ran.
            return RequestResult.Continue;
        }

        /// <summary>
        /// Audit GUID for the handler.
        /// </summary>
        public Guid HandlerId { get; set; }


        /// <summary>
        /// Gets or sets the action to take when the specified request comes in.
        /// </summary>
        public Action<T> Do { get; set; }

        /// <summary>
        /// Notifies the request sink when the handler requests to be unregistered.
        /// </summary>
        /// <param name="disposing">Whether or not the Dispose method or the finalizer is invoking this method.</param>
        protected virtual void Dispose(bool disposing)
        {
            // Repeated Dispose calls do nothing once unregistering has been attempted.
            if (_disposed)
                return;

            if (disposing)
            {
                //unregister when the object is going away to make sure nobody keeps sending requests to it
                try
                {
                    // A failed unregister is only traced; the handler is still marked disposed and
                    // the exception does not leave Dispose.
                    _context.RequestSink.Unregister(HandlerId);
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }

                _disposed = true;
            }
        }

        /// <summary>
        /// Releases resources held by this object prior to memory deallocation
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            // This class has no finalizer, so the finalizer path of Dispose(bool) only matters for
            // derived classes.
            GC.SuppressFinalize(this);
        }

        private bool _disposed;
    }
}
