/*
 * Creates a database settings command for a connected client and the database settings service.
 */
using Galdalin.Engagement.Services.Client;

namespace Galdalin.Engagement.BL.Features.DatabaseSettings.Commands
{
    public interface ISocketServerDatabaseSettingsCommandFactory
    {
        ISocketServerDatabaseSettingsCommand CreateSocketServerDatabaseSettingsCommand(IClient client, IDatabaseSettingsService service);
    }
}
