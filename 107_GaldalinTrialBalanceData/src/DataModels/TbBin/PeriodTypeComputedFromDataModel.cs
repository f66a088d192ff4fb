/*
 * Links a period type to the period type it is computed from.
 */
using System;

namespace Galdalin.TrialBalance.Data.DataModels.TbBin
{
	public class PeriodTypeComputedFromDataModel
	{
		public short    PeriodTypeIntId { get; set; }
		public short    ComputedFromPeriodTypeIntId { get; set; }
		public DateTime LastUPdatedDtTm { get; set; }
	}
}
