/*
 * Plain settable request holding a staff guid, an action string and a last-known-use date.
 */
using System;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.BL.Features.Staff
{
    public class GetStaffLastKnownUseDateRequest
    {
        public StaffGuid StaffGuid { get; set; }
        public string Action { get; set; }
        public DateTime LastKnownUseDate { get; set; }
    }
}
