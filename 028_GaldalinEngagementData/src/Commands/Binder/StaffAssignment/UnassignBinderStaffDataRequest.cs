/*
 * Carries the binder and staff GUID pairs whose existing Binder_Staff_Assigned rows the unassign
 * handler marks with flag bit 0x1.
 */
using System.Collections.Generic;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.Data.Commands.Binder.StaffAssignment
{
    public class UnassignBinderStaffDataRequest
    {
        private List<(BinderGuid, StaffGuid)> _binderStaff;

        public List<(BinderGuid, StaffGuid)> BinderStaff { get => _binderStaff; set => _binderStaff = value; }
    }
}
