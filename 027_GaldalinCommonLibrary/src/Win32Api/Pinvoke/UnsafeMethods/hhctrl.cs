/*
 * Declares one P/Invoke into hhctrl.ocx's ANSI entry point HtmlHelpA. The file string is passed by
 * reference as VBByRefStr, so changes the native code makes reach the managed string, and
 * SetLastError lets callers read the Win32 error afterward.
 */
using System.Runtime.InteropServices;
using System.Security;

namespace Galdalin.CommonLibrary.Win32Api.Pinvoke.UnsafeMethods
{

    /// <summary>
    /// Class to wrap the usage of hhctrl.ocx.
    /// </summary>
	[SuppressUnmanagedCodeSecurity]
    internal static class hhctrl
    {
		[DllImport("hhctrl.ocx", EntryPoint = "HtmlHelpA", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = true)]
		public static extern int HtmlHelp(int hwndCaller, 
		   [MarshalAs(UnmanagedType.VBByRefStr)] ref string pszFile, 
		   int uCommand, 
		   int dwData);
	}
}
