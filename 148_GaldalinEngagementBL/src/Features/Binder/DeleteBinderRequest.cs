/*
 * Names the file room and binder to delete, who deletes it, the machine passed to locking, file
 * and sync calls, and whether the file room is central.
 */
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.BL.Features.Binder
{
    public class DeleteBinderRequest
    {
        public FileRoomGuid FileRoomGuid { get; set; }
        public BinderGuid BinderGuid { get; set; }
        public StaffGuid DeletedByGuid { get; set; }
        public string MachineName { get; set; }
        public bool IsCentral { get; set; }
    }
}
