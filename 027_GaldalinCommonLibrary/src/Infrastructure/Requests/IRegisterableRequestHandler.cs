/*
 * A disposable request handler with a Guid id, the value that IRequestSink.Unregister takes.
 */
using System;

namespace Galdalin.CommonLibrary.Infrastructure.Requests;

public interface IRegisterableRequestHandler : IRequestHandler, IDisposable
{
	Guid HandlerId { get; }
}
