/*
 * Links one lfrguid to one clientguid as two non-nullable Guid properties that default to
 * Guid.Empty when unset.
 */
using System;
using Galdalin.TrialBalance.Infrastructure.Common.Exception;
using Galdalin.TrialBalance.Infrastructure.Common.Security;
using Galdalin.TrialBalance.Infrastructure.Aspect;

namespace Galdalin.TrialBalance.Data.DataModels.WmAdmin
{
    public class LFR_ClientDataModel
    {
        [TraceException()]
        public Guid lfrguid { get; set; }
        [TraceException()]
        public Guid clientguid { get; set; }
    }
}
