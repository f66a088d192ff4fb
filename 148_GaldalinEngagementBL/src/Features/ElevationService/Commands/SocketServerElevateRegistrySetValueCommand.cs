/*
 * Handles the server side of a registry set-value request. Execute reads the key name, value name,
 * value text and kind integer in the same order the client command writes them after its command
 * code. It then asks IElevationRegistryAccess to set the value and writes back either true, or
 * false followed by the exception message.
 */
using System;
using Microsoft.Win32;
using Galdalin.Engagement.Services.Client;

namespace Galdalin.Engagement.BL.Features.ElevationService.Commands
{
    public class SocketServerElevateRegistrySetValueCommand : ISocketServerElevationCommand
    {
        //
        // Member Fields
        //
        private readonly IClient _client;
        private readonly IElevationRegistryAccess _service;

        //
        // Constructor and Destructor
        //
        public SocketServerElevateRegistrySetValueCommand(IClient client, IElevationRegistryAccess service)
        {
            try
            {
                _client = client;
                _service = service;
            }
            catch (Exception)
            {
                throw;
            }
        }

        //
        // ISocketServerElevationCommand Implementation
        //
        public void Execute()
        {
            try
            {
                var keyName = _client.ReadString();
                var valueName = _client.ReadString();

                var value = _client.ReadString();

                // The int is cast straight to RegistryValueKind and the cast does no range check.
                // For example, 4 becomes RegistryValueKind.DWord, while the value itself is still
                // the string read above.
                var valueKind = _client.ReadInt32();

                try
                {
                    _service.ElevatedRegistrySetValue(keyName, valueName, value, (RegistryValueKind)valueKind);
                    _client.WriteBoolean(true, true);
                }
                catch (Exception exception)
                {
                    // Failures of the registry call are reported to the client rather than thrown,
                    // so the connection stays in step for the next command. Read or write failures
                    // outside this inner try still propagate to the caller.
                    _client.WriteBoolean(false, false);
                    _client.WriteString(exception.Message, true);
                }
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
