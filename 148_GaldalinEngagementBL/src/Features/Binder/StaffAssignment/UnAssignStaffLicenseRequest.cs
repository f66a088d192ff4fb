/*
 * Declares an empty internal request type that has no members or behavior.
 */
namespace Galdalin.Engagement.BL.Features.Binder.StaffAssignment
{
    internal class UnAssignStaffLicenseRequest
    {
    }
}
