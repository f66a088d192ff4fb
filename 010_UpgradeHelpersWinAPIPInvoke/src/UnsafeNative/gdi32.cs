using System;
using System.Runtime.InteropServices;
using System.Security;
using System.Threading;
using UpgradeHelpers.WinAPI.PInvoke.UnsafeNative.Structures;

// Written in place of the missing raw bindings that the SafeNative wrappers of this part call,
// declared in the same VB6 shape as user32.cs: 32-bit ints for handles, ANSI entry points, and
// VBByRefStr for writable strings.
namespace UpgradeHelpers.WinAPI.PInvoke.UnsafeNative
{
	/// <summary>
	/// SuppressUnmanagedCodeSecurity skips the runtime's unmanaged-code permission stack walk on
	/// every call, so any code that can reach this class calls these exports without that check.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	static class gdi32
	{
		/// <summary>
		/// ExactSpelling binds the named export only, with no A or W suffix probing. SetLastError
		/// lets callers read Marshal.GetLastWin32Error straight after a failing call.
		/// </summary>
		[DllImport("gdi32.dll", EntryPoint = "BitBlt", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
		public static extern int BitBlt(int hDestDC, int X, int Y, int nWidth, int nHeight, int hSrcDC, int xSrc, int ySrc, int dwRop);

		[DllImport("gdi32.dll", EntryPoint = "CreateBitmap", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
		public static extern int CreateBitmap(int nWidth, int nHeight, int nPlanes, int nBitCount, IntPtr lpBits);

		[DllImport("gdi32.dll", EntryPoint = "CreateCompatibleDC", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
		public static extern int CreateCompatibleDC(int hdc);

		[DllImport("gdi32.dll", EntryPoint = "CreateHalftonePalette", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
		public static extern int CreateHalftonePalette(int hdc);

		/// <summary>
		/// VBByRefStr passes each string as a writable ANSI buffer and copies the result back into
		/// the ref string after the call.
		/// </summary>
		[DllImport("gdi32.dll", EntryPoint = "CreateICA", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
		public static extern int CreateIC([MarshalAs(UnmanagedType.VBByRefStr)] ref string lpDriverName, [MarshalAs(UnmanagedType.VBByRefStr)] ref string lpDeviceName, [MarshalAs(UnmanagedType.VBByRefStr)] ref string lpOutput, IntPtr lpInitData);

		[DllImport("gdi32.dll", EntryPoint = "DeleteDC", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
		public static extern int DeleteDC(int hdc);

		[DllImport("gdi32.dll", EntryPoint = "DeleteObject", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
		public static extern int DeleteObject(int hObject);

		/// <summary>
		/// lpBits and lpBI are raw pointers, so the caller must keep both buffers alive and fixed
		/// until the call returns.
		/// </summary>
		[DllImport("gdi32.dll", EntryPoint = "GetDIBits", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
		public static extern int GetDIBits(int aHDC, int hBitmap, int nStartScan, int nNumScans, IntPtr lpBits, IntPtr lpBI, int wUsage);

		[DllImport("gdi32.dll", EntryPoint = "GetDeviceCaps", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
		public static extern int GetDeviceCaps(int hdc, int nIndex);

		/// <summary>
		/// Bound to GetObjectA under the C# name GetObjectAPI. nCount is the byte size of the
		/// buffer at lpObject.
		/// </summary>
		[DllImport("gdi32.dll", EntryPoint = "GetObjectA", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
		public static extern int GetObjectAPI(int hObject, int nCount, IntPtr lpObject);

		[DllImport("gdi32.dll", EntryPoint = "GetObjectType", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
		public static extern int GetObjectType(int hgdiobj);

		[DllImport("gdi32.dll", EntryPoint = "RealizePalette", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
		public static extern int RealizePalette(int hdc);

		/// <summary>
		/// Returns the object previously selected into the DC. Reselect it before the DC or the new
		/// object is deleted.
		/// </summary>
		[DllImport("gdi32.dll", EntryPoint = "SelectObject", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
		public static extern int SelectObject(int hdc, int hObject);

		[DllImport("gdi32.dll", EntryPoint = "SelectPalette", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
		public static extern int SelectPalette(int hdc, int hPalette, int bForceBackground);

		[DllImport("gdi32.dll", EntryPoint = "SetBkColor", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
		public static extern int SetBkColor(int hdc, int crColor);

		[DllImport("gdi32.dll", EntryPoint = "SetTextColor", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
		public static extern int SetTextColor(int hdc, int crColor);

	}
}
