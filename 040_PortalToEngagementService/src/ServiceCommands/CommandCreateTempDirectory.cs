/*
 * Hands a temp-directory request to the EngagementApp for the user once the user name and password
 * read from the client authenticate against that app's SqlComputerName. On the three rejection
 * paths the reply is an empty string followed by a failure result: code 0 for an empty user, 1 for
 * no app and 2 for a wrong password. On success the reply is left to
 * engagementApp.CreateTempDirectory, which receives this command and with it the ClientSocket.
 */
using System;

using Galdalin.CommonLibrary.Tracing;
using Galdalin.Engagement.Commands.Authentication;

namespace PortalToEngagementService.ServiceCommands
{
    internal class CommandCreateTempDirectory : ServiceCommand
    {
        public CommandCreateTempDirectory(SocketEx socket)
            : base(socket)
        {
        }

        public override void Execute()
        {
            using (new FunctionTimer())
            {
                try
                {
                    if (!ClientSocket.ReceiveString(out string user, 60000))
                        throw new Exception("Failed to receive string.");

                    if (!ClientSocket.ReceiveString(out string password, 60000))
                        throw new Exception("Failed to receive string.");

                    if (user.Length == 0)
                    {
                        // The empty string is queued without a flush; the failure result that
                        // follows flushes both together.
                        ClientSocket.SendString(string.Empty, 60000, false);
                        SendFailure(0, "User.Length == 0");
                        return;
                    }

                    EngagementApp engagementApp = AppService.GetRegisteredEngagementApp(user);

                    if (engagementApp != null)
                    {
                        if (AuthenticateUserCommand.InvokeNoUi(engagementApp.SqlComputerName, false, user, password))
                        {
                            engagementApp.CreateTempDirectory(this);
                        }
                        else
                        {
                            ClientSocket.SendString(string.Empty, 60000, false);
                            SendFailure(2, "Incorrect password.");
                        }
                    }
                    else
                    {
                        ClientSocket.SendString(string.Empty, 60000, false);
                        SendFailure(1, "Galdalin Engagement is not running.");
                    }
                }
                catch (Exception ex)
                {
                    // No failure result is sent here; the exception is only traced and rethrown.
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }
    }
}
