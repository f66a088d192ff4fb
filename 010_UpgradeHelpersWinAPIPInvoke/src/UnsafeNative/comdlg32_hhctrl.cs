using System;
using System.Runtime.InteropServices;
using System.Security;
using System.Threading;
using UpgradeHelpers.WinAPI.PInvoke.UnsafeNative.Structures;

// Written in place of the missing raw bindings that the SafeNative wrappers of this part call,
// declared in the same VB6 shape as user32.cs: 32-bit ints for handles, ANSI entry points, and
// VBByRefStr for writable strings.
namespace UpgradeHelpers.WinAPI.PInvoke.UnsafeNative
{
	[SuppressUnmanagedCodeSecurity]
	static class comdlg32
	{
		[DllImport("comdlg32.dll", EntryPoint = "GetOpenFileNameA", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
		public static extern int GetOpenFileName(ref OPENFILENAME pOpenfilename);

	}
	[SuppressUnmanagedCodeSecurity]
	static class hhctrl
	{
		[DllImport("hhctrl.ocx", EntryPoint = "HtmlHelpA", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
		public static extern int HtmlHelp(int hwndCaller, [MarshalAs(UnmanagedType.VBByRefStr)] ref string pszFile, int uCommand, int dwData);

	}
}
