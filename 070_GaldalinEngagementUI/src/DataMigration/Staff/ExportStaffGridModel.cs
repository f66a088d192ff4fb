/*
 * Holds one flat row of the staff export grid: the id, the active and deleted flags, login, work
 * email, name parts, department, position and staff group.
 */
using System;

namespace Galdalin.Engagement.UI.DataMigration.Staff
{
    public class ExportStaffGridModel
    {
        public Guid Id { get; set; }
        public bool Active { get; set; }
        public bool Deleted { get; set; }
        public string Login { get; set; }
        public string WorkEmail { get; set; }
        public string LastName { get; set; }
        public string FirstName { get; set; }
        public string MiddleName { get; set; }
        public string Initials { get; set; }
        public string Department { get; set; }
        public string Position { get; set; }
        public string StaffGroup { get; set; }
    }
}
