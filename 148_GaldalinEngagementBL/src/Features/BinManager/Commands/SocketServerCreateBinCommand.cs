/*
 * Server side of create-bin: reads the fields that SocketClientCreateBinCommand writes after the
 * action code, builds a CreateBinCommandModel and hands it to the service, then replies true, or
 * false followed by the exception message.
 */
using System;
using Galdalin.Engagement.BL.Features.BinManager.Models;
using Galdalin.Engagement.Data.Enums;
using Galdalin.Engagement.Services.Client;

namespace Galdalin.Engagement.BL.Features.BinManager.Commands
{
    public class SocketServerCreateBinCommand : ISocketServerBinManagerCommand
    {
        private readonly IClient _client;
        private readonly IBinManagerService _service;

        public SocketServerCreateBinCommand(IClient client, IBinManagerService service)
        {
            _client = client;
            _service = service;
        }

        public void Execute()
        {
            // These reads happen outside the try, so a malformed GUID string makes Guid.Parse
            // throw to the caller with no reply sent.
            var model = new CreateBinCommandModel
            {
                BinGuid = Guid.Parse(_client.ReadString()),
                FileRoom = (FileRoom)_client.ReadInt32(),
                BinName = _client.ReadString(),
                ApplicationType = (ApplicationType)_client.ReadInt32(),
                BinPath = _client.ReadString(),
                SetAsActiveBin = _client.ReadBoolean()
            };

            try
            {
                _service.CreateBin(model);
                _client.WriteBoolean(true, true);
            }
            catch (Exception e)
            {
                // Only the message is sent back; the exception type stays on this side.
                _client.WriteBoolean(false, false);
                _client.WriteString(e.Message, true);
            }
        }
    }
}
