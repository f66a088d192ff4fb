/*
 * Plain field bag naming a workpaper by file room, binder and workpaper ids, with the new modified
 * date and the staff member setting it.
 */
using System;
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.BL.Features.Binder.Workpaper
{
    public class UpdateWorkpaperModifiedDateRequest
    {
        public FileRoomGuid FileRoomGuid;
        public BinderGuid BinderGuid;
        public WorkpaperGuid WorkpaperGuid;
        public DateTime ModifiedDate;
        public StaffGuid ModifiedBy;
    }
}
