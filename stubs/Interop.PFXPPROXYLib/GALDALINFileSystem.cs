// Stand-in for IPFXFileSystem / coclass GALDALINFileSystem (ProgID PFXPProxy.GALDALINFileSystem) of the COM type
// library PFXPPROXYLib: file system calls run on an office server through the kernel server. Only the members
// 125 (BinMgr) calls; the kernel server is not here, so creating GALDALINFileSystem fails as COM does for a class
// that is not registered.
using System.Runtime.InteropServices;

namespace PFXPPROXYLib
{
    public interface IPFXFileSystem
    {
        string GetFreeDiskSpace(string serverName, string path);
        int GetDriveType(string serverName, string drive);
        int DirExists(string serverName, string path);
        int VerifyWriteAccess(string serverName, string path);
        int CreateDir(string serverName, string path);
    }

    public class GALDALINFileSystem : IPFXFileSystem
    {
        public GALDALINFileSystem()
        {
            throw new COMException("Retrieving the COM class factory for component PFXPProxy.GALDALINFileSystem failed: Class not registered", unchecked((int)0x80040154));
        }

        public string GetFreeDiskSpace(string serverName, string path) { return null; }
        public int GetDriveType(string serverName, string drive) { return 0; }
        public int DirExists(string serverName, string path) { return 0; }
        public int VerifyWriteAccess(string serverName, string path) { return 0; }
        public int CreateDir(string serverName, string path) { return 0; }
    }
}
