using LanteLio.RefactoringTask;
namespace Galdalin.TrialBalance.Infrastructure.Enums
{
	/// <summary>
	/// Workpaper type index must not change!
	/// </summary>
  [DoAsDescribed("Eliminate FINAN_STAT_RPRT", Assigned = "Dev1")]
	public enum WorkpaperType
	{
		/// <summary>
		/// Undefined
		/// </summary>
		UNDEFINED = 0,     
		/// <summary>
		/// Values 1 to 25 run contiguous, then jump to 1000 and 2000; stored codes must stay fixed.
		/// </summary>
		CTAB  = 1,
		WORKPAPER = 2, 
		MANUAL_WP = 3, 
		OTHER_WP = 4, 
		STANDARD_TB = 5, 
		CONSOLIDATED_TB = 6, 
		FUND_TB = 7, 
		WRITEUP_TB = 8, 
		MILLER_WP = 9, 
		TB_RPRT = 10, 
		JOURNAL_RPRT = 11, 
		FINAN_STAT_RPRT = 12, 
		WRITEUP_RPRT = 13, 
		CONSOLIDATED_RPRT = 14, 
		MCGLADREY_WP = 15, 
		GALDALIN_TAX = 16, 
		PROFIT_DRIVER = 17, 
		WPTOPDF = 18, 
		PRINTTOPDF = 19, 
		SCANNEDPDF = 20, 
		PLACEHOLDER = 21, 
		WM_STANDARD_TB = 22, 
		WM_CONSOLIDATED_TB = 23, 
		WM_FUNDED_TB = 24, 
		WM_WRITEUP_TB = 25, 
		KT_WP = 1000, 
		KC_WP = 2000
	}
}
