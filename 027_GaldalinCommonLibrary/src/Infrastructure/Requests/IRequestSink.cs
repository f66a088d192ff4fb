/*
 * Takes typed requests, registers handlers by instance and unregisters them by their HandlerId
 * Guid.
 */
using System;

namespace Galdalin.CommonLibrary.Infrastructure.Requests;

public interface IRequestSink : IDisposable
{
	RequestResult Handle<T>(T request);

	void Register(IRegisterableRequestHandler handler);

	void Unregister(Guid handlerId);
}
