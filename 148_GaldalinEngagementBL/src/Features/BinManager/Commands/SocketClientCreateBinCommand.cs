/*
 * Client side of the create-bin request: writes the action code and the bin fields to the socket
 * in a fixed order, then reads a success flag and, on failure, an error message that it rethrows
 * as an exception.
 */
using System;
using Galdalin.Engagement.BL.Features.BinManager.Enums;
using Galdalin.Engagement.BL.Features.BinManager.Models;
using Galdalin.Engagement.Services.Client;

namespace Galdalin.Engagement.BL.Features.BinManager.Commands
{
    public class SocketClientCreateBinCommand
    {
        private readonly IClient _client;
        private readonly CreateBinCommandModel _model;

        public SocketClientCreateBinCommand(IClient client, CreateBinCommandModel model)
        {
            _client = client;
            _model = model;
        }

        public void Execute()
        {
            // Field order must mirror the reads in SocketServerCreateBinCommand; the trailing flag
            // is true only on the final write.
            _client.WriteInt32((int)BinManagerActionType.CreateBin, false);
            _client.WriteString(_model.BinGuid.ToString("B"), false);
            _client.WriteInt32((int)_model.FileRoom, false);
            _client.WriteString(_model.BinName, false);
            _client.WriteInt32((int)_model.ApplicationType, false);
            _client.WriteString(_model.BinPath, false);
            _client.WriteBoolean(_model.SetAsActiveBin, true);

            if (!_client.ReadBoolean())
            {
                var exceptionMessage = _client.ReadString();

                throw new Exception($"Create Bin Exception: {exceptionMessage}");
            }
        }
    }
}
