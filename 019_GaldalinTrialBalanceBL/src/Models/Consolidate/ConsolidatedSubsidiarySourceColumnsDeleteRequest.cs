/*
 * Names a consolidated trial balance and the subsidiaries to compare against when removing
 * consolidated source columns.
 */
#region using

using System.Collections.Generic;
using PostSharp.Patterns.Diagnostics;
using Galdalin.TrialBalance.Infrastructure;

#endregion

namespace Galdalin.TrialBalance.BL.Models.Consolidate
{

    public class ConsolidatedSubsidiarySourceColumnsDeleteRequest
    {
        #region Properties

        public BinderGuid BinderGuid { get; set; }
        public AlternateWorkpaperGuid ConsolidatedDocId { get; set; }
        public List<SubsidiaryRequestModel> Subsidiaries { get; set; }

        #endregion
    }

}
