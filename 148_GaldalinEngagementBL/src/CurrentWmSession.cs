/*
 * Exposes the logged-on staff member and local file room as static session properties. Both
 * identifiers come from AutoAppProxy through a LazyProperty, using Guid.Empty as both the tested
 * value and the fallback. Each entity property opens a context and looks the entity up by that
 * identifier.
 */
using System;
using Galdalin.CommonLibrary.Infrastructure;
using Galdalin.Engagement.BL.Entities;
using Galdalin.Engagement.Infrastructure;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.BL
{
    public class CurrentWmSession
    {
        private static readonly LazyProperty<StaffGuid> _staffGuid = new LazyProperty<StaffGuid>();

        private static readonly LazyProperty<FileRoomGuid> _fileRoomGuid = new LazyProperty<FileRoomGuid>();

        public static StaffGuid StaffGuid
        {
            get { return _staffGuid.Get(AutoAppProxy.GetLogonStaffGuid, g => g == Guid.Empty, Guid.Empty); }
        }

        public static FileRoomGuid FileRoomGuid
        {
            get { return _fileRoomGuid.Get(AutoAppProxy.GetLogonLocalFileRoomGuid, g => g == Guid.Empty, Guid.Empty); }
        }

        public static IStaffEntity Staff 
        {
            get
            {
                // The context from Context.Instance is disposed once the lookup returns, on every
                // read of this property.
                using (var dbContext = Context.Instance)
                    return dbContext.GetStaff(StaffGuid);
            }
        }

        public static ILocalFileRoomEntity FileRoom
        {
            get
            {
                using (var dbContext = Context.Instance)
                    return dbContext.GetLocalFileRoom(FileRoomGuid);
            }
        }
    }
}
