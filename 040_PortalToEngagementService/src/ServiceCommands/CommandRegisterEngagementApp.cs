/*
 * Reads a user name and a connect string from the client. For a non-empty user, it constructs an
 * EngagementApp from them together with this command's ClientSocket. Only the empty-user case
 * sends a result (code 0) from this method.
 */
using System;

using Galdalin.CommonLibrary.Tracing;

namespace PortalToEngagementService.ServiceCommands
{
    public class CommandRegisterEngagementApp : ServiceCommand
    {
        public CommandRegisterEngagementApp(SocketEx socket)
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

                    if (!ClientSocket.ReceiveString(out string connectString, 60000))
                        throw new Exception("Failed to receive string.");

                    if (user.Length == 0)
                    {
                        SendFailure(0, "user.Length == 0");
                        return;
                    }

                    // The new object is not stored by this method; its constructor is handed the
                    // client socket itself.
                    EngagementApp engagementApp = new EngagementApp(user, connectString, ClientSocket);
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }
    }
}
