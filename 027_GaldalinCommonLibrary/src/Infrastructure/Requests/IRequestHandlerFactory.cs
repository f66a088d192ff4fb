/*
 * Builds a request handler for a request Type given at run time.
 */
using System;

namespace Galdalin.CommonLibrary.Infrastructure.Requests;

public interface IRequestHandlerFactory
{
	IRequestHandler CreateRequestHandler(Type requestType);
}
