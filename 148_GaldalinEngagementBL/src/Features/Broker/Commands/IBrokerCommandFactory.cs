/*
 * Creates a server broker command for a connected client and a broker service.
 */
using Galdalin.Engagement.Services.Client;

namespace Galdalin.Engagement.BL.Features.Broker.Commands
{
    public interface IBrokerCommandFactory
    {
        IServerBrokerCommand CreateBrokerServerCommand(IClient client, IBrokerService brokerService);
    }
}
