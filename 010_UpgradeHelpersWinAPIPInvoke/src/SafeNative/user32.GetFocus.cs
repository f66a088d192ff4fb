// user32.GetFocus of the upgrade helper library's SafeNative layer (its UnsafeNative binding stands in
// UnsafeNative/user32.cs): 019's ChmHelper passes the focused window to HTML Help.
namespace UpgradeHelpers.WinAPI.PInvoke.SafeNative
{
	public static partial class user32
	{
		public static int GetFocus()
		{
			return UnsafeNative.user32.GetFocus();
		}
	}
}
