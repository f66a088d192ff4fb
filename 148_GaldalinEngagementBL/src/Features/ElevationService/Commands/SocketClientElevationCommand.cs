/*
 * Sends the eElevationClient command code followed by the local flag on an existing IClient, then
 * reads the reply. True means the request was accepted; false is followed by an error string,
 * which Execute throws as an Exception with a fixed prefix.
 */
using System;
using Galdalin.Engagement.Services.Client;

namespace Galdalin.Engagement.BL.Features.ElevationService.Commands
{
    public class SocketClientElevationCommand
    {
        //
        // Member Fields
        //
        private readonly bool _local;
        private readonly IClient _client;

        //
        // Constructor and Destructor
        //
        public SocketClientElevationCommand(IClient client, bool local)
        {
            try
            {
                _client = client;
                _local = local;
            }
            catch (Exception)
            {
                throw;
            }
        }

       
        //
        // Command Implementation
        //
        public void Execute()
        {
            try
            {
                _client.WriteInt32((int)eElevationClientCommands.eElevationClient, false);
                // Only this last write of the request passes true, matching the other client
                // commands, where the final field of a request is the one written with true.
                _client.WriteBoolean(_local, true);

                if (_client.ReadBoolean() == false)
                {
                    var exceptionMessage = _client.ReadString();
                    throw new Exception("Configure Authorization Exception: " + exceptionMessage);
                }
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
