/*
 * Carries the file room, binder and staff identifiers for one binder staff access check as three
 * settable properties.
 */
using Galdalin.CommonLibrary.Infrastructure.Aspects;
using Galdalin.CommonLibrary.Infrastructure.Diagnostics;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.BL.Features.Authorization
{
    public class CheckBinderStaffAccess
    {
        [REException]
        public FileRoomGuid FileRoomId
        {
            get; set;
        }

        [REException]
        public BinderGuid BinderId
        {
            get; set;
        }

        [REException]
        public StaffGuid StaffId
        {
            get;
            set;
        }

        /// <summary>
        /// With an empty constructor, callers fill the object through setters. Any identifier that
        /// is not set keeps its default value.
        /// </summary>
        [REException]
        public CheckBinderStaffAccess()
        {
        }
    }
}
