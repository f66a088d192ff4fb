/*
 * Serves one connected client by executing commands in a loop until one of them throws. Each
 * iteration asks the command factory for a command bound to the client and runs it. A command such
 * as SocketServerElevateRegistrySetValueCommand reads its request fields and writes its reply on
 * that same client, so the next iteration starts with the next request.
 */
using System;
using Galdalin.Engagement.BL.Features.ElevationService.Commands;
using Galdalin.Engagement.Services.Client;

namespace Galdalin.Engagement.BL.Features.ElevationService
{
    public class SocketElevationService : IDisposable
    {
        //
        // Privates
        //
        private readonly ISocketServerElevationCommandFactory _commandFactory;


        //
        // Constructor and Destructor
        //
        public SocketElevationService(ISocketServerElevationCommandFactory commandFactory)
        {
            try
            {
                _commandFactory = commandFactory;
            }
            catch (Exception)
            {
                throw;
            }
        }

        //
        // IDisposable : Supported
        //

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// No resources are held, so disposing only suppresses finalization; the client passed to
        /// HandleClient is not owned here.
        /// </summary>
        protected virtual void Dispose(bool ignored)
        {
            try
            {
            }
            catch (Exception)
            {
                throw;
            }
        }

        //
        // Public Function
        //
        public void HandleClient(IClient client)
        {
            try
            {
                // The loop has no exit condition, so HandleClient returns only by an exception,
                // for example when a read fails. That exception is rethrown to the caller, and the
                // client is not disposed here.
                while (true)
                {
                    var command = _commandFactory.CreateSocketServerElevationAccessCommand(client);
                    command.Execute();
                }
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
