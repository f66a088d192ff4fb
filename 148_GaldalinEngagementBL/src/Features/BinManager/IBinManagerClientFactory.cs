/*
 * Creates a bin manager client for the named server.
 */
namespace Galdalin.Engagement.BL.Features.BinManager
{
    public interface IBinManagerClientFactory
    {
        IBinManagerClient BinManagerClient(string serverName);
    }
}
