/*
 * Carries which consolidated document and subsidiary to process, plus the consolidation level,
 * prior-period count and rounding option that the handler casts to short.
 */
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.BL.Models.Consolidate
{
	public class ConsolidatedSubsidiaryProcessRequest
	{
		public BinderGuid BinderGuid { get; set; }
		public AlternateWorkpaperGuid ConsolidatedDocId { get; set; }
		public SubsidiaryRequestModel SubsidiaryRequest { get; set; }
		public bool IsReconsolidate { get; set; }
		public ConsolidationLevels ConsolidationLevel { get; set; }
		public short NumberOfPriorPeriodToImport { get; set; }
		public ConsolidationRoundingOptions RoundToNearestDigit { get; set; }
	}
}
