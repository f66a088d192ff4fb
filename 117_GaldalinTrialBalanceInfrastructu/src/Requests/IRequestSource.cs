/*
 * Contracts for routing requests. A sink accepts typed requests and holds registered handlers,
 * which are removed by the Guid each exposes. Factories build a handler for a request type, and
 * every handler answers with a RequestResult.
 */
using System;

namespace Galdalin.TrialBalance.Infrastructure.Requests
{
    public interface IRegisterableRequestHandler : IRequestHandler, IDisposable
    {
        Guid HandlerId { get; }
    }

    public interface IRequestHandlerFactory
    {
        IRequestHandler CreateRequestHandler(Type requestType);
    }

    public interface IRequestHandler
    {
        RequestResult Handle(object request);
    }

    public interface IRequestHandler<T> : IRequestHandler
    {
        RequestResult Handle(T request);
    }

    public interface IRequestSink : IDisposable
    {
        RequestResult Handle<T>(T request);

        void Register(IRegisterableRequestHandler handler);
        void Unregister(Guid handlerId);
    }
}
