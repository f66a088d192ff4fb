/*
 * Sends a file-copy request to the elevation server over the client connection and waits for the
 * reply. The action code, source path, destination path and overwrite flag go out in that order.
 * This is the order the server factory and copy command read them back, and only the last write
 * flushes, so the request leaves as one block.
 */
using Galdalin.Engagement.BL.Features.ElevationService.Enums;
using Galdalin.Engagement.Services.Client;
using System;

namespace Galdalin.Engagement.BL.Features.ElevationService.Commands
{
    public class SocketClientElevateFileCopyCommand
    {
        private readonly IClient _client;
        private readonly string _sourcePath;
        private readonly string _destinationPath;
        private readonly bool _overWrite;

        public SocketClientElevateFileCopyCommand(IClient client, string sourcePath, string destinationPath, bool overWrite)
        {
            _client = client;
            _sourcePath = sourcePath;
            _destinationPath = destinationPath;
            _overWrite = overWrite;
        }

        public void Execute()
        {
            _client.WriteInt32((int)ElevationActionType.Copy, flush: false);
            _client.WriteString(_sourcePath, flush: false);
            _client.WriteString(_destinationPath, flush: false);
            _client.WriteBoolean(_overWrite, flush: true);


            // Blocks until the server answers; on false the server sends an error message next,
            // which is read and wrapped in a general Exception.
            bool success = _client.ReadBoolean();
            if (!success)
            {
                string errorMsg = _client.ReadString();
                throw new Exception("Configure Authorization Exception: " + errorMsg);
            }
        }
    }
}
