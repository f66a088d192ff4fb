/*
 * Plain field bag naming a workpaper by ids, with its new roll-forward option, the replacement
 * file path that option may need, and the staff member making the change.
 */
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.Engagement.BL.Entities.Enums;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.BL.Features.Binder.Workpaper
{
    public class UpdateWorkpaperRollForwardSettingsRequest
    {
        public FileRoomGuid FileRoomGuid;
        public BinderGuid BinderGuid;
        public WorkpaperGuid WorkpaperGuid;
        public RollForward RollForward;
        public string ReplaceInRollForwardWithFile;
        public StaffGuid ModifiedBy;
    }
}
