// user32.GetAsyncKeyState of the upgrade helper library's SafeNative layer (its UnsafeNative binding stands in
// UnsafeNative/user32.cs): 129's account groupings view asks whether Ctrl is held on a right click in its tree.
namespace UpgradeHelpers.WinAPI.PInvoke.SafeNative
{
	public static partial class user32
	{
		public static short GetAsyncKeyState(short vKey)
		{
			return UnsafeNative.user32.GetAsyncKeyState(vKey);
		}
	}
}
