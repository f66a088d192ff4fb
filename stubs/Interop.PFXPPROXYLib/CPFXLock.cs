// Stand-in for IPFXLock / coclass CPFXLock of the COM type library PFXPPROXYLib (the kernel server's binder lock,
// CLSID 1231456C-1976-4E63-AE4E-C3DA36CB1A45). Only the members the product calls; the real object lives in the
// kernel server, which is not here: creating it fails as COM does for a class that is not registered.
using System.Runtime.InteropServices;

namespace PFXPPROXYLib
{
    public partial interface IPFXLock
    {
        /// <summary>Locks the binder for the user; answers 1 when the lock is held, else the holder's name comes back.</summary>
        int LockBinder(string binderGuid, string cfrGuid, string staffGuid, string userName, string machineName, string remark, int flags, ref string lockedBy);
        void UnlockBinder();
    }

    public partial class CPFXLock : IPFXLock
    {
        public CPFXLock()
        {
            throw new COMException("Retrieving the COM class factory for component with CLSID {1231456C-1976-4E63-AE4E-C3DA36CB1A45} failed: Class not registered", unchecked((int)0x80040154));
        }

        public int LockBinder(string binderGuid, string cfrGuid, string staffGuid, string userName, string machineName, string remark, int flags, ref string lockedBy) { return 0; }
        public void UnlockBinder() { }
    }
}
