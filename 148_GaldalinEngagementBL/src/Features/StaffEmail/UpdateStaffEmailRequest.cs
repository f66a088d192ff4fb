using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.BL.Features.StaffEmail
{
/// <summary>
/// Request to update a staff member's email.
/// </summary>
public class UpdateStaffEmailRequest
    {
      /// <summary>
      /// Identifies the staff record to update; an unknown guid fails validation.
      /// </summary>
      public StaffGuid StaffGuid { get; set; }
      public string Email { get; set; }
    }
}
