using System;
using Galdalin.Engagement.BL.Features.DatabaseSettings.Commands;
using Galdalin.Engagement.Services.Client;

namespace Galdalin.Engagement.BL.Features.DatabaseSettings
{
    /// <summary>
    /// Represents a service for configuring database settings via Socket.
    /// </summary>
    public class SocketDatabaseSettingsService : IDisposable
    {
        /// <summary>
        /// The service.
        /// </summary>
        private IDatabaseSettingsService _service;

        /// <summary>
        /// The socket server CommandFactory.
        /// </summary>
        private readonly ISocketServerDatabaseSettingsCommandFactory _commandFactory;

        /// <summary>
        /// Initializes a new instance of the <see cref="SocketDatabaseSettingsService" /> class.
        /// </summary>
        /// <param name="commandFactory">The database settings CommandFactory.</param>
        public SocketDatabaseSettingsService(ISocketServerDatabaseSettingsCommandFactory commandFactory)
            : this(commandFactory, new DatabaseSettingsService())
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SocketDatabaseSettingsService" /> class.
        /// </summary>
        /// <param name="commandFactory">The database settings CommandFactory.</param>
        /// <param name="service">The service.</param>
        public SocketDatabaseSettingsService(ISocketServerDatabaseSettingsCommandFactory commandFactory, IDatabaseSettingsService service)
        {
            // This instance owns the service and disposes it, including the default
            // DatabaseSettingsService built by the single-argument constructor.
            _commandFactory = commandFactory;
            _service = service;
        }

        /// <summary>
        /// Disposes an instance of a <see cref="SocketDatabaseSettingsService"/> class.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);

            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Disposes an instance of a <see cref="SocketDatabaseSettingsService"/> class.
        /// </summary>
        /// <param name="ignored">Ignored.</param>
        protected virtual void Dispose(bool ignored)
        {
            try
            {
                // Clearing _service makes a second Dispose a no-op; errors raised while disposing
                // are swallowed.
                if (_service != null)
                {
                    _service.Dispose();
                    _service = null;
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Handles the requested action for the specified client.
        /// </summary>
        /// <param name="client">A client.</param>
        [EngagementMethodExceptionAspect]
        public void HandleClient(IClient client)
        {
            // Commands from one client are served one after another on the same connection. The
            // loop ends only when the factory or a command throws, for example on an unsupported
            // action code.
            while (true)
            {
                _commandFactory
                    .CreateSocketServerDatabaseSettingsCommand(client, _service)
                    .Execute();
            }
        }
    }
}
