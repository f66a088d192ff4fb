/*
 * Picks the server-side handler for the next request on a connection. It reads an action code from
 * the client and maps it to the matching configure command, bound to the same client and service.
 * Any other code is rejected. The command that is returned then reads the rest of the request,
 * starting with the local flag.
 */
using System;
using Galdalin.Engagement.Services.Client;

namespace Galdalin.Engagement.BL.Features.DatabaseSettings.Commands
{
    /// <summary>
    /// Represents a factory for creating Socket Server Database Settings Commands.
    /// </summary>
    public class SocketServerDatabaseSettingsCommandFactory : ISocketServerDatabaseSettingsCommandFactory
    {
        /// <summary>
        /// Creates a Socket Server Database Settings Command.
        /// </summary>
        /// <param name="client">The Client.</param>
        /// <param name="service">The Service.</param>
        /// <returns>ISocketServerDatabaseSettingsCommand.</returns>
        public ISocketServerDatabaseSettingsCommand CreateSocketServerDatabaseSettingsCommand(IClient client, IDatabaseSettingsService service)
        {
            // The cast accepts any integer, so a code outside the enum still reaches the switch
            // and ends in the default branch.
            DatabaseSettings.Enums.DatabaseSettingsActionType actionType = (DatabaseSettings.Enums.DatabaseSettingsActionType)client.ReadInt32(-1);

            switch (actionType)
            {
                case DatabaseSettings.Enums.DatabaseSettingsActionType.ConfigureAuthorization:
                    {
                        return new SocketServerConfigureAuthorizationCommand(client, service);
                    }
                case DatabaseSettings.Enums.DatabaseSettingsActionType.ConfigureClrSecurity:
                    {
                        return new SocketServerConfigureClrSecurityCommand(client, service);
                    }
                default:
                    {
                        // An unknown code appears as its number in the message, because enum
                        // ToString falls back to the numeric value for undefined values.
                        throw new NotSupportedException("Unsupported Database Settings Action Type: " + actionType.ToString());
                    }
            }
        }
    }
}
