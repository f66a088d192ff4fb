/*
 * Static fields that hold shared state for the legacy report code: an error handler, Excel
 * application and range references, a window handle, database connection objects and trial balance
 * identifiers. Nothing here assigns them beyond their defaults, so references start null, strings
 * empty and numbers zero until other code sets them.
 */
using Infrastructure = Galdalin.TrialBalance.Infrastructure;
using DAL = Galdalin.TrialBalance.DAL;
using Excel = Microsoft.Office.Interop.Excel;
using UpgradeHelpers.WinAPI;

namespace Galdalin.TrialBalance.LegacyReports
{
	
	/// <summary>
	/// Every field is static, so all callers in the process read and write the same values, with no
	/// locking.
	/// </summary>
	public static class LegacyReportsGlobalVariables
	{
		internal static Infrastructure.ErrorHandler g_oFensatiaBaseErrorHandler = null;
		internal static Excel.Range g_oRangeBalance = null;
		internal static string g_sTrackRangeBalance = string.Empty;
		internal static int g_Count = 0;
		internal static Excel.Application oApp = null;
		/// <summary>
		/// This is a struct created with its default constructor, so its fields start at zero
		/// rather than null.
		/// </summary>
		internal static UpgradeHelpers.WinAPI.PInvoke.UnsafeNative.Structures.POINTAPI pFrmWidthHeight = new UpgradeHelpers.WinAPI.PInvoke.UnsafeNative.Structures.POINTAPI();
		internal static int lpPrevWndProc = 0;
		internal static int iGReportType = 0;
		
		/// <summary>
		/// The public fields below can be reached from other assemblies, while the internal ones
		/// above cannot.
		/// </summary>
		public static DAL.COMInterop.AccessDataLayer gConnectionObject = null;
		public static int gTrialBalanceIntID = 0;
		public static int WindowHandle = 0;
		public static string TrialBalanceDbfFullName = string.Empty;
		public static string TrialBalanceGuid = string.Empty;
		public static string TrialBalanceKeyGuid = string.Empty;
		public static Excel.Application oxlAPP = null;
		public static string szWPRefGUID = string.Empty;
		public static DAL.COMInterop.AccessDataLayer gConnectionObject2 = null;
		public static int gTrialBalanceIntID2 = 0;
		public static string binderGuid = string.Empty;
		public static string TrialBalanceName = string.Empty;
	}
}
