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
	/// <summary>
	/// Calls through this class skip the runtime's unmanaged-code permission stack walk.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	static class advapi32
	{
		/// <summary>
		/// Registry functions return their Win32 error code, 0 on success, so callers test the
		/// return value.
		/// </summary>
		[DllImport("advapi32.dll", EntryPoint = "RegCloseKey", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
		public static extern int RegCloseKey(int hKey);

		/// <summary>
		/// phkResult receives an open handle that must later be passed to RegCloseKey.
		/// </summary>
		[DllImport("advapi32.dll", EntryPoint = "RegCreateKeyA", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
		public static extern int RegCreateKey(int hKey, [MarshalAs(UnmanagedType.VBByRefStr)] ref string lpSubKey, ref int phkResult);

		/// <summary>
		/// Passing 0 for lpSecurityAttributes sends a null pointer. lpdwDisposition tells whether
		/// the key was created or already existed.
		/// </summary>
		[DllImport("advapi32.dll", EntryPoint = "RegCreateKeyExA", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
		public static extern int RegCreateKeyEx(int hKey, [MarshalAs(UnmanagedType.VBByRefStr)] ref string lpSubKey, int Reserved, [MarshalAs(UnmanagedType.VBByRefStr)] ref string lpClass, int dwOptions, int samDesired, int lpSecurityAttributes, ref int phkResult, ref int lpdwDisposition);

		[DllImport("advapi32.dll", EntryPoint = "RegDeleteKeyA", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
		public static extern int RegDeleteKey(int hKey, [MarshalAs(UnmanagedType.VBByRefStr)] ref string lpSubKey);

		[DllImport("advapi32.dll", EntryPoint = "RegDeleteValueA", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
		public static extern int RegDeleteValue(int hKey, [MarshalAs(UnmanagedType.VBByRefStr)] ref string lpValueName);

		[DllImport("advapi32.dll", EntryPoint = "RegOpenKeyA", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
		public static extern int RegOpenKey(int hKey, [MarshalAs(UnmanagedType.VBByRefStr)] ref string lpSubKey, ref int phkResult);

		[DllImport("advapi32.dll", EntryPoint = "RegOpenKeyExA", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
		public static extern int RegOpenKeyEx(int hKey, [MarshalAs(UnmanagedType.VBByRefStr)] ref string lpSubKey, int ulOptions, int samDesired, ref int phkResult);

		/// <summary>
		/// These RegQueryValueExA overloads differ only in how lpData is marshalled; choose by
		/// value type. lpcbData goes in as the buffer size in bytes and comes back as the bytes
		/// written.
		/// </summary>
		[DllImport("advapi32.dll", EntryPoint = "RegQueryValueExA", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
		public static extern int RegQueryValueEx(int hKey, [MarshalAs(UnmanagedType.VBByRefStr)] ref string lpValueName, int lpReserved, ref int lpType, IntPtr lpData, ref int lpcbData);

		/// <summary>
		/// The string passed must already be at least lpcbData characters long, for example new
		/// string(' ', 256) with 256. The result may end in a null that needs trimming.
		/// </summary>
		[DllImport("advapi32.dll", EntryPoint = "RegQueryValueExA", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
		public static extern int RegQueryValueEx(int hKey, [MarshalAs(UnmanagedType.VBByRefStr)] ref string lpValueName, int lpReserved, ref int lpType, [MarshalAs(UnmanagedType.VBByRefStr)] ref string lpData, ref int lpcbData);

		/// <summary>
		/// For a DWORD value, lpcbData is 4.
		/// </summary>
		[DllImport("advapi32.dll", EntryPoint = "RegQueryValueExA", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
		public static extern int RegQueryValueExLong(int hKey, [MarshalAs(UnmanagedType.VBByRefStr)] ref string lpValueName, int lpReserved, ref int lpType, ref int lpData, ref int lpcbData);

		/// <summary>
		/// lpData 0 passes a null buffer, so only the type and required size come back.
		/// </summary>
		[DllImport("advapi32.dll", EntryPoint = "RegQueryValueExA", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
		public static extern int RegQueryValueExNULL(int hKey, [MarshalAs(UnmanagedType.VBByRefStr)] ref string lpValueName, int lpReserved, ref int lpType, int lpData, ref int lpcbData);

		[DllImport("advapi32.dll", EntryPoint = "RegQueryValueExA", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
		public static extern int RegQueryValueExString(int hKey, [MarshalAs(UnmanagedType.VBByRefStr)] ref string lpValueName, int lpReserved, ref int lpType, [MarshalAs(UnmanagedType.VBByRefStr)] ref string lpData, ref int lpcbData);

		/// <summary>
		/// The "A" entry points convert strings with the system ANSI code page.
		/// </summary>
		[DllImport("advapi32.dll", EntryPoint = "RegSetValueExA", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
		public static extern int RegSetValueEx(int hKey, [MarshalAs(UnmanagedType.VBByRefStr)] ref string lpValueName, int Reserved, int dwType, IntPtr lpData, int cbData);

		/// <summary>
		/// For string types, cbData counts the terminating null: "abc" needs 4.
		/// </summary>
		[DllImport("advapi32.dll", EntryPoint = "RegSetValueExA", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
		public static extern int RegSetValueEx(int hKey, [MarshalAs(UnmanagedType.VBByRefStr)] ref string lpValueName, int Reserved, int dwType, [MarshalAs(UnmanagedType.VBByRefStr)] ref string lpData, int cbData);

		/// <summary>
		/// cbData is 4 for a DWORD.
		/// </summary>
		[DllImport("advapi32.dll", EntryPoint = "RegSetValueExA", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
		public static extern int RegSetValueExLong(int hKey, [MarshalAs(UnmanagedType.VBByRefStr)] ref string lpValueName, int Reserved, int dwType, ref int lpValue, int cbData);

		[DllImport("advapi32.dll", EntryPoint = "RegSetValueExA", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
		public static extern int RegSetValueExString(int hKey, [MarshalAs(UnmanagedType.VBByRefStr)] ref string lpValueName, int Reserved, int dwType, [MarshalAs(UnmanagedType.VBByRefStr)] ref string lpValue, int cbData);

	}
}
