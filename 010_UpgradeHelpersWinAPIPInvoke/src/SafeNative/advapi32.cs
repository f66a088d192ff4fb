/*
 * Forwards registry calls to the matching methods of UnsafeNative.advapi32, keeping names and
 * argument order and returning each native result unchanged. Most methods pass their arguments
 * straight through. The overloads that take an int or a string buffer by value first turn it into
 * an IntPtr. An int is boxed and pinned with a GCHandle, and a string is copied into unmanaged
 * ANSI memory. After the call they read the buffer back and release the pin or memory in a finally
 * block, so nothing outlives the call.
 */
using System;
using System.Runtime.InteropServices;
using /*UPGRADE_NOTE: Add UpgradeHelpers.WinAPI.PInvoke.UnsafeNative */ UpgradeHelpers.WinAPI.PInvoke.UnsafeNative;

namespace UpgradeHelpers.WinAPI.PInvoke.SafeNative
{
	public static class advapi32
	{
		public static int RegCloseKey(int hKey)
		{
			return (UnsafeNative.advapi32.RegCloseKey(hKey));
		}
		public static int RegCreateKey(int lngRootKey, ref string lpSubKey, ref int phkResult)
		{
			return (UnsafeNative.advapi32.RegCreateKey(lngRootKey, ref lpSubKey, ref phkResult));
		}
		public static int RegCreateKeyEx(int hKey, ref string lpSubKey, int Reserved, ref string lpClass, int dwOptions, int samDesired, int SecAtts, ref int phkResult, ref int lpdwDisp)
		{
			return (UnsafeNative.advapi32.RegCreateKeyEx(hKey, ref lpSubKey, Reserved, ref lpClass, dwOptions, samDesired, SecAtts, ref phkResult, ref lpdwDisp));
		}
		public static int RegDeleteKey(int hKey, ref string lpSubKey)
		{
			return (UnsafeNative.advapi32.RegDeleteKey(hKey, ref lpSubKey));
		}
		public static int RegDeleteValue(int hKey, ref string lpValueName)
		{
			return (UnsafeNative.advapi32.RegDeleteValue(hKey, ref lpValueName));
		}
		public static int RegOpenKey(int hKey, ref string lpSubKey, ref int phkResult)
		{
			return (UnsafeNative.advapi32.RegOpenKey(hKey, ref lpSubKey, ref phkResult));
		}
		public static int RegOpenKeyEx(int hKey, ref string lpSubKey, int ulOptions, int samDesired, ref int phkResult)
		{
			return (UnsafeNative.advapi32.RegOpenKeyEx(hKey, ref lpSubKey, ulOptions, samDesired, ref phkResult));
		}
		public static int RegQueryValueEx(int lngRootKey, ref string lpValueName, int lpReserved, ref int lpType, int lpData, ref int lpcbData)
		{
			int result = 0;
			// Alloc boxes the int and pins the box, which gives the native call a four-byte buffer
			// that the garbage collector cannot move until Free. A lpcbData above four would let
			// the call write past it.
			GCHandle h = System.Runtime.InteropServices.GCHandle.Alloc(lpData, GCHandleType.Pinned);
			try
			{
				IntPtr lpData_ptr = h.AddrOfPinnedObject();
				
				result = (UnsafeNative.advapi32.RegQueryValueEx(lngRootKey, ref lpValueName, lpReserved, ref lpType, lpData_ptr, ref lpcbData));
				
				// ReadInt16 takes only the first two bytes of the buffer: if the call stored 70000
				// (0x00011170), lpData becomes 0x1170, which is 4464.
				lpData = Marshal.ReadInt16(lpData_ptr);
				
				
			}
			finally
			{
				// Freeing in finally releases the pin even when the native call throws.
				h.Free();
			}
			
			return result;
		}
		public static int RegQueryValueEx(int lngRootKey, ref string lpValueName, int lpReserved, ref int lpType, string lpData, ref int lpcbData)
		{
			int result = 0;
			// The buffer is the ANSI copy of lpData plus one terminating zero byte, so a
			// 255-character string gives 256 bytes, and lpcbData should not exceed that size. A
			// null lpData becomes IntPtr.Zero.
			IntPtr lpData_ptr = Marshal.StringToHGlobalAnsi(lpData);
			
			try
			{
				result = (UnsafeNative.advapi32.RegQueryValueEx(lngRootKey, ref lpValueName, lpReserved, ref lpType, lpData_ptr, ref lpcbData));
				
				// PtrToStringAnsi stops at the first zero byte, so any data after it is not read
				// back.
				lpData = Marshal.PtrToStringAnsi(lpData_ptr);
				
				
			}
			finally
			{
				Marshal.FreeHGlobal(lpData_ptr);
			}
			
			return result;
		}
		public static int RegQueryValueEx(int hKey, ref string lpValueName, int lpReserved, ref int lpType, ref string lpData, ref int lpcbData)
		{
			return (UnsafeNative.advapi32.RegQueryValueEx(hKey, ref lpValueName, lpReserved, ref lpType, ref lpData, ref lpcbData));
		}
		public static int RegQueryValueExLong(int hKey, ref string lpValueName, int lpReserved, ref int lpType, ref int lpData, ref int lpcbData)
		{
			return (UnsafeNative.advapi32.RegQueryValueExLong(hKey, ref lpValueName, lpReserved, ref lpType, ref lpData, ref lpcbData));
		}
		public static int RegQueryValueExNULL(int hKey, ref string lpValueName, int lpReserved, ref int lpType, int lpData, ref int lpcbData)
		{
			return (UnsafeNative.advapi32.RegQueryValueExNULL(hKey, ref lpValueName, lpReserved, ref lpType, lpData, ref lpcbData));
		}
		public static int RegQueryValueExString(int hKey, ref string lpValueName, int lpReserved, ref int lpType, ref string lpData, ref int lpcbData)
		{
			return (UnsafeNative.advapi32.RegQueryValueExString(hKey, ref lpValueName, lpReserved, ref lpType, ref lpData, ref lpcbData));
		}
		public static int RegSetValueEx(int hKey, ref string lpszValueName, int dwReserved, int fdwType, string lpbData, int cbData)
		{
			int result = 0;
			// The ANSI copy holds the characters plus a zero terminator, which for "abc" is four
			// bytes, and cbData tells the native call how many of them to store.
			IntPtr lpbData_ptr = Marshal.StringToHGlobalAnsi(lpbData);
			
			try
			{
				result = (UnsafeNative.advapi32.RegSetValueEx(hKey, ref lpszValueName, dwReserved, fdwType, lpbData_ptr, cbData));
				
				lpbData = Marshal.PtrToStringAnsi(lpbData_ptr);
				
			}
			finally
			{
				Marshal.FreeHGlobal(lpbData_ptr);
			}
			
			return result;
		}
		public static int RegSetValueEx(int lngRootKey, ref string lpValueName, int Reserved, int dwType, int lpData, int cbData)
		{
			int result = 0;
			GCHandle h = System.Runtime.InteropServices.GCHandle.Alloc(lpData, GCHandleType.Pinned);
			try
			{
				IntPtr lpData_ptr = h.AddrOfPinnedObject();
				
				result = (UnsafeNative.advapi32.RegSetValueEx(lngRootKey, ref lpValueName, Reserved, dwType, lpData_ptr, cbData));
				
				// Unlike the pinned-int query overload, this reads all four bytes back.
				lpData = Marshal.ReadInt32(lpData_ptr);
				
				
			}
			finally
			{
				h.Free();
			}
			
			return result;
		}
		public static int RegSetValueEx(int hKey, ref string lpValueName, int Reserved, int dwType, ref string lpData, int cbData)
		{
			return (UnsafeNative.advapi32.RegSetValueEx(hKey, ref lpValueName, Reserved, dwType, ref lpData, cbData));
		}
		public static int RegSetValueExLong(int hKey, ref string lpValueName, int Reserved, int dwType, ref int lpValue, int cbData)
		{
			return (UnsafeNative.advapi32.RegSetValueExLong(hKey, ref lpValueName, Reserved, dwType, ref lpValue, cbData));
		}
		public static int RegSetValueExString(int hKey, ref string lpValueName, int Reserved, int dwType, ref string lpValue, int cbData)
		{
			return (UnsafeNative.advapi32.RegSetValueExString(hKey, ref lpValueName, Reserved, dwType, ref lpValue, cbData));
		}
	}
}
