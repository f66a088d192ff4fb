/*
 * Forwards a shell execute request to the native shell32 wrapper and discards its return value.
 */
using Microsoft.Win32;
using shell32 = UpgradeHelpers.WinAPI.PInvoke.SafeNative.shell32;

namespace Galdalin.TrialBalance.BL.Models.Integration
{
   public class OperatingSystemWrapper : IOperatingSystem
   {
       public void ShellExecute(int parentWindowHandle, string lpOperation, string lpFile, string lpParameters, string lpDirectory, int nShowCmd)
       {
           // The strings go by ref to the native wrapper, but it receives this method's own
           // parameter copies, so callers' variables are never changed.
           shell32.ShellExecute(parentWindowHandle, ref lpOperation, ref lpFile, ref lpParameters, ref lpDirectory, nShowCmd);
       }
   }
}
