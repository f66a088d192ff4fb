/*
 * Declares a COM-visible contract for password and login operations, and each member takes at
 * least one SQL computer name. Most pair that name with an isCentral flag, while
 * AuthenticateUserOnLocalOrCentral takes a local and a central name instead. The login and
 * authenticate methods report success as bool, and the password changes return nothing.
 */
namespace Galdalin.Engagement.Facade.Authentication {
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.Guid("C0AE5DA2-73A0-4863-9454-DF55003E11F1")]
    public interface IAuthenticationFacade {
        void ChangePasswordRules(string sqlComputerName);

        void ChangePassword(string sqlComputerName, bool isCentral, string staffGuid);

        void ChangePasswordAndIgnoreRules(string sqlComputerName, bool isCentral, string staffGuid, string newPassword);

        bool LoginDialog(string sqlComputerName, bool isCentral, string productName);

        bool AuthenticateUser(string sqlComputerName, bool isCentral, string userName, string password);

        bool AuthenticateUserOnLocalOrCentral(string sqlLocalComputerName, string sqlCentralComputerName, string userName, string password);

        bool AuthenticateUserNoUi(string sqlComputerName, bool isCentral, string userName, string password);
    }
}
