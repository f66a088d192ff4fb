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
		KC_WP = 2000,
		// The trial balance storage and report types that 019's WorkpaperTypeHelper names; numbered nowhere in the tree,
		// each takes a number that collides with no other.
		WorkpaperTypeTBSQL = 3001,
		WorkpaperTypeDifferencesTBSQL = 3002,
		WorkpaperTypeDifferencesTBSQLReClass = 3003,
		WorkpaperTypeOtherTBSQL = 3004,
		WorkpaperTypeTBMDB = 3005,
		WorkpaperTypeDifferencesTBMDB = 3006,
		WorkpaperTypeDifferencesTBReClassMDB = 3007,
		WorkpaperTypeRATrialBalanceMDB = 3008,
		WorkpaperTypeReport_Regular = 3009,
		WorkpaperTypeReport_Group = 3010,
		WorkpaperTypeReport_Summary = 3011,
		WorkpaperTypeReport_Group_Summary = 3012,
		WorkpaperTypeReport_InvalidGroup_Workpaper = 3013,
		// Aliases by which 019 names the types above: each trial balance kind by its two types (the MDB-era and the WM one).
		None = UNDEFINED,
		TrialBalance = STANDARD_TB,
		WTB = WM_STANDARD_TB,
		ConsolTrialBalance = CONSOLIDATED_TB,
		WTB_CY = WM_CONSOLIDATED_TB,
		WriteupTrialBalance = WRITEUP_TB,
		CY_WTB = WM_WRITEUP_TB,
		FundTB = FUND_TB,
		CY_Fund = WM_FUNDED_TB,
		// Named by 009 (trial balance kinds an import may not target) and 037 (the enhanced report's journal workbook, the
		// lead sheet of the GL reports); numbered nowhere in the tree, each takes a number that collides with no other.
		SummaryTB = 3014,
		TaxTB = 3015,
		Reversing_and_Recurring_Journals = 3016,
		LeadSheetIb = 3017,
		// Alias by which 037 names the standard trial balance.
		Trial_Balance = STANDARD_TB,
		// The template workpaper that 037's Word refresh skips; numbered nowhere in the tree, takes a number that collides
		// with no other.
		WPT_TEMPLATE = 3018,
		// The engagement-level and group-level workpapers whose selection 037's Word tickmark check asks the KT and KC
		// macros about; numbered nowhere in the tree, each takes a number that collides with no other.
		EngagementLevel = 3019,
		GroupLevel = 3020,
		// Named by 035, 085 and 129 (write-up journal, Excel 2000 and offline preparer workpapers, legacy LL/ST reports, test
		// summary, group trial balance) and numbered nowhere in the tree: each takes a number that collides with no other.
		WriteupJournal = 3021,
		Excel2000 = 3022,
		OffLinePreparerWorkpaper = 3023,
		LL = 3024,
		ST = 3025,
		TestSummary = 3026,
		GroupTrialBalance = 3027,
		// Aliases by which 085 and 129 name the types above.
		KCWorkpaper = KC_WP,
		TBConsolidateReport = CONSOLIDATED_RPRT,
		WT_TRIAL_BALANCE = STANDARD_TB,
		// Aliases by which 037's Word link and workpaper reference inserts name the Knowledge Tools and Knowledge Coach
		// workpapers (they ask the KT and the KC macro about the selection).
		KT = KT_WP,
		KitExplorer = KT_WP,
		KR = KC_WP,
		Checklist = KC_WP,
	}
}
