/*
 * Checks whether an existing file can be opened for reading. It opens the file through the Win32
 * CreateFile call and closes the handle at once. True means the close reported success; a missing
 * file returns false without any open attempt.
 */
using Galdalin.CommonLibrary;
using kernel32 = UpgradeHelpers.WinAPI.PInvoke.SafeNative.kernel32;

namespace Galdalin.TrialBalance.Infrastructure
{
    public static class FileHandleCloser
    {
        public static bool FreeTheFile(string filename)
        {
            bool result = false;
            if (System.IO.File.Exists(filename))
            {
                string fileName = filename;
                // Open it, allowing others to read only
                int lhFile = kernel32.CreateFile(ref fileName, Win32API.GENERIC_READ, 1, 0, 3, (int)System.IO.FileAttributes.Normal, 0);

                //See if that works
                result = (kernel32.CloseHandle(lhFile) == 1);
            }
            else
            {
                result = false;
            }
            return result;
        }
    }
}
