// Stand-in for IPFXLock / coclass CPFXLock of the COM type library PFXPPROXYLib: the release of the office server
// lock that 125 (BinMgr) takes as 039 does (creating CPFXLock fails as in CPFXLock.cs, so this never runs).
namespace PFXPPROXYLib
{
    public partial interface IPFXLock
    {
        void UnlockCFRServer();
    }

    public partial class CPFXLock
    {
        public void UnlockCFRServer() { }
    }
}
