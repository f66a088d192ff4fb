/*
 * Pairs an LFR guid with a backup LFR guid and two timestamps, as plain properties marked with
 * TraceException.
 */
using System;
using Galdalin.TrialBalance.Infrastructure.Common.Exception;
using Galdalin.TrialBalance.Infrastructure.Common.Security;
using Galdalin.TrialBalance.Infrastructure.Aspect;

namespace Galdalin.TrialBalance.Data.DataModels.WmAdmin
{
    public class LFRSyncBackup
    {
        [TraceException()]
        public Guid LFRGuid { get; set; }
        [TraceException()]
        public Guid BackupLFRGuid { get; set; }
        /// <summary>
        /// Both DateTime fields are non-nullable, so an unset value reads as DateTime.MinValue
        /// rather than null.
        /// </summary>
        [TraceException()]
        public DateTime CreatedDtTm { get; set; }
        [TraceException()]
        public DateTime LastUpdatedDtTm { get; set; }
    }
}
