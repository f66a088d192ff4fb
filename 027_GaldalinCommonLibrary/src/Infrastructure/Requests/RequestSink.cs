/*
 * Dispatches a request to the handlers registered for its type and then to one handler built by
 * the factory, stopping at the first result other than Completed. Runtime handlers live in a list
 * keyed by HandlerId, added by Register, removed by Unregister and emptied by Dispose.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.CommonLibrary.Infrastructure.Requests
{
    public class RequestSink : IRequestSink, IDisposable
    {
        private readonly IRequestHandlerFactory _handlerFactory;
        private readonly List<IRegisterableRequestHandler> _registeredHandlers;
        private bool _isDisposed;

        public RequestSink(IRequestHandlerFactory handlerFactory)
        {
            _registeredHandlers = new List<IRegisterableRequestHandler>();
            _handlerFactory = handlerFactory;
        }

        public RequestResult Handle<T>(T request)
        {
            var handlers = new List<IRequestHandler>();
            // Registered handlers run first, in registration order; only those implementing the
            // generic interface for T are chosen.
            var registeredHandlersForRequestType = _registeredHandlers.Where(h => h is IRegisterableRequestHandler<T>).ToList();
            if (registeredHandlersForRequestType.Any())
            {
                handlers.AddRange(registeredHandlersForRequestType);
            }

            // A factory handler, when one exists, always runs last.
            var handler = _handlerFactory.CreateRequestHandler(typeof(T));
            if (handler != null)
            {
                handlers.Add(handler);
            }

            // Throws only when neither source offers a handler for T.
            if (!handlers.Any())
            {
                throw new NotSupportedException($"Unsupported request type: {typeof(T).Name}.");
            }

            // Completed is returned only if every handler completes; e.g. with results Completed
            // then any other value, that second result is returned and later handlers are skipped.
            var requestResult = RequestResult.Completed;
            foreach (var requestHandler in handlers)
            {
                requestResult = requestHandler.Handle(request);
                if (requestResult != RequestResult.Completed)
                {
                    return requestResult;
                }
            }

            return requestResult;
        }

        public void Register(IRegisterableRequestHandler handler)
        {
            // HandlerId must be unique; a duplicate throws rather than replacing the existing
            // handler.
            var existingHandler = _registeredHandlers.FirstOrDefault(h => h.HandlerId == handler.HandlerId);
            if (existingHandler != null)
            {
                throw new Exception("Handler is already registered under that Id");
            }

            _registeredHandlers.Add(handler);
        }

        public void Unregister(Guid handlerId)
        {
            var handler = _registeredHandlers.FirstOrDefault(h => h.HandlerId == handlerId);
            if (handler != null)
            {
                _registeredHandlers.Remove(handler);
            }
            else
            {
                // An unknown id is only traced, never thrown, so Unregister is harmless to repeat.
                GaldalinTrace.WriteLineWithContext("Attempted to unregister a handler that is not registered", 0);
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // Calls after the first do nothing.
            if (!_isDisposed)
            {
                if (disposing)
                {
                    _registeredHandlers.Clear();
                }

                _isDisposed = true;
            }
        }
    }
}
