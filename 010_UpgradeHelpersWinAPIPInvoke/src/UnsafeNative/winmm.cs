/*
 * Binds winmm.dll's timeGetTime: milliseconds since Windows started, returned as an int that
 * wraps.
 */
using System.Runtime.InteropServices;
using System.Security;

namespace UpgradeHelpers.WinAPI.PInvoke.UnsafeNative
{
	[SuppressUnmanagedCodeSecurity]
	static class winmm
	{
		[DllImport("winmm.dll", EntryPoint = "timeGetTime", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
		public static extern int timeGetTime();
	}
}
