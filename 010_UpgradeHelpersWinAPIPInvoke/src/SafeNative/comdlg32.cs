/*
 * Passes the OPENFILENAME structure by reference to UnsafeNative.comdlg32.GetOpenFileName and
 * returns the native result unchanged, with no other work.
 */
using /*UPGRADE_NOTE: Add UpgradeHelpers.WinAPI.PInvoke.UnsafeNative */ UpgradeHelpers.WinAPI.PInvoke.UnsafeNative;
using /*UPGRADE_NOTE: Add UpgradeHelpers.WinAPI.PInvoke.UnsafeNative.Structures */ UpgradeHelpers.WinAPI.PInvoke.UnsafeNative.Structures;

namespace UpgradeHelpers.WinAPI.PInvoke.SafeNative
{
	public static class comdlg32
	{
		public static int GetOpenFileName(ref OPENFILENAME pOpenfilename)
		{
			return (UnsafeNative.comdlg32.GetOpenFileName(ref pOpenfilename));
		}
	}
}
