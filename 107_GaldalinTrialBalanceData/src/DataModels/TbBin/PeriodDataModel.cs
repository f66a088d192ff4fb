/*
 * Carries one trial balance period as plain settable properties with no logic or checks: keys,
 * date span, position in the year and string status flags.
 */
using System;

namespace Galdalin.TrialBalance.Data.DataModels.TbBin
{
	public class PeriodDataModel
	{
		public long    TrialBalanceIntId { get; set; }
		public int     PeriodTypeIntId { get; set; }
		public int     PeriodIntNo { get; set; }
		public DateTime BeginDt { get; set; }
		public DateTime EndDt { get; set; }
		public int     PeriodIntId { get; set; }
		public short   IntYear { get; set; }
		public short   PriorYearNo { get; set; }
		public string  IsCurrentPeriodFlg { get; set; }
		public short   PeriodNoInYear { get; set; }
		public string  IsOpenFlg { get; set; }
		/// <summary>
		/// The only nullable field, so a period can have no prior period number.
		/// </summary>
		public short?  PriorPeriodNo { get; set; }
		public DateTime LastUpdatedDtTm { get; set; }
	}
}
