// IRegisterableRequestHandler<T>: named by RequestSink (and by handlers in other parts); declared nowhere in 027.
namespace Galdalin.CommonLibrary.Infrastructure.Requests
{
    /// <summary>A handler registered with a request sink for requests of type T.</summary>
    public interface IRegisterableRequestHandler<in T> : IRegisterableRequestHandler, IRequestHandler<T>
    {
    }
}
