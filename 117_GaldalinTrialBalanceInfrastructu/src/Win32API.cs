// Win32API: Windows API constants named by 117's FileHandleCloser (and by 019's TBStateMgr and TBLiveEditMgr, which
// import this namespace); declared nowhere in the tree. Written with the constant they use,
// the value of the Windows API; partial so that other parts add theirs in files of their own.
namespace Galdalin.TrialBalance.Infrastructure
{
    public static partial class Win32API
    {
        /// <summary>Read access, for CreateFile's dwDesiredAccess.</summary>
        public const int GENERIC_READ = unchecked((int)0x80000000);
    }
}
