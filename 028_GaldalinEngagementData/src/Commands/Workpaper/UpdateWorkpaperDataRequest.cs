/*
 * Carries the values for one workpaper update: the file room, binder and workpaper ids that locate
 * the row, the new index, name, roll-forward, file and type settings, the staff member making the
 * change, and flags that steer history and type handling.
 */
using Galdalin.Engagement.Data.Aspects;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.Data.Commands.Workpaper
{
    public class UpdateWorkpaperDataRequest
    {
        #region --------------------------------------> Properties

        public FileRoomGuid TargetFileRoomId { get; set; }

        public BinderGuid TargetBinderId { get; set; }

        public WorkpaperGuid WorkpaperId { get; set; }

        public string Index { get; set; }

        public string Name { get; set; }

        public short RollForward { get; set; }

        public string ReplaceFileWith { get; set; }

        public string FileExtension { get; set; }

        public short WorkpaperType { get; set; }

        public StaffGuid ModifiedBy { get; set; }
        
        public bool IsCentral { get; set; }

        public string SourceFilePath { get; set; }

        #endregion
    }
}
