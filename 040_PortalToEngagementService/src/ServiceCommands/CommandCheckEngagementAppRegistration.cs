/*
 * Looks up the EngagementApp for a user name read from the client and checks the password against
 * that app's SqlComputerName, answering with one ServiceCommand result. Error code 1 means no app
 * was returned for the user, and 2 means authentication failed. Code 0 covers an empty user and
 * any exception.
 */
using System;

using Galdalin.CommonLibrary.Tracing;
using Galdalin.Engagement.Commands.Authentication;

namespace PortalToEngagementService.ServiceCommands
{
    public class CommandCheckEngagementAppRegistration : ServiceCommand
    {
        public CommandCheckEngagementAppRegistration(SocketEx socket)
            : base(socket)
        {
        }

        public override void Execute()
        {
            using (new FunctionTimer())
            {
                try
                {
                    // Both strings are read before the user is checked, so the whole request is
                    // consumed and the next command starts at the right place in the stream.
                    if (!ClientSocket.ReceiveString(out string user, 60000))
                        throw new Exception("Failed to receive string.");

                    if (!ClientSocket.ReceiveString(out string password, 60000))
                        throw new Exception("Failed to receive string.");

                    if (user.Length == 0)
                    {
                        SendFailure(0, "User.Length == 0");
                        return;
                    }

                    EngagementApp engagementApp = AppService.GetRegisteredEngagementApp(user);

                    if (engagementApp != null)
                    {
                        if (AuthenticateUserCommand.InvokeNoUi(engagementApp.SqlComputerName, false, user, password))
                        {
                            SendSuccess();
                        }
                        else
                        {
                            SendFailure(2, "Incorrect password.");
                        }
                    }
                    else
                    {
                        SendFailure(1, "Galdalin Engagement is not running.");
                    }
                }
                catch (Exception ex)
                {
                    // The failure is sent before rethrowing, so the client still gets a code-0
                    // result carrying the exception message.
                    GaldalinTrace.WriteException(ex);
                    SendFailure(0, ex.Message);
                    throw;
                }
            }
        }
    }
}
