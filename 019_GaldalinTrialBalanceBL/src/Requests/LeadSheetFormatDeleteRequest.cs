/*
 * Groups a binder, a consolidated document and a numeric trial balance id as settable properties
 * with no validation.
 */
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.BL.Requests
{
    public class LeadSheetFormatDeleteRequest
    {
        public BinderGuid BinderGuid { get; set; }
        public AlternateWorkpaperGuid ConsolidatedDocId { get; set; }
        public long ConsolidatedTrialBalanceId { get; set; }
    }
}
