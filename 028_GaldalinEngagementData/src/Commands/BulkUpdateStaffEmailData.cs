/*
 * Carries one staff member's guid, new email and a row number for a bulk email update.
 */
using Galdalin.Engagement.Infrastructure.Guids;
using System;

namespace Galdalin.Engagement.Data.Commands
{
    public class BulkUpdateStaffEmailData
    {
        public Guid StaffGuid { get; set; }
        public string Email { get; set; }
        public int RowNumber { get; set; }
    }
}
