/*
 * Holds the inputs for deleting one workpaper in a binder: the keys that locate it, its type code,
 * who deletes it, and options read by the delete handler.
 */
using System;

using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.Data.Commands.Workpaper
{
    public class DeleteWorkpaperDataRequest
    {
        public bool IsCentral { get; set; }
        public FileRoomGuid FileRoomGuid { get; set; }
        public BinderGuid BinderGuid { get; set; }
        public WorkpaperGuid WorkpaperGuid { get; set; }
        public Int16 WorkpaperType { get; set; }
        public bool DeleteEmptyKcRow { get; set; }
        public StaffGuid DeletedBy { get; set; }
    }
}
