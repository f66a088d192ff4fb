/*
 * Serves one CLR security request on the server side. It reads the local flag, asks the settings
 * service to configure CLR security, and replies with true, or with false and the exception
 * message for the client command.
 */
using System;
using Galdalin.Engagement.Services.Client;
using Galdalin.Engagement.BL.Features.DatabaseSettings;

namespace Galdalin.Engagement.BL.Features.DatabaseSettings.Commands
{
    public class SocketServerConfigureClrSecurityCommand : ISocketServerDatabaseSettingsCommand
    {
        private readonly IClient _client;
        private readonly IDatabaseSettingsService _service;

        public SocketServerConfigureClrSecurityCommand(IClient client, IDatabaseSettingsService service)
        {
            _client = client;
            _service = service;
        }

        public void Execute()
        {
	        // The flag is read first, in the same order the client command wrote it after the
	        // action code.
	        bool local = _client.ReadBoolean();
		
			try
			{
	            _service.ConfigureClrSecurity(local);
				_client.WriteBoolean(true, true);
			}
			catch (Exception exception)
			{
				// On failure, false is followed by the message string, which the client reads only
				// after getting false.
				_client.WriteBoolean(false, false);
				_client.WriteString(exception.Message, true);
			}
        }
    }
}
