/*
 * Carries one exchange rate recorded for an account in a trial balance period, as plain properties
 * with no logic.
 */
using System;

namespace Galdalin.TrialBalance.Data.DataModels.TbBin
{
	public class PeriodForeignCurrencyExchangeRateDataModel
	{
		public long  TrialBalanceIntId { get; set; }
		public int   CurrentExchangeRateIntId { get; set; }
		public int   AccountIntId { get; set; }
		public int   ForeignCurrentExchangeRateTypeIntId { get; set; }
		public float TranslationFloatRate { get; set; }
		public DateTime RecordedDt { get; set; }
		public DateTime LastUpdatedDtTm { get; set; }
		/// <summary>
		/// Typed short here, though PeriodDataModel types the same-named fields as int.
		/// </summary>
		public short PeriodTypeIntId { get; set; }
		public short PeriodIntNo { get; set; }
	}
}
