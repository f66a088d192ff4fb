/*
 * Untyped handler contract: takes any object and returns a RequestResult.
 */
namespace Galdalin.CommonLibrary.Infrastructure.Requests;

public interface IRequestHandler
{
	RequestResult Handle(object request);
}
