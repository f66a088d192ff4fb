/*
 * Creates an elevation client for the named server.
 */
namespace Galdalin.Engagement.BL.Features.ElevationService
{
    public interface IElevationClientFactory
    {
        IElevationClient ElevationClient(string serverName);
    }
}
