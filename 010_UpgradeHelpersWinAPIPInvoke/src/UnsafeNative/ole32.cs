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
	static class ole32
	{
		[DllImport("ole32.dll", EntryPoint = "CoCreateGuid", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
		public static extern int CoCreateGuid(ref GUID_t pGuid);

		[DllImport("ole32.dll", EntryPoint = "CoCreateGuid", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
		public static extern int CoCreateGuid(ref GUID_t_Renamed pGuid);

		[DllImport("ole32.dll", EntryPoint = "CoCreateGuid", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
		public static extern int CoCreateGuid(ref GUID_t_Renamed2 pGuid);

		[DllImport("ole32.dll", EntryPoint = "StringFromGUID2", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
		public static extern int StringFromGUID2(IntPtr rguid, int lpsz, short cchMax);

		[DllImport("ole32.dll", EntryPoint = "StringFromGUID2", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
		public static extern int StringFromGUID2(ref GUID_t_Renamed rguid, [MarshalAs(UnmanagedType.VBByRefStr)] ref string lpsz, int cchMax);

		[DllImport("ole32.dll", EntryPoint = "StringFromGUID2", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
		public static extern int StringFromGUID2(ref GUID_t_Renamed2 rguid, [MarshalAs(UnmanagedType.VBByRefStr)] ref string lpsz, int cchMax);

	}
}
