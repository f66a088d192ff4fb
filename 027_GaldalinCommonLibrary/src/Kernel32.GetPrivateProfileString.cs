// GetPrivateProfileString of kernel32, named by 037's ProtectedFilesUtility (it reads a protected file's encrypted
// password from an INI file); declared nowhere in the tree. Only what 037 calls. Added for 037.
using System.Runtime.InteropServices;
using System.Text;

namespace Galdalin.CommonLibrary.Win32Api
{
    public static partial class Kernel32
    {
        [DllImport("kernel32.dll", CharSet = CharSet.Auto)]
        public static extern int GetPrivateProfileString(string lpAppName, string lpKeyName, string lpDefault,
            StringBuilder lpReturnedString, int nSize, string lpFileName);
    }
}
