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
	/// As in gdi32, no unmanaged-code permission check runs on these calls.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	static class kernel32
	{
		[DllImport("kernel32.dll", EntryPoint = "CloseHandle", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
		public static extern int CloseHandle(int hObject);

		[DllImport("kernel32.dll", EntryPoint = "CopyFileA", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
		public static extern int CopyFile([MarshalAs(UnmanagedType.VBByRefStr)] ref string lpExistingFileName, [MarshalAs(UnmanagedType.VBByRefStr)] ref string lpNewFileName, int bFailIfExists);

		/// <summary>
		/// CopyMemory, MoveMemory and the two MinMaxInfo overloads all bind RtlMoveMemory, which
		/// copies correctly even when source and destination overlap.
		/// </summary>
		[DllImport("kernel32.dll", EntryPoint = "RtlMoveMemory", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
		public static extern void CopyMemory(IntPtr pDest, IntPtr pSource, int cbLength);

		/// <summary>
		/// The struct is marshalled by ref and the destination is a raw int address. cbCopy should
		/// be the marshalled size of MINMAXINFO, or the copy overruns or truncates.
		/// </summary>
		[DllImport("kernel32.dll", EntryPoint = "RtlMoveMemory", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
		public static extern void CopyMemoryFromMinMaxInfo(int hpvDest, ref MINMAXINFO hpvSource, int cbCopy);

		[DllImport("kernel32.dll", EntryPoint = "RtlMoveMemory", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
		public static extern void CopyMemoryToMinMaxInfo(ref MINMAXINFO hpvDest, int hpvSource, int cbCopy);

		[DllImport("kernel32.dll", EntryPoint = "CreateDirectoryA", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
		public static extern int CreateDirectory([MarshalAs(UnmanagedType.VBByRefStr)] ref string lpPathName, ref SECURITY_ATTRIBUTES lpSecurityAttributes);

		/// <summary>
		/// lpSecurityAttributes is an int, so pass 0 for none. A return of -1 means the file was
		/// not opened.
		/// </summary>
		[DllImport("kernel32.dll", EntryPoint = "CreateFileA", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
		public static extern int CreateFile([MarshalAs(UnmanagedType.VBByRefStr)] ref string lpFileName, int dwDesiredAccess, int dwShareMode, int lpSecurityAttributes, int dwCreationDisposition, int dwFlagsAndAttributes, int hTemplateFile);

		[DllImport("kernel32.dll", EntryPoint = "DeleteFileA", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
		public static extern int DeleteFile([MarshalAs(UnmanagedType.VBByRefStr)] ref string lpFileName);

		[DllImport("kernel32.dll", EntryPoint = "FindClose", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
		public static extern int FindClose(int hFindFile);

		/// <summary>
		/// Returns -1 on failure. A valid handle must be released with FindClose, not CloseHandle.
		/// </summary>
		[DllImport("kernel32.dll", EntryPoint = "FindFirstFileA", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
		public static extern int FindFirstFile([MarshalAs(UnmanagedType.VBByRefStr)] ref string lpFileName, ref WIN32_FIND_DATA_Renamed2 lpFindFileData);

		[DllImport("kernel32.dll", EntryPoint = "FindNextFileA", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
		public static extern int FindNextFile(int hFindFile, ref WIN32_FIND_DATA_Renamed2 lpFindFileData);

		[DllImport("kernel32.dll", EntryPoint = "FreeLibrary", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
		public static extern int FreeLibrary(int hLibModule);

		/// <summary>
		/// The 64-bit count is read as Currency, which scales by 10,000: a 10,000,000 Hz counter
		/// reads as 1000m. Dividing counter readings by this value cancels the scale and gives
		/// seconds.
		/// </summary>
		[DllImport("kernel32.dll", EntryPoint = "QueryPerformanceFrequency", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
		public static extern int getFrequency([MarshalAs(UnmanagedType.Currency)] ref decimal cyFrequency);

		[DllImport("kernel32.dll", EntryPoint = "GetLocaleInfoA", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
		public static extern int GetLocaleInfo(int Locale, int LCType, [MarshalAs(UnmanagedType.VBByRefStr)] ref string lpLCData, int cchData);

		/// <summary>
		/// lpKeyName is an IntPtr so IntPtr.Zero can be passed. The API then returns every key name
		/// in the section, each null-terminated.
		/// </summary>
		[DllImport("kernel32.dll", EntryPoint = "GetPrivateProfileStringA", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
		public static extern int GetPrivateProfileString([MarshalAs(UnmanagedType.VBByRefStr)] ref string lpApplicationName, IntPtr lpKeyName, [MarshalAs(UnmanagedType.VBByRefStr)] ref string lpDefault, [MarshalAs(UnmanagedType.VBByRefStr)] ref string lpReturnedString, int nSize, [MarshalAs(UnmanagedType.VBByRefStr)] ref string lpFileName);

		[DllImport("kernel32.dll", EntryPoint = "GetSystemDirectoryA", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
		public static extern int GetSystemDirectory([MarshalAs(UnmanagedType.VBByRefStr)] ref string lpBuffer, int nSize);

		/// <summary>
		/// Unlike GetSystemDirectory and GetWindowsDirectory, the buffer length comes first here.
		/// </summary>
		[DllImport("kernel32.dll", EntryPoint = "GetTempPathA", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
		public static extern int GetTempPath(int nBufferLength, [MarshalAs(UnmanagedType.VBByRefStr)] ref string lpBuffer);

		/// <summary>
		/// Bound to QueryPerformanceCounter, not GetTickCount, and returns the same Currency-scaled
		/// value as getFrequency.
		/// </summary>
		[DllImport("kernel32.dll", EntryPoint = "QueryPerformanceCounter", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
		public static extern int getTickCount([MarshalAs(UnmanagedType.Currency)] ref decimal cyTickCount);

		/// <summary>
		/// dwOSVersionInfoSize in the struct must be set before the call, or the call fails.
		/// </summary>
		[DllImport("kernel32.dll", EntryPoint = "GetVersionExA", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
		public static extern int GetVersionExA(ref OSVERSIONINFO lpVersionInformation);

		[DllImport("kernel32.dll", EntryPoint = "GetWindowsDirectoryA", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
		public static extern int GetWindowsDirectory([MarshalAs(UnmanagedType.VBByRefStr)] ref string lpBuffer, int nSize);

		/// <summary>
		/// Returns a handle, not an address. A movable block needs GlobalLock for its pointer, and
		/// every GlobalLock needs a GlobalUnlock before GlobalFree.
		/// </summary>
		[DllImport("kernel32.dll", EntryPoint = "GlobalAlloc", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
		public static extern int GlobalAlloc(int uFlags, int dwBytes);

		[DllImport("kernel32.dll", EntryPoint = "GlobalFree", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
		public static extern int GlobalFree(int hMem);

		[DllImport("kernel32.dll", EntryPoint = "GlobalLock", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
		public static extern int GlobalLock(int hMem);

		[DllImport("kernel32.dll", EntryPoint = "GlobalSize", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
		public static extern int GlobalSize(int hMem);

		[DllImport("kernel32.dll", EntryPoint = "GlobalUnlock", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
		public static extern int GlobalUnlock(int hMem);

		[DllImport("kernel32.dll", EntryPoint = "LoadLibraryA", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
		public static extern int LoadLibrary([MarshalAs(UnmanagedType.VBByRefStr)] ref string lpLibFileName);

		[DllImport("kernel32.dll", EntryPoint = "RtlMoveMemory", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
		public static extern void MoveMemory(IntPtr pDest, IntPtr pSource, int Length);

		/// <summary>
		/// Rounds through a 64-bit intermediate: MulDiv(10, 96, 72) = 960 / 72 = 13.33, which gives
		/// 13. Overflow or a zero denominator returns -1.
		/// </summary>
		[DllImport("kernel32.dll", EntryPoint = "MulDiv", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
		public static extern int MulDiv(int nNumber, int nNumerator, int nDenominator);

		[DllImport("kernel32.dll", EntryPoint = "OutputDebugStringA", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
		public static extern void OutputDebugString([MarshalAs(UnmanagedType.VBByRefStr)] ref string lpOutputString);

		/// <summary>
		/// lpOverlapped is always passed, so even a synchronous handle reads from that struct's
		/// Offset; a zeroed struct reads from offset 0. The buffer string must already be
		/// nNumberOfBytesToRead characters long.
		/// </summary>
		[DllImport("kernel32.dll", EntryPoint = "ReadFile", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
		public static extern int ReadFile(int hFile, [MarshalAs(UnmanagedType.VBByRefStr)] ref string lpBuffer, int nNumberOfBytesToRead, ref int lpNumberOfBytesRead, ref NativeOverlapped lpOverlapped);

		[DllImport("kernel32.dll", EntryPoint = "ReadFile", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
		public static extern int ReadFile(int hFile, IntPtr lpBuffer, int nNumberOfBytesToRead, ref int lpNumberOfBytesRead, ref NativeOverlapped lpOverlapped);

		/// <summary>
		/// On return, lpDistanceToMoveHigh holds the high 32 bits of the new position. A return of
		/// -1 can be a valid low part, so check the last error before treating it as failure.
		/// </summary>
		[DllImport("kernel32.dll", EntryPoint = "SetFilePointer", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
		public static extern int SetFilePointer(int hFile, int lDistanceToMove, ref int lpDistanceToMoveHigh, int dwMoveMethod);

		[DllImport("kernel32.dll", EntryPoint = "Sleep", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
		public static extern void Sleep(int dwMilliseconds);

		[DllImport("kernel32.dll", EntryPoint = "TerminateProcess", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
		public static extern int TerminateProcess(int hProcess, int uExitCode);

		[DllImport("kernel32.dll", EntryPoint = "WriteFile", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
		public static extern int WriteFile(int hFile, [MarshalAs(UnmanagedType.VBByRefStr)] ref string lpBuffer, int nNumberOfBytesToWrite, ref int lpNumberOfBytesWritten, ref NativeOverlapped lpOverlapped);

		/// <summary>
		/// A zero lpKeyName deletes the whole section, and a zero lpString deletes the key.
		/// </summary>
		[DllImport("kernel32.dll", EntryPoint = "WritePrivateProfileStringA", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
		public static extern int WritePrivateProfileString([MarshalAs(UnmanagedType.VBByRefStr)] ref string lpAppName, IntPtr lpKeyName, IntPtr lpString, [MarshalAs(UnmanagedType.VBByRefStr)] ref string lpFileName);

	}
}
