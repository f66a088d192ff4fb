/*
 * Holds the binder, consolidated document and subsidiary settings that the
 * prior-periods-and-columns handler reads to build its data request.
 */
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.BL.Models.Consolidate
{
	public class ConsolidatedAddOrUpdatePriorPeriodsAndColumnsRequest
	{
		public BinderGuid BinderGuid { get; set; }
		public AlternateWorkpaperGuid ConsolidatedDocId { get; set; }
		public SubsidiaryRequestModel Subsidiary { get; set; }
	}
}
