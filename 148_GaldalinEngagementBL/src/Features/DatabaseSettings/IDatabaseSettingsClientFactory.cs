/*
 * Creates a database settings client for the named server.
 */
namespace Galdalin.Engagement.BL.Features.DatabaseSettings
{
    public interface IDatabaseSettingsClientFactory
    {
        IDatabaseSettingsClient DatabaseSettingsClient(string serverName);
    }
}
