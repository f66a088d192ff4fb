// shell32 of the upgrade helper library: its SafeNative/UnsafeNative pair is not in the tree (019's OperatingSystemWrapper
// calls ShellExecute), written in the pattern of the other DLLs here.
using System.Runtime.InteropServices;

namespace UpgradeHelpers.WinAPI.PInvoke.UnsafeNative
{
	[System.Security.SuppressUnmanagedCodeSecurity]
	static partial class shell32
	{
		[DllImport("shell32.dll", EntryPoint = "ShellExecuteA", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
		public static extern int ShellExecute(int hwnd, [MarshalAs(UnmanagedType.VBByRefStr)] ref string lpOperation, [MarshalAs(UnmanagedType.VBByRefStr)] ref string lpFile, [MarshalAs(UnmanagedType.VBByRefStr)] ref string lpParameters, [MarshalAs(UnmanagedType.VBByRefStr)] ref string lpDirectory, int nShowCmd);
	}
}

namespace UpgradeHelpers.WinAPI.PInvoke.SafeNative
{
	/// <summary>
	/// Pass-through to the shell: runs lpOperation ("open", ...) on lpFile.
	/// </summary>
	public static partial class shell32
	{
		public static int ShellExecute(int hwnd, ref string lpOperation, ref string lpFile, ref string lpParameters, ref string lpDirectory, int nShowCmd)
		{
			return (UnsafeNative.shell32.ShellExecute(hwnd, ref lpOperation, ref lpFile, ref lpParameters, ref lpDirectory, nShowCmd));
		}
	}
}
