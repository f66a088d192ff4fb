/*
 * Carries the input for updating one workpaper. It holds the machine, file room, binder and
 * workpaper ids, whether the target is central, the new index, name and roll-forward setting, an
 * optional replacement source file path, and the staff member making the change.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Galdalin.Engagement.BL.Entities;
using Galdalin.Engagement.BL.Entities.Enums;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.BL.Features.WorkpaperUpdate
{
    public class UpdateWorkpaperRequest
    {
        public bool IsCentral { get; set; }

        public string TargetMachineName { get; set; }

        public FileRoomGuid TargetFileRoomId { get; set; }

        public BinderGuid TargetBinderId { get; set; }

        public WorkpaperGuid WorkpaperId { get; set; }

        public string Index { get; set; }

        public string Name { get; set; }

        public string SourceFilePath { get; set; }

        public RollForward RollForward { get; set; }

        public string ReplaceFileWith { get; set; }

        public IStaffEntity ModifiedBy { get; set; }
    }
}
