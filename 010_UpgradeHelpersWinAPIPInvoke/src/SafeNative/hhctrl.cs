/*
 * Forwards HtmlHelp to UnsafeNative.hhctrl with the same arguments, passing the file name by
 * reference and returning the native result unchanged.
 */
using /*UPGRADE_NOTE: Add UpgradeHelpers.WinAPI.PInvoke.UnsafeNative */ UpgradeHelpers.WinAPI.PInvoke.UnsafeNative;

namespace UpgradeHelpers.WinAPI.PInvoke.SafeNative
{
	public static class hhctrl
	{
		public static int HtmlHelp(int hwndCaller, ref string pszFile, int uCommand, int dwData)
		{
			return (UnsafeNative.hhctrl.HtmlHelp(hwndCaller, ref pszFile, uCommand, dwData));
		}
	}
}
