/*
 * Holds the fields of a request to add a workpaper to a target file room and binder, with data
 * annotation attributes that say which values validation requires and how long strings may be;
 * CreatedWorkpaperId has no attribute, so validation doesn't require it.
 */
using System.ComponentModel.DataAnnotations;

using System.Diagnostics;
using Galdalin.Engagement.BL.Entities.Enums;

using Galdalin.Engagement.BL.Features.AddWorkpapers.CustomAttributes;
using Galdalin.Engagement.Infrastructure.Guids;
namespace Galdalin.Engagement.API.Workpaper
{
    public class WorkpaperAddRequestDto
    {
        [Required]
        public FileRoomGuid TargetFileRoomId {[DebuggerStepThrough]get;[DebuggerStepThrough]set;}

        [Required]
        public BinderGuid TargetBinderId {[DebuggerStepThrough]get;[DebuggerStepThrough]set;}

        /// <summary>
        /// Index must be present but may be empty: "" passes, while a nine-character value fails
        /// MaxLength(8).
        /// </summary>
        [Required(AllowEmptyStrings=true)]
        [MaxLength(8)]
        public string Index {[DebuggerStepThrough]get;[DebuggerStepThrough]set;}

        /// <summary>
        /// A null or empty name fails Required; names of 1 to 64 characters pass.
        /// </summary>
        [Required(AllowEmptyStrings=false)]
        [MinLength(1)]
        [MaxLength(64)]
        public string Name {[DebuggerStepThrough]get;[DebuggerStepThrough]set;}

        [Required]
        public TabGuid Tab {[DebuggerStepThrough]get;[DebuggerStepThrough]set;}

        [Required]
        public RollForward RollForward {[DebuggerStepThrough]get;[DebuggerStepThrough]set;}

        /// <summary>
        /// Whether ReplaceFileWith is needed is decided by this custom attribute rather than by a
        /// plain Required.
        /// </summary>
        [RequiredRollFowardReplaceFileWith]
        public string ReplaceFileWith {[DebuggerStepThrough]get;[DebuggerStepThrough]set;}

        [Required(AllowEmptyStrings=false)]
        public string SourceFilePath {[DebuggerStepThrough]get;[DebuggerStepThrough]set;}

        public WorkpaperGuid CreatedWorkpaperId {[DebuggerStepThrough]get;[DebuggerStepThrough]set;}
    }
}
