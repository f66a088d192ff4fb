/*
 * Forwards kernel calls for files, directories, memory, profile strings, libraries and timing to
 * the same-named methods of UnsafeNative.kernel32, returning the native result unchanged where
 * there is one. Most methods are straight pass-throughs. The memory-copy, byte ReadFile and
 * profile-string overloads build temporary native buffers first. Value arguments are boxed and
 * pinned with GCHandle, strings are copied to unmanaged ANSI memory, and structures go into
 * AllocHGlobal blocks of Marshal.SizeOf bytes. The native call works on those buffers, which are
 * then read back and released, with pins and string copies released in finally blocks. The byte
 * counts passed in must fit the sizes of these temporary buffers.
 */
using System;
using System.Runtime.InteropServices;
using System.Threading;
using /*UPGRADE_NOTE: Add UpgradeHelpers.WinAPI.PInvoke.UnsafeNative */ UpgradeHelpers.WinAPI.PInvoke.UnsafeNative;
using /*UPGRADE_NOTE: Add UpgradeHelpers.WinAPI.PInvoke.UnsafeNative.Structures */ UpgradeHelpers.WinAPI.PInvoke.UnsafeNative.Structures;

namespace UpgradeHelpers.WinAPI.PInvoke.SafeNative
{
	public static class kernel32
	{
		public static int CloseHandle(int hObject)
		{
			return (UnsafeNative.kernel32.CloseHandle(hObject));
		}
		public static void CopyMemory<T>(ref T pDest, int pSource, int ByteLen) where T:struct
		{
			// pSource is boxed and pinned, so the source is a four-byte buffer holding the int's
			// value, and ByteLen must not exceed four or Marshal.SizeOf(T).
			GCHandle h = System.Runtime.InteropServices.GCHandle.Alloc(pSource, GCHandleType.Pinned);
			try
			{
				IntPtr pSource_ptr = h.AddrOfPinnedObject();
				
				IntPtr pDest_ptr = Marshal.AllocHGlobal(Marshal.SizeOf(pDest));
				// Copying pDest in first keeps the bytes the native copy does not overwrite: with
				// ByteLen 4, only the first four bytes of the structure change.
				Marshal.StructureToPtr(pDest, pDest_ptr, true);
				
				UnsafeNative.kernel32.CopyMemory(pDest_ptr, pSource_ptr, ByteLen);
				
				pSource = Marshal.ReadInt32(pSource_ptr);
				// Reading the block back into pDest is how the copied bytes reach the caller.
				pDest = (T) (Marshal.PtrToStructure(pDest_ptr, pDest.GetType()));
				Marshal.FreeHGlobal(pDest_ptr);
				
			}
			finally
			{
				h.Free();
			}
		}
		public static int CopyFile(ref string lpExistingFileName, ref string lpNewFileName, int bFailIfExists)
		{
			return (UnsafeNative.kernel32.CopyFile(ref lpExistingFileName, ref lpNewFileName, bFailIfExists));
		}
		public static void CopyMemory(int pDest, int pSource, int cbLength)
		{
			GCHandle h = System.Runtime.InteropServices.GCHandle.Alloc(pDest, GCHandleType.Pinned);
			// Both ints are boxed and pinned, so the native copy moves cbLength bytes between two
			// four-byte buffers and cbLength must not exceed four.
			GCHandle h1 = System.Runtime.InteropServices.GCHandle.Alloc(pSource, GCHandleType.Pinned);
			try
			{
				IntPtr pSource_ptr = h1.AddrOfPinnedObject();
				
				IntPtr pDest_ptr = h.AddrOfPinnedObject();
				
				UnsafeNative.kernel32.CopyMemory(pDest_ptr, pSource_ptr, cbLength);
				
				pSource = Marshal.ReadInt32(pSource_ptr);
				pDest = Marshal.ReadInt32(pDest_ptr);
			}
			finally
			{
				h.Free();
				h1.Free();
			}
		}
		public static void CopyMemoryFromMinMaxInfo(int hpvDest, ref MINMAXINFO hpvSource, int cbCopy)
		{
			UnsafeNative.kernel32.CopyMemoryFromMinMaxInfo(hpvDest, ref hpvSource, cbCopy);
		}
		public static void CopyMemory<T>(byte pDest, ref T pSource, int cbLength) where T:struct
		{
			// The destination is a single pinned boxed byte, so cbLength is bounded by one even
			// though the source block is Marshal.SizeOf(T) bytes.
			GCHandle h = System.Runtime.InteropServices.GCHandle.Alloc(pDest, GCHandleType.Pinned);
			try
			{
				IntPtr pSource_ptr = Marshal.AllocHGlobal(Marshal.SizeOf(pSource));
				Marshal.StructureToPtr(pSource, pSource_ptr, true);
				
				IntPtr pDest_ptr = h.AddrOfPinnedObject();
				
				UnsafeNative.kernel32.CopyMemory(pDest_ptr, pSource_ptr, cbLength);
				
				pSource = (T) (Marshal.PtrToStructure(pSource_ptr, pSource.GetType()));
				Marshal.FreeHGlobal(pSource_ptr);
				pDest = Marshal.ReadByte(pDest_ptr);
			}
			finally
			{
				h.Free();
			}
		}
		public static void CopyMemoryToMinMaxInfo(ref MINMAXINFO hpvDest, int hpvSource, int cbCopy)
		{
			UnsafeNative.kernel32.CopyMemoryToMinMaxInfo(ref hpvDest, hpvSource, cbCopy);
		}
		public static int CreateDirectory(ref string lpPathName, ref SECURITY_ATTRIBUTES lpSecurityAttributes)
		{
			return (UnsafeNative.kernel32.CreateDirectory(ref lpPathName, ref lpSecurityAttributes));
		}
		public static int CreateFile(ref string lpFileName, int dwDesiredAccess, int dwShareMode, int lpSecurityAttributes, int dwCreationDisposition, int dwFlagsAndAttributes, int hTemplateFile)
		{
			return (UnsafeNative.kernel32.CreateFile(ref lpFileName, dwDesiredAccess, dwShareMode, lpSecurityAttributes, dwCreationDisposition, dwFlagsAndAttributes, hTemplateFile));
		}
		public static int DeleteFile(ref string lpfileName)
		{
			return (UnsafeNative.kernel32.DeleteFile(ref lpfileName));
		}
		public static int FindClose(int hFindFile)
		{
			return (UnsafeNative.kernel32.FindClose(hFindFile));
		}
		public static int FindFirstFile(ref string lpFileName, ref WIN32_FIND_DATA_Renamed2 lpFindFileData)
		{
			return (UnsafeNative.kernel32.FindFirstFile(ref lpFileName, ref lpFindFileData));
		}
		public static int FindNextFile(int hFindFile, ref WIN32_FIND_DATA_Renamed2 lpFindFileData)
		{
			return (UnsafeNative.kernel32.FindNextFile(hFindFile, ref lpFindFileData));
		}
		public static int FreeLibrary(int hLib)
		{
			return (UnsafeNative.kernel32.FreeLibrary(hLib));
		}
		public static int getFrequency(ref decimal cyFrequency)
		{
			return (UnsafeNative.kernel32.getFrequency(ref cyFrequency));
		}
		public static int GetLocaleInfo(int Locale, int LCType, ref string lpLCData, int melrilixData)
		{
			return (UnsafeNative.kernel32.GetLocaleInfo(Locale, LCType, ref lpLCData, melrilixData));
		}
		public static int GetPrivateProfileString(ref string lpApplicationName, string lpKeyName, ref string lpDefault, ref string lpReturnedString, int nSize, ref string lpFileName)
		{
			int result = 0;
			// Only lpKeyName goes through an unmanaged ANSI copy. A null lpKeyName becomes
			// IntPtr.Zero, which the Win32 call treats as a request for every key name in the
			// section.
			IntPtr lpKeyName_ptr = Marshal.StringToHGlobalAnsi(lpKeyName);
			
			try
			{
				result = (UnsafeNative.kernel32.GetPrivateProfileString(ref lpApplicationName, lpKeyName_ptr, ref lpDefault, ref lpReturnedString, nSize, ref lpFileName));
				
				lpKeyName = Marshal.PtrToStringAnsi(lpKeyName_ptr);
				
			}
			finally
			{
				Marshal.FreeHGlobal(lpKeyName_ptr);
			}
			
			return result;
		}
		public static int GetSystemDirectory(ref string lpBuffer, int nSize)
		{
			return (UnsafeNative.kernel32.GetSystemDirectory(ref lpBuffer, nSize));
		}
		public static int GetTempPath(int nBufferLength, ref string lpBuffer)
		{
			return (UnsafeNative.kernel32.GetTempPath(nBufferLength, ref lpBuffer));
		}
		public static int getTickCount(ref decimal cyTickCount)
		{
			return (UnsafeNative.kernel32.getTickCount(ref cyTickCount));
		}
		public static int GetVersionExA(ref OSVERSIONINFO lpVersionInformation)
		{
			return (UnsafeNative.kernel32.GetVersionExA(ref lpVersionInformation));
		}
		public static int GetWindowsDirectory(ref string lpBuffer, int nSize)
		{
			return (UnsafeNative.kernel32.GetWindowsDirectory(ref lpBuffer, nSize));
		}
		public static int GlobalAlloc(int uFlags, int dwBytes)
		{
			return (UnsafeNative.kernel32.GlobalAlloc(uFlags, dwBytes));
		}
		public static int GlobalFree(int hMem)
		{
			return (UnsafeNative.kernel32.GlobalFree(hMem));
		}
		public static int GlobalLock(int hMem)
		{
			return (UnsafeNative.kernel32.GlobalLock(hMem));
		}
		public static int GlobalSize(int hMem)
		{
			return (UnsafeNative.kernel32.GlobalSize(hMem));
		}
		public static int GlobalUnlock(int hMem)
		{
			return (UnsafeNative.kernel32.GlobalUnlock(hMem));
		}
		public static int LoadLibrary(ref string strFilePath)
		{
			return (UnsafeNative.kernel32.LoadLibrary(ref strFilePath));
		}
		public static void MoveMemory(int strDest, string lpSource, int Length)
		{
			GCHandle h = System.Runtime.InteropServices.GCHandle.Alloc(strDest, GCHandleType.Pinned);
			// lpSource becomes an ANSI copy of its characters plus a zero byte, and the
			// destination is a pinned four-byte boxed int. Length must fit both, so with "AB" and
			// Length 3 the bytes 'A', 'B' and 0 land in the int's first three bytes.
			IntPtr lpSource_ptr = Marshal.StringToHGlobalAnsi(lpSource);
			
			try
			{
				IntPtr strDest_ptr = h.AddrOfPinnedObject();
				
				UnsafeNative.kernel32.MoveMemory(strDest_ptr, lpSource_ptr, Length);
				
				lpSource = Marshal.PtrToStringAnsi(lpSource_ptr);
				strDest = Marshal.ReadInt32(strDest_ptr);
				
				
			}
			finally
			{
				h.Free();
				Marshal.FreeHGlobal(lpSource_ptr);
			}
		}
		public static void MoveMemory(string strDest, int lpSource, int Length)
		{
			// Mirrors the overload above: the destination is the ANSI copy of strDest,
			// strDest.Length + 1 bytes, and the source is the pinned four-byte boxed int, so
			// Length must not exceed either size.
			IntPtr strDest_ptr = Marshal.StringToHGlobalAnsi(strDest);
			GCHandle h = System.Runtime.InteropServices.GCHandle.Alloc(lpSource, GCHandleType.Pinned);
			
			try
			{
				IntPtr lpSource_ptr = h.AddrOfPinnedObject();
				
				UnsafeNative.kernel32.MoveMemory(strDest_ptr, lpSource_ptr, Length);
				
				lpSource = Marshal.ReadInt32(lpSource_ptr);
				// The string is read back only up to the first zero byte the copy left in the
				// buffer.
				strDest = Marshal.PtrToStringAnsi(strDest_ptr);
				
				
			}
			finally
			{
				Marshal.FreeHGlobal(strDest_ptr);
				h.Free();
			}
		}
		/// <summary>
		/// Win32 MulDiv multiplies into a 64-bit intermediate before dividing and rounding, so
		/// 100000 * 100000 / 1000 returns 10000000 without overflowing. It returns -1 when
		/// nDenominator is zero or the result overflows.
		/// </summary>
		public static int MulDiv(int nNumber, int nNumerator, int nDenominator)
		{
			return (UnsafeNative.kernel32.MulDiv(nNumber, nNumerator, nDenominator));
		}
		public static void OutputDebugString(ref string lpOutputString)
		{
			UnsafeNative.kernel32.OutputDebugString(ref lpOutputString);
		}
		public static int ReadFile(int hFile, ref string lpString, int nNumberOfBytesToRead, ref int lpNumberOfBytesRead, ref NativeOverlapped lpOverlapped)
		{
			return (UnsafeNative.kernel32.ReadFile(hFile, ref lpString, nNumberOfBytesToRead, ref lpNumberOfBytesRead, ref lpOverlapped));
		}
		public static int ReadFile(int hFile, byte lpBuffer, int nNumberOfBytesToRead, ref int lpNumberOfBytesRead, ref NativeOverlapped lpOverlapped)
		{
			int result = 0;
			// The read buffer is one pinned boxed byte, so nNumberOfBytesToRead above one writes
			// past it.
			GCHandle h = System.Runtime.InteropServices.GCHandle.Alloc(lpBuffer, GCHandleType.Pinned);
			try
			{
				IntPtr lpBuffer_ptr = h.AddrOfPinnedObject();
				
				result = (UnsafeNative.kernel32.ReadFile(hFile, lpBuffer_ptr, nNumberOfBytesToRead, ref lpNumberOfBytesRead, ref lpOverlapped));
				
				// Only that single byte is read back after the call.
				lpBuffer = Marshal.ReadByte(lpBuffer_ptr);
				
				
			}
			finally
			{
				h.Free();
			}
			
			return result;
		}
		public static int SetFilePointer(int hFile, int lDistanceToMove, ref int lpDistanceToMoveHigh, int dwMoveMethod)
		{
			// lpDistanceToMoveHigh carries the upper 32 bits of the offset in and the new
			// position's upper 32 bits out, so 64-bit positions need both halves.
			return (UnsafeNative.kernel32.SetFilePointer(hFile, lDistanceToMove, ref lpDistanceToMoveHigh, dwMoveMethod));
		}
		public static void Sleep(int dwMilliseconds)
		{
			UnsafeNative.kernel32.Sleep(dwMilliseconds);
		}
		public static int TerminateProcess(int hProcess, int uExitCode)
		{
			return (UnsafeNative.kernel32.TerminateProcess(hProcess, uExitCode));
		}
		public static int WriteFile(int hFile, ref string lpString, int nNumberOfBytesToWrite, ref int lpNumberOfBytesWritten, ref NativeOverlapped lpOverlapped)
		{
			return (UnsafeNative.kernel32.WriteFile(hFile, ref lpString, nNumberOfBytesToWrite, ref lpNumberOfBytesWritten, ref lpOverlapped));
		}
		public static int WritePrivateProfileString(ref string lpSectionName, string lpKeyName, string lpString, ref string lpFileName)
		{
			int result = 0;
			// A null lpKeyName or lpString becomes IntPtr.Zero. The Win32 call treats a null key
			// as deleting the whole section and a null string as deleting the key.
			IntPtr lpKeyName_ptr = Marshal.StringToHGlobalAnsi(lpKeyName);
			
			IntPtr lpString_ptr = Marshal.StringToHGlobalAnsi(lpString);
			
			try
			{
				result = (UnsafeNative.kernel32.WritePrivateProfileString(ref lpSectionName, lpKeyName_ptr, lpString_ptr, ref lpFileName));
				
				lpString = Marshal.PtrToStringAnsi(lpString_ptr);
				lpKeyName = Marshal.PtrToStringAnsi(lpKeyName_ptr);
				
				
			}
			finally
			{
				// Both ANSI copies are freed in finally, so they are released even when the native
				// call throws.
				Marshal.FreeHGlobal(lpKeyName_ptr);
				Marshal.FreeHGlobal(lpString_ptr);
			}
			
			return result;
		}
	}
}
