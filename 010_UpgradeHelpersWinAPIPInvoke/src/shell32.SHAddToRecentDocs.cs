// More of shell32 of the upgrade helper library: SHAddToRecentDocs, with which 037's publish log viewer adds the log
// to the shell's recent documents, and the SHARD_PATH flag it passes (a path string, as in shlobj.h).
using System.Runtime.InteropServices;

namespace UpgradeHelpers.WinAPI.PInvoke
{
	public static partial class Constants
	{
		public const int SHARD_PATH = 2;
	}
}

namespace UpgradeHelpers.WinAPI.PInvoke.UnsafeNative
{
	static partial class shell32
	{
		[DllImport("shell32.dll", EntryPoint = "SHAddToRecentDocs", ExactSpelling = true, CharSet = CharSet.Ansi)]
		public static extern void SHAddToRecentDocs(int uFlags, [MarshalAs(UnmanagedType.VBByRefStr)] ref string pv);
	}
}

namespace UpgradeHelpers.WinAPI.PInvoke.SafeNative
{
	public static partial class shell32
	{
		public static void SHAddToRecentDocs(int uFlags, ref string pv)
		{
			UnsafeNative.shell32.SHAddToRecentDocs(uFlags, ref pv);
		}
	}
}
