/*
 * A COM-visible entry point for password changes, user authentication and the login dialog. Each
 * method builds a lambda that calls one authentication command and hands it to
 * ApplicationEntryPoint.Invoke. The methods that return bool pass the command's result back
 * through Invoke to the COM caller. Staff identifiers arrive as strings and are wrapped in
 * StaffGuid before they reach a command.
 */
using System.Runtime.InteropServices;

using Galdalin.Engagement.Commands.Authentication;
using Galdalin.Engagement.Infrastructure;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.Facade.Authentication
{
    /// <summary>
    /// The fixed Guid gives COM clients a stable class identifier. ComDefaultInterface makes
    /// IAuthenticationFacade the interface that COM clients see.
    /// </summary>
    [ComVisible(true)]
    [ComDefaultInterface(typeof(IAuthenticationFacade))]
    [Guid("A6F3AAAD-269A-43C1-BDD6-A5DFF2618CF8")]
    public class AuthenticationFacade : IAuthenticationFacade
    {
        public void ChangePasswordRules(string sqlComputerName)
        {
            ApplicationEntryPoint.Invoke(() => ChangePasswordRulesCommand.Invoke(sqlComputerName));
        }

        public void ChangePassword(string sqlComputerName, bool isCentral, string staffGuid)
        {
            // An empty string is passed as the password argument here, while
            // ChangePasswordAndIgnoreRules forwards the caller's newPassword.
            ApplicationEntryPoint.Invoke(
                () => ChangePasswordCommand.Invoke(sqlComputerName, isCentral, new StaffGuid(staffGuid), string.Empty));
        }

        public void ChangePasswordAndIgnoreRules(string sqlComputerName, bool isCentral, string staffGuid, string newPassword)
        {
            ApplicationEntryPoint.Invoke(
                () => ChangePasswordAndIgnoreRulesCommand.Invoke(sqlComputerName, isCentral, new StaffGuid(staffGuid), newPassword));
        }

        public bool AuthenticateUser(string sqlComputerName, bool isCentral, string userName, string password)
        {
            // The isCentral flag chooses the (string, bool, ...) overload of
            // AuthenticateUserCommand.Invoke, which works against a single server.
            return ApplicationEntryPoint.Invoke(() => AuthenticateUserCommand.Invoke(sqlComputerName, isCentral, userName,
                                                                                     password));
        }

        public bool AuthenticateUserOnLocalOrCentral(string sqlLocalComputerName, string sqlCentralComputerName, string userName,
                                                     string password)
        {
            // Two server names pick the (string, string, ...) overload of the same command, so one
            // call covers both the local and the central server.
            return ApplicationEntryPoint.Invoke(
                () => AuthenticateUserCommand.Invoke(sqlLocalComputerName, sqlCentralComputerName, userName, password));
        }

        public bool AuthenticateUserNoUi(string sqlComputerName, bool isCentral, string userName, string password)
        {
            // This calls InvokeNoUi instead of Invoke but keeps the same arguments as
            // AuthenticateUser.
            return ApplicationEntryPoint.Invoke(() => AuthenticateUserCommand.InvokeNoUi(sqlComputerName, isCentral,
                                                                                         userName, password));
        }

        public bool LoginDialog(string sqlComputerName, bool isCentral, string productName)
        {
            return ApplicationEntryPoint.Invoke(() => CommonLoginCommand.Invoke(sqlComputerName, isCentral, productName));
        }
    }
}
