// IRegisterableRequestHandler<T>: named by 117's RequestSink, which picks the registered handlers for requests of
// type T by it; declared nowhere in 117's Requests namespace (027 has the like of it in its own Requests namespace).
namespace Galdalin.TrialBalance.Infrastructure.Requests
{
    /// <summary>A handler registered with a request sink for requests of type T.</summary>
    public interface IRegisterableRequestHandler<T> : IRegisterableRequestHandler, IRequestHandler<T>
    {
    }
}
