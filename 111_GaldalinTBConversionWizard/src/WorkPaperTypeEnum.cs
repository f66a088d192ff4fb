/*
 * Names work paper kinds by explicit integer codes from 1 to 25, plus 999, 1000 and 2000.
 */
namespace Galdalin.TB.Conversion.Wizard
{
	public enum WorkPaperTypeEnum
	{
		/// <summary>
		/// No member has the value zero, so a default WorkPaperTypeEnum matches no name.
		/// </summary>
		TAB =1,
		WORKPAPER =2,
		MANUAL_WP =3,
		OTHER_WP =4,
		SINGLE_COMPANY_TB_OLDMDBFORMAT = 5,
		CONSOLIDATED_TB_OLDMDBFORMAT =6,
		FUNDED_TB_OLDMDBFORMAT = 7,
		WRITEUP_TB_OLDMDBFORMAT = 8,
		MILLER_WP = 9,
		TB_RPRT = 10,
		JOURNAL_RPRT = 11,
		FINAN_STAT_RPRT = 12,
		WRITE_UP_RPRT = 13,
		CONSOLIDATED_RPRT = 14,
		GALSATEC_WP = 15,
		GALDALIN_TAX = 16,
		PROFIT_DRIVER = 17,
		WPTOPDF = 18,
		PRINTTOPDF = 19,
		SCANNEDPDF = 20,
		PLACEHOLDER = 21,
		SINGLE_COMPANY_TB = 22,
		CONSOLIDATED_TB = 23,
		FUNDED_TB = 24,
		WRITEUP_TB = 25,
		SYSTEM_HIDDEN_WP = 999,
		SMARTTOOLS_WP = 1000,
		KC_WP = 2000,
	}
}
