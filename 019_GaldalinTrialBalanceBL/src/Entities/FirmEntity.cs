/*
 * Firm entity keyed by a FirmGuid and built on LazyEntity. Both constructors are private, so code
 * outside the class cannot create it with new.
 */
using System.Diagnostics;
using Galdalin.CommonLibrary.Infrastructure;
using Galdalin.TrialBalance.BL.Queries;
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.BL.Entities
{
    public class FirmEntity : LazyEntity<FirmGuid>, IFirmEntity
    {
        [DebuggerNonUserCode]
        private FirmEntity()
        {
        }

        [DebuggerNonUserCode]
        private FirmEntity(FirmGuid firmGuid) : base(firmGuid)
        {
        }
    }
}
