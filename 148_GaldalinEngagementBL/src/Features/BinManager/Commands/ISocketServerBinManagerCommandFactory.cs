/*
 * Creates a bin manager command for a connected client and the bin manager service.
 */
using Galdalin.Engagement.Services.Client;

namespace Galdalin.Engagement.BL.Features.BinManager.Commands
{
    public interface ISocketServerBinManagerCommandFactory
    {
        ISocketServerBinManagerCommand CreateSocketServerBinManagerCommand(IClient client, IBinManagerService service);
    }
}
