/*
 * Client side of the delete-bin request: sends the action code, bin id, file room and application
 * type, then reads a success flag and throws with the server's message if it is false.
 */
using System;
using Galdalin.Engagement.BL.Features.BinManager.Enums;
using Galdalin.Engagement.BL.Features.BinManager.Models;
using Galdalin.Engagement.Services.Client;

namespace Galdalin.Engagement.BL.Features.BinManager.Commands
{
    public class SocketClientDeleteBinCommand
    {
        private readonly IClient _client;
        private readonly DeleteBinCommandModel _model;

        public SocketClientDeleteBinCommand(IClient client, DeleteBinCommandModel model)
        {
            _client = client;
            _model = model;
        }

        public void Execute()
        {
            // Order must match the reads in SocketServerDeleteBinCommand; only the last write, the
            // application type, passes true.
            _client.WriteInt32((int)BinManagerActionType.DeleteBin, false);
            _client.WriteString(_model.Id, false);
            _client.WriteInt32((int)_model.FileRoom, false);
            _client.WriteInt32((int)_model.ApplicationType, true);

            if (!_client.ReadBoolean())
            {
                var exceptionMessage = _client.ReadString();

                throw new Exception($"Delete Bin Exception: {exceptionMessage}");
            }
        }
    }
}
