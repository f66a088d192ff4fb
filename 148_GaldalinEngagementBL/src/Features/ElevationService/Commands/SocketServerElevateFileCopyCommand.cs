/*
 * Runs on the elevation server after the factory has consumed the action code. It reads the source
 * path, destination path and overwrite flag, performs the copy through the injected file access
 * service, and answers over the same connection.
 */
using Galdalin.Engagement.Services.Client;
using System;

namespace Galdalin.Engagement.BL.Features.ElevationService.Commands
{
    public class SocketServerElevateFileCopyCommand : ISocketServerElevationCommand
    {
        private readonly IClient _client;

        private readonly IElevationFileAccess _service;

        public SocketServerElevateFileCopyCommand(IClient client, IElevationFileAccess service)
        {
            _client = client;
            _service = service;
        }

        public void Execute()
        {

            string sourcePath = _client.ReadString();
            string destinationPath = _client.ReadString();
            bool overWrite = _client.ReadBoolean();


            try
            {
                _service.ElevatedFileAccessCopy(sourcePath, destinationPath, overWrite);
                _client.WriteBoolean(true, flush: true);
            }
            catch (Exception ex)
            {
                _client.WriteBoolean(false, flush: false);
                _client.WriteString(ex.Message, flush: true);
            }
        }
    }
}
