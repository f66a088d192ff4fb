/*
 * Dispatches a typed request along a chain of handlers: every registered handler that implements
 * IRegisterableRequestHandler<T>, in registration order, then the factory's standard handler for T
 * if the factory supplies one. Handlers are added and removed by HandlerId, and Dispose empties
 * the registry.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Galdalin.TrialBalance.Infrastructure.Requests
{
    public class RequestSink : IRequestSink, IDisposable
    {
        private readonly IRequestHandlerFactory _handlerFactory;
        private readonly List<IRegisterableRequestHandler> _registeredHandlers;
        private bool _isDisposed;

        public RequestSink(IRequestHandlerFactory handlerFactory) {
            _registeredHandlers = new List<IRegisterableRequestHandler>();
            _handlerFactory = handlerFactory;
        }

        public RequestResult Handle<T>(T request)
        {
            var flowBehaviour = RequestResult.Completed;

            var handlers = new List<IRequestHandler>();

            // create a list of all handlers that can deal with this type
            var handlersForRequestType = _registeredHandlers.Where(h => (h as IRegisterableRequestHandler<T>) != null).ToList();

            if(handlersForRequestType.Any()) { handlers.AddRange(handlersForRequestType);}

            // ask the handler factory for a 'standard' handler...
            var standardHandler = _handlerFactory.CreateRequestHandler(typeof (T));

            // ...add the 'standard' handler to the chain
            if(null != standardHandler) { handlers.Add(standardHandler); }

            if (!handlers.Any())
            {
                // Thrown only when no registered handler matches and the factory returns null.
                throw new NotSupportedException("Unsupported request type: " + typeof (T).Name + ".");
            }

            // loop until exhausted or a handler responds with anything other than "Continue"
            foreach (var handler in handlers)
            {

                // Each handler gets the same request. With two registered handlers where the first
                // returns Continue and the second returns Completed, the standard handler is never
                // called. If every handler returns Continue, Continue is returned.
                flowBehaviour = handler.Handle(request);

                if(flowBehaviour != RequestResult.Continue ) {  break;}
            }

            return flowBehaviour;
        }

        public void Register(IRegisterableRequestHandler handler)
        {
            // Ids must be unique; a second handler with the same HandlerId raises an exception and
            // is not added.
            var existingHandler = _registeredHandlers.FirstOrDefault(h => h.HandlerId == handler.HandlerId);

            if(null != existingHandler) { throw new Exception("Handler is already registered under that Id"); }

            _registeredHandlers.Add(handler);
        }

        public void Unregister(Guid handlerId)
        {
            var existingHandler = _registeredHandlers.FirstOrDefault(h => h.HandlerId == handlerId);

            if (null != existingHandler)
            {
                _registeredHandlers.Remove(existingHandler);
            }
            else
            {
                // Unknown ids are only traced, so unregistering twice does not throw.
                Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteLineWithContext("Attempted to unregister a handler that is not registered");
            }
        }

        #region Dispose
        #region Implementation of IDisposable

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion


        protected virtual void Dispose(bool disposing)
        {
            // The flag makes repeated Dispose calls no-ops; the list is cleared only on explicit
            // disposal.
            if (!_isDisposed)
            {
                if (disposing)
                {
                    _registeredHandlers.Clear();
                }
                _isDisposed = true;
            }
        }
        #endregion
    }
}
