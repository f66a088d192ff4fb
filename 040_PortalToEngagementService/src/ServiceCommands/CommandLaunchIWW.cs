/*
 * Hands a launch request to engagementApp.LaunchIWW, passing this command, after the user name and
 * password read from the client authenticate against the app's SqlComputerName. Four strings
 * arrive in order: user, password, calling application name and path. An empty user or path gives
 * code 0, no app gives 1 and failed authentication gives 2. On success the reply is left to the
 * LaunchIWW call.
 */
using System;

using Galdalin.CommonLibrary.Tracing;
using Galdalin.Engagement.Commands.Authentication;

namespace PortalToEngagementService.ServiceCommands
{
    public class CommandLaunchIWW : ServiceCommand
    {
        /// <summary>
        /// Filled directly by ReceiveString in Execute, so they hold values only after all four
        /// strings have been read.
        /// </summary>
        private string _path;
        private string _callingApplicationName;

        /// <summary>
        /// Read-only access to the received values for whatever is given this command object.
        /// </summary>
        public string Path => _path;
        public string CallingApplicationName => _callingApplicationName;

        public CommandLaunchIWW(SocketEx socket)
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

                    // These two are received straight into the fields, so they are still set on
                    // the command object passed to LaunchIWW.
                    if (!ClientSocket.ReceiveString(out _callingApplicationName, 60000))
                        throw new Exception("Failed to receive string.");

                    if (!ClientSocket.ReceiveString(out _path, 60000))
                        throw new Exception("Failed to receive string.");

                    // Validation runs only after all four strings are read, so a rejected request
                    // still leaves the stream aligned for the next command.
                    if (user.Length == 0)
                    {
                        SendFailure(0, "User.Length == 0");
                        return;
                    }

                    if (Path.Length == 0)
                    {
                        SendFailure(0, "Path.Length == 0");
                        return;
                    }

                    EngagementApp engagementApp = AppService.GetRegisteredEngagementApp(user);

                    if (engagementApp != null)
                    {
                        if (AuthenticateUserCommand.InvokeNoUi(engagementApp.SqlComputerName, false, user, password))
                        {
                            engagementApp.LaunchIWW(this);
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
                    // No result is sent on an exception; it is traced and rethrown to the caller
                    // of Execute.
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }
    }
}
