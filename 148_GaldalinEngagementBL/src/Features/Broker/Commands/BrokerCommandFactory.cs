/*
 * Turns the first integer of a broker request into the server-side command that handles the rest
 * of that request. The code is read here, before the command is built, so each server command
 * starts reading at its own payload. The client command classes write this same code first.
 */
using System;
using Galdalin.Engagement.Services.Client;

namespace Galdalin.Engagement.BL.Features.Broker.Commands
{
    public class BrokerCommandFactory : IBrokerCommandFactory
    {
        public IServerBrokerCommand CreateBrokerServerCommand(IClient client, IBrokerService brokerService)
        {
            // The cast accepts any integer, so a value outside the enum reaches the default case
            // and throws NotSupportedException.
            var commandType = (BrokerCommandType)client.ReadInt32(-1);

            switch (commandType)
            {
                case BrokerCommandType.IsTokenValid:
                    return new ServerBrokerCommand_IsTokenValid(client, brokerService);
                case BrokerCommandType.GrantToken:
                    return new ServerBrokerCommand_GrantToken(client, brokerService);
                case BrokerCommandType.GrantTokenFromRemoteBroker:
                    return new ServerBrokerCommand_GrantTokenFromRemoteBroker(client, brokerService);
                case BrokerCommandType.GrantTokenFromToken:
                    return new ServerBrokerCommand_GrantTokenFromToken(client, brokerService);
                case BrokerCommandType.RefreshToken:
                    return new ServerBrokerCommand_RefreshToken(client, brokerService);
                case BrokerCommandType.RevokeToken:
                    return new ServerBrokerCommand_RevokeToken(client, brokerService);
                default:
                    throw new NotSupportedException("Unsupported Broker Command Type: " + commandType.ToString());
            }            
        }
    }
}
