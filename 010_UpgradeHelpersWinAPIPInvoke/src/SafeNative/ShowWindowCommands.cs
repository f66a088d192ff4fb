// ShowWindowCommands: the nCmdShow values of ShowWindow, named by 117 (GlobalFunctions) in
// UpgradeHelpers.WinAPI.PInvoke.SafeNative.Invoke; declared nowhere in the tree. Written by the 084/106/117 helper
// with the values of the Windows API.
namespace UpgradeHelpers.WinAPI.PInvoke.SafeNative.Invoke
{
	public enum ShowWindowCommands
	{
		SW_SHOW = 5,
		SW_RESTORE = 9
	}
}
