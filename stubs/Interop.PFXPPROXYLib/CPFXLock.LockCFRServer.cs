// Stand-in for IPFXLock / coclass CPFXLock of the COM type library PFXPPROXYLib: the office server lock the
// backup/restore utility (039) takes. Only the members it calls; the real object lives in the kernel server,
// which is not here (creating CPFXLock fails as in CPFXLock.cs), so these never run.
namespace PFXPPROXYLib
{
    public partial interface IPFXLock
    {
        /// <summary>Locks the office server for the component; answers 1 when held, 0 when someone else holds it.</summary>
        int LockCFRServer(string componentGuid, string serverName, string staffGuid, string machineName, int flags);
        /// <summary>Who holds the office server lock; answers 1 when found.</summary>
        int GetCFRServerLockInfo(out string lockUserGuid, out string lockMachineName);
    }

    public partial class CPFXLock
    {
        public int LockCFRServer(string componentGuid, string serverName, string staffGuid, string machineName, int flags) { return 0; }
        public int GetCFRServerLockInfo(out string lockUserGuid, out string lockMachineName) { lockUserGuid = null; lockMachineName = null; return 0; }
    }
}
