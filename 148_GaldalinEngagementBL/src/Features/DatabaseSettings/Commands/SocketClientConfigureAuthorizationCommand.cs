using System;
using Galdalin.Engagement.Services.Client;

namespace Galdalin.Engagement.BL.Features.DatabaseSettings.Commands
{
    /// <summary>
    /// Represents a socket client for configuring authorization.
    /// </summary>
    public class SocketClientConfigureAuthorizationCommand
    {
        /// <summary>
        /// If <c>true</c>, then configure authorization local instance; otherwise, configure authorization central instance.
        /// </summary>
        private readonly bool _local;

        /// <summary>
        /// The client.
        /// </summary>
        private readonly IClient _client;

        /// <summary>
        /// Initializes a new instance of the <see cref="SocketClientConfigureAuthorizationCommand"/> class.
        /// </summary>
        /// <param name="client">The client.</param>
        /// <param name="local">If <c>true</c>, then configure authorization local instance; otherwise, configure authorization central instance.</param>
        public SocketClientConfigureAuthorizationCommand(IClient client, bool local)
        {
            _client = client;
            _local = local;
        }

        /// <summary>
        /// Executes the command.
        /// </summary>
        /// <exception cref="System.Exception">
        /// Configure Authorization Exception: [Message from Server]
        /// </exception>
        public void Execute()
        {
            // Wire order must match SocketServerConfigureAuthorizationCommand: action code, then
            // the local flag. The reply is a boolean and, only on false, an error string.
            _client.WriteInt32((int)DatabaseSettings.Enums.DatabaseSettingsActionType.ConfigureAuthorization, false);

            _client.WriteBoolean(_local, true);

            // The error string is read before throwing so that the stream stays aligned for the
            // next command on this connection.
            if (!_client.ReadBoolean())
            {
                string exceptionMessage = _client.ReadString();

                throw new Exception("Configure Authorization Exception: " + exceptionMessage);
            }
        }
    }
}
