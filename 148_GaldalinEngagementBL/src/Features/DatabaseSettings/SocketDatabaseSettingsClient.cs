using System;
using Galdalin.Engagement.BL.Features.DatabaseSettings.Commands;
using Galdalin.Engagement.Services.Client;

namespace Galdalin.Engagement.BL.Features.DatabaseSettings
{
    /// <summary>
    /// Represents a socket client for configuring database settings.
    /// </summary>
    /// <seealso cref="Galdalin.Engagement.BL.Features.DatabaseSettings.IDatabaseSettingsClient"/>
    public class SocketDatabaseSettingsClient : IDatabaseSettingsClient
    {
        /// <summary>
        /// The timeout in milliseconds (60 seconds).
        /// </summary>
        public const int Timeout = 60 * 1000;

        /// <summary>
        /// The client factory.
        /// </summary>
        private readonly IClientFactory _clientFactory;

        /// <summary>
        /// The server name.
        /// </summary>
        private readonly string _serverName;

        /// <summary>
        /// The client.
        /// </summary>
        private IClient _client;

        /// <summary>
        /// Initializes a new instance of the <see cref="SocketDatabaseSettingsClient"/> class.
        /// </summary>
        /// <param name="serverName">The server name.</param>
        /// <param name="clientFactory">The client factory.</param>
        public SocketDatabaseSettingsClient(string serverName, IClientFactory clientFactory)
        {
            _serverName = serverName;
            _clientFactory = clientFactory;
        }

        /// <summary>
        /// Disposes an instance of the <see cref="SocketDatabaseSettingsClient"/> class.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);

            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Disposes an instance of the <see cref="SocketDatabaseSettingsClient"/> class.
        /// </summary>
        /// <param name="ignored">Ignored.</param>
        protected virtual void Dispose(bool ignored)
        {
            // Clearing _client makes a second Dispose a no-op; a later command would open a new
            // connection.
            try
            {
                if (_client != null)
                {
                    _client.Dispose();
                    _client = null;
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Connects to the server.
        /// </summary>
        private void Connect()
        {
            // The connection is opened on first use and reused for every later command. Unlike the
            // bin manager client, no authentication step follows the opening Int32 written here.
            if (_client == null)
            {
                _client = _clientFactory.CreateIClient(_serverName);
                _client.WriteInt32(4, false);
            }
        }

        /// <summary>
        /// Configures (Grants/Revokes) Authorization.
        /// </summary>
        /// <param name="local">If <c>true</c>, then configure authorization local instance; otherwise, configure authorization central instance.</param>
        /// <seealso cref="IDatabaseSettingsClient.ConfigureAuthorization(bool)"/>
        /// <exception cref="Exception">
        /// Configure Authorization Exception: [Message from Server]
        /// </exception>
        public void ConfigureAuthorization(bool local)
        {
            // Connect must run first: _client is null before the first call and after Dispose.
            Connect();

            // A false reply surfaces as an Exception, but the connection stays open for further
            // commands.
            new SocketClientConfigureAuthorizationCommand(_client, local).Execute();
        }

        /// <summary>
        /// Configures CLR Security.
        /// </summary>
        /// <param name="local">If <c>true</c>, then configure clr security local instance; otherwise, configure clr security central instance.</param>
        /// <seealso cref="IDatabaseSettingsService.ConfigureClrSecurity(bool)"/>
        /// <exception cref="Exception">
        /// Configure CLR Security Exception: [Message from Server]
        /// </exception>
        public void ConfigureClrSecurity(bool local)
        {
            // Connect must run first: _client is null before the first call and after Dispose.
            Connect();

            new SocketClientConfigureClrSecurityCommand(_client, local).Execute();
        }
    }
}
