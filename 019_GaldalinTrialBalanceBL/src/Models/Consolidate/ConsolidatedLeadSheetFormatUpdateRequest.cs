/*
 * Holds a binder, a consolidated document and the subsidiaries for a lead-sheet format update. The
 * constructor starts Subsidiaries as an empty list.
 */
using Galdalin.TrialBalance.Infrastructure;
using System.Collections.Generic;

namespace Galdalin.TrialBalance.BL.Models.Consolidate
{
    public class ConsolidatedLeadSheetFormatUpdateRequest
    {
        public ConsolidatedLeadSheetFormatUpdateRequest()
        {
            Subsidiaries = new List<SubsidiaryRequestModel>();
        }

        public BinderGuid BinderGuid { get; set; }
        public AlternateWorkpaperGuid ConsolidatedDocId { get; set; }
        public List<SubsidiaryRequestModel> Subsidiaries { get; set; }
    }
}
