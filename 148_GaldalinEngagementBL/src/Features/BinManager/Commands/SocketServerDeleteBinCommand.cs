/*
 * Server side of delete-bin: reads id, file room and application type in the order
 * SocketClientDeleteBinCommand writes them, calls DeleteBin on the service, and answers true, or
 * false followed by the exception message.
 */
using System;
using Galdalin.Engagement.BL.Features.BinManager.Models;
using Galdalin.Engagement.Data.Enums;
using Galdalin.Engagement.Services.Client;

namespace Galdalin.Engagement.BL.Features.BinManager.Commands
{
    public class SocketServerDeleteBinCommand : ISocketServerBinManagerCommand
    {
        private readonly IClient _client;
        private readonly IBinManagerService _service;

        public SocketServerDeleteBinCommand(IClient client, IBinManagerService service)
        {
            _client = client;
            _service = service;
        }

        public void Execute()
        {
            var model = new DeleteBinCommandModel
            {
                Id = _client.ReadString(),
                FileRoom = (FileRoom)_client.ReadInt32(),
                ApplicationType = (ApplicationType)_client.ReadInt32()
            };

            try
            {
                // Only service failures reach the catch and get a reply; a failed read above
                // propagates with nothing written back.
                _service.DeleteBin(model);
                _client.WriteBoolean(true, true);
            }
            catch (Exception e)
            {
                _client.WriteBoolean(false, false);
                _client.WriteString(e.Message, true);
            }
        }
    }
}
