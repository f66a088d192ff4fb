/*
 * Reads the next action code from the client and returns the server command that reads the rest of
 * that request, giving the command the same client and service.
 */
using System;
using Galdalin.Engagement.BL.Features.BinManager.Enums;
using Galdalin.Engagement.Services.Client;

namespace Galdalin.Engagement.BL.Features.BinManager.Commands
{
    public class SocketServerBinManagerCommandFactory : ISocketServerBinManagerCommandFactory
    {
        public ISocketServerBinManagerCommand CreateSocketServerBinManagerCommand(IClient client,
            IBinManagerService service)
        {
            var actionType = (BinManagerActionType)client.ReadInt32(-1);

            switch (actionType)
            {
                case BinManagerActionType.CreateBin:
                    return new SocketServerCreateBinCommand(client, service);
                case BinManagerActionType.DeleteBin:
                    return new SocketServerDeleteBinCommand(client, service);
                // Any value without a case, including an unrecognized integer cast to the enum,
                // ends in NotSupportedException.
                default:
                    throw new NotSupportedException($"Unsupported Bin Manage Action Type: {actionType}");
            }
        }
    }
}
