/*
 * Reads a command code from a connected client and turns it into the matching server-side version
 * command, each built with the same client and service.
 */
using Galdalin.CommonLibrary;
using Galdalin.Engagement.Services.Client;

namespace Galdalin.Engagement.Services.Version.Commands
{
    [ExceptionTrace]
    public class SocketServerVersionCommandFactory : ISocketServerVersionCommandFactory
    {
        public ISocketServerVersionCommand CreateSocketServerVersionCommand(IClient client, IVersionService service)
        {
            // The code is read as an int and cast, so values outside the enum still reach the
            // switch.
            var type = (VersionCommandType)client.ReadInt32(-1);

            switch (type)
            {
                case VersionCommandType.GetApplicationVersionOf: return new SocketServerGetApplicationVersionOfCommand(client, service);
                case VersionCommandType.GetMinimumSupportedApplicationVersionOf: return new SocketServerGetMinimumSupportedApplicationVersionOfCommand(client, service);
                case VersionCommandType.GetDatabaseVersionOf: return new SocketServerGetDatabaseVersionOfCommand(client, service);
                case VersionCommandType.GetMinimumSupportedDatabaseVersionOf: return new SocketServerGetMinimumSupportedDatabaseVersionOfCommand(client, service);
            }

            // Any other code ends here; an undefined value prints as its number, so code 99 gives
            // "Unsupported Version Command Type: 99".
            throw new System.NotSupportedException("Unsupported Version Command Type: " + type.ToString());
        }
    }
}
