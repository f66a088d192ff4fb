/*
 * Typed handler; because T is in, a handler of a base type accepts derived requests, and it also
 * keeps the untyped Handle(object).
 */
namespace Galdalin.CommonLibrary.Infrastructure.Requests;

public interface IRequestHandler<in T> : IRequestHandler
{
	RequestResult Handle(T request);
}
