// user32.SetParent and GetActiveWindow of the upgrade helper library's SafeNative layer (its UnsafeNative binding stands
// in UnsafeNative/user32.cs): 129's TB link insert dialog reparents itself to the active window on load.
namespace UpgradeHelpers.WinAPI.PInvoke.SafeNative
{
	public static partial class user32
	{
		public static int SetParent(int hWndChild, int hWndNewParent)
		{
			return UnsafeNative.user32.SetParent(hWndChild, hWndNewParent);
		}
		public static int GetActiveWindow()
		{
			return UnsafeNative.user32.GetActiveWindow();
		}
	}
}
