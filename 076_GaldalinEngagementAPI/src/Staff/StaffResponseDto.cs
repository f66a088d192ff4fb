/*
 * Holds one staff member's record as plain settable properties: identity and login, name parts,
 * department and position, contact details, group membership, office server and audit stamps.
 * ToString joins the name parts into a display name.
 */
using System;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.API.Staff
{
    public class StaffResponseDto
    {
        public StaffGuid StaffGuid { get; set; }
        public string Login { get; set; }
        public string Title { get; set; }
        public string LastName { get; set; }
        public string FirstName { get; set; }
        public string MiddleName { get; set; }
        public string Initials { get; set; }
        public short? DepartmentId { get; set; }
        public short? PositionId { get; set; }
        public string Phone { get; set; }
        public string WorkEmail { get; set; }
        public string HomeEmail { get; set; }
        public bool Active { get; set; }
        public string DefaultLocation { get; set; }
        public OfficeServerGuid OfficeServerGuid { get; set; }
        /// <summary>
        /// Unlike DepartmentId, PositionId and AlternateStaffGroupId, the primary staff group is
        /// not nullable, so a record always carries one.
        /// </summary>
        public short StaffGroupId { get; set; }
        public short? AlternateStaffGroupId { get; set; }
        public string ArmUserId { get; set; }
        public StaffGuid CreatedBy { get; set; }
        public DateTime CreatedDate { get; set; }
        public StaffGuid LastChangedBy { get; set; }
        public DateTime LastChangedDate { get; set; }

        public override string ToString()
        {
            try
            {
                // A null part concatenates as an empty string, so LastName "Smith", FirstName
                // "Ann" and MiddleName null give "Smith, Ann " with a trailing space.
                return LastName + ", " + FirstName + " " + MiddleName;
            }
            catch (Exception)
            {
                throw ;
            }
        }
    }
}
