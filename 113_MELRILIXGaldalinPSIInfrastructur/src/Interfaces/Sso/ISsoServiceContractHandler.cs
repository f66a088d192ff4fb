/*
 * SSO handler contract. Init takes a parent work item and InitializeCOM takes no arguments. The
 * session, module, logoff and login calls each take a target platform ID.
 */
#region Namespaces

using System;
using Microsoft.Practices.CompositeUI;

#endregion

namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Sso
{
    public interface ISsoServiceContractHandler
    {
        Boolean ValidateSessionGuid(String SessionGuid);

        void Init(WorkItem ParentWorkItem);

        void InitializeCOM();

        /// <summary>
        /// GetSessionGuid and ValidateLogin return a string and also hand the session GUID back
        /// through an out parameter. LoadModule does the same with Response.
        /// </summary>
        String GetSessionGuid(int TargetPlatformID, out String SessionGuid);

        String LoadModule(int TargetPlatformID, String ProfileName, String SessionGuid, out String Response);

        void Logoff(int TargetPlatformID, String SessionGuid);

        String ValidateLogin(int TargetPlatformID, String AccountNumber, String UserID, String Password, out String SessionGuid);

        void CanSessionExpire();
        Boolean IsSilentPublish();
    }
}
