/*
 * Forwards GDI calls to the same-named methods of UnsafeNative.gdi32 and returns each native
 * result unchanged, with device contexts, bitmaps and palettes carried as int handles.
 * CreateBitmap, CreateIC and the byte overload of GetDIBits pin boxed copies of value arguments
 * with GCHandle and free the pins in finally. The generic GetDIBits and GetObjectAPI copy a
 * structure into AllocHGlobal memory of Marshal.SizeOf bytes and pass that pointer. They then copy
 * the memory back into the ref argument, so the caller sees what the native call wrote.
 */
using System;
using System.Runtime.InteropServices;
using /*UPGRADE_NOTE: Add UpgradeHelpers.WinAPI.PInvoke.UnsafeNative */ UpgradeHelpers.WinAPI.PInvoke.UnsafeNative;

namespace UpgradeHelpers.WinAPI.PInvoke.SafeNative
{
	public static class gdi32
	{
		public static int BitBlt(int hDestDC, int X, int Y, int nWidth, int nHeight, int hSrcDC, int xSrc, int ySrc, int dwRop)
		{
			return (UnsafeNative.gdi32.BitBlt(hDestDC, X, Y, nWidth, nHeight, hSrcDC, xSrc, ySrc, dwRop));
		}
		public static int CreateBitmap(int nWidth, int nHeight, int nPlanes, int nBitCount, int lpBits)
		{
			int result = 0;
			// Pinning the boxed lpBits gives the native call a stable four-byte buffer for the
			// duration of the call.
			GCHandle h = System.Runtime.InteropServices.GCHandle.Alloc(lpBits, GCHandleType.Pinned);
			try
			{
				IntPtr lpBits_ptr = h.AddrOfPinnedObject();
				
				result = (UnsafeNative.gdi32.CreateBitmap(nWidth, nHeight, nPlanes, nBitCount, lpBits_ptr));
				
				// Reads back the first two bytes of that buffer as a signed 16-bit value.
				lpBits = Marshal.ReadInt16(lpBits_ptr);
				
				
			}
			finally
			{
				h.Free();
			}
			
			return result;
		}
		public static int CreateCompatibleDC(int hdc)
		{
			return (UnsafeNative.gdi32.CreateCompatibleDC(hdc));
		}
		public static int CreateHalftonePalette(int hdc)
		{
			return (UnsafeNative.gdi32.CreateHalftonePalette(hdc));
		}
		public static int CreateIC(ref string lpDriverName, ref string lpDeviceName, ref string lpOutput, int lpInitData)
		{
			int result = 0;
			GCHandle h = System.Runtime.InteropServices.GCHandle.Alloc(lpInitData, GCHandleType.Pinned);
			try
			{
				IntPtr lpInitData_ptr = h.AddrOfPinnedObject();
				
				result = (UnsafeNative.gdi32.CreateIC(ref lpDriverName, ref lpDeviceName, ref lpOutput, lpInitData_ptr));
				
				// As in CreateBitmap, only the first two bytes are read back.
				lpInitData = Marshal.ReadInt16(lpInitData_ptr);
				
				
			}
			finally
			{
				h.Free();
			}
			
			return result;
		}
		public static int DeleteDC(int hdc)
		{
			return (UnsafeNative.gdi32.DeleteDC(hdc));
		}
		public static int GetDIBits<T>(int aHDC, int hBitmap, int nStartScan, int nNumScans, int lpBits, ref T lpBI, int wUsage) where T:struct
		{
			int result = 0;
			IntPtr lpBI_ptr = Marshal.AllocHGlobal(Marshal.SizeOf(lpBI));
			Marshal.StructureToPtr(lpBI, lpBI_ptr, true);
			
			// lpBits is used as a raw address and is not pinned. The caller must keep the memory
			// it names fixed, and large enough for nNumScans rows, until the call returns.
			IntPtr lpBits_ptr = new IntPtr(lpBits);
			
			result = (UnsafeNative.gdi32.GetDIBits(aHDC, hBitmap, nStartScan, nNumScans, lpBits_ptr, lpBI_ptr, wUsage));
			
			// Copying the unmanaged block back into lpBI is what makes fields filled by GetDIBits
			// visible to the caller.
			lpBI = (T) (Marshal.PtrToStructure(lpBI_ptr, lpBI.GetType()));
			// This free is not in a finally block, so an exception from the native call
			// leaves this block allocated.
			Marshal.FreeHGlobal(lpBI_ptr);
			
			return result;
		}
		public static int DeleteObject(int hObject)
		{
			return (UnsafeNative.gdi32.DeleteObject(hObject));
		}
		public static int GetDeviceCaps(int hdc, int nIndex)
		{
			return (UnsafeNative.gdi32.GetDeviceCaps(hdc, nIndex));
		}
		public static int GetDIBits(int aHDC, int hBitmap, int nStartScan, int nNumScans, byte lpBits, byte lpBI, int wUsage)
		{
			int result = 0;
			GCHandle h = System.Runtime.InteropServices.GCHandle.Alloc(lpBits, GCHandleType.Pinned);
			// Each byte is boxed and pinned on its own, so both native buffers are a single byte
			// long.
			GCHandle h1 = System.Runtime.InteropServices.GCHandle.Alloc(lpBI, GCHandleType.Pinned);
			try
			{
				IntPtr lpBI_ptr = h1.AddrOfPinnedObject();
				
				IntPtr lpBits_ptr = h.AddrOfPinnedObject();
				
				result = (UnsafeNative.gdi32.GetDIBits(aHDC, hBitmap, nStartScan, nNumScans, lpBits_ptr, lpBI_ptr, wUsage));
				
				lpBI = Marshal.ReadByte(lpBI_ptr);
				lpBits = Marshal.ReadByte(lpBits_ptr);
				
				
			}
			finally
			{
				h.Free();
				h1.Free();
			}
			
			return result;
		}
		public static int SelectObject(int hdc, int hObject)
		{
			return (UnsafeNative.gdi32.SelectObject(hdc, hObject));
		}
		public static int SelectPalette(int hdc, int hPalette, int bForceBackground)
		{
			return (UnsafeNative.gdi32.SelectPalette(hdc, hPalette, bForceBackground));
		}
		public static int SetBkColor(int hdc, int crColor)
		{
			return (UnsafeNative.gdi32.SetBkColor(hdc, crColor));
		}
		public static int RealizePalette(int hdc)
		{
			return (UnsafeNative.gdi32.RealizePalette(hdc));
		}
		public static int GetObjectAPI<T>(int hObject, int nCount, ref T lpObject) where T:struct
		{
			// The block holds exactly Marshal.SizeOf(lpObject) bytes, and nCount is passed
			// unchanged, so it should not exceed that size, for example 24 for a 24-byte
			// structure.
			IntPtr lpObject_ptr = Marshal.AllocHGlobal(Marshal.SizeOf(lpObject));
			Marshal.StructureToPtr(lpObject, lpObject_ptr, true);
			
			int GetObjectAPI_result = (UnsafeNative.gdi32.GetObjectAPI(hObject, nCount, lpObject_ptr));
			
			lpObject = (T) (Marshal.PtrToStructure(lpObject_ptr, lpObject.GetType()));
			Marshal.FreeHGlobal(lpObject_ptr);
			
			return GetObjectAPI_result;
		}
		public static int GetObjectType(int hGDIObj)
		{
			return (UnsafeNative.gdi32.GetObjectType(hGDIObj));
		}
		public static int SetTextColor(int hdc, int crColor)
		{
			return (UnsafeNative.gdi32.SetTextColor(hdc, crColor));
		}
	}
}
