/*
 * Holds the file room, binder and staff identifiers for one question: may this staff member add
 * workpapers to the binder?
 */
using Galdalin.CommonLibrary.Infrastructure.Aspects;
using Galdalin.CommonLibrary.Infrastructure.Diagnostics;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.BL.Features.Authorization
{
    public class IsStaffAuthorizedToAddWorkpapersRequest
    {
        /// <summary>
        /// All three values come in through the constructor and are not validated. Their private
        /// setters keep them fixed after construction.
        /// </summary>
        [REException]
        public IsStaffAuthorizedToAddWorkpapersRequest(FileRoomGuid fileRoomId, BinderGuid binderId, StaffGuid staffId)
        {
            FileRoomId = fileRoomId;
            BinderId = binderId;
            StaffId = staffId;
        }

        [REException]
        public FileRoomGuid FileRoomId
        {
            get; 
            private set;
        }

        [REException]
        public BinderGuid BinderId
        {
            get; 
            private set;
        }

        [REException]
        public StaffGuid StaffId
        {
            get;
            private set;
        }
    }
}
