/*
 * Carries the file room, binder and staff ids to check, which are fixed at construction. Its
 * Results slot is filled in by the handler.
 */
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.BL.Features.Authorization
{
    public class IsStaffAssignedToBinderRequest
    {
        public class Result
        {
            public AuthorizationResult AuthorizationResult { get; set; }

            public Result()
            {
                // Starts as not authorized, so a request that is never handled reads as denied.
                AuthorizationResult = new AuthorizationResult();
            }
        }

        public FileRoomGuid FileRoomId { get; private set; }
        public BinderGuid BinderId { get; private set; }
        public StaffGuid StaffId { get; private set; }
        public Result Results { get; set; }
        
        public IsStaffAssignedToBinderRequest( FileRoomGuid fileRoomId, BinderGuid binderId, StaffGuid staffId)
        {
            FileRoomId = fileRoomId;
            BinderId = binderId;
            StaffId = staffId;
            Results = new Result();
        }
    }
}
