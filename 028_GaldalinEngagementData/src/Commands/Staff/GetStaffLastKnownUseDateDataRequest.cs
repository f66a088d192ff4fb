/*
 * Holds a staff guid with an action name and the date that action happened.
 */
using System;

namespace Galdalin.Engagement.Data.Commands.Staff
{
    public class GetStaffLastKnownUseDateDataRequest
    {
        public Guid StaffGuid { get; set; }

        public string Action { get; set; }

        public DateTime DateOfAction { get; set; }
    }
}
