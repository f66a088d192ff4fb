/*
 * Server-side handler for one connected version client: it owns a VersionService and, for each
 * incoming request, asks the command factory for a command bound to that client and service, then
 * runs it.
 */
using System;
using Galdalin.Engagement.Services.Client;
using Galdalin.Engagement.Services.Version.Commands;

namespace Galdalin.Engagement.Services.Version
{
    public class SocketVersionService : IDisposable
    {
        private IVersionService _service;
        private readonly ISocketServerVersionCommandFactory _commandFactory;

        public SocketVersionService(ISocketServerVersionCommandFactory commandFactory)
        {
            _commandFactory = commandFactory;
            _service = new VersionService();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Exceptions from disposing the service are swallowed; _service is nulled so a second
        /// Dispose does nothing.
        /// </summary>
        protected virtual void Dispose(Boolean ignored)
        {
            try
            {
                if (_service != null)
                {
                    _service.Dispose();
                    _service = null;
                }
            }
            catch (Exception)
            {
            }
        }

        public void HandleClient(IClient client)
        {
            // The loop has no exit condition, so the method returns only through an exception
            // thrown by the factory or by a command.
            while (true) //Run until server is not responding, i.e. until the connection to the calling client is closed
            {
                _commandFactory.CreateSocketServerVersionCommand(client, _service).Execute();
            }
        }
    }
}
