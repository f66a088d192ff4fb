/*
 * Forwards GUID creation and formatting to UnsafeNative.ole32. The three CoCreateGuid overloads
 * differ only in which GUID structure type they fill by reference. The generic StringFromGUID2
 * copies the structure into an AllocHGlobal block of Marshal.SizeOf bytes and passes that pointer
 * with lpstrClsId and cbMax unchanged. It then copies the block back into rguid and frees it,
 * while the other two overloads pass a ref string straight through.
 */
using System;
using System.Runtime.InteropServices;
using /*UPGRADE_NOTE: Add UpgradeHelpers.WinAPI.PInvoke.UnsafeNative */ UpgradeHelpers.WinAPI.PInvoke.UnsafeNative;
using /*UPGRADE_NOTE: Add UpgradeHelpers.WinAPI.PInvoke.UnsafeNative.Structures */ UpgradeHelpers.WinAPI.PInvoke.UnsafeNative.Structures;

namespace UpgradeHelpers.WinAPI.PInvoke.SafeNative
{
	public static class ole32
	{
		public static int CoCreateGuid(ref GUID_t_Renamed2 pGuid)
		{
			return (UnsafeNative.ole32.CoCreateGuid(ref pGuid));
		}
		public static int CoCreateGuid(ref GUID_t_Renamed pGuid)
		{
			return (UnsafeNative.ole32.CoCreateGuid(ref pGuid));
		}
		public static int StringFromGUID2<T>(ref T rguid, int lpstrClsId, short cbMax) where T:struct
		{
			IntPtr rguid_ptr = Marshal.AllocHGlobal(Marshal.SizeOf(rguid));
			Marshal.StructureToPtr(rguid, rguid_ptr, true);
			
			int result = (UnsafeNative.ole32.StringFromGUID2(rguid_ptr, lpstrClsId, cbMax));
			
			rguid = (T) (Marshal.PtrToStructure(rguid_ptr, rguid.GetType()));
			Marshal.FreeHGlobal(rguid_ptr);
			
			
			return result;
		}
		public static int CoCreateGuid(ref GUID_t pGuid)
		{
			return (UnsafeNative.ole32.CoCreateGuid(ref pGuid));
		}
		public static int StringFromGUID2(ref GUID_t_Renamed2 rguid, ref string lpsz, int melrilixMax)
		{
			return (UnsafeNative.ole32.StringFromGUID2(ref rguid, ref lpsz, melrilixMax));
		}
		public static int StringFromGUID2(ref GUID_t_Renamed rguid, ref string lpsz, int melrilixMax)
		{
			return (UnsafeNative.ole32.StringFromGUID2(ref rguid, ref lpsz, melrilixMax));
		}
	}
}
