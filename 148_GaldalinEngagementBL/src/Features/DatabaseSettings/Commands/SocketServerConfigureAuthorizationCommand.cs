/*
 * Serves one authorization request on the server side. It reads the local flag, asks the settings
 * service to configure authorization, and replies with true, or with false and the exception
 * message, which the client command turns into its own exception.
 */
using System;
using Galdalin.Engagement.Services.Client;
using Galdalin.Engagement.BL.Features.DatabaseSettings;

namespace Galdalin.Engagement.BL.Features.DatabaseSettings.Commands
{
    public class SocketServerConfigureAuthorizationCommand : ISocketServerDatabaseSettingsCommand
    {
        private readonly IClient _client;
        private readonly IDatabaseSettingsService _service;

        public SocketServerConfigureAuthorizationCommand(IClient client, IDatabaseSettingsService service)
        {
            _client = client;
            _service = service;
        }

        public void Execute()
        {
	        // The flag is read before the try, so it is taken from the stream in the same order
	        // the client wrote it.
	        bool local = _client.ReadBoolean();
		
			try
			{
		        _service.ConfigureAuthorization(local);
				_client.WriteBoolean(true, true);
			}
			catch (Exception exception)
			{
				// A failure reply is false followed by the message. The client reads the string
				// only after reading false.
				_client.WriteBoolean(false, false);
				_client.WriteString(exception.Message, true);
			}
        }
    }
}
