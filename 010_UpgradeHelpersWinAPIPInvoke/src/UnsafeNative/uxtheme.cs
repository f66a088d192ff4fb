using System.Runtime.InteropServices;
using System.Security;
namespace UpgradeHelpers.WinAPI.PInvoke.UnsafeNative
{
    /// <summary>
    /// SetWindowTheme takes UTF-16 strings, so the theme names are passed on as wide strings.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    static class uxtheme
    {
		/// <summary>
		/// Passing zero for both names gives null pointers, which turn on the theme that normally
		/// applies to the window.
		/// </summary>
		[DllImport("UxTheme.dll", EntryPoint = "SetWindowTheme", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
		public static extern int ActivateWindowTheme(int hwnd, int pszSubAppName = 0, int pszSubIdList = 0);

		/// <summary>
		/// The same entry point, but taking string arguments passed on as wide strings, so the caller can
		/// hand in theme names to switch visual styles off for the window.
		/// </summary>
		public static int DeactivateWindowTheme(int hwnd, ref string pszSubAppName, ref string pszSubIdList)
		{
			return SetWindowThemeW(hwnd, pszSubAppName, pszSubIdList);
		}

		[DllImport("UxTheme.dll", EntryPoint = "SetWindowTheme", ExactSpelling = true, CharSet = CharSet.Unicode, SetLastError = true)]
		private static extern int SetWindowThemeW(int hwnd, string pszSubAppName, string pszSubIdList);
	
		[DllImport("UxTheme.dll", EntryPoint = "IsThemeActive", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
		public static extern int IsThemeActive();
    }
}
