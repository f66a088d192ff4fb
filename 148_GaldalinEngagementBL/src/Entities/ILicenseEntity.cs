/*
 * One license assignment: its license type, the staff member holding it and an Unassigned flag,
 * keyed by LicenseAssignmentGuid.
 */
using System;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.BL.Entities
{
    public interface ILicenseEntity : IComparable
    {
        LicenseAssignmentGuid LicenseAssignmentGuid { get; }
        ILicenseTypeEntity LicenseType { get; }
        IStaffEntity Staff { get; }
        bool Unassigned { get; }
    }
}
